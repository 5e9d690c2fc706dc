/*
 * Report export formats: Excel is 0 and the default, Pdf is 1.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum ReportFileType
    {
        Excel = 0,

        Pdf = 1,
    }
}
