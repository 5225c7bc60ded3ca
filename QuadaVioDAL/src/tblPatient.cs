/*
 * Entity for one patient row, linked to its appointments through tblAppointments. Status decides
 * whether the row counts in reports and totals, and CreatedDate is the value that the report range
 * and the day, week and month counts test.
 */
using System;
using System.Collections.Generic;

namespace QuadaVio.DAL
{
    public partial class tblPatient
    {
        public tblPatient()
        {
            // Empty set rather than null, so adding to a new patient's appointments needs no
            // check.
            this.tblAppointments = new HashSet<tblAppointment>();
        }
    
        public long PatientId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; }
        public Nullable<System.DateTime> DOB { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Location { get; set; }
        public string MobileNo { get; set; }
        public string EmailId { get; set; }
        public string BloodGroup { get; set; }
        public string Height { get; set; }
        public string Weight { get; set; }
        public string HIVStatus { get; set; }
        public bool Status { get; set; }
        public System.DateTime CreatedDate { get; set; }
    
        public virtual ICollection<tblAppointment> tblAppointments { get; set; }
    }
}
