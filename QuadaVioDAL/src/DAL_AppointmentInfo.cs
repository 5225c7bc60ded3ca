/*
 * Flat record of one appointment for reports, which GetAppointmentSummary fills from the
 * appointment row and its patient, doctor, speciality and status rows, keeping the dates as
 * DateTime values.
 */
using System;

namespace QuadaVio.DAL
{
    public class DAL_AppointmentInfo
    {
        public long AppointId { get; set; }
        public string PatientFirstName { get; set; }
        public string PatientLastName { get; set; }
        public string PatientLocation { get; set; }
        public string DoctorFirstName { get; set; }
        public string DoctorLastName { get; set; }
        public string DoctorLocation { get; set; }
        public string Speciality { get; set; }
        public DateTime ScheduleDate { get; set; }
        public string ScheduleStatus { get; set; }
        public DateTime RequestDate { get; set; }
    }
}
