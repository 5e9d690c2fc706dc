/*
 * Two pairing bases: crossed-axis helical meshing (0, the default) or equal normal base pitch (1).
 */
using System.ComponentModel.DataAnnotations;

namespace Ixritra.Client.Global.Enumerations
{
    public enum ZI_PairTheory
    {
        [Display(Name = "交错轴系啮合")]
        CrossedHelicalGears = 0,

        [Display(Name = "法基节相等")]
        BasePitchEquality = 1,
    }
}
