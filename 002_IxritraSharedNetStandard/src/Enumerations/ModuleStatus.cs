using Ixritra.Shared.NetStandard.Attributes;

namespace Ixritra.Shared.NetStandard.Enumerations
{
    /// <summary>
    /// Module states: CreateNew gives Free to free modules, and otherwise Pending, Paid or Expired
    /// from the expiration time.
    /// </summary>
    public enum ModuleStatus
    {
        [Display("免费")]
        Free = 0,

        [Display("未购买")]
        Pending = 1,

        [Display("已购买")]
        Paid = 2,

        [Display("已过期")]
        Expired = 3
    }
}
