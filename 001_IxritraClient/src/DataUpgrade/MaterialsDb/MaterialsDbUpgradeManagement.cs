/*
 * Yields the materials database's upgrade processes in the order 1, 2, 3, creating new instances
 * each time Processes is enumerated.
 */
using System.Collections.Generic;

namespace Ixritra.Client.DataUpgrade.MaterialsDb
{
    public class MaterialsDbUpgradeManagement : DbUpgradeManagement
    {
        protected override IEnumerable<DbUpgradeProcess> Processes
        {
            get
            {
                yield return new MaterialsDbUpgradeProcess1();
                yield return new MaterialsDbUpgradeProcess2();
                yield return new MaterialsDbUpgradeProcess3();
            }
        }
    }
}
