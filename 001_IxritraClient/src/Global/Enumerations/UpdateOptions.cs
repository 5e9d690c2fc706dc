/*
 * Update preference: notify when a new version is available (0, the default) or disable automatic
 * updates (1).
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum UpdateOptions
    {
        [Display(Name = "有更新时通知我")]
        NotifyWhenNewVersionAvailable = 0,

        [Display(Name = "不要自动更新")]
        DisableAutoUpdate = 1,
    }
}
