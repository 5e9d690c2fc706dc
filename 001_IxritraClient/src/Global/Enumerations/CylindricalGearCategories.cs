/*
 * Distinguishes external gears (0, the default) from internal gears (1), with Chinese Display
 * labels.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum CylindricalGearCategories
    {
        [Display(Name = "外齿轮")]
        ExternalGear = 0,

        [Display(Name = "内齿轮")]
        InternalGear = 1,
    }
}
