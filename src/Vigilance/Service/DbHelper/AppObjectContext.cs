/*
 * Entity Framework Core context on PostgreSQL that maps User, Branch and Permission, which
 * repositories reach through IDbContext.Set.
 */
using System.Configuration;
using Microsoft.EntityFrameworkCore;
using Vigilance.DTO;

namespace Vigilance.Service.DbHelper
{
    public class AppObjectContext : DbContext, IDbContext
    {
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Without an AppObjectContext connection string entry the lookup is null, and this
            // line throws on first use.
            optionsBuilder.UseNpgsql(ConfigurationManager.ConnectionStrings["AppObjectContext"].ConnectionString);
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<User>();
            modelBuilder.Entity<Branch>();
            modelBuilder.Entity<Permission>();
        }
    }
}
