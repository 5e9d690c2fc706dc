/*
 * Ten cutter diameter choices whose integer values are only positions 0 to 9. The diameter itself
 * exists only as the Display name text.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum CutterDiameterOptions
    {
        /// <summary>
        /// Reading a member as a number gives its index, not its size; for example, Option3 is 3
        /// but shows 50.8.
        /// </summary>
        [Display(Name = "12.7")]
        Option0 = 0,

        [Display(Name = "27.94")]
        Option1 = 1,

        [Display(Name = "38.1")]
        Option2 = 2,

        [Display(Name = "50.8")]
        Option3 = 3,

        [Display(Name = "88.9")]
        Option4 = 4,

        [Display(Name = "152.4")]
        Option5 = 5,

        [Display(Name = "190.5")]
        Option6 = 6,

        [Display(Name = "228.6")]
        Option7 = 7,

        [Display(Name = "304.8")]
        Options8 = 8,

        [Display(Name = "457.2")]
        Options9 = 9,
    }
}
