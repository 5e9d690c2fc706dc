/*
 * Entity Framework Core context over the SQLite hardness database with one table. It refuses to
 * configure when the file is absent, logging a fatal message and throwing FileNotFoundException.
 */
using System.IO;
using System.Reflection;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models;
using Microsoft.EntityFrameworkCore;
using NLog;

namespace Ixritra.Client.DataProviders.DbContexts
{
    [Obfuscation]
    public sealed class HardnessesDbContext : DbContext
    {
        public DbSet<Hardness> Hardnesses { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            if (!File.Exists(ConstantValues.HardnessesDataPath))
            {
                Logger.Fatal("在路径{0}下找不到硬度数据库文件.", ConstantValues.HardnessesDataPath);
                throw new FileNotFoundException("找不到硬度数据库文件.");
            }
            optionsBuilder.UseSqlite($"Data Source={ConstantValues.HardnessesDataPath}");
        }

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
    }
}
