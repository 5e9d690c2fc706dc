/*
 * Runs the processes from Processes in the order they are yielded, calling Upgrade only on those
 * whose NeedUpgrade is true when reached, so later processes see earlier results.
 */
using System.Collections.Generic;

namespace Ixritra.Client.DataUpgrade
{
    public abstract class DbUpgradeManagement
    {
        #region Properties
        protected abstract IEnumerable<DbUpgradeProcess> Processes { get; }
        #endregion

        #region Public Methods

        public void Upgrade()
        {
            foreach (var process in Processes)
            {
                if (process.NeedUpgrade)
                {
                    process.Upgrade();
                }
            }
        }

        #endregion
    }
}
