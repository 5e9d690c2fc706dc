/*
 * Four message severities in rising order: information 0, warning 1, error 2 and fatal 3. A
 * numeric comparison therefore ranks them.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum MessageLevels
    {
        [Display(Name = "提示")]
        Information = 0,

        [Display(Name = "警告")]
        Warning = 1,

        [Display(Name = "错误")]
        Error = 2,

        [Display(Name = "严重错误")]
        Fatal = 3,
    }
}
