using Ixritra.Shared.NetStandard.Attributes;

namespace Ixritra.Shared.NetStandard.Enumerations
{
    /// <summary>
    /// Several names match ModuleNames but the numbers differ, so never cast between the two enums.
    /// </summary>
    public enum ArticleCategory
    {
        /// <summary>
        /// 其他
        /// </summary>
        [Display("其他")]
        Others = 0,

        /// <summary>
        /// 通知
        /// </summary>
        [Display("通知")]
        Notification = 1,

        /// <summary>
        /// 问题
        /// </summary>
        [Display("软件常见问题")]
        QuestionAnswer = 2,

        /// <summary>
        /// 外啮合圆柱齿轮
        /// </summary>
        [Display("外啮合圆柱齿轮")]
        ExternalCylindricalGear = 3,

        /// <summary>
        /// NGW行星轮系
        /// </summary>
        [Display("NGW行星轮系")]
        NgwPlanetaryGearTrain = 4,

        /// <summary>
        /// 锥齿轮
        /// </summary>
        [Display("锥齿轮")]
        BevelGear = 5,

        /// <summary>
        /// 蜗杆配斜齿轮
        /// </summary>
        [Display("蜗杆配斜齿轮")]
        WormWithHelicalGear = 6,

        /// <summary>
        /// 一齿差摆线针轮
        /// </summary>
        [Display("一齿差摆线针轮")]
        OneToothDifferenceCycloidalGear = 7,

        /// <summary>
        /// 渐开线花键
        /// </summary>
        [Display("渐开线花键")]
        InvoluteSpline = 8,

        /// <summary>
        /// 齿轮齿条
        /// </summary>
        [Display("齿轮齿条")]
        PinionWithRack = 9,

        /// <summary>
        /// 内啮合圆柱齿轮
        /// </summary>
        [Display("内啮合圆柱齿轮")]
        InternalCylindricalGear = 10
    }
}
