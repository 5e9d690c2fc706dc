/*
 * Three material groups valued 1 to 3. Each Display number prefix matches its value, and
 * structural steel here is group 2.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum YRrelTOptions
    {
        [Display(Name = "1. 调质钢、球墨铸铁（珠光体，贝氏体）、渗碳淬火钢、火焰淬火和全齿廓感应淬火的钢和球墨铸铁")]
        First = 1,

        [Display(Name = "2. 结构钢")]
        Second = 2,

        [Display(Name = "3. 灰铸铁和球墨铸铁（铁素体），渗氮的渗氮钢、调质钢")]
        Third = 3,
    }
}
