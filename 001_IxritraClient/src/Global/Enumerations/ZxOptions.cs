/*
 * Three material groups valued 1 to 3: structural and tempered steels, nitrided steels, then
 * surface-hardened steels.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Enumerations
{
    [Obfuscation]
    public enum ZxOptions
    {
        [Display(Name = "1. 结构钢、调质钢")]
        First = 1,

        [Display(Name = "2. 短时间液体渗氮钢、气体渗氮钢")]
        Second = 2,

        [Display(Name = "3. 渗碳淬火刚、感应或火焰淬火表面硬化钢")]
        Third = 3,
    }
}
