/*
 * Four operating regions in order, numbered 0 to 3 with Chinese labels: subcritical, main
 * resonance, transition and supercritical.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum Regions
    {
        [Display(Name = "亚临界区")]
        SubcriticalRegion = 0,

        [Display(Name = "主共振区")]
        MainResonanceRegion = 1,

        [Display(Name = "过渡区")]
        TransitionRegion = 2,

        [Display(Name = "超临界区")]
        SupercriticalRegion = 3,
    }
}
