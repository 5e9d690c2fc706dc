/*
 * Two rotation senses with Chinese labels: clockwise is 0 and the default, anticlockwise is 1.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum ClockwiseAnticlockwise
    {
        [Display(Name = "顺时针")]
        Clockwise = 0,

        [Display(Name = "逆时针")]
        Anticlockwise = 1,
    }
}
