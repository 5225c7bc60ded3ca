/*
 * Entity for one appointment row, holding scalar ids for its patient, doctor, speciality and
 * status, the scheduled date, notes and audit fields. DataRepository filters on CreatedDate and
 * looks up related rows by these ids rather than through the navigation properties.
 */
using System;
using System.Data.Entity;

namespace QuadaVio.DAL
{
    public partial class tblAppointment
    {
        public long AppointId { get; set; }
        public long PatientId { get; set; }
        public long DoctorId { get; set; }
        public int SpecialityId { get; set; }
        public System.DateTime ScheduledDate { get; set; }
        public string ScheduledBy { get; set; }
        public string Notes { get; set; }
        public int StatusId { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedDate { get; set; }
        public string ModifiedBy { get; set; }
        /// <summary>
        /// Null until a modification is recorded, while CreatedDate is always required.
        /// </summary>
        public Nullable<System.DateTime> ModifiedDate { get; set; }
    
        /// <summary>
        /// Virtual, so Entity Framework can substitute proxies that load the related row on first
        /// access when lazy loading is on.
        /// </summary>
        public virtual tblAppointmentStatu tblAppointmentStatu { get; set; }
        public virtual tblSpeciality tblSpeciality { get; set; }
        public virtual tblDoctor tblDoctor { get; set; }
        public virtual tblPatient tblPatient { get; set; }
    }
}
