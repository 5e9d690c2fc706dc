/*
 * Seven material groups valued 1 to 7, spanning structural, tempered, nodular and cast irons,
 * case-hardened, nitrided and carbonitrided steels. Each label's leading number equals the value.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum YaOptions
    {
        [Display(Name = "1. 结构钢")]
        First = 1,

        [Display(Name = "2. 调质钢")]
        Second = 2,

        [Display(Name = "3. 珠光体和贝氏体球墨铸铁")]
        Third = 3,

        [Display(Name = "4. 铸铁")]
        Fourth = 4,

        [Display(Name = "5. 铁素体球墨铸铁")]
        Fifth = 5,

        [Display(Name = "6. 渗碳淬火钢或渗氮钢")]
        Sixth = 6,

        [Display(Name = "7. 碳氮共渗钢")]
        Seventh = 7,
    }
}
