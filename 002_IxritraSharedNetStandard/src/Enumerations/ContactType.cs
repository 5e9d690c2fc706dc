using Ixritra.Shared.NetStandard.Attributes;

namespace Ixritra.Shared.NetStandard.Enumerations
{
    /// <summary>
    /// Stored as the Type of a contact record, so keep existing numbers stable.
    /// </summary>
    public enum ContactType
    {
        /// <summary>
        /// 购买咨询
        /// </summary>
        [Display("购买咨询")]
        PurchaseConsult = 0,

        /// <summary>
        /// 技术支持
        /// </summary>
        [Display("技术支持")]
        TechnicalSupport = 1,

        /// <summary>
        /// 合作洽谈
        /// </summary>
        [Display("合作洽谈")]
        CooperationDiscussion = 2,

        /// <summary>
        /// 其他
        /// </summary>
        [Display("其他")]
        Other = 3
    }
}
