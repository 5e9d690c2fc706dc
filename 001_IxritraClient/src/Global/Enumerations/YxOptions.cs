/*
 * Three material groups valued 1 to 3; group 3 covers grey and ferritic nodular cast iron.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum YxOptions
    {
        [Display(Name = "1. 结构钢、调质钢、球墨铸铁（珠光体，贝氏体）、珠光体可锻铸铁")]
        First = 1,

        [Display(Name = "2. 渗碳淬火钢、火焰淬火和全齿廓感应淬火的钢、渗氮钢或碳氮共渗钢")]
        Second = 2,

        [Display(Name = "3. 灰铸铁和球墨铸铁（铁素体）")]
        Third = 3,
    }
}
