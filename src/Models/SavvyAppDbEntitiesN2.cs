/*
 * Entity Framework context that reads its connection and model from the SavvyAppDbEntitiesN2
 * entry, and it is the one the package controllers query.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace SavyMobileSS.Models
{
    public class SavvyAppDbEntitiesN2 : DbContext
    {
        public SavvyAppDbEntitiesN2()
            : base("name=SavvyAppDbEntitiesN2")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing here blocks Code First model building, so the named connection string must
            // carry the model metadata.
            throw new UnintentionalCodeFirstException();
        }

        public DbSet<Admin> Admins { get; set; }
        public DbSet<Package> Packages { get; set; }
    }
}
