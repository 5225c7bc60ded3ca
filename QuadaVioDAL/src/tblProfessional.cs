/*
 * Entity for one herbal professional row, with no constructor or navigation collection, unlike
 * tblDoctor and tblPatient. It is the only one of the three that carries Country, and the tests
 * report and count only rows with Status true, filtering the range on CreatedDate.
 */
using System;

namespace QuadaVio.DAL
{
    public partial class tblProfessional
    {
        /// <summary>
        /// Maps a herbal professional row; AssociationNo is the professional body's registration
        /// number.
        /// </summary>
        public long ProfId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; }
        public Nullable<System.DateTime> DOB { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Location { get; set; }
        public string Country { get; set; }
        public string MobileNo { get; set; }
        public string EmailId { get; set; }
        public string AssociationNo { get; set; }
        public bool Status { get; set; }
        public System.DateTime CreatedDate { get; set; }
    }
}
