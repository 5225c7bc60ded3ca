/*
 * Plain data-holder types that CommonHelper fills from repository records and hands to callers:
 * one row type each for appointments and for doctor, patient and herbal registrations, plus two
 * count holders. They carry no logic of their own. Dates, and measures such as Experience, Height
 * and Weight, are held as strings, either formatted by CommonHelper or taken from the repository
 * as given.
 */
namespace QuadaVio.BAL
{
    /// <summary>
    /// One appointment row as built by GetAppointmentSummary; the names are already joined first
    /// and last, and both dates are text in yyyy-MM-dd HH:mm:ss form.
    /// </summary>
    public class BAL_AppointmentInfo
    {
        public long AppointId { get; set; }
        public string PatientName { get; set; }
        public string PatientLocation { get; set; }
        public string DoctorName { get; set; }
        public string DoctorLocation { get; set; }
        public string Speciality { get; set; }
        public string ScheduleDate { get; set; }
        public string ScheduleStatus { get; set; }
        public string RequestDate { get; set; }
    }

    /// <summary>
    /// Holds all-time totals from GetTotalStatCount, which gives null instead when the repository
    /// call fails.
    /// </summary>
    public class BAL_TodayStatCounts
    {
        public int PatientsCount { get; set; }
        public int DoctorsCount { get; set; }
        public int HerbalsCount { get; set; }
        public int AppointsCount { get; set; }
    }

    /// <summary>
    /// Filled by GetSummaryStatCount in three groups of four. Today, Week and Month each come from
    /// a separate repository call over a window ending at 23:59:59 today. The whole object comes
    /// back null if any of the calls fails.
    /// </summary>
    public class BAL_SummaryStatCounts
    {
        public int TodayPatientsCount { get; set; }
        public int TodayDoctorsCount { get; set; }
        public int TodayHerbalsCount { get; set; }
        public int TodayAppointsCount { get; set; }

        public int WeekPatientsCount { get; set; }
        public int WeekDoctorsCount { get; set; }
        public int WeekHerbalsCount { get; set; }
        public int WeekAppointsCount { get; set; }

        public int MonthPatientsCount { get; set; }
        public int MonthDoctorsCount { get; set; }
        public int MonthHerbalsCount { get; set; }
        public int MonthAppointsCount { get; set; }

    }

    /// <summary>
    /// Doctor registration row for the pending list and the report. The properties keep the order
    /// of CommonHelper's mapping, so FilePath1 is the 14th column (cell 13) of a bound grid.
    /// </summary>
    public class BAL_DoctorRegInfo
    {
        public long DoctorId { get; set; }
        public string Name { get; set; }
        public string Gender { get; set; }
        /// <summary>
        /// Assigned straight from the repository row, so its text form is whatever the repository
        /// gives.
        /// </summary>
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
        /// <summary>
        /// FilePath1 to FilePath3 are set only by the pending-registration mapping; the
        /// registration report leaves them null.
        /// </summary>
        public string FilePath1 { get; set; }
        public string FilePath2 { get; set; }
        public string FilePath3 { get; set; }
        /// <summary>
        /// Set only by the registration report; it stays null in the pending list.
        /// </summary>
        public string RegisterDate { get; set; }
    }

    /// <summary>
    /// Patient registration row for the report.
    /// </summary>
    public class BAL_PatientRegInfo
    {
        public long PatientId { get; set; }
        public string Name { get; set; }
        public string Gender { get; set; }
        /// <summary>
        /// Filled from the repository value's ToString, unlike the DOB of the doctor and herbal
        /// rows.
        /// </summary>
        public string DOB { get; set; }
        public string Address { get; set; }
        public string Location { get; set; }
        public string Country { get; set; }
        public string MobileNo { get; set; }
        public string EmailId { get; set; }
        public string BloodGroup { get; set; }
        public string Height { get; set; }
        public string Weight { get; set; }
        public string HIVStatus { get; set; }
        public string RegisterDate { get; set; }
    }

    /// <summary>
    /// Herbal professional registration row for the report.
    /// </summary>
    public class BAL_HerbalRegInfo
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
