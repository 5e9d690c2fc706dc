/*
 * Precision choices of whole, tenth or hundredth; the value is the scale factor, so Hundredth =
 * 100 goes with format 0.00.
 */
using System.ComponentModel.DataAnnotations;

namespace Ixritra.Client.Global.Enumerations
{
    public enum OTDCG_BC_CalculationAccuracy
    {
        [Display(Name = "0")]
        One = 1,

        [Display(Name = "0.0")]
        Tenth = 10,

        [Display(Name = "0.00")]
        Hundredth = 100,
    }
}
