/*
 * Entity Framework Core context that maps MaterialV1 entities onto the same materials file as
 * MaterialsDbContext, without checking for or restoring the file first.
 */
using NLog;
using Microsoft.EntityFrameworkCore;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.DataProviders.DbContexts
{
    public sealed class MaterialsDbContextV1 : DbContext
    {
        public DbSet<MaterialV1> Materials { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite("Data Source=" + ConstantValues.MaterialsDataPath);
        }

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
    }
}
