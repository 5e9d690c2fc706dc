/*
 * Lists the calculation modules, each with a caption name and a distinct abbreviation code of
 * three or four letters. FreeModule marks the values that ModuleNamesHelper.IsFree reports as
 * free, and every other value counts as charged. Module.CreateNew reads that flag to pick status
 * and expiry, so adding or removing FreeModule changes how a module is licensed. Values run from
 * -1 through 22 with no gaps.
 */
using Ixritra.Shared.NetStandard.Attributes;

namespace Ixritra.Shared.NetStandard.Enumerations
{
    public enum ModuleNames
    {
        /// <summary>
        /// None is -1, which keeps it apart from the numbered modules; it is flagged free, and
        /// AllPayableModuleNames removes it from its list.
        /// </summary>
        [FreeModule]
        [Display("其它")]
        [Abbreviation("NON")]
        None = -1,

        /// <summary>
        /// Numbered modules start at 0 here and continue one by one up to 22.
        /// </summary>
        [Display("单个圆柱齿轮")]
        [Abbreviation("SGC")]
        SingleCylindricalGear = 0,

        [Display("外啮合圆柱齿轮")]
        [Abbreviation("EXC")]
        ExternalCylindricalGear = 1,

        [Display("NGW行星轮系")]
        [Abbreviation("NGW")]
        NgwPlanetaryGearTrain = 2,
        
        [Display("直齿锥齿轮")]
        [Abbreviation("STB")]
        StraightBevelGear = 3,

        [Display("斜齿锥齿轮")]
        [Abbreviation("HLB")]
        HelicalBevelGear = 4,

        [Display("格里森弧齿锥齿轮")]
        [Abbreviation("GSB")]
        GleasonSpiralBevelGear = 5,

        [Display("等距螺旋锥齿轮")]
        [Abbreviation("EPB")]
        EqualPitchBevelGear = 6,

        /// <summary>
        /// Free like None and CylindricalInterferenceFit; IsFree finds the flag by looking up the
        /// field whose name matches the value.
        /// </summary>
        [FreeModule]
        [Display("常用工具")]
        [Abbreviation("CMT")]
        CommonTools = 7,

        [Display("外啮合圆柱齿轮配凑中心距")]
        [Abbreviation("ECA")]
        CalculateExternalCylindricalGearCenterDistance = 8,

        [Display("ZA蜗杆配斜齿轮")]
        [Abbreviation("ZAH")]
        ZaWormWithHelicalBevelGear = 9,

        [Display("ZI蜗杆配斜齿轮")]
        [Abbreviation("ZIH")]
        ZiWormWithHelicalBevelGear = 10,

        [Display("一齿差摆线针轮")]
        [Abbreviation("OTC")]
        OneToothDifferenceCycloidalGear = 11,

        [Display("ProfileModification$$$一齿差摆线针轮修形分析")]
        [Abbreviation("OTCM")]
        OneToothDifferenceCycloidalGearProfileModification = 12,

        [Display("渐开线花键")]
        [Abbreviation("IVS")]
        InvoluteSpline = 13,

        [Display("球面渐开线直齿锥齿轮")]
        [Abbreviation("SSB")]
        SphericalInvoluteStraightBevelGear = 14,

        [Display("球面渐开线斜齿锥齿轮")]
        [Abbreviation("SHB")]
        SphericalInvoluteHelicalBevelGear = 15,

        [Display("球面渐开线格里森弧齿锥齿轮")]
        [Abbreviation("SGSB")]
        SphericalInvoluteGleasonSpiralBevelGear = 16,

        [Display("球面渐开线等距螺旋锥齿轮")]
        [Abbreviation("SEPB")]
        SphericalInvoluteEqualPitchBevelGear = 17,

        [Display("双重双面法格里森弧齿锥齿轮")]
        [Abbreviation("DGSB")]
        DuplexSpreadBladeGleasonSpiralBevelGear = 18,

        [Display("齿轮齿条")]
        [Abbreviation("PWR")]
        PinionWithRack = 19,

        [Display("内啮合圆柱齿轮")]
        [Abbreviation("INC")]
        InternalCylindricalGear = 20,

        [Display("外啮合圆柱齿轮修形功能")]
        [Abbreviation("ECM")]
        ExternalCylindricalGearModification = 21,

        /// <summary>
        /// The last value and the third flagged free, so Module.CreateNew gives it Free status with
        /// no expiry.
        /// </summary>
        [FreeModule]
        [Display("圆柱面过盈连接计算")]
        [Abbreviation("CIF")]
        CylindricalInterferenceFit = 22
    }
}
