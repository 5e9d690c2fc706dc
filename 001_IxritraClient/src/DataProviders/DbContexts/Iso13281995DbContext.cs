/*
 * Entity Framework Core context over the SQLite accuracy database at Iso13281995DataPath with six
 * tables. OnConfiguring checks that the file exists before configuring SQLite. If it is missing,
 * it logs a fatal message and throws FileNotFoundException, which surfaces on the first operation
 * that configures the context.
 */
using System.IO;
using System.Reflection;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models.AccuracyModels;
using Microsoft.EntityFrameworkCore;
using NLog;

namespace Ixritra.Client.DataProviders.DbContexts
{
    [Obfuscation]
    public sealed class Iso13281995DbContext : DbContext
    {
        public DbSet<Fa> Fas { get; set; }

        public DbSet<Fb> Fbs { get; set; }

        public DbSet<Ffa> Ffas { get; set; }

        public DbSet<Fp> Fps { get; set; }

        public DbSet<Fpt> Fpts { get; set; }

        public DbSet<Fr> Frs { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            if (!File.Exists(ConstantValues.Iso13281995DataPath))
            {
                Logger.Fatal("在路径{0}下找不到精度数据库文件.", ConstantValues.Iso13281995DataPath);
                throw new FileNotFoundException("找不到精度数据库文件.");
            }
            optionsBuilder.UseSqlite("Data Source=" + ConstantValues.Iso13281995DataPath);
        }

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
    }
}
