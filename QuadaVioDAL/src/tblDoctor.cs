/*
 * Entity for one doctor row, a partial class whose navigation collection links a doctor to its
 * appointments. In the tests, reports and totals count only rows with Status true. The doctor
 * report and the pending list split on ApprovedState, and the flattened DAL row turns DOB and
 * Experience into strings.
 */
using System;
using System.Collections.Generic;

namespace QuadaVio.DAL
{
    public partial class tblDoctor
    {
        public tblDoctor()
        {
            // Starts as an empty set, so a doctor built in code can take appointments without a
            // null check.
            this.tblAppointments = new HashSet<tblAppointment>();
        }
    
        /// <summary>
        /// Maps a doctor row; ApprovedState stays false until the administrator approves the
        /// registration.
        /// </summary>
        public long DoctorId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; }
        public Nullable<System.DateTime> DOB { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Location { get; set; }
        public Nullable<int> Experience { get; set; }
        public string PrimaryHealthFacility { get; set; }
        public int SpecialityId { get; set; }
        public string MCDNNo { get; set; }
        public string MobileNo { get; set; }
        public string EmailID { get; set; }
        public bool Status { get; set; }
        public bool ApprovedState { get; set; }
        public string ApprovedBy { get; set; }
        public Nullable<System.DateTime> ApprovedDate { get; set; }
        public System.DateTime CreatedDate { get; set; }
        public string ModifiedBy { get; set; }
        public Nullable<System.DateTime> ModifiedDate { get; set; }
    
        public virtual ICollection<tblAppointment> tblAppointments { get; set; }
    }
}
