/*
 * User type lookup linked to its uploads and users. The constructor gives both collections empty
 * HashSets, so new instances can be added to without null checks.
 */
using System.Collections.Generic;

namespace QuadaVio.DAL
{
    public partial class tblUserType
    {
        public tblUserType()
        {
            this.tblFileUploads = new HashSet<tblFileUpload>();
            this.tblUsers = new HashSet<tblUser>();
        }
    
        public int UserTypeId { get; set; }
        public string UserTypeName { get; set; }
    
        public virtual ICollection<tblFileUpload> tblFileUploads { get; set; }
        public virtual ICollection<tblUser> tblUsers { get; set; }
    }
}
