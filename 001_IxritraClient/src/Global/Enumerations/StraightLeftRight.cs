/*
 * Tooth direction with a straight option: straight is 0, left hand 1 and right hand 2. Unlike in
 * LeftRight, Left here is 1.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum StraightLeftRight
    {
        [Display(Name = "直齿")]
        Straight = 0,

        [Display(Name = "左旋")]
        Left = 1,

        [Display(Name = "右旋")]
        Right = 2,
    }
}
