/*
 * Five material groups valued 1 to 5, from structural steel to grey and ferritic nodular cast
 * iron. Each Display name starts with its member's value.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum YDeltaRelTOptions
    {
        [Display(Name = "1. 结构钢")]
        First = 1,

        [Display(Name = "2. 调质钢、铸铁和球墨铸铁（珠光体，贝氏体）")]
        Second = 2,

        [Display(Name = "3. 渗碳淬火钢、火焰淬火和全齿廓感应淬火的钢、球墨铸铁")]
        Third = 3,

        [Display(Name = "4. 渗氮处理的渗氮钢、调质钢")]
        Fourth = 4,

        [Display(Name = "5. 灰铸铁和球墨铸铁（铁素体）")]
        Fifth = 5,
    }
}
