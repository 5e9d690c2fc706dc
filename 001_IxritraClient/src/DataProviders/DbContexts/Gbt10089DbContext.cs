/*
 * Entity Framework Core context over the SQLite accuracy database for the four tables below.
 * OnConfiguring, run when the context is first used, checks that the file exists and logs and
 * throws FileNotFoundException if it does not. A missing file therefore fails with an error
 * instead of being opened as a new empty database.
 */
using System.IO;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models.WormAccuracyModels;
using Microsoft.EntityFrameworkCore;
using NLog;

namespace Ixritra.Client.DataProviders.DbContexts
{
    public sealed class Gbt10089DbContext : DbContext
    {
        public DbSet<Ff1> Ff1s { get; set; }
        
        public DbSet<FhL> FhLs { get; set; }

        public DbSet<Fpx> Fpxs { get; set; }

        public DbSet<Fr> Frs { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            if (!File.Exists(ConstantValues.Gbt10089DataPath))
            {
                Logger.Fatal("在路径{0}下找不到精度数据库文件.", ConstantValues.Gbt10089DataPath);
                throw new FileNotFoundException("找不到精度数据库文件.");
            }

            optionsBuilder.UseSqlite("Data Source=" + ConstantValues.Gbt10089DataPath);
        }

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
    }
}
