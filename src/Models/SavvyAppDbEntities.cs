/*
 * Entity Framework context that reads its connection and model from the SavvyAppDbEntities
 * configuration entry and exposes the Admins and Packages sets.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace SavyMobileSS.Models
{
    public class SavvyAppDbEntities : DbContext
    {
        public SavvyAppDbEntities()
            : base("name=SavvyAppDbEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing here stops a model being built from these classes, so the mapping must come
            // from the entry's metadata.
            throw new UnintentionalCodeFirstException();
        }

        public DbSet<Admin> Admins { get; set; }
        public DbSet<Package> Packages { get; set; }
    }
}
