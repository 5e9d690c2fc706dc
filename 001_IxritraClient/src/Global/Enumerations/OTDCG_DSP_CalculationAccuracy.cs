/*
 * Three precision levels; One = 1 keeps whole numbers, and each format string shows the matching
 * decimals.
 */
using System.ComponentModel.DataAnnotations;

namespace Ixritra.Client.Global.Enumerations
{
    public enum OTDCG_DSP_CalculationAccuracy
    {
        [Display(Name = "0")]
        One = 1,

        [Display(Name = "0.0")]
        Tenth = 10,

        [Display(Name = "0.00")]
        Hundredth = 100,
    }
}
