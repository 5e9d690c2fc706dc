/*
 * Offers one to six decimal places, and each value is 10 to that power; for example, _3 = 1000
 * pairs with the format 0.000.
 */
using System.ComponentModel.DataAnnotations;

namespace Ixritra.Client.Global.Enumerations
{
    public enum CalculationAccuracy
    {
        [Display(Name = "0.0")]
        _1 = 10,

        [Display(Name = "0.00")]
        _2 = 100,

        [Display(Name = "0.000")]
        _3 = 1000,

        [Display(Name = "0.0000")]
        _4 = 10000,

        [Display(Name = "0.00000")]
        _5 = 100000,

        [Display(Name = "0.000000")]
        _6 = 1000000,
    }
}
