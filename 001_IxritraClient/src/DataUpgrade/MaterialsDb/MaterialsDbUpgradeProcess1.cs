/*
 * Creates the materials database when its file is missing: NeedUpgrade is true only then, and
 * PreUpgrade copies the backup file over DbPath before the base Upgrade opens it.
 */
using System.IO;
using NLog;
using Ixritra.Client.Global;

namespace Ixritra.Client.DataUpgrade.MaterialsDb
{
    public class MaterialsDbUpgradeProcess1 : DbUpgradeProcess
    {
        #region Constants and Fields
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        #endregion
        #region Properties

        public override string DbPath => ConstantValues.MaterialsDataPath;

        public override bool NeedUpgrade => !HasDatabase();

        #endregion

        #region Protected Methods

        protected override void PreUpgrade()
        {
            base.PreUpgrade();

            // A missing backup is logged as fatal and throws FileNotFoundException, which stops
            // Upgrade before any connection is opened.
            if (!File.Exists(ConstantValues.BackupMaterialsDataPath))
            {
                Logger.Fatal("在路径{0}下找不到默认材料数据库文件.", ConstantValues.BackupMaterialsDataPath);
                throw new FileNotFoundException("找不到默认材料数据库文件.");
            }

            File.Copy(ConstantValues.BackupMaterialsDataPath, DbPath, true);
        }

        #endregion
    }
}
