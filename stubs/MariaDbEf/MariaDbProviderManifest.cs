// Stand-in for an EF6 MariaDB provider: the store types that RalvorioDB.ssdl uses, and their EDM
// counterparts.
using System;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using System.Xml;

namespace MariaDbEf
{
    public sealed class MariaDbProviderManifest : DbXmlEnabledProviderManifest
    {
        public const string Token = "10";

        public MariaDbProviderManifest()
            : base(XmlReader.Create(typeof(MariaDbProviderManifest).Assembly.GetManifestResourceStream("MariaDbProviderManifest.xml")))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var edmType = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            if (edmType.PrimitiveTypeKind != PrimitiveTypeKind.String)
            {
                return TypeUsage.CreateDefaultTypeUsage(edmType);
            }
            Facet maxLength;
            if (storeType.Facets.TryGetValue("MaxLength", false, out maxLength) && maxLength.Value is int)
            {
                return TypeUsage.CreateStringTypeUsage(edmType, true, false, (int)maxLength.Value);
            }
            return TypeUsage.CreateStringTypeUsage(edmType, true, false);
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            var storeType = GetStoreTypes().FirstOrDefault(t => t.PrimitiveTypeKind == kind);
            if (storeType == null)
            {
                throw new NotSupportedException("No MariaDB store type for " + kind);
            }
            return TypeUsage.CreateDefaultTypeUsage(storeType);
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // Throws for every informationType, whereas EF6's SqlClient manifest returns its store
            // schema definition and mapping XML here, so anything that asks this manifest for that
            // schema fails.
            throw new NotSupportedException(informationType);
        }
    }
}
