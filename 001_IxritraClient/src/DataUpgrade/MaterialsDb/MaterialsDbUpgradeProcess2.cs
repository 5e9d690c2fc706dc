/*
 * Restores the materials database from the bundled backup file when it has no Materials table, by
 * copying the backup over DbPath during PreUpgrade.
 */
using System.IO;
using NLog;

namespace Ixritra.Client.DataUpgrade.MaterialsDb
{
    public class MaterialsDbUpgradeProcess2 : DbUpgradeProcess
    {
        #region Fields

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Properties

        public override string DbPath => Global.ConstantValues.MaterialsDataPath;

        public override bool NeedUpgrade => !HasTable("Materials");

        #endregion

        #region Methods

        protected override void PreUpgrade()
        {
            base.PreUpgrade();

            // A missing backup is logged as fatal and stops the upgrade with
            // FileNotFoundException. Otherwise File.Copy overwrites any existing file at DbPath.
            if (!File.Exists(Global.ConstantValues.BackupMaterialsDataPath))
            {
                Logger.Fatal("在路径{0}下找不到默认材料数据库文件.", Global.ConstantValues.BackupMaterialsDataPath);
                throw new FileNotFoundException("找不到默认材料数据库文件.");
            }

            File.Copy(Global.ConstantValues.BackupMaterialsDataPath, DbPath, true);
        }

        #endregion
    }
}
