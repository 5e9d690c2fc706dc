/*
 * Helix hand: left is 0 and the default, right is 1.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum LeftRight
    {
        [Display(Name = "左旋")]
        Left = 0,

        [Display(Name = "右旋")]
        Right = 1,
    }
}
