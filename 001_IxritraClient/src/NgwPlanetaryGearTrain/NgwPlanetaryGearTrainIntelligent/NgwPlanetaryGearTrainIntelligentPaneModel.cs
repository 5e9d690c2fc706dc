/*
 * Runs a chain of planetary gear calculations for a sun gear (1), planet gear (2) and internal
 * ring gear (3), using one shared NgwPlanetaryGearTrainParameters object for input and output.
 * Calculate and Recalculate differ only in their first step. AutoCalculateStep1 derives center
 * distance, face width, backlash and modification coefficients from the tooth counts and an
 * application setting. RecalculateStep1 keeps the user's APrime and backlash inputs and re-derives
 * only the coefficients. Both then run the geometric pass, the accuracy-grade pick and the full
 * geometry check, and each step reads values the one before it wrote to Parameters. A change to Q
 * separately refreshes the tolerance values.
 */
using System;
using System.ComponentModel;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Shared.NetStandard.Enumerations;

namespace Ixritra.Client.NgwPlanetaryGearTrain.NgwPlanetaryGearTrainIntelligent
{
    /// <summary>
    /// Holds no fields of its own; every input and result lives on the Parameters object supplied
    /// at construction.
    /// </summary>
    public sealed class NgwPlanetaryGearTrainIntelligentPaneModel : PaneModel<NgwPlanetaryGearTrainParameters>
    {
        /// <summary>
        /// Hands the parameter object to the base pane model, whose Parameters property every
        /// method here reads and writes.
        /// </summary>
        public NgwPlanetaryGearTrainIntelligentPaneModel(NgwPlanetaryGearTrainParameters parameters)
            : base(parameters)
        {
        }
        /// <summary>
        /// Automatic design path. The order is required: step 1 writes APrime, B, Xn1..Xn3, HaStar1
        /// and HfStar1, which CalculateGeometricalParameters and the later steps read back.
        /// CalculateAccuracyGrade assigns Q, which OnParametersPropertyChanged watches. The last
        /// step overwrites several values the earlier ones stored.
        /// </summary>
        public void Calculate()
        {
            AutoCalculateStep1();
            CalculateGeometricalParameters();
            CalculateAccuracyGrade();
            CalculateGeometricParameters();
        }
        /// <summary>
        /// Final verification pass. It recomputes diameters and span measurements with its own
        /// factors and runs the full geometry check. It then stores contact ratios, backlash,
        /// undercut, tip thickness, interference and clearance results, and derives planet spacing,
        /// the displayed coefficients, measuring-pin sizes, over-pin dimensions and a backlash
        /// range text.
        /// </summary>
        public void CalculateGeometricParameters()
        {
            #region 初始参数
            int z1 = Parameters.Z1;
            int z2 = Parameters.Z2;
            int z3 = Parameters.Z3;
            double alphan = Parameters.AlphaN;
            double beta = Parameters.Beta;
            double mn = Parameters.Mn;
            double b = Parameters.B;
            double r0 = Parameters.APrime;
            int cs = Parameters.Cs;
            double xn1 = Parameters.Xn1;
            double xn2 = Parameters.Xn2;
            double xn3 = Parameters.Xn3;
            // n stays 1 and goes to NgwGeometricCalculation in the slot where
            // CalculateGeometricalParameters passes HaStar1, so an edited HaStar1 is not used in
            // this pass.
            int n = 1;
            #endregion
            #region  齿顶高系数 齿根高系数
            // Dedendum factor chosen from the module alone, not from HfStar1: a module below 1
            // gets 1.35, anything from 1 upward gets 1.25. For example, mn = 0.8 gives 1.35 and mn
            // = 1.0 gives 1.25. The same rule appears in both step-1 methods.
            double hfstar = mn < 1 ? 1.35 : 1.25;
            #endregion
            #region 几何验算的参数
            // These checking inputs are all zero and stay zero in this method. They are passed
            // as-is to NgwGeometryChecking, and s1k1k and s1k21 are later added to r0.
            int s1k1k = 0;
            int s1k11 = 0;
            int s1n1n = 0;
            int s1n11 = 0;

            int n1da = 0;
            int n1df = 0;
            int s1k21 = 0;

            int n2da = 0;
            int n2df = 0;

            int ic1c = 0;
            int ic1n = 0;
            int ic1n1 = 0;

            int ic2c = 0;
            int ic2n = 0;
            int ic2n1 = 0;

            int s2k2k = 0;
            int s2k21 = 0;
            int s2n2n = 0;
            int s2n21 = 0;

            int n3da = 0;
            #endregion
            #region 调用几何计算方法，计算几何参数
            // All three gears get the same face width as the pair width B.
            Parameters.B1 = Parameters.B;
            Parameters.B2 = Parameters.B;
            Parameters.B3 = Parameters.B;
            double da1;// 外齿轮1的齿顶圆直径  
            double da2;// 外齿轮2的齿顶圆直径 
            double da3;// 内齿轮3的齿顶圆直径 
            double df1;// 外齿轮1的齿根圆直径 
            double df2;// 外齿轮2的齿根圆直径 
            double df3;// 内齿轮3的齿根圆直径 
            int rectifiedK1;// 外齿轮1的跨测齿数的修正/理论齿数
            int rectifiedK2;// 外齿轮2的跨测齿数的修正/理论齿数
            int rectifiedK3;// 内齿轮3的跨测齿数的修正/理论齿数
            double rectifiedWK1;// 外齿轮1的齿厚的修正/理论齿数
            double rectifiedWK2;// 外齿轮2的齿厚的修正/理论齿数
            double rectifiedWK3;// 内齿轮3的齿厚的修正/理论齿数

            // This overload takes n and hfstar. Its results overwrite the Da, Df, K and Wk that
            // CalculateGeometricalParameters stored, but the Recommended* values from that earlier
            // pass are left as they were.
            Algorithm.NgwGeometricCalculation(z1, z2, z3, alphan, beta, mn,
                n, hfstar, xn1, xn2, xn3, r0,
                 out da1, out da2, out da3, out df1, out df2, out df3,
                 out rectifiedK1, out rectifiedK2, out rectifiedK3,
                 out rectifiedWK1, out rectifiedWK2, out rectifiedWK3);

            // Outputs of the geometry check. The Ac names refer to the gear 1 / gear 2 mesh and
            // the Bc names to the gear 2 / gear 3 mesh, as the mesh-angle comments in the step-1
            // methods label them. Most quantities come as a nominal value plus a max and a min.
            double epsilonalphaac;
            double maxEpsilonAlphaAc;
            double minEpsilonAlphaAc;
            double epsilonbetaac;
            double maxEpsilonBetaAc;
            double minEpsilonBetaAc;
            double totalEpsilonAc;
            double maxTotalEpsilonAc;
            double minTotalEpsilonAc;
            double epsilonalphabc;
            double maxEpsilonAlphaBc;
            double minEpsilonAlphaBc;
            double epsilonbetabc;
            double maxEpsilonBetaBc;
            double minEpsilonBetaBc;
            double totalEpsilonBc;
            double maxTotalEpsilonBc;
            double minTotalEpsilonBc;
            double jtac;
            double maxJtAc;
            double minJtAc;
            double jtbc;
            double maxJtBc;
            double minJtBc;
            double unusedResult;
            double minXn1;
            double minXn2;
            double maxXn3;
            double maxXn1;
            double maxXn2;
            double minXn3;
            double undercut1;
            double undercut2;
            double maxUndercut1;
            double maxUndercut2;
            double minUndercut1;
            double minUndercut2;
            double sna1;
            double sna2;
            double sna3;
            double snc3;
            double maxSna1;
            double maxSna2;
            double maxSna3;
            double maxSnc3;
            double minSna1;
            double minSna2;
            double minSna3;
            double minSnc3;
            double interference1;
            double interference2;
            double maxInterference1;
            double maxInterference2;
            double minInterference1;
            double minInterference2;
            double interference3;
            double interference4;
            double maxInterference3;
            double maxInterference4;
            double minInterference3;
            double minInterference4;
            double eta1;
            double eta2;
            double maxEta1;
            double maxEta2;
            double minEta1;
            double minEta2;
            double eta3;
            double eta4;
            double maxEta3;
            double maxEta4;
            double minEta3;
            double minEta4;
            double cn1;
            double cn2;
            double maxCn1;
            double maxCn2;
            double minCn1;
            double minCn2;
            double cn3;
            double cn4;
            double maxCn3;
            double maxCn4;
            double minCn3;
            double minCn4;
            double measurability3;
            double mountability;
            double snjl23;

            Algorithm.NgwGeometryChecking(
                //z1太阳轮初始齿数,z2行星轮初始齿数,z3内齿轮初始齿数,alpha_t端角度,beta螺旋角,m法面模数,r0实际中心距,b齿宽,
                // cs行星轮个数,da1外齿轮1的齿顶圆直径,da2外齿轮2的齿顶圆直径,da3内齿轮3的齿顶圆直径,df1外齿轮1的齿根圆直径,df2外齿轮2的齿根圆直径,df3内齿轮3的齿根圆直径,
                // 外齿轮1的跨测齿数,外齿轮2跨测齿数,内齿轮跨测齿数,跨测轮齿宽度,外齿轮2跨测齿宽度,内齿轮跨测齿宽度,
                z1, z2, z3, alphan, beta, mn, r0, b, cs,
                da1, da2, da3, df1, df2, df3, rectifiedK1, rectifiedK2, rectifiedK3,
                rectifiedWK1, rectifiedWK2, rectifiedWK3,
                s1k1k, s1k11, s1n1n, s1n11, n1da, n1df, s1k21, n2da, n2df, ic1c,
                ic1n, ic1n1, ic2c, ic2n, ic2n1, s2k2k, s2k21, s2n2n, s2n21, n3da,
                out epsilonalphaac, out maxEpsilonAlphaAc, out minEpsilonAlphaAc,
                out epsilonbetaac, out maxEpsilonBetaAc, out minEpsilonBetaAc,
                out totalEpsilonAc, out maxTotalEpsilonAc, out minTotalEpsilonAc,
                out epsilonalphabc, out maxEpsilonAlphaBc, out minEpsilonAlphaBc,
                out epsilonbetabc, out maxEpsilonBetaBc, out minEpsilonBetaBc,
                out totalEpsilonBc, out maxTotalEpsilonBc, out minTotalEpsilonBc,
                out xn1, out xn2, out xn3,
                out jtac, out maxJtAc, out minJtAc,
                out jtbc, out maxJtBc, out minJtBc,
                out unusedResult, out minXn1, out minXn2, out maxXn3, out maxXn1, out maxXn2, out minXn3,
                out undercut1, out undercut2, out maxUndercut1, out maxUndercut2,
                out minUndercut1, out minUndercut2, out sna1, out sna2, out sna3,
                out snc3, out maxSna1, out maxSna2, out maxSna3, out maxSnc3,
                out minSna1, out minSna2, out minSna3, out minSnc3,
                out interference1, out interference2, out maxInterference1, out maxInterference2,
                out minInterference1, out minInterference2, out interference3, out interference4,
                out maxInterference3, out maxInterference4, out minInterference3, out minInterference4,
                out eta1, out eta2, out maxEta1, out maxEta2, out minEta1, out minEta2, out eta3, out eta4,
                out maxEta3, out maxEta4, out minEta3, out minEta4, out cn1, out cn2, out maxCn1, out maxCn2,
                out minCn1, out minCn2, out cn3, out cn4, out maxCn3, out maxCn4, out minCn3, out minCn4,
                out measurability3, out mountability, out snjl23);
            #endregion
            #region 将所得结果传递到对应的变量中
            // These writes replace the diameters, span tooth counts and span widths that
            // CalculateGeometricalParameters stored minutes earlier in the same Calculate run.
            Parameters.Da1 = da1;
            Parameters.Da2 = da2;
            Parameters.Da3 = da3;
            Parameters.Df1 = df1;
            Parameters.Df2 = df2;
            Parameters.Df3 = df3;
            Parameters.K1 = rectifiedK1;
            Parameters.K2 = rectifiedK2;
            Parameters.K3 = rectifiedK3;
            Parameters.Wk1 = rectifiedWK1;
            Parameters.Wk2 = rectifiedWK2;
            Parameters.Wk3 = rectifiedWK3;
            // Each checked quantity is copied in threes (nominal, max, min), so a display can show
            // the value together with its range.
            Parameters.EpsilonAlphaAc = epsilonalphaac;
            Parameters.MaxEpsilonAlphaAc = maxEpsilonAlphaAc;
            Parameters.MinEpsilonAlphaAc = minEpsilonAlphaAc;
            Parameters.EpsilonBetaAc = epsilonbetaac;
            Parameters.MaxEpsilonBetaAc = maxEpsilonBetaAc;
            Parameters.MinEpsilonBetaAc = minEpsilonBetaAc;
            Parameters.TotalEpsilonAc = totalEpsilonAc;
            Parameters.MaxTotalEpsilonAc = maxTotalEpsilonAc;
            Parameters.MinTotalEpsilonAc = minTotalEpsilonAc;
            Parameters.EpsilonAlphaBc = epsilonalphabc;
            Parameters.MaxEpsilonAlphaBc = maxEpsilonAlphaBc;
            Parameters.MinEpsilonAlphaBc = minEpsilonAlphaBc;
            Parameters.EpsilonBetaBc = epsilonbetabc;
            Parameters.MaxEpsilonBetaBc = maxEpsilonBetaBc;
            Parameters.MinEpsilonBetaBc = minEpsilonBetaBc;
            Parameters.TotalEpsilonBc = totalEpsilonBc;
            Parameters.MaxTotalEpsilonBc = maxTotalEpsilonBc;
            Parameters.MinTotalEpsilonBc = minTotalEpsilonBc;
            Parameters.JtAc = jtac;
            Parameters.MaxJtAc = maxJtAc;
            Parameters.MinJtAc = minJtAc;
            Parameters.JtBc = jtbc;
            Parameters.MaxJtBc = maxJtBc;
            Parameters.MinJtBc = minJtBc;
            // Normal backlash is the transverse backlash times cos β, with β converted from
            // degrees to radians. For example, β = 15° gives cos ≈ 0.9659, so jt = 0.200 becomes
            // jn ≈ 0.193. With β = 0 the two are equal.
            Parameters.JnAc = jtac * Math.Cos(beta * Math.PI / 180);
            Parameters.MaxJnAc = maxJtAc * Math.Cos(beta * Math.PI / 180);
            Parameters.MinJnAc = minJtAc * Math.Cos(beta * Math.PI / 180);
            Parameters.JnBc = jtbc * Math.Cos(beta * Math.PI / 180);
            Parameters.MaxJnBc = maxJtBc * Math.Cos(beta * Math.PI / 180);
            Parameters.MinJnBc = minJtBc * Math.Cos(beta * Math.PI / 180);
            Parameters.Undercut1 = undercut1;
            Parameters.Undercut2 = undercut2;
            Parameters.MaxUndercut1 = maxUndercut1;
            Parameters.MaxUndercut2 = maxUndercut2;
            Parameters.MinUndercut1 = minUndercut1;
            Parameters.MinUndercut2 = minUndercut2;
            Parameters.Undercut1 = undercut1;
            Parameters.Undercut2 = undercut2;
            Parameters.MaxUndercut1 = maxUndercut1;
            Parameters.MaxUndercut2 = maxUndercut2;
            Parameters.MinUndercut1 = minUndercut1;
            Parameters.MinUndercut2 = minUndercut2;
            Parameters.Sna1 = sna1;
            Parameters.Sna2 = sna2;
            Parameters.Sna3 = sna3;
            Parameters.Snc3 = snc3;
            Parameters.MaxSna1 = maxSna1;
            Parameters.MaxSna2 = maxSna2;
            Parameters.MaxSna3 = maxSna3;
            Parameters.MaxSnc3 = maxSnc3;
            Parameters.MinSna1 = minSna1;
            Parameters.MinSna2 = minSna2;
            Parameters.MinSna3 = minSna3;
            Parameters.MinSnc3 = minSnc3;
            Parameters.Interference1 = interference1;
            Parameters.Interference2 = interference2;
            Parameters.MaxInterference1 = maxInterference1;
            Parameters.MaxInterference2 = maxInterference2;
            Parameters.MinInterference1 = minInterference1;
            Parameters.MinInterference2 = minInterference2;
            Parameters.Interference3 = interference3;
            Parameters.Interference4 = interference4;
            Parameters.MaxInterference3 = maxInterference3;
            Parameters.MaxInterference4 = maxInterference4;
            Parameters.MinInterference3 = minInterference3;
            Parameters.MinInterference4 = minInterference4;
            Parameters.Eta1 = eta1;
            Parameters.Eta2 = eta2;
            Parameters.MaxEta1 = maxEta1;
            Parameters.MaxEta2 = maxEta2;
            Parameters.MinEta1 = minEta1;
            Parameters.MinEta2 = minEta2;
            Parameters.Eta3 = eta3;
            Parameters.Eta4 = eta4;
            Parameters.MaxEta3 = maxEta3;
            Parameters.MaxEta4 = maxEta4;
            Parameters.MinEta3 = minEta3;
            Parameters.MinEta4 = minEta4;
            Parameters.Cn1 = cn1;
            Parameters.Cn2 = cn2;
            Parameters.MaxCn1 = maxCn1;
            Parameters.MaxCn2 = maxCn2;
            Parameters.MinCn1 = minCn1;
            Parameters.MinCn2 = minCn2;
            Parameters.Cn3 = cn3;
            Parameters.Cn4 = cn4;
            Parameters.MaxCn3 = maxCn3;
            Parameters.MaxCn4 = maxCn4;
            Parameters.MinCn3 = minCn3;
            Parameters.MinCn4 = minCn4;

            // Only a strictly positive measurability result counts as measurable; zero or a
            // negative value sets false.
            Parameters.IsMeasurable3 = measurability3 > 0;
            #endregion
            #region 行星轮和齿圈的对称度
            // Builds one angle per planet for the spacing text. The remainder cs − lc sets how
            // many odd-indexed slots take beta2 instead of beta1. Trace with cs = 3 and lc = 2:
            // the remainder is 1, so i = 0 gets beta1, i = 1 is odd and gets beta2 (remainder
            // drops to 0), and i = 2 gets beta1, giving [beta1, beta2, beta1]. When lc equals cs,
            // every slot is beta1.
            int lc;
            double beta1;
            double beta2;
            Algorithm.NgwPlanetGearAngleCalculation(z1, z3, cs, out lc, out beta1, out beta2);
            double[] betaarray = new double[cs];
            var remainder = cs - lc;
            for (int i = 0; i < cs; i++)
            {
                var falg1 = 1;
                var falg2 = 0;
                // The 0.001 threshold compares remainder against zero, so once it has been reduced
                // to 0 no further slots switch to beta2.
                if (i % 2 > 0 && remainder > 0.001)
                {
                    falg1 = 0;
                    falg2 = 1;
                    remainder -= 1;
                }
                betaarray[i] = (beta1 * falg1) + (beta2 * falg2);
            }
            // A mountability result within 1e-7 of zero counts as evenly spaced and sets
            // IsMountable. Any larger magnitude, positive or negative, counts as unevenly spaced.
            // In both cases the angle list follows the label.
            if (Math.Abs(mountability) < 0.0000001)
            {
                Parameters.IsMountable = true;
                // string.Join formats each double with the current culture and separates them with
                // a full-width comma.
                Parameters.MountableDetail = "均布" + "，夹角：" + string.Join("，", betaarray);
            }
            else
            {
                Parameters.IsMountable = false;
                Parameters.MountableDetail = "不均布" + "，夹角：" + string.Join("，", betaarray);
            }
            #endregion
            #region 相邻啮合验算
            // Adjacent planets count as clear only when snjl23 is strictly positive.
            Parameters.IsAdjacent = snjl23 > 0;
            #endregion
            #region 同轴度计算
            Parameters.IsConcentric = true;
            #endregion
            #region 计算输出值
            double xn11;
            double xn22;
            double xn33;
            double ha01;
            double ha02;
            double ha03;
            double hf01;
            double hf02;
            double hf03;
            double st1;
            double st2;
            double st3;
            double u;
            // Derives the displayed modification coefficients, addendum and dedendum factors, the
            // St values and the ratio from the final diameters and span measurements. The results
            // overwrite Xn1..Xn3, HaStar*, HfStar* and U that step 1 wrote.
            Algorithm.CalculationNgwResultBasicParameter(z1, z2, z3, mn,
                                                                   alphan, beta,
                                                                   da1, da2, da3, df1, df2, df3,
                                                                   rectifiedK1, rectifiedK2, rectifiedK3,
                                                                   rectifiedWK1, rectifiedWK2, rectifiedWK3,
                                                                   out xn11, out xn22, out xn33,
                                                                   out ha01, out ha02, out ha03,
                                                                   out hf01, out hf02, out hf03,
                                                                   out st1, out st2, out st3,
                                                                   out u);
            Parameters.Xn1 = xn11;
            Parameters.Xn2 = xn22;
            Parameters.Xn3 = xn33;
            Parameters.HaStar1 = ha01;
            Parameters.HaStar2 = ha02;
            Parameters.HaStar3 = ha03;
            Parameters.HfStar1 = hf01;
            Parameters.HfStar2 = hf02;
            Parameters.HfStar3 = hf03;
            Parameters.St1 = st1;
            Parameters.St2 = st2;
            Parameters.St3 = st3;
            Parameters.U = u;
            // Each clearance factor is the dedendum factor minus the addendum factor. For example,
            // 1.25 − 1.0 gives 0.25.
            Parameters.CnStar1 = Parameters.HfStar1 - Parameters.HaStar1;
            Parameters.CnStar2 = Parameters.HfStar2 - Parameters.HaStar2;
            Parameters.CnStar3 = Parameters.HfStar3 - Parameters.HaStar3;

            // The sign argument is +1 for the external gears 1 and 2 and −1 for the internal gear
            // 3. Angles go to radians before the pin-diameter calls.
            double srray1 = 1; double Pi1 = Math.PI;
            double alpha1 = alphan * Pi1 / 180;
            double betaRad = beta * Pi1 / 180;
            double dp11 = Algorithm.dpauto(z1, alpha1, srray1, xn11, mn, da1, betaRad);
            double dp21 = Algorithm.dpauto(z2, alpha1, srray1, xn22, mn, da2, betaRad);
            double dp31 = Algorithm.dpauto(z3, alpha1, -srray1, xn33, mn, da3, betaRad);



            // Dp1..Dp3 must be stored before AdjustPinDiameter runs, because that method reads the
            // pin diameters back from Parameters. Calling it first would use the previous run's
            // values.
            Parameters.Dp1 = dp11; Parameters.Dp2 = dp21; Parameters.Dp3 = dp31;
            AdjustPinDiameter();
            // With s1k1k and s1k21 both zero, snjl11 and snjl21 both equal r0 here.
            var snjl11 = r0 + s1k1k;/*S1K1K*/ var snjl21 = r0 + s1k21;/*S1K21*/
            // jx11 is the nominal backlash at r0 with the final coefficients. The maximum comes
            // from the max coefficients at both center distances, keeping the larger result. For
            // example, 0.30 and 0.28 give jxmax = 0.30.
            var jx11 = Algorithm.NGWBacklashCalculation(mn, alphan, beta, xn11, xn22, xn33, r0, z1, z2, z3);
            var jx21 = Algorithm.NGWBacklashCalculation(mn, alphan, beta, maxXn1, maxXn2, maxXn3, snjl11, z1, z2, z3);
            var jx22 = Algorithm.NGWBacklashCalculation(mn, alphan, beta, maxXn1, maxXn2, maxXn3, snjl21, z1, z2, z3);
            double jxmax, jxmin;
            if (jx21 > jx22) jxmax = jx21; else jxmax = jx22;
            // The minimum uses the min coefficients at the same two distances and keeps the
            // smaller of the two results.
            var jxmin1 = Algorithm.NGWBacklashCalculation(mn, alphan, beta, minXn1, minXn2, minXn3, snjl11, z1, z2, z3);
            var jxmin2 = Algorithm.NGWBacklashCalculation(mn, alphan, beta, minXn1, minXn2, minXn3, snjl21, z1, z2, z3);
            if (jxmin1 > jxmin2) jxmin = jxmin2; else jxmin = jxmin1;
            // Produces text of the form "nominal( min ~ max )", each number formatted by
            // ToHumanReadableString.
            Parameters.BacklashDetail = jx11.ToHumanReadableString("") + "( " + jxmin.ToHumanReadableString("") + " ~ " + jxmax.ToHumanReadableString("") + " )";
            // Midpoints of each coefficient's limits and of the two center distances. h3 belongs
            // to gear 2, hac to gear 1 and hfc to gear 3; they anchor the one-at-a-time variation
            // below.
            var h3 = 0.5 * (minXn2 + maxXn2);
            var snjlc = 0.5 * (snjl11 + snjl21);
            var hac = 0.5 * (minXn1 + maxXn1);
            var hfc = 0.5 * (maxXn3 + minXn3);

            // Each pair below swings one input between its limits while the other inputs stay at
            // their midpoints. The absolute difference is that input's share of the backlash
            // spread.
            double jxmin0 = Algorithm.NGWBacklashCalculation(mn, alphan, beta, hac, h3, hfc, snjlc, z1, z2, z3);
            double jxmax1 = Algorithm.NGWBacklashCalculation(mn, alphan, beta, minXn1, h3, hfc, snjlc, z1, z2, z3);
            var jxmax10 = Algorithm.NGWBacklashCalculation(mn, alphan, beta, maxXn1, h3, hfc, snjlc, z1, z2, z3);
            var t9 = Math.Abs(jxmax1 - jxmax10);

            double jxmax2 = Algorithm.NGWBacklashCalculation(mn, alphan, beta, hac, minXn2, hfc, snjlc, z1, z2, z3);
            var t10 = Algorithm.NGWBacklashCalculation(mn, alphan, beta, hac, maxXn2, hfc, snjlc, z1, z2, z3);
            var t11 = Math.Abs(jxmax2 - t10);

            double jxmax3 = Algorithm.NGWBacklashCalculation(mn, alphan, beta, hac, h3, maxXn3, snjlc, z1, z2, z3);
            var t12 = Algorithm.NGWBacklashCalculation(mn, alphan, beta, hac, h3, minXn3, snjlc, z1, z2, z3);
            var t13 = Math.Abs(jxmax3 - t12);

            double jxmax4 = Algorithm.NGWBacklashCalculation(mn, alphan, beta, hac, h3, hfc, snjl11, z1, z2, z3);
            var t14 = Algorithm.NGWBacklashCalculation(mn, alphan, beta, hac, h3, hfc, snjl21, z1, z2, z3);
            var t15 = Math.Abs(jxmax4 - t14);

            // The four shares are combined as a root sum of squares. For example, t9 = 0.03, t11 =
            // 0.04 and t13 = t15 = 0 give t16 = 0.05.
            var t16 = Math.Sqrt(t9 * t9 + t11 * t11 + t13 * t13 + t15 * t15);
            #endregion
        }
        /// <summary>
        /// Manual path. It differs from Calculate only in its first step, which keeps the user's
        /// APrime and backlash inputs and recomputes the coefficients from them.
        /// </summary>
        public void Recalculate()
        {
            RecalculateStep1();
            CalculateGeometricalParameters();
            CalculateAccuracyGrade();
            CalculateGeometricParameters();
        }
        /// <summary>
        /// Turns each gear's span measurement into an over-pin dimension. wktox maps a span width
        /// to a pin distance, and xtom maps that distance plus the pin diameter to M. This is done
        /// for the nominal Wk and for Wk plus its upper and lower deviation. The stored deviations
        /// are M limit minus nominal M.
        /// </summary>
        private void AdjustPinDiameter()
        {
            #region 参考所需数据
            int Z1 = Parameters.Z1;
            int Z2 = Parameters.Z2;
            int Z3 = Parameters.Z3;
            double alpha_t = Parameters.AlphaN;//压力角
            double beta = Parameters.Beta;//螺旋角
            double m = Parameters.Mn;//模数
            //计算所需数据
            double dp1 = Parameters.Dp1;
            double dp2 = Parameters.Dp2;
            double dp3 = Parameters.Dp3;
            //自动计算Start
            int K1 = Parameters.K1;//理论测量齿轮跨齿数
            int K2 = Parameters.K2;
            int K3 = Parameters.K3;
            double Wk1 = Parameters.Wk1;//理论齿厚
            double Wk2 = Parameters.Wk2;
            double Wk3 = Parameters.Wk3;
            // The explicit casts below require all six deviation bounds to be set; casting a null
            // double? throws InvalidOperationException.
            double? Wk1ES = Parameters.Wk1Deviation.Upper;//理论齿厚偏差上下限
            double? Wk1EI = Parameters.Wk1Deviation.Lower;
            double? Wk2ES = Parameters.Wk2Deviation.Upper;
            double? Wk2EI = Parameters.Wk2Deviation.Lower;
            double? Wk3ES = Parameters.Wk3Deviation.Upper;
            double? Wk3EI = Parameters.Wk3Deviation.Lower;

            double wk1max = Wk1 + (double)Wk1ES;
            double wk1min = Wk1 + (double)Wk1EI;
            double wk2max = Wk2 + (double)Wk2ES;
            double wk2min = Wk2 + (double)Wk2EI;
            double wk3max = Wk3 + (double)Wk3ES;
            double wk3min = Wk3 + (double)Wk3EI;
            //自动计算End
            double X1 = 1.0;
            double pi1 = Math.PI;
            double alt1 = alpha_t * pi1 / 180;
            double beta1 = beta * pi1 / 180;
            double AX1 = Algorithm.wktox(alt1, beta1, m, Wk1, Z1, K1);//理论量柱距	
            double AX2 = Algorithm.wktox(alt1, beta1, m, Wk2, Z2, K2);//理论量柱距	
            double AX3 = Algorithm.wktox(alt1, beta1, m, Wk3, Z3, K3);//理论量柱距	
            double AXmax1 = Algorithm.wktox(alt1, beta1, m, wk1max, Z1, K1);//实际量柱距	
            double AXmax2 = Algorithm.wktox(alt1, beta1, m, wk2max, Z2, K2);//实际量柱距	
            double AXmax3 = Algorithm.wktox(alt1, beta1, m, wk3max, Z3, K3);//实际量柱距	
            double AXmin1 = Algorithm.wktox(alt1, beta1, m, wk1min, Z1, K1);//实际量柱距	
            double AXmin2 = Algorithm.wktox(alt1, beta1, m, wk2min, Z2, K2);//实际量柱距	
            double AXmin3 = Algorithm.wktox(alt1, beta1, m, wk3min, Z3, K3);//实际量柱距	

            #endregion

            // The same xtom call runs three times per gear, once each for the nominal, max and min
            // pin distance, always with the same pin diameter.
            double M1 = Algorithm.xtom(beta1, alt1, m, Z1, AX1, X1, dp1);
            double M2 = Algorithm.xtom(beta1, alt1, m, Z2, AX2, X1, dp2);
            double M3 = Algorithm.xtom(beta1, alt1, m, Z3, AX3, -X1, dp3);

            double M1max = Algorithm.xtom(beta1, alt1, m, Z1, AXmax1, X1, dp1);
            double M2max = Algorithm.xtom(beta1, alt1, m, Z2, AXmax2, X1, dp2);
            double M3max = Algorithm.xtom(beta1, alt1, m, Z3, AXmax3, -X1, dp3);

            double M1min = Algorithm.xtom(beta1, alt1, m, Z1, AXmin1, X1, dp1);
            double M2min = Algorithm.xtom(beta1, alt1, m, Z2, AXmin2, X1, dp2);
            double M3min = Algorithm.xtom(beta1, alt1, m, Z3, AXmin3, -X1, dp3);

            Parameters.M1 = M1;
            Parameters.M2 = M2;
            Parameters.M3 = M3;

            // Each deviation is the limit M minus the nominal M, passed through
            // CalculationAccuracyFunction before storing. For example, M1max = 50.12 and M1 =
            // 50.05 give a raw upper deviation of 0.07.
            Parameters.M1Deviation.Upper = Algorithm.CalculationAccuracyFunction(M1max - M1);
            Parameters.M1Deviation.Lower = Algorithm.CalculationAccuracyFunction(M1min - M1);
            Parameters.M2Deviation.Upper = Algorithm.CalculationAccuracyFunction(M2max - M2);
            Parameters.M2Deviation.Lower = Algorithm.CalculationAccuracyFunction(M2min - M2);
            Parameters.M3Deviation.Upper = Algorithm.CalculationAccuracyFunction(M3max - M3);
            Parameters.M3Deviation.Lower = Algorithm.CalculationAccuracyFunction(M3min - M3);
        }
        /// <summary>
        /// First step of the automatic path. A center-distance routine receives the tooth counts,
        /// angles, module, the configured gear 1 / gear 2 mesh angle and a module-availability
        /// flag. It returns the total modification, center distances, face width, minimum backlash,
        /// per-gear coefficients and both mesh angles, which are then all written to Parameters.
        /// </summary>
        private void AutoCalculateStep1()
        {
            int z1 = Parameters.Z1;
            int z2 = Parameters.Z2;
            int z3 = Parameters.Z3;
            double alphan = Parameters.AlphaN;
            double beta = Parameters.Beta;
            double mn = Parameters.Mn;
            double hfstar = mn < 1 ? 1.35 : 1.25;
            // The cast makes this floating-point division, so z1 = 20 and z2 = 30 give 1.5 rather
            // than 1. A z1 of 0 yields infinity instead of throwing.
            double u = z2 / (double)z1;

            double xt0;// 总变位系数 
            double r0;// 实际中心距 
            double a; // 中心距
            double b;// 齿轮宽 
            double inputMinJnAc; // Jmin关系
            double xn1; // 外齿轮1变位系数 
            double xn2; // 外齿轮2变位系数 
            double xn3; // 内齿轮3变位系数 
            double alphaTPrimeAc; // 外齿轮1和外齿轮2的啮合角 
            double alphaTPrimeBc; // 外齿轮2和内齿轮3的啮合角 
            // The connection state for the planetary module is passed into the calculation as a
            // plain flag.
            bool available = ConnectionStates.IsModuleAvailable(ModuleNames.NgwPlanetaryGearTrain);
            double totalXnBc;
            xt0 = Algorithm.NgwPlanetaryGearTrainCenterDistanceCalculation(DataProviders.ApplicationSettingsProvider.ApplicationSettings.NgwPlanetaryGearTrainAlphaTPrimeAc,
                                                  available,
                                                  z1, z2, z3, alphan, beta, mn, 1,
                                                  out r0, out a, out inputMinJnAc, out b,
                                                  out xn1, out xn2, out xn3,
                                                  out alphaTPrimeAc, out alphaTPrimeBc,
                                                  out totalXnBc);
            Parameters.TotalXnAc = xt0;
            Parameters.TotalXnBc = totalXnBc;
            Parameters.APrime = r0;
            Parameters.A = a;
            Parameters.InputMinJnAc = inputMinJnAc;
            // The single computed minimum backlash is used as the input for both meshes.
            Parameters.InputMinJnBc = inputMinJnAc;
            Parameters.B = b;
            Parameters.Xn1 = xn1;
            Parameters.Xn2 = xn2;
            Parameters.Xn3 = xn3;
            Parameters.AlphaTPrimeAc = alphaTPrimeAc;
            Parameters.AlphaTPrimeBc = alphaTPrimeBc;
            Parameters.U = u;
            // The addendum factors reset to 1 and the dedendum factors follow the module rule.
            // CalculateGeometricalParameters then reads HaStar1 and HfStar1 from these values.
            Parameters.HaStar1 = 1;
            Parameters.HaStar2 = 1;
            Parameters.HaStar3 = 1;
            Parameters.HfStar1 = hfstar;
            Parameters.HfStar2 = hfstar;
            Parameters.HfStar3 = hfstar;
        }
        /// <summary>
        /// Picks a recommended accuracy grade from the sun tooth count, helix angle, module and
        /// input speed, converting the returned integer to the grade enum. Gear 3 reuses the second
        /// roughness value.
        /// </summary>
        private void CalculateAccuracyGrade()
        {
            int z1 = Parameters.Z1;
            double beta = Parameters.Beta;
            double mn = Parameters.Mn;
            double n = Parameters.InputSpeed;
            var q = (CylindricalGearAccuracyGrades)Algorithm.RecommendedGearAccuracy(z1, beta, mn, n, out var ra1, out var ra2);
            Parameters.Q = q;
            Parameters.Ra1 = ra1;
            Parameters.Ra2 = ra2;
            Parameters.Ra3 = ra2;
        }
        /// <summary>
        /// Looks up tolerance values for each gear at grade Q. Reference diameters come from the
        /// transverse module mt = mn / cos β times the tooth count. For example, mn = 2 and β = 20°
        /// give mt ≈ 2.128, so z1 = 20 gives d1 ≈ 42.57. The helix-related lookup uses face width B
        /// instead of the module.
        /// </summary>
        private void CalculateAccuracyParameters()
        {
            int z1 = Parameters.Z1;
            int z2 = Parameters.Z2;
            int z3 = Parameters.Z3;
            double beta = Parameters.Beta;
            double mn = Parameters.Mn;
            double bb = Parameters.B;
            #region 数据处理
            double oo2 = beta * Math.PI / 180;
            var mt = mn / Math.Cos(oo2);
            var d1 = mt * z1;
            var d2 = mt * z2;
            var d3 = mt * z3;
            #endregion
            CylindricalGearAccuracyGrades grades = Parameters.Q;

            Parameters.FAlpha1 = DataProviders.AccuracyGradesProvider.GetFa(d1, mn, grades);
            Parameters.FBeta1 = DataProviders.AccuracyGradesProvider.GetFb(d1, bb, grades);
            Parameters.Fpt1 = DataProviders.AccuracyGradesProvider.GetFpt(d1, mn, grades);
            Parameters.Fp1 = DataProviders.AccuracyGradesProvider.GetFp(d1, mn, grades);
            Parameters.FfAlpha1 = DataProviders.AccuracyGradesProvider.GetFfa(d1, mn, grades);
            Parameters.Fr1 = DataProviders.AccuracyGradesProvider.GetFr(d1, mn, grades);
            Parameters.FAlpha2 = DataProviders.AccuracyGradesProvider.GetFa(d2, mn, grades);
            Parameters.FBeta2 = DataProviders.AccuracyGradesProvider.GetFb(d2, bb, grades);
            Parameters.Fpt2 = DataProviders.AccuracyGradesProvider.GetFpt(d2, mn, grades);
            Parameters.Fp2 = DataProviders.AccuracyGradesProvider.GetFp(d2, mn, grades);
            Parameters.FfAlpha2 = DataProviders.AccuracyGradesProvider.GetFfa(d2, mn, grades);
            Parameters.Fr2 = DataProviders.AccuracyGradesProvider.GetFr(d2, mn, grades);
            Parameters.FAlpha3 = DataProviders.AccuracyGradesProvider.GetFa(d3, mn, grades);
            Parameters.FBeta3 = DataProviders.AccuracyGradesProvider.GetFb(d3, bb, grades);
            Parameters.Fpt3 = DataProviders.AccuracyGradesProvider.GetFpt(d3, mn, grades);
            Parameters.Fp3 = DataProviders.AccuracyGradesProvider.GetFp(d3, mn, grades);
            Parameters.FfAlpha3 = DataProviders.AccuracyGradesProvider.GetFfa(d3, mn, grades);
            Parameters.Fr3 = DataProviders.AccuracyGradesProvider.GetFr(d3, mn, grades);
        }
        /// <summary>
        /// First geometric pass. It uses gear 1's addendum and dedendum factors for all three
        /// gears, together with APrime and the coefficients written by step 1. The results go both
        /// to the working fields and to the Recommended* copies; the later pass overwrites only the
        /// working ones.
        /// </summary>
        private void CalculateGeometricalParameters()
        {
            int z1 = Parameters.Z1;
            int z2 = Parameters.Z2;
            int z3 = Parameters.Z3;
            double alphan = Parameters.AlphaN;
            double beta = Parameters.Beta;
            double mn = Parameters.Mn;
            double hastar = Parameters.HaStar1;
            double hfstar = Parameters.HfStar1;
            double r0 = Parameters.APrime;//实际中心距
            double xn1 = Parameters.Xn1;//变位系数
            double xn2 = Parameters.Xn2;
            double xn3 = Parameters.Xn3;

            #region 几何计算参数
            double da1;//外齿轮1的齿顶圆直径
            double da2;//外齿轮2的齿顶圆直径
            double da3;//内齿轮3的齿顶圆直径
            double df1;//外齿轮1的齿根圆直径
            double df2;//外齿轮2的齿根圆直径
            double df3;//内齿轮3的齿根圆直径

            int k1;//外齿轮1的跨测齿数的修正
            int k2;//外齿轮2的跨测齿数的修正
            int k3;//内齿轮3的跨测齿数的修正

            double wk1;//外齿轮1的齿厚的修正
            double wk2;//外齿轮2的齿厚的修正
            double wk3;//内齿轮3的齿厚的修正

            #endregion

            Algorithm.NgwGeometricCalculation(z1, z2, z3, alphan, beta, mn,
                                              hastar, hfstar,
                                              xn1, xn2, xn3, r0,
                                              out da1, out da2, out da3,
                                              out df1, out df2, out df3,
                                              out k1, out k2, out k3,
                                              out wk1, out wk2, out wk3);

            Parameters.Da1 = da1;
            Parameters.Da2 = da2;
            Parameters.Da3 = da3;
            Parameters.Df1 = df1;
            Parameters.Df2 = df2;
            Parameters.Df3 = df3;
            Parameters.K1 = k1;
            Parameters.K2 = k2;
            Parameters.K3 = k3;
            Parameters.Wk1 = wk1;
            Parameters.Wk2 = wk2;
            Parameters.Wk3 = wk3;
            Parameters.RecommendedDa1 = da1;
            Parameters.RecommendedDa2 = da2;
            Parameters.RecommendedDa3 = da3;
            Parameters.RecommendedDf1 = df1;
            Parameters.RecommendedDf2 = df2;
            Parameters.RecommendedDf3 = df3;
            Parameters.RecommendedK1 = k1;
            Parameters.RecommendedK2 = k2;
            Parameters.RecommendedK3 = k3;
            Parameters.RecommendedWk1 = wk1;
            Parameters.RecommendedWk2 = wk2;
            Parameters.RecommendedWk3 = wk3;
        }
        /// <summary>
        /// Reacts only to a change of the accuracy grade Q by refreshing the tolerance values;
        /// every other property change is ignored.
        /// </summary>
        protected override void OnParametersPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(NgwPlanetaryGearTrainParameters.Q):
                    CalculateAccuracyParameters();
                    break;
            }
        }
        /// <summary>
        /// First step of the manual path. It keeps the user's APrime and both minimum-backlash
        /// inputs, and computes the coefficients, total modifications, mesh angles and center
        /// distance A from them. Unlike AutoCalculateStep1, it leaves APrime, B and the backlash
        /// inputs unchanged.
        /// </summary>
        private void RecalculateStep1()
        {
            int z1 = Parameters.Z1;
            int z2 = Parameters.Z2;
            int z3 = Parameters.Z3;
            double alphan = Parameters.AlphaN;
            double beta = Parameters.Beta;
            double mn = Parameters.Mn;
            double hfstar = mn < 1 ? 1.35 : 1.25;
            double r0 = Parameters.APrime;
            double inputMinJnAc = Parameters.InputMinJnAc;
            double inputMinJnBc = Parameters.InputMinJnBc;

            double xt; // 总变位系数 
            double a; // 中心距 
            double xtBc; // 外齿轮2和内齿轮3的总变位系数 
            double xn1; // 外齿轮1变位系数 
            double xn2; // 外齿轮2变位系数 
            double xn3; // 内齿轮3变位系数 
            double alphaTPrimeAc; // 外齿轮1和外齿轮2的啮合角 
            double alphaTPrimeBc; // 外齿轮2和内齿轮3的啮合角 

            a = Algorithm.CalculatedNgwModificationCoefficients(z1, z2, z3, alphan, beta, mn,
                                                   1, r0,
                                                   inputMinJnAc, inputMinJnBc,
                                                   out xn1, out xn2, out xn3,
                                                   out xt, out xtBc,
                                                   out alphaTPrimeAc, out alphaTPrimeBc);
            // The ratio is again a floating-point quotient of the planet and sun tooth counts.
            double u = z2 / (double)z1;


            Parameters.TotalXnAc = xt;
            Parameters.TotalXnBc = xtBc;
            Parameters.A = a;
            Parameters.Xn1 = xn1;
            Parameters.Xn2 = xn2;
            Parameters.Xn3 = xn3;
            Parameters.AlphaTPrimeAc = alphaTPrimeAc;
            Parameters.AlphaTPrimeBc = alphaTPrimeBc;
            Parameters.U = u;
            // The factors reset exactly as in AutoCalculateStep1, so the following geometric pass
            // sees the same defaults on either path.
            Parameters.HaStar1 = 1;
            Parameters.HaStar2 = 1;
            Parameters.HaStar3 = 1;
            Parameters.HfStar1 = hfstar;
            Parameters.HfStar2 = hfstar;
            Parameters.HfStar3 = hfstar;
        }

    }
}
