/*
 * Runs the design check for an NGW planetary gear train built from Z1, Z2 and Z3, where gear 3 is
 * handled as an internal gear. CalculateGeometricParameters is the main pass. It uses
 * CylindricalGearParametersConverter to turn each gear's chosen input form (profile shift, arc
 * thickness, span measurement or pin measurement) into all the other forms. It then calls
 * Algorithm's geometry, mounting, strength and backlash routines in a fixed order and writes their
 * outputs into the shared Parameters object. OnParametersPropertyChanged recomputes pin
 * measurements, root fillet radii or accuracy tolerances when Dp, Mn or Q change. The Set* methods
 * either load defaults from application settings or zero the deviations.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Gui.Mvvm;

namespace Ixritra.Client.NgwPlanetaryGearTrain.NgwPlanetaryGearTrainCheck;

/// <summary>
/// The pane model reads its inputs from, and writes its results to, the Parameters object passed to
/// the base PaneModel. Configurations only chooses whether power or torque is the given load.
/// </summary>
public sealed class NgwPlanetaryGearTrainCheckPaneModel(NgwPlanetaryGearTrainParameters parameters,
    NgwPlanetaryGearTrainCheckPaneConfigurations configurations)
    : PaneModel<NgwPlanetaryGearTrainParameters>(parameters)
{
    #region Properties

    /// <summary>
    /// A null configurations argument is replaced by a freshly constructed default, so
    /// Configurations is never null and the UseInputPower check further down cannot throw.
    /// </summary>
    [Obfuscation]
    public NgwPlanetaryGearTrainCheckPaneConfigurations Configurations { get; } =
        configurations ?? new NgwPlanetaryGearTrainCheckPaneConfigurations();

    #endregion

    #region Functions

    /// <summary>
    /// 修正变位系数或齿顶高系数
    /// </summary>
    public void CalculateGeometricParameters()
    {
        // These locals are snapshots of the inputs. Later writes to Parameters in this method do
        // not change them, and the converter calls below update some of them by ref.
        var Z1 = this.Parameters.Z1;
        var Z2 = this.Parameters.Z2;
        var Z3 = this.Parameters.Z3;
        var AlphaN = this.Parameters.AlphaN;
        var Beta = this.Parameters.Beta;
        var Mn = this.Parameters.Mn;
        var B = this.Parameters.B;
        var APrime = this.Parameters.APrime;
        var Cs = this.Parameters.Cs;
        var Da1 = this.Parameters.Da1;
        var Da2 = this.Parameters.Da2;
        var Da3 = this.Parameters.Da3;
        var Df1 = this.Parameters.Df1;
        var Df2 = this.Parameters.Df2;
        var Df3 = this.Parameters.Df3;
        var K1 = this.Parameters.K1;
        var K2 = this.Parameters.K2;
        var K3 = this.Parameters.K3;
        var Wk1 = this.Parameters.Wk1;
        var Wk2 = this.Parameters.Wk2;
        var Wk3 = this.Parameters.Wk3;

        // Upper and Lower are signed offsets added to the nominal value, as AdjustPinDiameter and
        // the backlash range at the end of this method do with A1 = APrime + APrimeUpper.
        var APrimeUpper = this.Parameters.APrimeDeviation.Upper;
        var APrimeLower = this.Parameters.APrimeDeviation.Lower;
        var Da1Upper = this.Parameters.Da1Deviation.Upper;
        var Da1Lower = this.Parameters.Da1Deviation.Lower;
        var Da2Upper = this.Parameters.Da2Deviation.Upper;
        var Da2Lower = this.Parameters.Da2Deviation.Lower;
        var Da3Upper = this.Parameters.Da3Deviation.Upper;
        var Da3Lower = this.Parameters.Da3Deviation.Lower;
        var Df1Upper = this.Parameters.Df1Deviation.Upper;
        var Df1Lower = this.Parameters.Df1Deviation.Lower;
        var Df2Upper = this.Parameters.Df2Deviation.Upper;
        var Df2Lower = this.Parameters.Df2Deviation.Lower;
        var Df3Upper = this.Parameters.Df3Deviation.Upper;
        var Df3Lower = this.Parameters.Df3Deviation.Lower;
        var Wk1Upper = this.Parameters.Wk1Deviation.Upper;
        var Wk1Lower = this.Parameters.Wk1Deviation.Lower;
        var Wk2Upper = this.Parameters.Wk2Deviation.Upper;
        var Wk2Lower = this.Parameters.Wk2Deviation.Lower;
        var Wk3Upper = this.Parameters.Wk3Deviation.Upper;
        var Wk3Lower = this.Parameters.Wk3Deviation.Lower;

        // Posible change of each paramter
        this.Parameters.B1 = this.Parameters.B;
        // Gears 1 and 2 (B1 and B2) take the common face width B. B3 is set from B on the next
        // line.
        this.Parameters.B2 = this.Parameters.B;
        this.Parameters.B3 = this.Parameters.B;
        // Each of these values is either an input or an output of the converter, depending on the
        // selected options. All of them are passed by ref so the unchosen forms can be
        // overwritten.
        var HaStar1 = this.Parameters.HaStar1;
        var HfStar1 = this.Parameters.HfStar1;
        var HaStar2 = this.Parameters.HaStar2;
        var HfStar2 = this.Parameters.HfStar2;
        var HaStar3 = this.Parameters.HaStar3;
        var HfStar3 = this.Parameters.HfStar3;
        var Xn1 = this.Parameters.Xn1;
        var Xn2 = this.Parameters.Xn2;
        var Xn3 = this.Parameters.Xn3;
        var St1 = this.Parameters.St1;
        var St2 = this.Parameters.St2;
        var St3 = this.Parameters.St3;
        var Dp1 = this.Parameters.Dp1;
        var M1 = this.Parameters.M1;
        var Dp2 = this.Parameters.Dp2;
        var M2 = this.Parameters.M2;
        var Dp3 = this.Parameters.Dp3;
        var M3 = this.Parameters.M3;

        // Use 0 to 3 to represent "Xn_St_KWk_DpM_Option" "HaStar_Da_Option" "HfStar_Df_Option", since they are "enum" in C++.
        var Xn_St_KWk_DpM_Option = 0;
        // The option codes are plain ints matched by the converter's switch. For
        // Xn_St_KWk_DpM_Option, 0 means profile shift given, 1 means arc thickness, 2 means span
        // count and span length, and 3 means pin measurement. For the other two options, 0 means
        // the coefficient is given and 1 means the diameter is given.
        var HaStar_Da_Option = 0;
        var HfStar_Df_Option = 0;
        var Xn_St_KWk_DpM_Option_Input = this.Parameters.Xn_St_KWk_DpM_Option;
        var HaStar_Da_Option_Input = this.Parameters.HaStar_Da_Option;
        var HfStar_Df_Option_Input = this.Parameters.HfStar_Df_Option;
        // The comparisons are exact and case-sensitive. Any other text, including null, falls
        // through to option 3 (pin measurement).
        if (Xn_St_KWk_DpM_Option_Input == "Xn")
        {
            Xn_St_KWk_DpM_Option = 0;
        }
        else if (Xn_St_KWk_DpM_Option_Input == "St")
        {
            Xn_St_KWk_DpM_Option = 1;
        }
        else if (Xn_St_KWk_DpM_Option_Input == "KWk")
        {
            Xn_St_KWk_DpM_Option = 2;
        }
        else
        {
            Xn_St_KWk_DpM_Option = 3;
        }

        // Any value other than exactly "HaStar" selects the tip-diameter-given mode, in which da
        // is kept and ha* is derived from it.
        if (HaStar_Da_Option_Input == "HaStar")
        {
            HaStar_Da_Option = 0;
        }
        else
        {
            HaStar_Da_Option = 1;
        }
        // Any value other than exactly "HfStar" likewise keeps the root diameter df and derives
        // hf* from it.
        if (HfStar_Df_Option_Input == "HfStar")
        {
            HfStar_Df_Option = 0;
        }
        else
        {
            HfStar_Df_Option = 1;
        }

        // Gears 1 and 2 are converted as external gears (geartype 1). All three gears use the same
        // helix angle, normal module and pressure angle, so only tooth count and the per-gear
        // values differ between the calls.
        this.CylindricalGearParametersConverter(1, Z1, Beta, Mn, AlphaN, ref Xn1, ref St1, ref K1, ref Wk1, ref Dp1, ref M1, ref HaStar1, ref Da1,
            Xn_St_KWk_DpM_Option, HaStar_Da_Option, HfStar_Df_Option, ref HfStar1, ref Df1);
        this.CylindricalGearParametersConverter(1, Z2, Beta, Mn, AlphaN, ref Xn2, ref St2, ref K2, ref Wk2, ref Dp2, ref M2, ref HaStar2, ref Da2,
            Xn_St_KWk_DpM_Option, HaStar_Da_Option, HfStar_Df_Option, ref HfStar2, ref Df2);
        // Gear 3 is passed geartype -1, which makes the converter flip signs for an internal gear.
        // For example, its tip diameter comes out smaller than its pitch diameter.
        this.CylindricalGearParametersConverter(-1, Z3, Beta, Mn, AlphaN, ref Xn3, ref St3, ref K3, ref Wk3, ref Dp3, ref M3, ref HaStar3, ref Da3,
            Xn_St_KWk_DpM_Option, HaStar_Da_Option, HfStar_Df_Option, ref HfStar3, ref Df3);

        // Calculation accuracy provide.
        this.Parameters.HaStar1 = Algorithm.CalculationAccuracyFunction(HaStar1);
        // Rounding happens only on the way into Parameters. The locals keep full precision, and
        // those unrounded locals are what NgwGeometryChecking and NgwCalculation receive below.
        this.Parameters.HaStar2 = Algorithm.CalculationAccuracyFunction(HaStar2);
        this.Parameters.HaStar3 = Algorithm.CalculationAccuracyFunction(HaStar3);
        this.Parameters.Da1 = Algorithm.CalculationAccuracyFunction(Da1);
        this.Parameters.Da2 = Algorithm.CalculationAccuracyFunction(Da2);
        this.Parameters.Da3 = Algorithm.CalculationAccuracyFunction(Da3);
        this.Parameters.HfStar1 = Algorithm.CalculationAccuracyFunction(HfStar1);
        this.Parameters.HfStar2 = Algorithm.CalculationAccuracyFunction(HfStar2);
        this.Parameters.HfStar3 = Algorithm.CalculationAccuracyFunction(HfStar3);
        this.Parameters.Df1 = Algorithm.CalculationAccuracyFunction(Df1);
        this.Parameters.Df2 = Algorithm.CalculationAccuracyFunction(Df2);
        this.Parameters.Df3 = Algorithm.CalculationAccuracyFunction(Df3);
        this.Parameters.Xn1 = Algorithm.CalculationAccuracyFunction(Xn1);
        this.Parameters.Xn2 = Algorithm.CalculationAccuracyFunction(Xn2);
        this.Parameters.Xn3 = Algorithm.CalculationAccuracyFunction(Xn3);
        this.Parameters.St1 = Algorithm.CalculationAccuracyFunction(St1);
        this.Parameters.St2 = Algorithm.CalculationAccuracyFunction(St2);
        this.Parameters.St3 = Algorithm.CalculationAccuracyFunction(St3);
        // K1 to K3 are whole span counts and are stored as they are. Dp1 to Dp3 are also stored
        // without rounding, and they are recomputed near the end of this method anyway.
        this.Parameters.K1 = K1;
        this.Parameters.K2 = K2;
        this.Parameters.K3 = K3;
        this.Parameters.Wk1 = Algorithm.CalculationAccuracyFunction(Wk1);
        this.Parameters.Wk2 = Algorithm.CalculationAccuracyFunction(Wk2);
        this.Parameters.Wk3 = Algorithm.CalculationAccuracyFunction(Wk3);
        this.Parameters.Dp1 = Dp1;
        this.Parameters.Dp2 = Dp2;
        this.Parameters.Dp3 = Dp3;
        this.Parameters.M1 = Algorithm.CalculationAccuracyFunction(M1);
        this.Parameters.M2 = Algorithm.CalculationAccuracyFunction(M2);
        this.Parameters.M3 = Algorithm.CalculationAccuracyFunction(M3);



        // Call algoClass NgwGeometryChecking to be calculated
        Algorithm.NgwGeometryChecking(Z1,
            Z2,
            Z3,
            AlphaN,
            Beta,
            Mn,
            APrime,
            B,
            Cs,
            Da1,
            Da2,
            Da3,
            Df1,
            Df2,
            Df3,
            K1,
            K2,
            K3,
            Wk1,
            Wk2,
            Wk3,
            APrimeUpper,
            APrimeLower,
            Da1Upper,
            Da1Lower,
            Da2Upper,
            Da2Lower,
            Da3Upper,
            Da3Lower,
            Df1Upper,
            Df1Lower,
            Df2Upper,
            Df2Lower,
            Df3Upper,
            Df3Lower,
            Wk1Upper,
            Wk1Lower,
            Wk2Upper,
            Wk2Lower,
            Wk3Upper,
            Wk3Lower,
            out var EpsilonAlphaAc,
            out var MaxEpsilonAlphaAc,
            out var MinEpsilonAlphaAc,
            out var EpsilonBetaAc,
            out var MaxEpsilonBetaAc,
            out var MinEpsilonBetaAc,
            out var TotalEpsilonAc,
            out var MaxTotalEpsilonAc,
            out var MinTotalEpsilonAc,
            out var EpsilonAlphaBc,
            out var MaxEpsilonAlphaBc,
            out var MinEpsilonAlphaBc,
            out var EpsilonBetaBc,
            out var MaxEpsilonBetaBc,
            out var MinEpsilonBetaBc,
            out var TotalEpsilonBc,
            out var MaxTotalEpsilonBc,
            out var MinTotalEpsilonBc,
            out Xn1,
            out Xn2,
            out Xn3,
            out var JtAc,
            out var MaxJtAc,
            out var MinJtAc,
            out var JtBc,
            out var MaxJtBc,
            out var MinJtBc,
            out var InputMinJn,
            out var BacklashXn1A,
            out var BacklashXn2A,
            out var BacklashXn3B,
            out var BacklashXn1B,
            out var BacklashXn2B,
            out var BacklashXn3A,
            out var Undercut1,
            out var Undercut2,
            out var MaxUndercut1,
            out var MaxUndercut2,
            out var MinUndercut1,
            out var MinUndercut2,
            out var Sna1,
            out var Sna2,
            out var Sna3,
            out var Snc3,
            out var MaxSna1,
            out var MaxSna2,
            out var MaxSna3,
            out var MaxSnc3,
            out var MinSna1,
            out var MinSna2,
            out var MinSna3,
            out var MinSnc3,
            out var Interference1,
            out var Interference2,
            out var MaxInterference1,
            out var MaxInterference2,
            out var MinInterference1,
            out var MinInterference2,
            out var Interference3,
            out var Interference4,
            out var MaxInterference3,
            out var MaxInterference4,
            out var MinInterference3,
            out var MinInterference4,
            out var Eta1,
            out var Eta2,
            out var MaxEta1,
            out var MaxEta2,
            out var MinEta1,
            out var MinEta2,
            out var Eta3,
            out var Eta4,
            out var MaxEta3,
            out var MaxEta4,
            out var MinEta3,
            out var MinEta4,
            out var Cn1,
            out var Cn2,
            out var MaxCn1,
            out var MaxCn2,
            out var MinCn1,
            out var MinCn2,
            out var Cn3,
            out var Cn4,
            out var MaxCn3,
            out var MaxCn4,
            out var MinCn3,
            out var MinCn4,
            out var MeasurableIndicator3,
            out var MountableDeviation,
            out var AdjacentClearance);
        // NgwGeometryChecking returned a single minimum backlash, so the same value is shown for
        // both meshes, Ac and Bc. The call also replaced Xn1 to Xn3 through its out parameters,
        // and the later steps use these new values.
        this.Parameters.InputMinJnAc = InputMinJn;
        this.Parameters.InputMinJnBc = InputMinJn;
        // Epsilon
        this.Parameters.EpsilonAlphaAc = EpsilonAlphaAc;
        // Each check comes as a nominal value plus a Max and Min value, presumably taken over the
        // tolerance bands passed in. The triples are copied through without change.
        this.Parameters.MaxEpsilonAlphaAc = MaxEpsilonAlphaAc;
        this.Parameters.MinEpsilonAlphaAc = MinEpsilonAlphaAc;
        this.Parameters.EpsilonBetaAc = EpsilonBetaAc;
        this.Parameters.MaxEpsilonBetaAc = MaxEpsilonBetaAc;
        this.Parameters.MinEpsilonBetaAc = MinEpsilonBetaAc;
        this.Parameters.TotalEpsilonAc = TotalEpsilonAc;
        this.Parameters.MaxTotalEpsilonAc = MaxTotalEpsilonAc;
        this.Parameters.MinTotalEpsilonAc = MinTotalEpsilonAc;

        this.Parameters.EpsilonAlphaBc = EpsilonAlphaBc;
        this.Parameters.MaxEpsilonAlphaBc = MaxEpsilonAlphaBc;
        this.Parameters.MinEpsilonAlphaBc = MinEpsilonAlphaBc;
        this.Parameters.EpsilonBetaBc = EpsilonBetaBc;
        this.Parameters.MaxEpsilonBetaBc = MaxEpsilonBetaBc;
        this.Parameters.MinEpsilonBetaBc = MinEpsilonBetaBc;
        this.Parameters.TotalEpsilonBc = TotalEpsilonBc;
        this.Parameters.MaxTotalEpsilonBc = MaxTotalEpsilonBc;
        this.Parameters.MinTotalEpsilonBc = MinTotalEpsilonBc;

        // Backlash
        this.Parameters.JtAc = JtAc;
        // These are transverse backlash values for the two meshes, as returned by the checking
        // routine.
        this.Parameters.MaxJtAc = MaxJtAc;
        this.Parameters.MinJtAc = MinJtAc;
        this.Parameters.JtBc = JtBc;
        this.Parameters.MaxJtBc = MaxJtBc;
        this.Parameters.MinJtBc = MinJtBc;
        // Normal backlash is transverse backlash times cos β, with β converted from degrees. For
        // example, JtAc = 0.2 at β = 20° gives 0.2 × 0.9397 ≈ 0.188. For a spur train (β = 0) the
        // two values are equal.
        this.Parameters.JnAc = JtAc * Math.Cos(Beta * Math.PI / 180.0);
        this.Parameters.MaxJnAc = MaxJtAc * Math.Cos(Beta * Math.PI / 180.0);
        this.Parameters.MinJnAc = MinJtAc * Math.Cos(Beta * Math.PI / 180.0);
        this.Parameters.JnBc = JtBc * Math.Cos(Beta * Math.PI / 180.0);
        this.Parameters.MaxJnBc = MaxJtBc * Math.Cos(Beta * Math.PI / 180.0);
        this.Parameters.MinJnBc = MinJtBc * Math.Cos(Beta * Math.PI / 180.0);

        // Undercut
        this.Parameters.Undercut1 = Undercut1;
        this.Parameters.Undercut2 = Undercut2;
        this.Parameters.MaxUndercut1 = MaxUndercut1;
        this.Parameters.MaxUndercut2 = MaxUndercut2;
        this.Parameters.MinUndercut1 = MinUndercut1;
        this.Parameters.MinUndercut2 = MinUndercut2;

        // Tooth tip thickness = Addendum thickness
        this.Parameters.Undercut1 = Undercut1;
        this.Parameters.Undercut2 = Undercut2;
        this.Parameters.MaxUndercut1 = MaxUndercut1;
        this.Parameters.MaxUndercut2 = MaxUndercut2;
        this.Parameters.MinUndercut1 = MinUndercut1;
        this.Parameters.MinUndercut2 = MinUndercut2;
        // Sna1 to Sna3 are tip thicknesses for the three gears. Snc3 is a separate gear-3 value
        // with its own Max and Min.
        this.Parameters.Sna1 = Sna1;
        this.Parameters.Sna2 = Sna2;
        this.Parameters.Sna3 = Sna3;
        this.Parameters.Snc3 = Snc3;
        this.Parameters.MaxSna1 = MaxSna1;
        this.Parameters.MaxSna2 = MaxSna2;
        this.Parameters.MaxSna3 = MaxSna3;
        this.Parameters.MaxSnc3 = MaxSnc3;
        this.Parameters.MinSna1 = MinSna1;
        this.Parameters.MinSna2 = MinSna2;
        this.Parameters.MinSna3 = MinSna3;
        this.Parameters.MinSnc3 = MinSnc3;

        // Interference
        this.Parameters.Interference1 = Interference1;
        this.Parameters.Interference2 = Interference2;
        this.Parameters.MaxInterference1 = MaxInterference1;
        this.Parameters.MaxInterference2 = MaxInterference2;
        this.Parameters.MinInterference1 = MinInterference1;
        this.Parameters.MinInterference2 = MinInterference2;

        // Interference
        this.Parameters.Interference3 = Interference3;
        this.Parameters.Interference4 = Interference4;
        this.Parameters.MaxInterference3 = MaxInterference3;
        this.Parameters.MaxInterference4 = MaxInterference4;
        this.Parameters.MinInterference3 = MinInterference3;
        this.Parameters.MinInterference4 = MinInterference4;

        // The Eta and Cn groups, like the Interference groups above, come in pairs of pairs.
        // Numbers 1 and 2 belong to one set of flank checks and 3 and 4 to another, each with its
        // own Max and Min.
        this.Parameters.Eta1 = Eta1;
        this.Parameters.Eta2 = Eta2;
        this.Parameters.MaxEta1 = MaxEta1;
        this.Parameters.MaxEta2 = MaxEta2;
        this.Parameters.MinEta1 = MinEta1;
        this.Parameters.MinEta2 = MinEta2;

        this.Parameters.Eta3 = Eta3;
        this.Parameters.Eta4 = Eta4;
        this.Parameters.MaxEta3 = MaxEta3;
        this.Parameters.MaxEta4 = MaxEta4;
        this.Parameters.MinEta3 = MinEta3;
        this.Parameters.MinEta4 = MinEta4;

        this.Parameters.Cn1 = Cn1;
        this.Parameters.Cn2 = Cn2;
        this.Parameters.MaxCn1 = MaxCn1;
        this.Parameters.MaxCn2 = MaxCn2;
        this.Parameters.MinCn1 = MinCn1;
        this.Parameters.MinCn2 = MinCn2;

        this.Parameters.Cn3 = Cn3;
        this.Parameters.Cn4 = Cn4;
        this.Parameters.MaxCn3 = MaxCn3;
        this.Parameters.MaxCn4 = MaxCn4;
        this.Parameters.MinCn3 = MinCn3;
        this.Parameters.MinCn4 = MinCn4;

        // Only a strictly positive indicator counts as measurable. Zero or a negative value marks
        // gear 3 as not measurable.
        this.Parameters.IsMeasurable3 = MeasurableIndicator3 > 0;

        // This returns two candidate planet spacing angles and a count, OddOrEven, used to decide
        // how many planets get each angle.
        Algorithm.NgwPlanetGearAngleCalculation(Z1, Z3, Cs, out var OddOrEven, out var AngleLessThanCertainParameter, out var AngleMoreThanCertainParameter); //NGW 计算行星轮安装角线程函数

        // SpidDis holds one spacing angle per planet, with Cs planets in total. It is used only to
        // build the MountableDetail text.
        var SpidDis = new double[Cs];
        // Extra counts how many planets must take the larger angle AngleMoreThanCertainParameter.
        // It drops by one each time an odd index takes it.
        var Extra = Cs - OddOrEven;
        for (var i = 0; i < Cs; i++)
        {
            var CurOddNode = 1;
            var CurEvenNode = 0;

            // Only odd indices can take the larger angle, and only while Extra is still above
            // zero; the 0.001 margin guards the comparison. For example, Cs = 4 and OddOrEven = 2
            // give Extra = 2, so the angles come out as [less, more, less, more]. If OddOrEven
            // equals Cs, every planet gets the smaller angle.
            if (i % 2 > 0 && Extra > 0.001)
            {
                CurOddNode = 0;
                CurEvenNode = 1;
                Extra--;
            }

            // Exactly one of CurOddNode and CurEvenNode is 1, so each entry is one of the two
            // angles, never their sum.
            SpidDis[i] = (AngleLessThanCertainParameter * CurOddNode) + (AngleMoreThanCertainParameter * CurEvenNode);
        }

        // The planets count as evenly mountable only when the returned deviation is within 1e-7 of
        // zero in either direction.
        this.Parameters.IsMountable =
            Math.Abs(
                MountableDeviation) < 1e-7;
        // The text starts with the evenly-spaced or not-evenly-spaced label and then lists every
        // angle in SpidDis, joined with a full-width comma.
        this.Parameters.MountableDetail = (this.Parameters.IsMountable ? "均布" : "不均布") +
                                          $"，夹角：{string.Join("，", SpidDis)}";
        // Adjacent planets are considered clear only for a strictly positive clearance. Exactly
        // zero fails the check.
        this.Parameters.IsAdjacent =
            AdjacentClearance > 0;
        this.Parameters.IsConcentric = true;

        // Call algoClass to CalculationNgwResultBasicParameter
        Algorithm.CalculationNgwResultBasicParameter(Z1, Z2, Z3, Mn, AlphaN, Beta, Da1, Da2, Da3, Df1, Df2, Df3, K1,
            K2, K3, Wk1, Wk2, Wk3, out Xn1, out Xn2, out Xn3, out HaStar1, out HaStar2, out HaStar3, out HfStar1, out HfStar2, out HfStar3,
            out St1, out St2, out St3, out var U);
        // The previous call overwrote the Xn, HaStar, HfStar and St locals, and only the ratio U
        // is stored here. The new Xn1 to Xn3 are the values used by dpauto and the backlash calls
        // near the end of this method.
        this.Parameters.U = U;

        // Di1 to Di3 and Ka are read straight from Parameters. SetStrengthToDefault fills them
        // from settings.
        var Di1 = this.Parameters.Di1;
        var Di2 = this.Parameters.Di2;
        var Di3 = this.Parameters.Di3;
        var Ka = this.Parameters.Ka;

        var InputSpeed = this.Parameters.InputSpeed;
        double InputPower, T;
        // Exactly one of power and torque is treated as given. The other is derived from it using
        // the speed, rounded, and written back. The given value itself is left unchanged.
        if (this.Configurations.UseInputPower)
        {
            InputPower = this.Parameters.InputPower;
            // T = 9549 × P / n. For example, 10 kW at 1000 rpm gives 95.49. The division is done
            // in double, so a zero InputSpeed produces infinity or NaN rather than an exception.
            T = 9549.0 * InputPower / InputSpeed;
            this.Parameters.T = Algorithm.CalculationAccuracyFunction(T);
        }
        else
        {
            T = this.Parameters.T;
            // This is the inverse of the torque formula: 95.49 at 1000 rpm gives 10. A zero speed
            // simply gives zero power here.
            InputPower = T * InputSpeed / 9549.0;
            this.Parameters.InputPower = Algorithm.CalculationAccuracyFunction(InputPower);
        }

        var ServiceLife = this.Parameters.ServiceLife;

        // These tolerance values are the ones that CalculateAccuracyParameters writes whenever Q
        // changes, unless the user has edited them since.
        var Fpt1 = this.Parameters.Fpt1;
        var Fpt2 = this.Parameters.Fpt2;
        var Fpt3 = this.Parameters.Fpt3;
        var FfAlpha1 = this.Parameters.FfAlpha1;
        var FfAlpha2 = this.Parameters.FfAlpha2;
        var FfAlpha3 = this.Parameters.FfAlpha3;
        var FBeta1 = this.Parameters.FBeta1;
        var FBeta2 = this.Parameters.FBeta2;
        var V40 = this.Parameters.V40;
        var Ra1 = this.Parameters.Ra1;
        var Ra2 = this.Parameters.Ra2;
        var Ra3 = this.Parameters.Ra3;
        var Hb1 = this.Parameters.Hb1;
        var Hb2 = this.Parameters.Hb2;
        var Hb3 = this.Parameters.Hb3;
        var Rf1 = this.Parameters.Rf1;
        var Rf2 = this.Parameters.Rf2;
        var Rf3 = this.Parameters.Rf3;
        var TBlock = this.Parameters.TBlock;
        // The method stops here if any material is missing. All geometry, mounting and ratio
        // results above are already stored, but the strength outputs, pin diameters and
        // BacklashDetail keep their previous values.
        if (this.Parameters.Material1 == null || this.Parameters.Material2 == null || this.Parameters.Material3 == null)
        {
            ModalMessageBox.Show("请选择材料!", MessageLevels.Error);
            return;
        }

        // Density is read only for gears 1 and 2, and those are the only densities NgwCalculation
        // receives.
        var Density1 = this.Parameters.Material1.Density;
        var Density2 = this.Parameters.Material2.Density;
        // These material factors are truncated to int before being passed on, so any fractional
        // part is dropped.
        var Ya1 = (int)this.Parameters.Material1.Ya;
        var Ya2 = (int)this.Parameters.Material2.Ya;
        var Ya3 = (int)this.Parameters.Material3.Ya;
        var Znt1 = (int)this.Parameters.Material1.Znt;
        var Znt2 = (int)this.Parameters.Material2.Znt;
        var Znt3 = (int)this.Parameters.Material3.Znt;
        var Zx1 = (int)this.Parameters.Material1.Zx;
        var Zx2 = (int)this.Parameters.Material2.Zx;
        var Zx3 = (int)this.Parameters.Material3.Zx;
        var Ynt1 = (int)this.Parameters.Material1.Ynt;
        var Ynt2 = (int)this.Parameters.Material2.Ynt;
        var Ynt3 = (int)this.Parameters.Material3.Ynt;
        var YnRel1 = (int)this.Parameters.Material1.YDeltaRelT;
        var YnRel2 = (int)this.Parameters.Material2.YDeltaRelT;
        var YnRel3 = (int)this.Parameters.Material3.YDeltaRelT;
        var Yx1 = (int)this.Parameters.Material1.Yx;
        var Yx2 = (int)this.Parameters.Material2.Yx;
        var Yx3 = (int)this.Parameters.Material3.Yx;
        var YRel1 = (int)this.Parameters.Material1.YRrelT;
        var YRel2 = (int)this.Parameters.Material2.YRrelT;
        var YRel3 = (int)this.Parameters.Material3.YRrelT;

        var SigmaHlim1 = this.Parameters.Material1.SigmaHlim;
        var SigmaHlim2 = this.Parameters.Material2.SigmaHlim;
        var SigmaHlim3 = this.Parameters.Material3.SigmaHlim;
        var SigmaFlim1 = this.Parameters.Material1.SigmaFlim;
        var SigmaFlim2 = this.Parameters.Material2.SigmaFlim;
        var SigmaFlim3 = this.Parameters.Material3.SigmaFlim;
        var SigmaS1 = this.Parameters.Material1.SigmaS;
        var SigmaS2 = this.Parameters.Material2.SigmaS;
        var SigmaS3 = this.Parameters.Material3.SigmaS;
        var Sigma021 = this.Parameters.Material1.Sigma02;
        var Sigma022 = this.Parameters.Material2.Sigma02;
        var Sigma023 = this.Parameters.Material3.Sigma02;
        var Miu1 = this.Parameters.Material1.PoissonsRatio;
        var Miu2 = this.Parameters.Material2.PoissonsRatio;
        var Miu3 = this.Parameters.Material3.PoissonsRatio;
        var E1 = this.Parameters.Material1.ElasticModulus;
        var E2 = this.Parameters.Material2.ElasticModulus;
        var E3 = this.Parameters.Material3.ElasticModulus;

        // The arguments are positional, and the per-gear material groups are not in simple 1-2-3
        // order. Any change to this list must follow NgwCalculation's parameter order exactly.
        Algorithm.NgwCalculation(Z1, Z2, Z3, AlphaN,
            Beta,
            Mn,
            APrime,
            B,
            Da1,
            Da2,
            Da3,
            Df1,
            Df2,
            Df3,
            K1,
            K2,
            K3,
            Wk1,
            Wk2,
            Wk3,
            Di1,
            Di2,
            Di3,
            Ka,
            InputPower,
            InputSpeed,
            ServiceLife,
            Fpt1,
            Fpt2,
            Fpt3,
            FfAlpha1,
            FfAlpha2,
            FfAlpha3,
            FBeta1,
            FBeta2,
            V40,
            Ra1,
            Ra2,
            Ra3,
            Hb1,
            Hb2,
            Hb3,
            Rf1,
            Rf2,
            Rf3,
            TBlock,
            Cs,
            Ya1,
            Ya2,
            Ya3,
            Znt1,
            Zx1,
            Ynt1,
            YnRel1,
            Yx1,
            YRel1,
            SigmaHlim1,
            SigmaFlim1,
            SigmaS3,
            Sigma023,
            Miu3,
            E3,
            Znt3,
            Zx3,
            Ynt3,
            YnRel3,
            Yx3,
            YRel3,
            SigmaHlim3,
            SigmaFlim3,
            SigmaS1,
            Sigma021,
            Miu1,
            E1,
            Znt2,
            Zx2,
            Ynt2,
            YnRel2,
            Yx2,
            YRel2,
            SigmaHlim2,
            SigmaFlim2,
            SigmaS2,
            Sigma022,
            Miu2,
            E2,
            Density1,
            Density2,
            // Output parameter
            out var SigmaH1,
            out var SigmaH2,
            out var SigmaH3,
            out var SigmaH4,
            out var SigmaHp1,
            out var SigmaHp2,
            out var SigmaHp3,
            out var SigmaHp4,
            out var Sh1,
            out var Sh2,
            out var Sh3,
            out var Sh4,
            out var SigmaF1,
            out var SigmaF2,
            out var SigmaF3,
            out var SigmaF4,
            out var Sf1,
            out var Sf2,
            out var Sf3,
            out var Sf4,
            out var SigmaFp1,
            out var SigmaFp2,
            out var SigmaFp3,
            out var SigmaFp4,
            out var SigmaHst1,
            out var SigmaHst3,
            out var SigmaFst1,
            out var SigmaFst2,
            out var SigmaFst3,
            out var SigmaFst4,
            out var SigmaHpst1,
            out var SigmaHpst2,
            out var SigmaHpst3,
            out var SigmaHpst4,
            out var SigmaFpst1,
            out var SigmaFpst2,
            out var SigmaFpst3,
            out var SigmaFpst4,
            out var SHst1,
            out var SHst2,
            out var SHst3,
            out var SHst4,
            out var SFst1,
            out var SFst2,
            out var SFst3,
            out var SFst4,
            out var FBlock,
            out var Ft,
            out var N,
            out var Region);

        // The strength results come in groups of four per quantity. The static contact stress
        // group is the exception: the call returns only two values, which are copied into four
        // slots.
        this.Parameters.SigmaH1 = SigmaH1;
        this.Parameters.SigmaH2 = SigmaH2;
        this.Parameters.SigmaH3 = SigmaH3;
        this.Parameters.SigmaH4 = SigmaH4;

        this.Parameters.SigmaHst1 = SigmaHst1;
        this.Parameters.SigmaHst2 = SigmaHst1;
        this.Parameters.SigmaHst3 = SigmaHst3;
        this.Parameters.SigmaHst4 = SigmaHst3;

        // Each stress has a permissible counterpart (Hp, Fp) and a safety factor (Sh, Sf), in both
        // a normal and a static (st) variant.
        this.Parameters.SigmaHp1 = SigmaHp1;
        this.Parameters.SigmaHp2 = SigmaHp2;
        this.Parameters.SigmaHp3 = SigmaHp3;
        this.Parameters.SigmaHp4 = SigmaHp4;

        this.Parameters.SigmaHpst1 = SigmaHpst1;
        this.Parameters.SigmaHpst2 = SigmaHpst2;
        this.Parameters.SigmaHpst3 = SigmaHpst3;
        this.Parameters.SigmaHpst4 = SigmaHpst4;

        this.Parameters.Sh1 = Sh1;
        this.Parameters.Sh2 = Sh2;
        this.Parameters.Sh3 = Sh3;
        this.Parameters.Sh4 = Sh4;

        this.Parameters.SHst1 = SHst1;
        this.Parameters.SHst2 = SHst2;
        this.Parameters.SHst3 = SHst3;
        this.Parameters.SHst4 = SHst4;

        this.Parameters.SigmaF1 = SigmaF1;
        this.Parameters.SigmaF2 = SigmaF2;
        this.Parameters.SigmaF3 = SigmaF3;
        this.Parameters.SigmaF4 = SigmaF4;

        this.Parameters.SigmaFst1 = SigmaFst1;
        this.Parameters.SigmaFst2 = SigmaFst2;
        this.Parameters.SigmaFst3 = SigmaFst3;
        this.Parameters.SigmaFst4 = SigmaFst4;

        this.Parameters.SigmaFp1 = SigmaFp1;
        this.Parameters.SigmaFp2 = SigmaFp2;
        this.Parameters.SigmaFp3 = SigmaFp3;
        this.Parameters.SigmaFp4 = SigmaFp4;

        this.Parameters.SigmaFpst1 = SigmaFpst1;
        this.Parameters.SigmaFpst2 = SigmaFpst2;
        this.Parameters.SigmaFpst3 = SigmaFpst3;
        this.Parameters.SigmaFpst4 = SigmaFpst4;

        this.Parameters.Sf1 = Sf1;
        this.Parameters.Sf2 = Sf2;
        this.Parameters.Sf3 = Sf3;
        this.Parameters.Sf4 = Sf4;

        this.Parameters.SFst1 = SFst1;
        this.Parameters.SFst2 = SFst2;
        this.Parameters.SFst3 = SFst3;
        this.Parameters.SFst4 = SFst4;

        // Region is returned as a number and is cast straight to the Regions enum. Values outside
        // the enum are kept as they are.
        this.Parameters.Region = (Regions)Region;
        this.Parameters.N = N;
        this.Parameters.Ft = Ft;
        this.Parameters.FBlock = FBlock;

        // The clearance coefficient is hf* minus ha*, taken from the rounded values stored
        // earlier. For example, 1.25 − 1.0 = 0.25.
        this.Parameters.CnStar1 = this.Parameters.HfStar1 - this.Parameters.HaStar1;
        this.Parameters.CnStar2 = this.Parameters.HfStar2 - this.Parameters.HaStar2;
        this.Parameters.CnStar3 = this.Parameters.HfStar3 - this.Parameters.HaStar3;
        // DuMa plays the same role as dt in the converter: +1 for the external gears and −1 for
        // internal gear 3, as the third call shows.
        var DuMa = 1.0;
        var pai = Math.PI;
        // dpauto takes its angles in radians, so the degree inputs are converted first.
        var jiaoWeiPai = AlphaN * pai / 180.0;
        var luoXuanShuWeiPai = Beta * pai / 180.0;
        // The pin diameters are recomputed from the Xn values that
        // CalculationNgwResultBasicParameter produced and from the unrounded tip diameters. This
        // replaces whatever Dp the converter produced earlier.
        Dp1 = Algorithm.dpauto(Z1, jiaoWeiPai, DuMa, Xn1, Mn, Da1, luoXuanShuWeiPai);
        Dp2 = Algorithm.dpauto(Z2, jiaoWeiPai, DuMa, Xn2, Mn, Da2, luoXuanShuWeiPai);
        Dp3 = Algorithm.dpauto(Z3, jiaoWeiPai, -DuMa, Xn3, Mn, Da3, luoXuanShuWeiPai);
        this.Parameters.Dp1 = Dp1;
        this.Parameters.Dp2 = Dp2;
        this.Parameters.Dp3 = Dp3;
        // This runs after the new Dp values are stored, because AdjustPinDiameter reads Dp1 to Dp3
        // back from Parameters to compute the M measurements and their deviations.
        this.AdjustPinDiameter();

        // A1 and A2 are the center distance at its upper and lower tolerance limits.
        var A1 = APrime + APrimeUpper;
        var A2 = APrime + APrimeLower;
        // This is the nominal backlash from the current Xn values at the nominal center distance
        // APrime. It is the first number shown in BacklashDetail.
        var vBack2a1 = Algorithm.NGWBacklashCalculation(Mn, AlphaN, Beta, Xn1, Xn2, Xn3, APrime, Z1, Z2, Z3);
        // The B-set of backlash shifts, evaluated at both center-distance limits, gives the upper
        // end of the range.
        var v2a1 = Algorithm.NGWBacklashCalculation(Mn, AlphaN, Beta, BacklashXn1B, BacklashXn2B, BacklashXn3B, A1, Z1, Z2, Z3);
        var v3a1 = Algorithm.NGWBacklashCalculation(Mn, AlphaN, Beta, BacklashXn1B, BacklashXn2B, BacklashXn3B, A2, Z1, Z2, Z3);
        double k2;
        // k2 is the larger of the two results. For example, v2a1 = 0.30 and v3a1 = 0.28 give k2 =
        // 0.30.
        if (v2a1 > v3a1) k2 = v2a1;
        else k2 = v3a1;
        // The A-set of backlash shifts, evaluated at the same two center distances, gives the
        // lower end of the range.
        var v3d1 = Algorithm.NGWBacklashCalculation(Mn, AlphaN, Beta, BacklashXn1A, BacklashXn2A, BacklashXn3A, A1, Z1, Z2, Z3);
        var v1d1 = Algorithm.NGWBacklashCalculation(Mn, AlphaN, Beta, BacklashXn1A, BacklashXn2A, BacklashXn3A, A2, Z1, Z2, Z3);
        double k1;
        // k1 is the smaller of the two results. For example, v3d1 = 0.12 and v1d1 = 0.10 give k1 =
        // 0.10.
        if (v3d1 > v1d1) k1 = v1d1;
        else k1 = v3d1;

        // The result is the nominal value followed by "( k1 ~ k2 )", each number formatted by
        // ToHumanReadableString.
        this.Parameters.BacklashDetail = vBack2a1.ToHumanReadableString() + "( " + k1.ToHumanReadableString() + " ~ " + k2.ToHumanReadableString() + " )";
    }

    /// <summary>
    /// 修正Rf1Rf2Rf3
    /// </summary>
    public void CalculateRf()
    {
        // This method works only from the values stored in Parameters, independently of the locals
        // in CalculateGeometricParameters, so it can run alone when Mn changes.
        var Z1 = this.Parameters.Z1;
        var Z2 = this.Parameters.Z2;
        var Z3 = this.Parameters.Z3;
        var alphaN = this.Parameters.AlphaN;
        var beta = this.Parameters.Beta;
        var mn = this.Parameters.Mn;
        var k1 = this.Parameters.K1;
        var k2 = this.Parameters.K2;
        var k3 = this.Parameters.K3;
        var Wk1 = this.Parameters.Wk1;
        var Wk2 = this.Parameters.Wk2;
        var Wk3 = this.Parameters.Wk3;
        var df1 = this.Parameters.Df1;
        var df2 = this.Parameters.Df2;
        var df3 = this.Parameters.Df3;

        // The profile shift is recovered from each gear's span count and span length, not read
        // from Xn1 to Xn3.
        var xn1 = Algorithm.wk2xn(alphaN, beta, mn, Z1, k1, Wk1);
        var xn2 = Algorithm.wk2xn(alphaN, beta, mn, Z2, k2, Wk2);
        var xn3 = Algorithm.wk2xn(alphaN, beta, mn, Z3, k3, Wk3);
        // s1 and s2 come from the root diameter and profile shift of external gears 1 and 2.
        Algorithm.CalculatedSnatool(Z1, mn, alphaN, beta, xn1, df1, out var s1);
        Algorithm.CalculatedSnatool(Z2, mn, alphaN, beta, xn2, df2, out var s2);
        // Gear 3 uses ramax instead, and its result is stored as Rf3 without the cap applied
        // below.
        var ramax = Algorithm.ramax(Z3, mn, alphaN, beta, df3, xn3);
        double rf1;
        // The radius is capped at 0.38 × mn. For example, with mn = 2 the cap is 0.76, so s1 = 0.9
        // gives 0.76 while s1 = 0.5 stays 0.5. A value exactly at the cap takes the else branch
        // and is unchanged.
        if (s1 > 0.38 * mn)
            rf1 = 0.38 * mn;
        else rf1 = s1;
        double rf2;
        if (s2 > 0.38 * mn)
            rf2 = 0.38 * mn;
        else rf2 = s2;
        this.Parameters.Rf1 = rf1;
        this.Parameters.Rf2 = rf2;
        this.Parameters.Rf3 = ramax;
    }

    /// <summary>
    /// 从应用程序配置中读取默认偏差，并赋值给相关属性。
    /// </summary>
    public void SetDeviationsToDefault()
    {
        // Only the APrime, Da, Df and Wk deviations come from settings. The M deviations are left
        // alone, because AdjustPinDiameter derives them from the Wk deviations.
        var settings = ApplicationSettingsProvider.ApplicationSettings;
        // Upper and Lower are copied separately, so the existing deviation objects on Parameters
        // are updated in place rather than replaced.
        this.Parameters.APrimeDeviation.Upper = settings.NgwPlanetaryGearTrainAPrimeDeviation.Upper;
        this.Parameters.APrimeDeviation.Lower = settings.NgwPlanetaryGearTrainAPrimeDeviation.Lower;
        this.Parameters.Da1Deviation.Upper = settings.NgwPlanetaryGearTrainDa1Deviation.Upper;
        this.Parameters.Da1Deviation.Lower = settings.NgwPlanetaryGearTrainDa1Deviation.Lower;
        this.Parameters.Da2Deviation.Upper = settings.NgwPlanetaryGearTrainDa2Deviation.Upper;
        this.Parameters.Da2Deviation.Lower = settings.NgwPlanetaryGearTrainDa2Deviation.Lower;
        this.Parameters.Da3Deviation.Upper = settings.NgwPlanetaryGearTrainDa3Deviation.Upper;
        this.Parameters.Da3Deviation.Lower = settings.NgwPlanetaryGearTrainDa3Deviation.Lower;
        this.Parameters.Df1Deviation.Upper = settings.NgwPlanetaryGearTrainDf1Deviation.Upper;
        this.Parameters.Df1Deviation.Lower = settings.NgwPlanetaryGearTrainDf1Deviation.Lower;
        this.Parameters.Df2Deviation.Upper = settings.NgwPlanetaryGearTrainDf2Deviation.Upper;
        this.Parameters.Df2Deviation.Lower = settings.NgwPlanetaryGearTrainDf2Deviation.Lower;
        this.Parameters.Df3Deviation.Upper = settings.NgwPlanetaryGearTrainDf3Deviation.Upper;
        this.Parameters.Df3Deviation.Lower = settings.NgwPlanetaryGearTrainDf3Deviation.Lower;
        this.Parameters.Wk1Deviation.Upper = settings.NgwPlanetaryGearTrainWk1Deviation.Upper;
        this.Parameters.Wk1Deviation.Lower = settings.NgwPlanetaryGearTrainWk1Deviation.Lower;
        this.Parameters.Wk2Deviation.Upper = settings.NgwPlanetaryGearTrainWk2Deviation.Upper;
        this.Parameters.Wk2Deviation.Lower = settings.NgwPlanetaryGearTrainWk2Deviation.Lower;
        this.Parameters.Wk3Deviation.Upper = settings.NgwPlanetaryGearTrainWk3Deviation.Upper;
        this.Parameters.Wk3Deviation.Lower = settings.NgwPlanetaryGearTrainWk3Deviation.Lower;
    }

    /// <summary>
    /// 将偏差默认值清零。
    /// </summary>
    public void SetDeviationsToZero()
    {
        // Zeroing every band makes the Max and Min checking results collapse to the nominal
        // values. The tolerance range in BacklashDetail is still computed from the separate A-set
        // and B-set shifts.
        this.Parameters.APrimeDeviation.Upper = 0;
        this.Parameters.APrimeDeviation.Lower = 0;
        this.Parameters.Da1Deviation.Upper = 0;
        this.Parameters.Da1Deviation.Lower = 0;
        this.Parameters.Da2Deviation.Upper = 0;
        this.Parameters.Da2Deviation.Lower = 0;
        this.Parameters.Da3Deviation.Upper = 0;
        this.Parameters.Da3Deviation.Lower = 0;
        this.Parameters.Df1Deviation.Upper = 0;
        this.Parameters.Df1Deviation.Lower = 0;
        this.Parameters.Df2Deviation.Upper = 0;
        this.Parameters.Df2Deviation.Lower = 0;
        this.Parameters.Df3Deviation.Upper = 0;
        this.Parameters.Df3Deviation.Lower = 0;
        this.Parameters.Wk1Deviation.Upper = 0;
        this.Parameters.Wk1Deviation.Lower = 0;
        this.Parameters.Wk2Deviation.Upper = 0;
        this.Parameters.Wk2Deviation.Lower = 0;
        this.Parameters.Wk3Deviation.Upper = 0;
        this.Parameters.Wk3Deviation.Lower = 0;

        // Unlike SetDeviationsToDefault, this method also clears the M deviations. The next
        // AdjustPinDiameter run recomputes them from the Wk deviations.
        this.Parameters.M1Deviation.Upper = 0;
        this.Parameters.M1Deviation.Lower = 0;

        this.Parameters.M2Deviation.Upper = 0;
        this.Parameters.M2Deviation.Lower = 0;

        this.Parameters.M3Deviation.Upper = 0;
        this.Parameters.M3Deviation.Lower = 0;
    }

    /// <summary>
    /// 从应用程序配置中读取默认强度计算相关参数，并赋值给相关属性。
    /// </summary>
    public void SetStrengthToDefault()
    {
        // This replaces the materials and all load and surface inputs in one go. The material null
        // check in CalculateGeometricParameters only fails afterward if the settings themselves
        // hold null materials.
        var settings = ApplicationSettingsProvider.ApplicationSettings;

        // 材料材质
        this.Parameters.Material1 = settings.NgwPlanetaryGearTrainMaterial1;
        // Gears 2 and 3 take their materials from separate settings entries; gear 1's assignment
        // is just above.
        this.Parameters.Material2 = settings.NgwPlanetaryGearTrainMaterial2;
        this.Parameters.Material3 = settings.NgwPlanetaryGearTrainMaterial3;

        // 齿面硬度
        this.Parameters.Hb1 = settings.NgwPlanetaryGearTrainHb1;
        this.Parameters.Hb2 = settings.NgwPlanetaryGearTrainHb2;
        this.Parameters.Hb3 = settings.NgwPlanetaryGearTrainHb3;

        // 齿面粗糙度
        this.Parameters.Ra1 = settings.NgwPlanetaryGearTrainRa1;
        this.Parameters.Ra2 = settings.NgwPlanetaryGearTrainRa2;
        this.Parameters.Ra3 = settings.NgwPlanetaryGearTrainRa3;

        // 齿根圆角半径
        this.Parameters.Rf1 = settings.NgwPlanetaryGearTrainRf1;
        this.Parameters.Rf2 = settings.NgwPlanetaryGearTrainRf2;
        this.Parameters.Rf3 = settings.NgwPlanetaryGearTrainRf3;

        // Di1 to Di3 are passed unchanged into NgwCalculation.
        this.Parameters.Di1 = settings.NgwPlanetaryGearTrainDi1;
        this.Parameters.Di2 = settings.NgwPlanetaryGearTrainDi2;
        this.Parameters.Di3 = settings.NgwPlanetaryGearTrainDi3;

        // 输入参数
        this.Parameters.InputSpeed = settings.NgwPlanetaryGearTrainInputSpeed;
        // Both InputPower and T are loaded even though they are linked.
        // CalculateGeometricParameters later overwrites whichever one Configurations.UseInputPower
        // does not treat as given.
        this.Parameters.InputPower = settings.NgwPlanetaryGearTrainInputPower;
        this.Parameters.T = settings.NgwPlanetaryGearTrainT;
        this.Parameters.TBlock = settings.NgwPlanetaryGearTrainTBlock;
        this.Parameters.Ka = settings.NgwPlanetaryGearTrainKa;
        this.Parameters.ServiceLife = settings.NgwPlanetaryGearTrainServiceLife;
        this.Parameters.V40 = settings.NgwPlanetaryGearTrainV40;
    }

    /// <summary>
    /// This derives the pin measurement M for each gear and its upper and lower deviations by
    /// mapping the span length and its tolerance band through profile shift. It uses the current Dp
    /// values and the span values stored in Parameters.
    /// </summary>
    private void AdjustPinDiameter()
    {
        var Z1 = this.Parameters.Z1;
        var Z2 = this.Parameters.Z2;
        var Z3 = this.Parameters.Z3;
        var AlphaN = this.Parameters.AlphaN;
        var Beta = this.Parameters.Beta;
        var Mn = this.Parameters.Mn;
        var Dp1 = this.Parameters.Dp1;
        var Dp2 = this.Parameters.Dp2;
        var Dp3 = this.Parameters.Dp3;
        var K1 = this.Parameters.K1;
        var K2 = this.Parameters.K2;
        var K3 = this.Parameters.K3;
        var Wk1 = this.Parameters.Wk1;
        var Wk2 = this.Parameters.Wk2;
        var Wk3 = this.Parameters.Wk3;
        var Wk1Upper = this.Parameters.Wk1Deviation.Upper;
        var Wk1Lower = this.Parameters.Wk1Deviation.Lower;
        var Wk2Upper = this.Parameters.Wk2Deviation.Upper;
        var Wk2Lower = this.Parameters.Wk2Deviation.Lower;
        var Wk3Upper = this.Parameters.Wk3Deviation.Upper;
        var Wk3Lower = this.Parameters.Wk3Deviation.Lower;

        // The deviations are signed offsets. For example, Wk = 27.5 with Upper = −0.05 and Lower =
        // −0.10 gives Wk1U = 27.45 and Wk1D = 27.40.
        var Wk1U = Wk1 + Wk1Upper;
        var Wk1D = Wk1 + Wk1Lower;
        var Wk2U = Wk2 + Wk2Upper;
        var Wk2D = Wk2 + Wk2Lower;
        var Wk3U = Wk3 + Wk3Upper;
        var Wk3D = Wk3 + Wk3Lower;

        // du_ma is +1 for external gears 1 and 2 and is negated for internal gear 3, matching the
        // dt convention in CylindricalGearParametersConverter.
        var du_ma = 1.0;
        var pai = Math.PI;
        var jiaoWeiPai = AlphaN * pai / 180.0;
        var luoXuanShuWeiPai = Beta * pai / 180.0;
        // There are three profile shifts per gear: nominal, at the upper span limit and at the
        // lower span limit. The span count K stays fixed for all three.
        var Xn11 = Algorithm.wktox(jiaoWeiPai, luoXuanShuWeiPai, Mn, Wk1, Z1, K1);
        var Xn21 = Algorithm.wktox(jiaoWeiPai, luoXuanShuWeiPai, Mn, Wk2, Z2, K2);
        var Xn31 = Algorithm.wktox(jiaoWeiPai, luoXuanShuWeiPai, Mn, Wk3, Z3, K3);
        var Xn12 = Algorithm.wktox(jiaoWeiPai, luoXuanShuWeiPai, Mn, Wk1U, Z1, K1);
        var Xn22 = Algorithm.wktox(jiaoWeiPai, luoXuanShuWeiPai, Mn, Wk2U, Z2, K2);
        var Xn32 = Algorithm.wktox(jiaoWeiPai, luoXuanShuWeiPai, Mn, Wk3U, Z3, K3);
        var Xn13 = Algorithm.wktox(jiaoWeiPai, luoXuanShuWeiPai, Mn, Wk1D, Z1, K1);
        var Xn23 = Algorithm.wktox(jiaoWeiPai, luoXuanShuWeiPai, Mn, Wk2D, Z2, K2);
        var Xn33 = Algorithm.wktox(jiaoWeiPai, luoXuanShuWeiPai, Mn, Wk3D, Z3, K3);
        // Each shift is turned into a measurement over pins of the same diameter, so the
        // differences between them reflect only the span tolerance.
        var M11 = Algorithm.xtom(luoXuanShuWeiPai, jiaoWeiPai, Mn, Z1, Xn11, du_ma, Dp1);
        var M21 = Algorithm.xtom(luoXuanShuWeiPai, jiaoWeiPai, Mn, Z2, Xn21, du_ma, Dp2);
        var M31 = Algorithm.xtom(luoXuanShuWeiPai, jiaoWeiPai, Mn, Z3, Xn31, -du_ma, Dp3);
        var M12 = Algorithm.xtom(luoXuanShuWeiPai, jiaoWeiPai, Mn, Z1, Xn12, du_ma, Dp1);
        var M22 = Algorithm.xtom(luoXuanShuWeiPai, jiaoWeiPai, Mn, Z2, Xn22, du_ma, Dp2);
        var M32 = Algorithm.xtom(luoXuanShuWeiPai, jiaoWeiPai, Mn, Z3, Xn32, -du_ma, Dp3);
        var M13 = Algorithm.xtom(luoXuanShuWeiPai, jiaoWeiPai, Mn, Z1, Xn13, du_ma, Dp1);
        var M23 = Algorithm.xtom(luoXuanShuWeiPai, jiaoWeiPai, Mn, Z2, Xn23, du_ma, Dp2);
        var M33 = Algorithm.xtom(luoXuanShuWeiPai, jiaoWeiPai, Mn, Z3, Xn33, -du_ma, Dp3);

        // The nominal M values are stored unrounded. Only the deviations below are rounded.
        this.Parameters.M1 = M11;
        this.Parameters.M2 = M21;
        this.Parameters.M3 = M31;

        // A deviation is the difference from nominal. For example, M11 = 50.000 and M12 = 50.060
        // give an upper deviation of 0.06. For an internal gear the sign can be the opposite of
        // the span deviation's sign.
        this.Parameters.M1Deviation.Upper =
            Algorithm.CalculationAccuracyFunction(M12 - M11);
        this.Parameters.M1Deviation.Lower =
            Algorithm.CalculationAccuracyFunction(M13 - M11);
        this.Parameters.M2Deviation.Upper =
            Algorithm.CalculationAccuracyFunction(M22 - M21);
        this.Parameters.M2Deviation.Lower =
            Algorithm.CalculationAccuracyFunction(M23 - M21);
        this.Parameters.M3Deviation.Upper =
            Algorithm.CalculationAccuracyFunction(M32 - M31);
        this.Parameters.M3Deviation.Lower =
            Algorithm.CalculationAccuracyFunction(M33 - M31);
    }

    /// <summary>
    /// This fills the accuracy tolerances for the three gears from the accuracy grade Q and each
    /// gear's pitch diameter. Most of them are inputs to NgwCalculation.
    /// </summary>
    private void CalculateAccuracyParameters()
    {
        var Z1 = this.Parameters.Z1;
        var Z2 = this.Parameters.Z2;
        var Z3 = this.Parameters.Z3;
        var Beta = this.Parameters.Beta;
        var Mn = this.Parameters.Mn;
        var B = this.Parameters.B;

        // The pitch diameter is Mn / cos β × Z. For example, Mn = 2, β = 0 and Z1 = 20 give d1 =
        // 40.
        var jiao = Beta * Math.PI / 180.0;
        var d11 = Mn / Math.Cos(jiao);
        var d1 = d11 * Z1;
        var d2 = d11 * Z2;
        var d3 = d11 * Z3;
        // The same grade g is used for all three gears.
        var g = this.Parameters.Q;

        this.Parameters.FAlpha1 = AccuracyGradesProvider.GetFa(d1, Mn, g);
        // The helix tolerance depends on face width B instead of module. All gears use the common
        // width B, not B1 to B3.
        this.Parameters.FBeta1 = AccuracyGradesProvider.GetFb(d1, B, g);
        this.Parameters.Fpt1 = AccuracyGradesProvider.GetFpt(d1, Mn, g);
        this.Parameters.Fp1 = AccuracyGradesProvider.GetFp(d1, Mn, g);
        this.Parameters.FfAlpha1 = AccuracyGradesProvider.GetFfa(d1, Mn, g);
        this.Parameters.Fr1 = AccuracyGradesProvider.GetFr(d1, Mn, g);

        this.Parameters.FAlpha2 = AccuracyGradesProvider.GetFa(d2, Mn, g);
        this.Parameters.FBeta2 = AccuracyGradesProvider.GetFb(d2, B, g);
        this.Parameters.Fpt2 = AccuracyGradesProvider.GetFpt(d2, Mn, g);
        this.Parameters.Fp2 = AccuracyGradesProvider.GetFp(d2, Mn, g);
        this.Parameters.FfAlpha2 = AccuracyGradesProvider.GetFfa(d2, Mn, g);
        this.Parameters.Fr2 = AccuracyGradesProvider.GetFr(d2, Mn, g);

        this.Parameters.FAlpha3 = AccuracyGradesProvider.GetFa(d3, Mn, g);
        this.Parameters.FBeta3 = AccuracyGradesProvider.GetFb(d3, B, g);
        this.Parameters.Fpt3 = AccuracyGradesProvider.GetFpt(d3, Mn, g);
        this.Parameters.Fp3 = AccuracyGradesProvider.GetFp(d3, Mn, g);
        this.Parameters.FfAlpha3 = AccuracyGradesProvider.GetFfa(d3, Mn, g);
        this.Parameters.Fr3 = AccuracyGradesProvider.GetFr(d3, Mn, g);
    }

    /// <summary>
    /// The handler reacts to a change by property name only. It recomputes the values that depend
    /// on that one input and ignores every other property.
    /// </summary>
    protected override void OnParametersPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Names are compared as exact, case-sensitive strings, so renaming a Parameters property
        // silently disables its case.
        switch (e.PropertyName)
        {
            // A change to any pin diameter re-derives all three M values and their deviations,
            // because AdjustPinDiameter always processes the three gears together.
            case "Dp1":
            case "Dp2":
            case "Dp3":
                this.AdjustPinDiameter();
                break;

            // Only the root fillet radii follow a module change here. The other geometry waits for
            // CalculateGeometricParameters.
            case "Mn":
                this.CalculateRf();
                break;

            // Changing the accuracy grade overwrites every tolerance for every gear, including any
            // value the user entered by hand.
            case "Q":
                this.CalculateAccuracyParameters();
                break;

            // Any other property needs no follow-up work, so the handler simply returns.
            default:
                return;
        }
    }

    /// <summary>
    /// c++ CylindricalGearParametersConverter主函数代码移植算法函数
    /// </summary>
    private void CylindricalGearParametersConverter(int geartype, double z, double bety, double mn, double an, ref double xn, ref double st, ref int k1, ref double wk1, ref double dp1, ref double m1, ref double hax, ref double da, int Xn_Option, int Da_Option, int Df_Option, ref double hfx, ref double df)
    {
        // geartype 1外齿轮 －1内齿轮
        // 齿数z， 螺旋角 bety， 法向模数mn，法向压力角an，
        // 变位系数xn， 弧齿厚st， 跨齿数k1， 公法线平均长度wk1， 量柱直径dp1, 测量值m1, hax*，  齿顶圆直径da；
        // Xn_Option 根据该变量的取值决定按照xn求解 st，k1，wk1， dp1，m1。
        // Da_Option 根据该变量的取值决定按照 hax* 求解 da，或按照da求解hax*。
        // Df_Option 根据该变量的取值决定按照 hfx* 求解 df，或按照df求解hfx*。

        var dt = 1.0;

        // Any geartype below 1 is treated as internal, and dt = −1 flips the sign of every
        // diameter offset below.
        if (geartype < 1) dt = -1.0; //内齿轮

        // This is the transverse module, mn / cos β. With β = 0 it equals mn.
        var db = mn / Math.Cos(bety * Math.PI / 180.0); //端面模数
        // For example, z = 20 with a transverse module of 2 gives a pitch diameter of 40.
        var dd = z * db;                                //分度圆直径
        // The transverse pressure angle is atan(tan αn / cos β), converted back to degrees. With β
        // = 0 it equals αn.
        var ewtan = Math.Atan(Math.Tan(an * Math.PI / 180.0) / Math.Cos(bety * Math.PI / 180.0));
        ewtan = ewtan * 180.0 / Math.PI;             //端面压力角ewtan
        // eiew and eian are the involute function tan α − α of the transverse and normal pressure
        // angles, in radians.
        var eiew = Math.Tan(ewtan * Math.PI / 180.0) - ewtan * Math.PI / 180.0;
        var eian = Math.Tan(an * Math.PI / 180.0) - an * Math.PI / 180.0;

        double iw, fae;
        // Each case derives the unchosen forms from the chosen one. After the switch, df or hf* is
        // set in the same way for every case.
        switch (Xn_Option)
        {
            case 0:                                  //根据变位系数xn, 反算k1, wk1, st
                // ak rescales the tooth count by the ratio of transverse to normal involutes. With
                // β = 0 the ratio is 1 and ak = z.
                var ak = z * eiew / eian;
                // This gives a real-valued span count. If the Acos argument falls outside [−1, 1],
                // Math.Acos returns NaN, and NaN then carries into k1 and wk1.
                var aa = ak * Math.Acos(ak * Math.Cos(an * Math.PI / 180.0) / (ak + 2 * xn)) / Math.PI + 0.5;
                var ac = Math.Ceiling(aa);
                // Together these two lines round to the nearest integer, with halves going up. For
                // example, aa = 3.2 becomes 3, aa = 3.7 becomes 4, aa = 3.5 becomes 4, and an
                // exact integer stays unchanged.
                if ((ac - aa) > 0.5) { ac -= 1.0; }
                k1 = (int)ac;
                // The rounded count ac, not aa, is used for the span length, so wk1 always matches
                // the stored k1.
                wk1 = Algorithm.xtowk(xn, an * Math.PI / 180.0, bety * Math.PI / 180.0, z, ac, mn); // 根据公法线长度系数计算公法线长度。
                // The normal tooth thickness is mn(π/2 + 2·xn·tan αn). For example, mn = 2 and xn
                // = 0 give π ≈ 3.1416.
                iw = (Math.PI / 2.0) * mn + 2.0 * xn * Math.Tan(an * Math.PI / 180.0) * mn;

                // For an internal gear the tooth thickness is the complement of the value above
                // within one normal pitch, π·mn.
                if (dt < 0.0) iw = Math.PI * mn - iw;//内齿

                // Dividing by cos β turns the normal thickness into the transverse arc thickness.
                // With β = 0 they are equal.
                st = iw / Math.Cos(bety * Math.PI / 180.0);
                // ha* mode. For example, z = 20 and mn = 2 give dd = 40; with ha* = 1 and xn =
                // 0.5, fae = 3 and da = 46. For internal z = 80 with the same values, fae = 1 and
                // da = 158.
                if (Da_Option == 0)
                {
                    fae = (hax + xn * dt) * mn;
                    da = dd + 2 * fae * dt;
                }
                else
                {
                    // This is the inverse of the formula above. For internal da = 158 and dd =
                    // 160, fae = (−2)(0.5)(−1) = 1, and ha* = 1/2 + 0.5 = 1.
                    fae = (da - dd) * 0.5 * dt;
                    hax = (fae / mn) - xn * dt;
                }

                // da is settled first because dpauto needs it. The pin diameter must be known
                // before xtom computes the measurement over pins.
                dp1 = Algorithm.dpauto(z, an * Math.PI / 180.0, dt, xn, mn, da, bety * Math.PI / 180.0);
                m1 = Algorithm.xtom(bety * Math.PI / 180.0, an * Math.PI / 180.0, mn, z, xn, dt, dp1);

                // Rounding comes last, so the rounded values never feed back into the da, dp1 or
                // m1 results computed above.
                iw = Algorithm.CalculationAccuracyFunction(iw);
                st = Algorithm.CalculationAccuracyFunction(st);
                break;
            // Arc-thickness mode. The stored st is the input, and xn, k1, wk1, da or ha*, dp1 and
            // m1 are derived from it.
            case 1:                                 //根据弧齿厚st, 反算k1, wk1, 变位系数xn,
                // iw is rounded here before the internal complement, unlike in the other cases
                // where it is rounded only at the end.
                iw = st * Math.Cos(bety * Math.PI / 180.0);
                iw = Algorithm.CalculationAccuracyFunction(iw);
                // The internal gear's thickness is mapped back to its complement so that the shift
                // formula on the next line applies unchanged.
                if (dt < 0.0) iw = Math.PI * mn - iw; //内齿

                // This inverts the thickness formula. For example, mn = 2, αn = 20° and iw =
                // 3.8695 give xn = (3.8695 − 3.1416) × 0.5 / (0.36397 × 2) ≈ 0.5.
                xn = (iw - (Math.PI / 2.0) * mn) * 0.5 / (Math.Tan(an * Math.PI / 180.0) * mn);

                // The span count and span length are re-derived from the new xn, using the same
                // nearest-integer rounding as in case 0.
                ak = z * eiew / eian;
                aa = ak * Math.Acos(ak * Math.Cos(an * Math.PI / 180.0) / (ak + 2.0 * xn)) / Math.PI + 0.5;
                ac = Math.Ceiling(aa);
                if ((ac - aa) > 0.5) { ac -= 1.0; }
                k1 = (int)ac;
                // In this case st is not recomputed from xn, so the caller's arc thickness is kept
                // exactly as entered.
                var wm = Algorithm.xtowk(xn, an * Math.PI / 180.0, bety * Math.PI / 180.0, z, ac, mn);
                wk1 = wm;
                if (Da_Option == 0)
                {
                    fae = (hax + xn * dt) * mn;
                    da = dd + 2 * fae * dt;
                }
                else
                {
                    fae = (da - dd) * 0.5 * dt;
                    hax = (fae / mn) - xn * dt;
                }

                // In this case only xn is rounded at the end. dp1 and m1 are computed from the
                // unrounded shift.
                dp1 = Algorithm.dpauto(z, an * Math.PI / 180.0, dt, xn, mn, da, bety * Math.PI / 180.0);
                m1 = Algorithm.xtom(bety * Math.PI / 180.0, an * Math.PI / 180.0, mn, z, xn, dt, dp1);
                // Rounding xn after it has fed da, dp1 and m1 keeps those results consistent with
                // the exact shift.
                xn = Algorithm.CalculationAccuracyFunction(xn);
                break;
            // Span mode. k1 and wk1 are inputs and are left as they are; xn is recovered from
            // them.
            case 2:                                  //根据跨齿数k1和公法线长度平均值wk1, 反算st, xn.
                var f11 = k1;
                var f12 = wk1;
                // wktox takes its angles in radians and the span count as the integer k1, the same
                // count used for wk1.
                xn = Algorithm.wktox(an * Math.PI / 180.0, bety * Math.PI / 180.0, mn, f12, z, f11);

                iw = (Math.PI / 2.0) * mn + 2.0 * xn * Math.Tan(an * Math.PI / 180.0) * mn;

                if (dt < 0.0) iw = Math.PI * mn - iw; //内齿

                st = iw / Math.Cos(bety * Math.PI / 180.0);
                if (Da_Option == 0)
                {
                    fae = (hax + xn * dt) * mn;
                    da = dd + 2 * fae * dt;
                }
                else
                {
                    fae = (da - dd) * 0.5 * dt;
                    hax = (fae / mn) - xn * dt;
                }

                // The pin diameter and measurement are derived from the recovered xn and from da
                // as just settled, exactly as in case 0.
                dp1 = Algorithm.dpauto(z, an * Math.PI / 180.0, dt, xn, mn, da, bety * Math.PI / 180.0);
                m1 = Algorithm.xtom(bety * Math.PI / 180.0, an * Math.PI / 180.0, mn, z, xn, dt, dp1);

                iw = Algorithm.CalculationAccuracyFunction(iw);
                st = Algorithm.CalculationAccuracyFunction(st);
                xn = Algorithm.CalculationAccuracyFunction(xn);
                break;
            // Pin-measurement mode, used for option 3 and any other value. dp1 and m1 are inputs
            // and are never overwritten in this branch.
            default:                                 //根据过球跨距M单值，求变位系数xn, 反算k1, wk1, st
                // dta carries the internal/external sign, so the same mtox call serves both gear
                // types.
                var dp = dp1;
                var m = m1;
                var dta = dt;
                // xn is recovered from the measurement over pins. Everything else in this branch
                // is derived from that shift.
                xn = Algorithm.mtox(m, dp, z, dta, mn, an * Math.PI / 180.0, bety * Math.PI / 180.0);

                ak = z * eiew / eian;
                aa = ak * Math.Acos(ak * Math.Cos(an * Math.PI / 180.0) / (ak + 2 * xn)) / Math.PI + 0.5;
                ac = Math.Ceiling(aa);
                if ((ac - aa) > 0.5) { ac -= 1.0; }
                k1 = (int)ac;
                wm = Algorithm.xtowk(xn, an * Math.PI / 180.0, bety * Math.PI / 180.0, z, ac, mn);
                wk1 = wm;
                iw = (Math.PI / 2.0) * mn + 2.0 * xn * Math.Tan(an * Math.PI / 180.0) * mn;
                if (dt < 0.0) iw = Math.PI * mn - iw;//内齿
                st = iw / Math.Cos(bety * Math.PI / 180.0);

                // In this branch xn is rounded before the tip-diameter step, so da or ha* below is
                // computed from the rounded shift.
                iw = Algorithm.CalculationAccuracyFunction(iw);
                st = Algorithm.CalculationAccuracyFunction(st);
                xn = Algorithm.CalculationAccuracyFunction(xn);

                // The tip step comes after rounding here, but before rounding in the other cases.
                // Results can therefore differ slightly for the same geometry entered in different
                // forms.
                if (Da_Option == 0)
                {
                    fae = (hax + xn * dt) * mn;
                    da = dd + 2 * fae * dt;
                }
                else
                {
                    fae = (da - dd) * 0.5 * dt;
                    hax = (fae / mn) - xn * dt;
                }

                break;
        }

        // hf* mode. For example, dd = 40, mn = 2, hf* = 1.25 and xn = 0.5 give fae1 = 1.5 and df =
        // 37. For an internal gear, dt = −1 puts the root diameter outside the pitch diameter.
        if (Df_Option == 0)
        {
            // Root depth shrinks as the profile shift grows for an external gear, which is why xn
            // is subtracted here, while in the tip formula it is added.
            var fae1 = (hfx - xn * dt) * mn;
            df = dd - 2 * fae1 * dt;
        }
        else
        {
            // This is the inverse of the formula above. For dd = 40, df = 37 and xn = 0.5 it gives
            // fae1 = 1.5 and hf* = 0.75 + 0.5 = 1.25.
            var fae1 = (dd - df) * 0.5 * dt;
            hfx = (fae1 / mn) + xn * dt;
        }
    }

    #endregion
}
