/*
 * Standard design is 0 and the default; 1 optimizes toward minimum worm tooth thickness.
 */
using System.ComponentModel.DataAnnotations;

namespace Ixritra.Client.Global.Enumerations
{
    public enum ZiOptimizationGoals
    {
        [Display(Name = "标准")]
        Standard = 0,

        [Display(Name = "以蜗杆最小齿厚为优化目标")]
        MinimumThicknessOfWorm = 1,
    }
}
