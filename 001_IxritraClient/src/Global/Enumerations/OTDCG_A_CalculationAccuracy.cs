/*
 * Zero, one or two decimal places, each valued 10 to that power; for example, Tenth = 10 shows
 * 0.0.
 */
using System.ComponentModel.DataAnnotations;

namespace Ixritra.Client.Global.Enumerations
{
    public enum OTDCG_A_CalculationAccuracy
    {
        [Display(Name = "0")]
        One = 1,

        [Display(Name = "0.0")]
        Tenth = 10,

        [Display(Name = "0.00")]
        Hundredth = 100,
    }
}
