/*
 * Four material groups valued 1 to 4, each label starting with its own value; carbonitrided steels
 * form group 4.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum YntOptions
    {
        [Display(Name = "1. 球墨铸铁（珠光体、贝氏体）、珠光体可锻铸铁、调质钢")]
        First = 1,

        [Display(Name = "2. 渗碳淬火的渗碳钢，火焰淬火、全齿廓感应淬火的钢，球墨铸铁")]
        Second = 2,

        [Display(Name = "3. 结构钢、渗氮处理的渗氮钢、调质钢、渗碳钢、灰铸铁、球墨铸铁（铁素体）")]
        Third = 3,

        [Display(Name = "4. 碳氮共渗的调质钢、渗碳钢")]
        Fourth = 4,
    }
}
