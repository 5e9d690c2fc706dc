/*
 * Accuracy grades 5 to 9 only, each valued as its grade number. With no zero member, default(enum)
 * is not a named grade.
 */
using System.ComponentModel.DataAnnotations;

namespace Ixritra.Client.Global.Enumerations
{
    public enum OneToothDifferenceCycloidalGearAccuracyGrades
    {
        [Display(Name = "5级")]
        Q5 = 5,

        [Display(Name = "6级")]
        Q6 = 6,

        [Display(Name = "7级")]
        Q7 = 7,

        [Display(Name = "8级")]
        Q8 = 8,

        [Display(Name = "9级")]
        Q9 = 9,
    }
}
