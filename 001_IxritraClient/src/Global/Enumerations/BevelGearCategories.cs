/*
 * Names five bevel gear types, numbered 0 to 4 with Chinese Display labels: straight, zero,
 * spiral, helical and other curved-tooth.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum BevelGearCategories
    {
        [Display(Name = "直齿锥齿轮")]
        StraightBevelGear = 0,

        [Display(Name = "零度弧齿锥齿轮")]
        ZeroBevelGear = 1,

        [Display(Name = "弧齿锥齿轮")]
        SpiralBevelGear = 2,

        [Display(Name = "斜齿锥齿轮")]
        HelicalBevelGear = 3,

        [Display(Name = "其他曲线齿锥齿轮")]
        OtherCurvedToothBevelGear = 4,
    }
}
