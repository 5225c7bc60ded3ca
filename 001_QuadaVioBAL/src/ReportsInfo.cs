namespace QuadaVio.BAL
{
    /// <summary>
    /// Flattened appointment row for reports. Names are pre-joined, and both dates are strings in
    /// yyyy-MM-dd HH:mm:ss format.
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
    /// Holds all-time totals from GetTotalStatCount. Every count defaults to 0 when the repository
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
    /// Groups counts for three windows that all end at today's 23:59:59. Week starts 7 days back
    /// and month starts 30 days back, so the windows overlap and month is at least week, which is
    /// at least today.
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
}
