// Models/KdsDbContext.cs
using Microsoft.EntityFrameworkCore;

namespace SelteNex
{
    public class KdsDbContext : DbContext
    {
        /// <summary>
        /// Set only by the constructor and passed to UseSqlServer in OnConfiguring.
        /// </summary>
        private readonly string? _connectionString;

        // runtime (Android)
        public KdsDbContext(string connectionString)
        {
            _connectionString = connectionString;
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Options configured elsewhere take precedence; only an unconfigured builder falls
            // back to SQL Server with the stored connection string.
            if (!optionsBuilder.IsConfigured)
            {
                optionsBuilder.UseSqlServer(_connectionString);
            }
        }
    }
}
