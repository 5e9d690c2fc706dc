/*
 * Allowed gear ratio deviation bands of ±5%, ±10%, ±15% and ±20%, indexed 0 to 3. The values are
 * positions, not percentages.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum GearRatioErrorGrades
    {
        [Display(Name = "±5%")]
        FivePercent = 0,

        [Display(Name = "±10%")]
        TenPercent = 1,

        [Display(Name = "±15%")]
        FifteenPercent = 2,

        [Display(Name = "±20%")]
        TwentyPercent = 3,
    }
}
