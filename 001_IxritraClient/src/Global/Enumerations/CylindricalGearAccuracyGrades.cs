/*
 * Lists the thirteen cylindrical gear accuracy grades 0 to 12 under ISO 1328. Each integer value
 * equals its grade number. Each Display name pairs the grade with the standard.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum CylindricalGearAccuracyGrades
    {
        /// <summary>
        /// Q0 = 0 makes grade 0 the default value of the enum, so a field left unassigned holds
        /// grade 0.
        /// </summary>
        [Display(Name = "0级 ISO 1328")]
        Q0 = 0,

        [Display(Name = "1级 ISO 1328")]
        Q1 = 1,

        [Display(Name = "2级 ISO 1328")]
        Q2 = 2,

        [Display(Name = "3级 ISO 1328")]
        Q3 = 3,

        [Display(Name = "4级 ISO 1328")]
        Q4 = 4,

        [Display(Name = "5级 ISO 1328")]
        Q5 = 5,

        [Display(Name = "6级 ISO 1328")]
        Q6 = 6,

        [Display(Name = "7级 ISO 1328")]
        Q7 = 7,

        [Display(Name = "8级 ISO 1328")]
        Q8 = 8,

        [Display(Name = "9级 ISO 1328")]
        Q9 = 9,

        [Display(Name = "10级 ISO 1328")]
        Q10 = 10,

        [Display(Name = "11级 ISO 1328")]
        Q11 = 11,

        [Display(Name = "12级 ISO 1328")]
        Q12 = 12,
    }
}
