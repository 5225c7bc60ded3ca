/*
 * Four counters, one per kind of record, filled by GetTotalStatCount and GetSummaryStatCount; the
 * constructor sets each to zero, so any count left unset reads as 0.
 */
namespace QuadaVio.DAL
{
    public class DAL_TodayStatCounts
    {
        public int PatientsCount { get; set; }
        public int DoctorsCount { get; set; }
        public int HerbalsCount { get; set; }
        public int AppointsCount { get; set; }

        //Constructor init
        public DAL_TodayStatCounts()
        {
            this.PatientsCount = 0;
            this.DoctorsCount = 0;
            this.HerbalsCount = 0;
            this.AppointsCount = 0;
        }
    }
}
