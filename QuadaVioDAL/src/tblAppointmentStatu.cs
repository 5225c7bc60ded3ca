/*
 * Status lookup row. StatusId matches tblAppointment.StatusId, and Status is the text that
 * GetAppointmentSummary filters on and reports.
 */
using System.Collections.Generic;

namespace QuadaVio.DAL
{
    public partial class tblAppointmentStatu
    {
        public tblAppointmentStatu()
        {
            this.tblAppointments = new HashSet<tblAppointment>();
        }
    
        public int StatusId { get; set; }
        public string Status { get; set; }
    
        public virtual ICollection<tblAppointment> tblAppointments { get; set; }
    }
}
