/*
 * Three rating outcomes valued 0 to 2, with Qualified as the default when unset.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum Ratings
    {
        //合格
        Qualified = 0,

        //待定
        Undetermined = 1,

        //不合格
        Unqualified = 2,
    }
}
