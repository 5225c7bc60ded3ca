/*
 * Speciality lookup. SpecialityId matches doctors and appointments, SpecialityName is copied into
 * reports, and the constructor starts tblAppointments as an empty set.
 */
using System.Collections.Generic;

namespace QuadaVio.DAL
{
    public partial class tblSpeciality
    {
        public tblSpeciality()
        {
            this.tblAppointments = new HashSet<tblAppointment>();
        }
    
        public int SpecialityId { get; set; }
        public string SpecialityName { get; set; }
    
        public virtual ICollection<tblAppointment> tblAppointments { get; set; }
    }
}
