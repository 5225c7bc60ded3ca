/*
 * Entity Framework 6 context that exposes nine tables as DbSets. DataRepository creates and
 * disposes one instance per method call, so no context is shared across calls.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace QuadaVio.DAL
{
    public partial class RalvorioDBEntities : DbContext
    {
        /// <summary>
        /// "name=" makes Entity Framework take the connection string of that name from the
        /// application configuration and fail if none exists.
        /// </summary>
        public RalvorioDBEntities()
            : base("name=RalvorioDBEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // This hook runs only when Entity Framework builds the model by Code First. Throwing
            // here means the mapping must come from model metadata named in the connection string.
            throw new UnintentionalCodeFirstException();
        }
    
        public DbSet<tblAppointmentStatu> tblAppointmentStatus { get; set; }
        public DbSet<tblFileUpload> tblFileUploads { get; set; }
        public DbSet<tblSpeciality> tblSpecialities { get; set; }
        public DbSet<tblUser> tblUsers { get; set; }
        public DbSet<tblUserType> tblUserTypes { get; set; }
        public DbSet<tblProfessional> tblProfessionals { get; set; }
        public DbSet<tblAppointment> tblAppointments { get; set; }
        public DbSet<tblDoctor> tblDoctors { get; set; }
        public DbSet<tblPatient> tblPatients { get; set; }
    }
}
