using System.Collections.Generic;

namespace QuadaVio.DAL
{
    /// <summary>
    /// Flattened doctor registration row; dates and experience are already strings, and FilePaths
    /// stays unset when the doctor has no user record.
    /// </summary>
    public class DAL_DoctorRegInfo
    {
        public long DoctorId { get; set; }
        public string Name { get; set; }
        public string Gender { get; set; }
        public string DOB { get; set; }
        public string Address { get; set; }
        public string Location { get; set; }
        public string Country { get; set; }
        public string Experience { get; set; }
        public string Fecility { get; set; }
        public string Speciality { get; set; }
        public string MCDNNo { get; set; }
        public string MobileNo { get; set; }
        public string EmailId { get; set; }
        public string RegisterDate { get; set; }
        public List<string> FilePaths { get; set; }
    }
}
