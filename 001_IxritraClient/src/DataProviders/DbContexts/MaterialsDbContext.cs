/*
 * Entity Framework Core context over the SQLite materials database. Unlike the other contexts, a
 * missing file is not fatal: OnConfiguring restores it from the backup copy and then opens it.
 */
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models;
using Microsoft.EntityFrameworkCore;
using NLog;
using System.IO;

namespace Ixritra.Client.DataProviders.DbContexts
{
    public sealed class MaterialsDbContext : DbContext
    {
        public DbSet<Material> Materials { get; set; }

        /// <summary>
        /// Copies the backup over the working file with overwrite on, discarding any changes in it;
        /// throws FileNotFoundException if the backup is missing.
        /// </summary>
        public static void Reset()
        {
            if (!File.Exists(ConstantValues.BackupMaterialsDataPath))
            {
                Logger.Fatal("在路径{0}下找不到默认材料数据库文件.", ConstantValues.BackupMaterialsDataPath);
                throw new FileNotFoundException("找不到默认材料数据库文件.");
            }
            File.Copy(ConstantValues.BackupMaterialsDataPath, ConstantValues.MaterialsDataPath, true);
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            if (!File.Exists(ConstantValues.MaterialsDataPath))
            {
                Logger.Error("在路径{0}下找不到材料数据库文件, 即将恢复成材料库.", ConstantValues.MaterialsDataPath);
                // If the backup is also missing, Reset throws here and configuration fails.
                Reset();
                Logger.Info("材料数据库恢复成功.");
            }

            optionsBuilder.UseSqlite("Data Source=" + ConstantValues.MaterialsDataPath);
        }

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
    }
}
