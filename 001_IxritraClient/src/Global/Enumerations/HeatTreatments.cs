/*
 * Four heat treatments stored as 0 to 3 with Chinese labels: quenching, quenching with
 * high-temperature tempering, carburizing and nitriding.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum HeatTreatments
    {
        [Display(Name = "淬火")]
        Quenching = 0,

        [Display(Name = "调质")]
        DuenchingAndHighTemperatureTempering = 1,

        [Display(Name = "渗碳")]
        Carburizing = 2,

        [Display(Name = "渗氮")]
        Nitriding = 3,
    }
}
