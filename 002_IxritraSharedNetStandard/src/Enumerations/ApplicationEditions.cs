/*
 * Product editions numbered 0 to 4, each tagged with a caption name that DisplayAttribute resolves
 * through CaptionResources.
 */
using Ixritra.Shared.NetStandard.Attributes;

namespace Ixritra.Shared.NetStandard.Enumerations
{
    public enum ApplicationEditions
    {
        [Display("免费版")]
        Free = 0,

        [Display("订阅版")]
        Personal = 1,

        [Display("专业版")]
        Professional = 2,

        [Display("企业版")]
        Enterprise = 3,

        [Display("软件型号$$$企业版服务器")]
        EnterpriseServer = 4
    }
}
