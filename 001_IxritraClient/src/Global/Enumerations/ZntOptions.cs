/*
 * Four material groups valued 1 to 4. Groups 1 and 2 list the same materials and differ only in
 * whether pitting is permitted.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum ZntOptions
    {
        [Display(Name = "1. 允许一定点蚀的调质钢、结构钢、球墨铸铁（珠光体、贝氏体）、珠光体可锻铸铁、渗碳淬火的渗碳钢、感应淬火或火焰淬火的钢和球墨铸铁")]
        First = 1,

        [Display(Name = "2. 不允许点蚀的调质钢、结构钢、球墨铸铁（珠光体、贝氏体）、珠光体可锻铸铁、渗碳淬火的渗碳钢、感应淬火或火焰淬火的钢和球墨铸铁")]
        Second = 2,

        [Display(Name = "3. 灰铸铁、球墨铸铁（铁素体），渗氮处理的渗氮钢、调质钢、渗碳钢")]
        Third = 3,

        [Display(Name = "4. 碳氮共渗处理的调质钢、渗碳钢")]
        Fourth = 4,
    }
}
