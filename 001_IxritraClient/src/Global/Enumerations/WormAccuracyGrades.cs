/*
 * Worm accuracy grades 1 to 12 under GB/T 10089, with Display names giving the grade and the
 * standard.
 */
using System.ComponentModel.DataAnnotations;

namespace Ixritra.Client.Global.Enumerations
{
    public enum WormAccuracyGrades
    {
        /// <summary>
        /// Each value is the grade minus one, unlike the other grade enums: Q1 = 0 and Q7 = 6.
        /// Casting a member to int therefore never yields the grade itself.
        /// </summary>
        [Display(Name = "1级 GB/T 10089")]
        Q1 = 0,

        [Display(Name = "2级 GB/T 10089")]
        Q2 = 1,

        [Display(Name = "3级 GB/T 10089")]
        Q3 = 2,

        [Display(Name = "4级 GB/T 10089")]
        Q4 = 3,

        [Display(Name = "5级 GB/T 10089")]
        Q5 = 4,

        [Display(Name = "6级 GB/T 10089")]
        Q6 = 5,

        [Display(Name = "7级 GB/T 10089")]
        Q7 = 6,

        [Display(Name = "8级 GB/T 10089")]
        Q8 = 7,

        [Display(Name = "9级 GB/T 10089")]
        Q9 = 8,

        [Display(Name = "10级 GB/T 10089")]
        Q10 = 9,

        [Display(Name = "11级 GB/T 10089")]
        Q11 = 10,

        [Display(Name = "12级 GB/T 10089")]
        Q12 = 11,
    }
}
