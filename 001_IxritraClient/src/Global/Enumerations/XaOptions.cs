/*
 * Four ranges numbered 1 to 4: 30~60, 40~70, 55~75 and 65~85. The ranges overlap, and 0 is
 * unnamed.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum XaOptions
    {
        [Display(Name = "30~60")]
        First = 1,

        [Display(Name = "40~70")]
        Second = 2,

        [Display(Name = "55~75")]
        Third = 3,

        [Display(Name = "65~85")]
        Fourth = 4,
    }
}
