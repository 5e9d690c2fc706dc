/*
 * Four overlapping ranges, 25~55 through 60~80, numbered 1 to 4. The bounds exist only in the
 * Display names.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum XbOptions
    {
        [Display(Name = "25~55")]
        First = 1,

        [Display(Name = "35~65")]
        Second = 2,

        [Display(Name = "50~70")]
        Third = 3,

        [Display(Name = "60~80")]
        Fourth = 4,
    }
}
