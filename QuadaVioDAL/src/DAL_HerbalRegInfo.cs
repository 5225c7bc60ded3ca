namespace QuadaVio.DAL
{
    /// <summary>
    /// Flattened herbal professional registration row for the report; dates are already strings.
    /// </summary>
    public class DAL_HerbalRegInfo
    {
        public long ProfId { get; set; }
        public string Name { get; set; }
        public string Gender { get; set; }
        public string DOB { get; set; }
        public string Address { get; set; }
        public string Location { get; set; }
        public string Country { get; set; }
        public string MobileNo { get; set; }
        public string EmailId { get; set; }
        public string AssociationNo { get; set; }
        public string RegisterDate { get; set; }
    }
}
