/*
 * Drives the advanced NGW planetary gear design pane by reading and writing one shared
 * NgwPlanetaryGearTrainParameters object, with the numeric work handed to Algorithm and
 * AccuracyGradesProvider. The public coefficient and recommend methods run a chain that ends in
 * the same three steps: nominal sizes, span counts and Wk, then a recommended accuracy grade, then
 * CalculateGeometricParameters. That last step checks the geometry, picks measuring pins and
 * bounds the backlash. All of them except RecommendGeometricalParameters first set the shift
 * coefficients or the center distance. Each step reads what the one before wrote into Parameters,
 * so the order matters. Changes to Q and APrime are caught in OnParametersPropertyChanged, which
 * refreshes the tolerance values and the operating angles with their total coefficients.
 */
using System;
using System.ComponentModel;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Shared.NetStandard.Enumerations;

namespace Ixritra.Client.NgwPlanetaryGearTrain.NgwPlanetaryGearTrainAdvanced
{
    /// <summary>
    /// NGW行星齿轮传动设计高级模式Presenter。
    /// </summary>
    public sealed class NgwPlanetaryGearTrainAdvancedPaneModel : PaneModel<NgwPlanetaryGearTrainParameters>
    {
        /// <summary>
        /// All state lives in the parameters object handed to the base PaneModel. This class has no
        /// fields of its own, so every method reads its inputs from Parameters and writes its
        /// results back there.
        /// </summary>
        public NgwPlanetaryGearTrainAdvancedPaneModel(NgwPlanetaryGearTrainParameters parameters) : base(parameters)
        {
        }

        /// <summary>
        /// 计算几何参数。
        /// </summary>
        public void CalculateGeometricParameters()
        {
            #region 输入参数
            // Reads the design and every tolerance from Parameters and runs the geometry check. It
            // stores the nominal, max and min results (contact ratios, backlash, undercut, Sna,
            // interference, Eta, Cn), the mounting flags, the planet angles, the recovered
            // coefficients and height factors, the pin diameters with over-pin sizes, and the
            // backlash band text. It expects Da, Df, K and Wk to hold values already, as left by
            // CalculateGeometricalParameters or set directly.
            var z1 = Parameters.Z1;        //太阳轮齿数
            var z2 = Parameters.Z2;        //行星轮齿数
            var z3 = Parameters.Z3;        //内齿圈齿数
            var alphan = Parameters.AlphaN;    //分度圆法面压力角(°)
            var beta = Parameters.Beta;      //分度圆螺旋角(°)
            var mn = Parameters.Mn;        //分度圆法面模数(mm)
            var b = Parameters.B;         //直齿轮齿宽(mm)
            var aprm = Parameters.APrime;      //整机中心距(mm)
            var cs = Parameters.Cs;        //行星轮个数
            var da1 = Parameters.Da1;       //A轮齿顶圆直径
            var da2 = Parameters.Da2;       //B轮齿顶圆直径
            var da3 = Parameters.Da3;       //C轮齿顶圆直径
            var df1 = Parameters.Df1;       //A轮齿根圆直径
            var df2 = Parameters.Df2;       //B轮齿根圆直径
            var df3 = Parameters.Df3;       //C轮齿根圆直径
            var k1 = Parameters.K1;        //A轮跨齿数
            var k2 = Parameters.K2;        //B轮跨齿数
            var k3 = Parameters.K3;        //C轮跨齿数
            var wk1 = Parameters.Wk1;       //A轮公法线
            var wk2 = Parameters.Wk2;       //B轮公法线
            var wk3 = Parameters.Wk3;       //C轮公法线
            #region 偏差
            // Upper (es) and lower (ei) deviations are passed to the check next to the nominal
            // sizes. The aprm pair is used again further down to bound the center distance for the
            // backlash figures.
            var aprm_es = Parameters.APrimeDeviation.Upper;
            var aprm_ei = Parameters.APrimeDeviation.Lower;
            var da1_es = Parameters.Da1Deviation.Upper;
            var da1_ei = Parameters.Da1Deviation.Lower;
            var da2_es = Parameters.Da2Deviation.Upper;
            var da2_ei = Parameters.Da2Deviation.Lower;
            var da3_es = Parameters.Da3Deviation.Upper;
            var da3_ei = Parameters.Da3Deviation.Lower;
            var df1_es = Parameters.Df1Deviation.Upper;
            var df1_ei = Parameters.Df1Deviation.Lower;
            var df2_es = Parameters.Df2Deviation.Upper;
            var df2_ei = Parameters.Df2Deviation.Lower;
            var df3_es = Parameters.Df3Deviation.Upper;
            var df3_ei = Parameters.Df3Deviation.Lower;
            var wk1_es = Parameters.Wk1Deviation.Upper;
            var wk1_ei = Parameters.Wk1Deviation.Lower;
            var wk2_es = Parameters.Wk2Deviation.Upper;
            var wk2_ei = Parameters.Wk2Deviation.Lower;
            var wk3_es = Parameters.Wk3Deviation.Upper;
            var wk3_ei = Parameters.Wk3Deviation.Lower;
            #endregion
            // B1, B2 and B3 are always overwritten with the common face width B, so separate
            // per-gear widths set elsewhere do not survive this method.
            Parameters.B1 = Parameters.B;
            Parameters.B2 = Parameters.B;
            Parameters.B3 = Parameters.B;
            #endregion
            #region 输出参数
            // Most results come as a nominal, max and min triple. These locals exist only to
            // receive the out arguments of the check below.
            double epsilonalf_ac, maxepsilonalf_ac, minepsilonalf_ac, epsilonbeta_ac, maxepsilonbeta_ac, minepsilonbeta_ac,
                totalepsilon_ac, maxTotalepsilon_ac, minTotalepsilon_ac,
                epsilonalf_bc, maxepsilonalf_bc, minepsilonalf_bc, epsilonbeta_bc, maxepsilonbeta_bc, minepsilonbeta_bc,
                totalepsilon_bc, maxTotalepsilon_bc, minTotalepsilon_bc,
                xn1, xn2, xn3,
                jt_ac, maxjt_ac, minjt_ac, jt_bc, maxjt_bc, minjt_bc,
                maxxn1, maxxn2, maxxn3, minxn1, minxn2, minxn3,
                cn1, cn2, maxcn1, maxcn2, mincn1, mincn2, cn3, cn4, maxcn3, maxcn4, mincn3, mincn4,
                undercut1, undercut2, maxundercut1, maxundercut2, minundercut1, minundercut2,
                sna1, sna2, sna3, snc3, maxsna1, maxsna2, maxsna3, maxsnc3, minsna1, minsna2, minsna3, minsnc3,
                interference1, interference2, maxinterference1, maxinterference2, mininterference1, mininterference2,
                interference3, interference4, maxinterference3, maxinterference4, mininterference3, mininterference4,
                eta1, eta2, maxeta1, maxeta2, mineta1, mineta2, eta3, eta4, maxeta3, maxeta4, mineta3, mineta4,
                measurable3, mountable, adjacent;
            #endregion

            // The xn1, xn2 and xn3 this check returns are replaced by
            // CalculationNgwResultBasicParameter before anything reads them. The output after
            // minjt_bc is discarded.
            Algorithm.NgwGeometryChecking(z1, z2, z3, alphan, beta, mn, aprm, b, cs, da1, da2, da3,
                df1, df2, df3, k1, k2, k3, wk1, wk2, wk3,
                aprm_es, aprm_ei, da1_es, da1_ei, da2_es, da2_ei, da3_es, da3_ei,
                df1_es, df1_ei, df2_es, df2_ei, df3_es, df3_ei,
                wk1_es, wk1_ei, wk2_es, wk2_ei, wk3_es, wk3_ei, out epsilonalf_ac,
                out maxepsilonalf_ac, out minepsilonalf_ac, out epsilonbeta_ac, out maxepsilonbeta_ac, out minepsilonbeta_ac,
                out totalepsilon_ac, out maxTotalepsilon_ac, out minTotalepsilon_ac,
                out epsilonalf_bc, out maxepsilonalf_bc, out minepsilonalf_bc, out epsilonbeta_bc, out maxepsilonbeta_bc, out minepsilonbeta_bc,
                out totalepsilon_bc, out maxTotalepsilon_bc, out minTotalepsilon_bc,
                out xn1, out xn2, out xn3,
                out jt_ac, out maxjt_ac, out minjt_ac, out jt_bc, out maxjt_bc, out minjt_bc, out _,
                out maxxn1, out maxxn2, out maxxn3, out minxn1, out minxn2, out minxn3,
                out undercut1, out undercut2, out maxundercut1,
                out maxundercut2, out minundercut1, out minundercut2, out sna1, out sna2, out sna3, out snc3,
                out maxsna1, out maxsna2, out maxsna3, out maxsnc3, out minsna1, out minsna2, out minsna3, out minsnc3,
                out interference1, out interference2, out maxinterference1, out maxinterference2, out mininterference1,
                out mininterference2, out interference3, out interference4, out maxinterference3, out maxinterference4,
                out mininterference3, out mininterference4, out eta1, out eta2, out maxeta1, out maxeta2, out mineta1,
                out mineta2, out eta3, out eta4, out maxeta3, out maxeta4, out mineta3, out mineta4,
                out cn1, out cn2, out maxcn1, out maxcn2, out mincn1, out mincn2, out cn3, out cn4,
                out maxcn3, out maxcn4, out mincn3, out mincn4, out measurable3, out mountable, out adjacent);

            #region 计算结果的基本参数
            // Da through Wk go into the check by value, so the values written back here are the
            // ones read at the top.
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

            // Ac results belong to the sun–planet mesh and Bc results to the planet–ring mesh;
            // both are copied across unchanged.
            Parameters.EpsilonAlphaAc = epsilonalf_ac;
            Parameters.MaxEpsilonAlphaAc = maxepsilonalf_ac;
            Parameters.MinEpsilonAlphaAc = minepsilonalf_ac;
            Parameters.EpsilonBetaAc = epsilonbeta_ac;
            Parameters.MaxEpsilonBetaAc = maxepsilonbeta_ac;
            Parameters.MinEpsilonBetaAc = minepsilonbeta_ac;
            Parameters.TotalEpsilonAc = totalepsilon_ac;
            Parameters.MaxTotalEpsilonAc = maxTotalepsilon_ac;
            Parameters.MinTotalEpsilonAc = minTotalepsilon_ac;
            Parameters.EpsilonAlphaBc = epsilonalf_bc;
            Parameters.MaxEpsilonAlphaBc = maxepsilonalf_bc;
            Parameters.MinEpsilonAlphaBc = minepsilonalf_bc;
            Parameters.EpsilonBetaBc = epsilonbeta_bc;
            Parameters.MaxEpsilonBetaBc = maxepsilonbeta_bc;
            Parameters.MinEpsilonBetaBc = minepsilonbeta_bc;
            Parameters.TotalEpsilonBc = totalepsilon_bc;
            Parameters.MaxTotalEpsilonBc = maxTotalepsilon_bc;
            Parameters.MinTotalEpsilonBc = minTotalepsilon_bc;
            Parameters.JtAc = jt_ac;
            Parameters.MaxJtAc = maxjt_ac;
            Parameters.MinJtAc = minjt_ac;
            Parameters.JtBc = jt_bc;
            Parameters.MaxJtBc = maxjt_bc;
            Parameters.MinJtBc = minjt_bc;
            // Normal backlash is the transverse backlash times cos β, with β converted from
            // degrees to radians. At β = 0 Jn equals Jt; at β = 60° a Jt of 0.2 mm gives a Jn of
            // 0.1 mm.
            Parameters.JnAc = jt_ac * Math.Cos(beta * Math.PI / 180);
            Parameters.MaxJnAc = maxjt_ac * Math.Cos(beta * Math.PI / 180);
            Parameters.MinJnAc = minjt_ac * Math.Cos(beta * Math.PI / 180);
            Parameters.JnBc = jt_bc * Math.Cos(beta * Math.PI / 180);
            Parameters.MaxJnBc = maxjt_bc * Math.Cos(beta * Math.PI / 180);
            Parameters.MinJnBc = minjt_bc * Math.Cos(beta * Math.PI / 180);
            Parameters.Undercut1 = undercut1;
            Parameters.Undercut2 = undercut2;
            Parameters.MaxUndercut1 = maxundercut1;
            Parameters.MaxUndercut2 = maxundercut2;
            Parameters.MinUndercut1 = minundercut1;
            Parameters.MinUndercut2 = minundercut2;
            Parameters.Undercut1 = undercut1;
            Parameters.Undercut2 = undercut2;
            Parameters.MaxUndercut1 = maxundercut1;
            Parameters.MaxUndercut2 = maxundercut2;
            Parameters.MinUndercut1 = minundercut1;
            Parameters.MinUndercut2 = minundercut2;
            Parameters.Sna1 = sna1;
            Parameters.Sna2 = sna2;
            Parameters.Sna3 = sna3;
            Parameters.Snc3 = snc3;
            Parameters.MaxSna1 = maxsna1;
            Parameters.MaxSna2 = maxsna2;
            Parameters.MaxSna3 = maxsna3;
            Parameters.MaxSnc3 = maxsnc3;
            Parameters.MinSna1 = minsna1;
            Parameters.MinSna2 = minsna2;
            Parameters.MinSna3 = minsna3;
            Parameters.MinSnc3 = minsnc3;
            Parameters.Interference1 = interference1;
            Parameters.Interference2 = interference2;
            Parameters.MaxInterference1 = maxinterference1;
            Parameters.MaxInterference2 = maxinterference2;
            Parameters.MinInterference1 = mininterference1;
            Parameters.MinInterference2 = mininterference2;
            Parameters.Interference3 = interference3;
            Parameters.Interference4 = interference4;
            Parameters.MaxInterference3 = maxinterference3;
            Parameters.MaxInterference4 = maxinterference4;
            Parameters.MinInterference3 = mininterference3;
            Parameters.MinInterference4 = mininterference4;
            Parameters.Eta1 = eta1;
            Parameters.Eta2 = eta2;
            Parameters.MaxEta1 = maxeta1;
            Parameters.MaxEta2 = maxeta2;
            Parameters.MinEta1 = mineta1;
            Parameters.MinEta2 = mineta2;
            Parameters.Eta3 = eta3;
            Parameters.Eta4 = eta4;
            Parameters.MaxEta3 = maxeta3;
            Parameters.MaxEta4 = maxeta4;
            Parameters.MinEta3 = mineta3;
            Parameters.MinEta4 = mineta4;
            Parameters.Cn1 = cn1;
            Parameters.Cn2 = cn2;
            Parameters.MaxCn1 = maxcn1;
            Parameters.MaxCn2 = maxcn2;
            Parameters.MinCn1 = mincn1;
            Parameters.MinCn2 = mincn2;
            Parameters.Cn3 = cn3;
            Parameters.Cn4 = cn4;
            Parameters.MaxCn3 = maxcn3;
            Parameters.MaxCn4 = maxcn4;
            Parameters.MinCn3 = mincn3;
            Parameters.MinCn4 = mincn4;
            #endregion
            #region 角度判断
            double alphansz, betatemp;
            // Measurability and adjacency come back as numbers and count as true only when
            // positive; zero or a negative value means false.
            Parameters.IsMeasurable3 = measurable3 > 0;
            // row1 and the two angles come from tooth numbers and planet count alone. The planets
            // beyond row1, cs − row1 of them, are candidates for betatemp instead of alphansz.
            Algorithm.NgwPlanetGearAngleCalculation(z1, z3, cs, out var row1, out alphansz, out betatemp);
            #region 行星轮夹角
            // Holds one angle per planet. A negative cs makes this allocation throw. A cs of 0
            // leaves the list empty, so the detail text ends right after its angle label.
            double[] angle_all = new double[cs];

            //不可均布的行星轮安装第几组
            int countB = cs - row1;

            // Odd slots take betatemp while countB lasts; every other slot takes alphansz. For cs
            // = 4 and row1 = 2, countB = 2 and the angles are alphansz, betatemp, alphansz,
            // betatemp. With row1 = 3 only slot 1 gets betatemp. A countB larger than the number
            // of odd slots is left partly unspent.
            for (int i = 0; i < cs; i++)
            {
                int iaa = 1;
                int iab = 0;

                //不可均布
                if (i % 2 > 0 && countB > 0.001)
                {
                    iaa = 0;
                    iab = 1;
                    countB--;
                }

                // iaa and iab act as 1/0 selectors, so exactly one of the two angles lands in each
                // slot.
                angle_all[i] = alphansz * iaa + betatemp * iab;
            }

            // Mountability depends only on mountable being within 1e-7 of zero, not on the angle
            // list. The detail text joins the uniform or non-uniform label with every planet
            // angle, separated by full-width commas.
            Parameters.IsMountable = Math.Abs(mountable) < 1e-7;
            Parameters.MountableDetail = (Parameters.IsMountable ? "均布" : "不均布") + "，夹角：" + string.Join("，", angle_all);
            Parameters.IsAdjacent = adjacent > 0;
            // Concentricity is always reported as true; no value is tested for it.
            Parameters.IsConcentric = true;
            #endregion
            #endregion
            #region 基本参数中心距分配情况
            double ha1star, ha2star, ha3star, hf1star, hf2star, hf3star, u;
            // This call takes no shift coefficients as input. The Xn, height factors, St values
            // and U written below therefore depend only on the tooth numbers, mn, the angles and
            // the current diameters, span counts and Wk.
            Algorithm.CalculationNgwResultBasicParameter(z1, z2, z3, mn, alphan, beta, da1, da2, da3, df1, df2, df3, k1, k2, k3, wk1, wk2, wk3, out xn1, out xn2, out xn3, out ha1star,
                out ha2star, out ha3star, out hf1star, out hf2star, out hf3star, out var st1, out var st2, out var st3, out u);
            Parameters.Xn1 = xn1;
            Parameters.Xn2 = xn2;
            Parameters.Xn3 = xn3;
            Parameters.St1 = st1;
            Parameters.St2 = st2;
            Parameters.St3 = st3;
            Parameters.HaStar1 = ha1star;
            Parameters.HaStar2 = ha2star;
            Parameters.HaStar3 = ha3star;
            Parameters.HfStar1 = hf1star;
            Parameters.HfStar2 = hf2star;
            Parameters.HfStar3 = hf3star;
            Parameters.U = u;
            // CnStar is the dedendum factor minus the addendum factor: hf* = 1.25 and ha* = 1 give
            // 0.25.
            Parameters.CnStar1 = hf1star - ha1star;
            Parameters.CnStar2 = hf2star - ha2star;
            Parameters.CnStar3 = hf3star - ha3star;

            #endregion

            #region 圆柱销圆直径
            // xk is the sign passed to dpauto and xtom: +1 for the sun and planet, −1 for the
            // internal ring.
            int xk = 1;

            //压力角
            var alpha = alphan * Math.PI / 180;
            var beta1 = beta * Math.PI / 180;

            //自动选择
            var dpautoa = Algorithm.dpauto(z1, alpha, xk, xn1, mn, da1, beta1);
            var dpautob = Algorithm.dpauto(z2, alpha, xk, xn2, mn, da2, beta1);
            var dpautoc = Algorithm.dpauto(z3, alpha, -xk, xn3, mn, da3, beta1);

            Parameters.Dp1 = dpautoa;
            Parameters.Dp2 = dpautob;
            Parameters.Dp3 = dpautoc;

            AdjustPinDiameter();
            #endregion

            #region 回差计算并赋值
            //按照公差求出中心距加偏差
            var apmax = aprm + aprm_es;
            var apmin = aprm + aprm_ei;
            //理论值
            var backlashactuale = Algorithm.NGWBacklashCalculation(mn, alphan, beta, xn1, xn2, xn3, aprm, z1, z2, z3);

            //A、B加偏差求两个回差
            var backlash1 = Algorithm.NGWBacklashCalculation(mn, alphan, beta, minxn1, minxn2, maxxn3, apmax, z1, z2, z3);
            var backlash2 = Algorithm.NGWBacklashCalculation(mn, alphan, beta, minxn1, minxn2, maxxn3, apmin, z1, z2, z3);

            //两个回差取较大的
            double backlashactualmax;
            
            // For example, backlash1 = 0.12 and backlash2 = 0.15 give a maximum of 0.15; equal
            // values give the same result on either branch.
            if (backlash1 > backlash2)
            {
                backlashactualmax = backlash1;
            }
            else
            {
                backlashactualmax = backlash2;
            }

            //B、C加偏差求两个回差
            var backlash3 = Algorithm.NGWBacklashCalculation(mn, alphan, beta, maxxn1, maxxn2, minxn3, apmax, z1, z2, z3);
            var backlash4 = Algorithm.NGWBacklashCalculation(mn, alphan, beta, maxxn1, maxxn2, minxn3, apmin, z1, z2, z3);

            //两个回差取较小的
            double backlashactualmin;
            
            // For example, backlash3 = 0.05 and backlash4 = 0.04 give a minimum of 0.04.
            if (backlash3 > backlash4)
            {
                backlashactualmin = backlash4;
            }
            else
            {
                backlashactualmin = backlash3;
            }

            // The text reads nominal( min ~ max ), with each number formatted by
            // ToHumanReadableString.
            Parameters.BacklashDetail = backlashactuale.ToHumanReadableString() + "( " + backlashactualmin.ToHumanReadableString() + " ~ " + backlashactualmax.ToHumanReadableString() + " )";
            #endregion

            #region 计算其他啮合部位的回差
            //A、 C的上下偏差尺寸平均,求出回差1
            var sa = 0.5f * (maxxn1 + minxn1);
            var sb = 0.5f * (maxxn2 + minxn2);
            var sc = 0.5f * (maxxn3 + minxn3);
            var ap = 0.5f * (apmin + apmax);

            var backlasha = Algorithm.NGWBacklashCalculation(mn, alphan, beta, sa, sb, sc, ap, z1, z2, z3);
            // Each pair of calls moves one input across its range while the others stay at their
            // means. The absolute difference is that input's share of the backlash spread.
            var backlashb = Algorithm.NGWBacklashCalculation(mn, alphan, beta, maxxn1, sb, sc, ap, z1, z2, z3);
            var backlashc = Algorithm.NGWBacklashCalculation(mn, alphan, beta, minxn1, sb, sc, ap, z1, z2, z3);
            var backlash51 = Math.Abs(backlashb - backlashc);

            var backlashjd = Algorithm.NGWBacklashCalculation(mn, alphan, beta, sa, maxxn2, sc, ap, z1, z2, z3);
            var backlashk = Algorithm.NGWBacklashCalculation(mn, alphan, beta, sa, minxn2, sc, ap, z1, z2, z3);
            var backlash52 = Math.Abs(backlashjd - backlashk);

            var backlash2a = Algorithm.NGWBacklashCalculation(mn, alphan, beta, sa, sb, maxxn3, ap, z1, z2, z3);
            var backlash2b = Algorithm.NGWBacklashCalculation(mn, alphan, beta, sa, sb, minxn3, ap, z1, z2, z3);
            var backlash53 = Math.Abs(backlash2a - backlash2b);

            var tap1 = Algorithm.NGWBacklashCalculation(mn, alphan, beta, sa, sb, sc, apmax, z1, z2, z3);
            var tap2 = Algorithm.NGWBacklashCalculation(mn, alphan, beta, sa, sb, sc, apmin, z1, z2, z3);
            var backlash54 = Math.Abs(tap1 - tap2);
            // The four shares combine as a root sum of squares: 0.03 and 0.04, with the other two
            // at zero, give 0.05.
            var backlashall = Math.Sqrt(backlash51 * backlash51 + backlash52 * backlash52 + backlash53 * backlash53 + backlash54 * backlash54);
            #endregion
        }

        /// <summary>
        /// 根据内齿圈的变位系数计算太阳轮和行星轮的变位系数。
        /// </summary>
        public void CalculateXn1Xn2FromXn3()
        {
            // The order is fixed: coefficients first, then sizes from them, then the grade, then
            // the full check. Each step reads what the one before wrote into Parameters.
            CalculateacModificationCoefficient();
            CalculateGeometricalParameters();
            CalculateAccuracyGrade();
            CalculateGeometricParameters();
        }

        /// <summary>
        /// 计算太阳轮、行星轮和内齿圈的变位系数。
        /// </summary>
        public void CalculateXn1Xn2Xn3()
        {
            // Same chain as the other coefficient methods, but all three coefficients are computed
            // together from APrime and the two minimum backlash inputs.
            CalculateModificationCoefficient();
            CalculateGeometricalParameters();
            CalculateAccuracyGrade();
            CalculateGeometricParameters();
        }

        /// <summary>
        /// 根据行星轮的变位系数计算太阳轮和内齿圈的变位系数。
        /// </summary>
        public void CalculateXn1Xn3FromXn2()
        {
            // Xn2 is kept as entered, and Xn1 and Xn3 are derived before sizes, grade and check
            // run in the usual order.
            CalculateabModificationCoefficient();
            CalculateGeometricalParameters();
            CalculateAccuracyGrade();
            CalculateGeometricParameters();
        }

        /// <summary>
        /// 根据太阳轮的变位系数计算行星轮和内齿圈的变位系数。
        /// </summary>
        public void CalculateXn2Xn3FromXn1()
        {
            // Xn1 is kept as entered, and Xn2 and Xn3 are derived. The later steps then see the
            // new coefficients through Parameters.
            CalculatebcModificationCoefficient();
            CalculateGeometricalParameters();
            CalculateAccuracyGrade();
            CalculateGeometricParameters();
        }

        /// <summary>
        /// 推荐中心距。
        /// </summary>
        public void RecommendCenterDistance()
        {
            // CalculateCenterDistance replaces APrime, A, both minimum backlash inputs and all
            // three Xn, so the sizes and the check that follow use the recommended center
            // distance.
            CalculateCenterDistance();
            CalculateGeometricalParameters();
            CalculateAccuracyGrade();
            CalculateGeometricParameters();
        }

        /// <summary>
        /// 推荐所有几何参数。
        /// </summary>
        public void RecommendGeometricalParameters()
        {
            // Skips any coefficient step and builds sizes from the Xn and APrime already in
            // Parameters. Any edited diameters, span counts and Wk are overwritten.
            CalculateGeometricalParameters();
            CalculateAccuracyGrade();
            CalculateGeometricParameters();
        }

        /// <summary>
        /// Takes a row of the tooth-number dialog into the design. Mn is the standard normal module
        /// chosen by the dialog. Pressure angle and tooth-height factors are fixed there, so all
        /// three gears get the same addendum and dedendum factors; Cs receives the planet count.
        /// </summary>
        public void ApplyTeethNumber(CalculateTeethNumber.CalculateTeethNumberDialogOutputParameters values)
        {
            // None of these properties is handled in OnParametersPropertyChanged, so nothing
            // derived is refreshed here. A calculation method has to run afterwards for the
            // results to match the new teeth.
            Parameters.Mn = values.Mn;
            Parameters.Beta = values.Beta;
            Parameters.Z1 = values.Z1;
            Parameters.Z2 = values.Z2;
            Parameters.Z3 = values.Z3;
            Parameters.Cs = values.PlanetGearNumber;
            Parameters.AlphaN = values.An;
            Parameters.HaStar1 = values.Hax;
            Parameters.HaStar2 = values.Hax;
            Parameters.HaStar3 = values.Hax;
            Parameters.HfStar1 = values.Hfx;
            Parameters.HfStar2 = values.Hfx;
            Parameters.HfStar3 = values.Hfx;
        }

        /// <summary>
        /// Takes the pins chosen in the pin-diameter dialog and works out the measurements over
        /// them and their deviations again.
        /// </summary>
        public void SetPinDiameters(double dp1, double dp2, double dp3)
        {
            // Only Dp and the M values with their deviations change; Wk, Xn and the other results
            // stay as they are.
            Parameters.Dp1 = dp1;
            Parameters.Dp2 = dp2;
            Parameters.Dp3 = dp3;
            AdjustPinDiameter();
        }

        /// <summary>
        /// 将偏差设置为默认值。
        /// </summary>
        public void SetDeviationsToDefault()
        {
            // Settings are read once. Each deviation object on Parameters is changed in place,
            // with only its Upper and Lower copied. The M deviations are not touched, because
            // AdjustPinDiameter derives them.
            ApplicationSettings settings = ApplicationSettingsProvider.ApplicationSettings;

            Parameters.APrimeDeviation.Upper = settings.NgwPlanetaryGearTrainAPrimeDeviation.Upper;
            Parameters.APrimeDeviation.Lower = settings.NgwPlanetaryGearTrainAPrimeDeviation.Lower;

            Parameters.Da1Deviation.Upper = settings.NgwPlanetaryGearTrainDa1Deviation.Upper;
            Parameters.Da1Deviation.Lower = settings.NgwPlanetaryGearTrainDa1Deviation.Lower;

            Parameters.Da2Deviation.Upper = settings.NgwPlanetaryGearTrainDa2Deviation.Upper;
            Parameters.Da2Deviation.Lower = settings.NgwPlanetaryGearTrainDa2Deviation.Lower;

            Parameters.Da3Deviation.Upper = settings.NgwPlanetaryGearTrainDa3Deviation.Upper;
            Parameters.Da3Deviation.Lower = settings.NgwPlanetaryGearTrainDa3Deviation.Lower;

            Parameters.Df1Deviation.Upper = settings.NgwPlanetaryGearTrainDf1Deviation.Upper;
            Parameters.Df1Deviation.Lower = settings.NgwPlanetaryGearTrainDf1Deviation.Lower;

            Parameters.Df2Deviation.Upper = settings.NgwPlanetaryGearTrainDf2Deviation.Upper;
            Parameters.Df2Deviation.Lower = settings.NgwPlanetaryGearTrainDf2Deviation.Lower;

            Parameters.Df3Deviation.Upper = settings.NgwPlanetaryGearTrainDf3Deviation.Upper;
            Parameters.Df3Deviation.Lower = settings.NgwPlanetaryGearTrainDf3Deviation.Lower;

            Parameters.Wk1Deviation.Upper = settings.NgwPlanetaryGearTrainWk1Deviation.Upper;
            Parameters.Wk1Deviation.Lower = settings.NgwPlanetaryGearTrainWk1Deviation.Lower;

            Parameters.Wk2Deviation.Upper = settings.NgwPlanetaryGearTrainWk2Deviation.Upper;
            Parameters.Wk2Deviation.Lower = settings.NgwPlanetaryGearTrainWk2Deviation.Lower;

            Parameters.Wk3Deviation.Upper = settings.NgwPlanetaryGearTrainWk3Deviation.Upper;
            Parameters.Wk3Deviation.Lower = settings.NgwPlanetaryGearTrainWk3Deviation.Lower;
        }

        /// <summary>
        /// 将偏差设置为零。
        /// </summary>
        public void SetDeviationsToZero()
        {
            // Zeroes the same ten deviation pairs that SetDeviationsToDefault fills. The M
            // deviations are left for AdjustPinDiameter to derive.
            Parameters.APrimeDeviation.Upper = 0;
            Parameters.APrimeDeviation.Lower = 0;

            Parameters.Da1Deviation.Upper = 0;
            Parameters.Da1Deviation.Lower = 0;

            Parameters.Da2Deviation.Upper = 0;
            Parameters.Da2Deviation.Lower = 0;

            Parameters.Da3Deviation.Upper = 0;
            Parameters.Da3Deviation.Lower = 0;

            Parameters.Df1Deviation.Upper = 0;
            Parameters.Df1Deviation.Lower = 0;

            Parameters.Df2Deviation.Upper = 0;
            Parameters.Df2Deviation.Lower = 0;

            Parameters.Df3Deviation.Upper = 0;
            Parameters.Df3Deviation.Lower = 0;

            Parameters.Wk1Deviation.Upper = 0;
            Parameters.Wk1Deviation.Lower = 0;

            Parameters.Wk2Deviation.Upper = 0;
            Parameters.Wk2Deviation.Lower = 0;

            Parameters.Wk3Deviation.Upper = 0;
            Parameters.Wk3Deviation.Lower = 0;
        }

        /// <summary>
        /// Works out the over-pin measurements M1–M3 and their deviations from the current Wk, the
        /// Wk tolerances and the pin diameters. Each gear's Wk goes through wktox at nominal, upper
        /// and lower size, and each result goes through xtom with that gear's pin; the ring passes
        /// −xk.
        /// </summary>
        private void AdjustPinDiameter()
        {
            #region 输入参数
            var z1 = Parameters.Z1;        //太阳轮齿数
            var z2 = Parameters.Z2;        //行星轮齿数
            var z3 = Parameters.Z3;        //内齿圈齿数
            var alphan = Parameters.AlphaN;    //分度圆法面压力角(°)
            var beta = Parameters.Beta;      //分度圆螺旋角(°)
            var mn = Parameters.Mn;        //分度圆法面模数(mm)
            var dp1 = Parameters.Dp1;       //A轮测量销直径
            var dp2 = Parameters.Dp2;       //B轮测量销直径
            var dp3 = Parameters.Dp3;       //C轮测量销直径
            var k1 = Parameters.K1;        //A轮跨齿数
            var k2 = Parameters.K2;        //B轮跨齿数
            var k3 = Parameters.K3;        //C轮跨齿数
            var wk1 = Parameters.Wk1;       //A轮公法线
            var wk2 = Parameters.Wk2;       //B轮公法线
            var wk3 = Parameters.Wk3;       //C轮公法线
            var wk1_es = Parameters.Wk1Deviation.Upper;
            var wk1_ei = Parameters.Wk1Deviation.Lower;
            var wk2_es = Parameters.Wk2Deviation.Upper;
            var wk2_ei = Parameters.Wk2Deviation.Lower;
            var wk3_es = Parameters.Wk3Deviation.Upper;
            var wk3_ei = Parameters.Wk3Deviation.Lower;
            #endregion
            #region 计算
            // Wk limits are nominal plus each deviation. For example, wk1 = 20 with es = −0.05 and
            // ei = −0.10 gives 19.95 and 19.90.
            var wk1_up = wk1 + wk1_es;
            var wk1_down = wk1 + wk1_ei;
            var wk2_up = wk2 + wk2_es;
            var wk2_down = wk2 + wk2_ei;
            var wk3_up = wk3 + wk3_es;
            var wk3_down = wk3 + wk3_ei;

            int xk = 1;

            //压力角
            var alpha = alphan * Math.PI / 180;
            var beta1 = beta * Math.PI / 180;

            var dchs1 = Algorithm.wktox(alpha, beta1, mn, wk1, z1, k1);
            var dchs2 = Algorithm.wktox(alpha, beta1, mn, wk2, z2, k2);
            var dchs3 = Algorithm.wktox(alpha, beta1, mn, wk3, z3, k3);

            var dchs1_up = Algorithm.wktox(alpha, beta1, mn, wk1_up, z1, k1);
            var dchs2_up = Algorithm.wktox(alpha, beta1, mn, wk2_up, z2, k2);
            var dchs3_up = Algorithm.wktox(alpha, beta1, mn, wk3_up, z3, k3);

            var dchs1_down = Algorithm.wktox(alpha, beta1, mn, wk1_down, z1, k1);
            var dchs2_down = Algorithm.wktox(alpha, beta1, mn, wk2_down, z2, k2);
            var dchs3_down = Algorithm.wktox(alpha, beta1, mn, wk3_down, z3, k3);

            var m1 = Algorithm.xtom(beta1, alpha, mn, z1, dchs1, xk, dp1);
            var m2 = Algorithm.xtom(beta1, alpha, mn, z2, dchs2, xk, dp2);
            var m3 = Algorithm.xtom(beta1, alpha, mn, z3, dchs3, -xk, dp3);

            var m1_up = Algorithm.xtom(beta1, alpha, mn, z1, dchs1_up, xk, dp1);
            var m2_up = Algorithm.xtom(beta1, alpha, mn, z2, dchs2_up, xk, dp2);
            var m3_up = Algorithm.xtom(beta1, alpha, mn, z3, dchs3_up, -xk, dp3);

            var m1_down = Algorithm.xtom(beta1, alpha, mn, z1, dchs1_down, xk, dp1);
            var m2_down = Algorithm.xtom(beta1, alpha, mn, z2, dchs2_down, xk, dp2);
            var m3_down = Algorithm.xtom(beta1, alpha, mn, z3, dchs3_down, -xk, dp3);

            #region 计算结果的基本参数
            Parameters.M1 = m1;
            Parameters.M2 = m2;
            Parameters.M3 = m3;

            // Each deviation is the M at a Wk limit minus the nominal M, passed through
            // CalculationAccuracyFunction. Upper always holds the result from the Wk upper limit,
            // whatever its sign.
            Parameters.M1Deviation.Upper = Algorithm.CalculationAccuracyFunction(m1_up - m1);
            Parameters.M1Deviation.Lower = Algorithm.CalculationAccuracyFunction(m1_down - m1);
            Parameters.M2Deviation.Upper = Algorithm.CalculationAccuracyFunction(m2_up - m2);
            Parameters.M2Deviation.Lower = Algorithm.CalculationAccuracyFunction(m2_down - m2);
            Parameters.M3Deviation.Upper = Algorithm.CalculationAccuracyFunction(m3_up - m3);
            Parameters.M3Deviation.Lower = Algorithm.CalculationAccuracyFunction(m3_down - m3);
            #endregion
            #endregion

        }

        /// <summary>
        /// Keeps the planet coefficient Xn2 as entered and derives Xn1 and Xn3 from what
        /// CalculatedNgwModificationCoefficients2 returns. A, both totals and both operating angles
        /// are stored as well.
        /// </summary>
        private void CalculateabModificationCoefficient()
        {
            #region 输入参数
            var xn2 = Parameters.Xn2;
            var z1 = Parameters.Z1;        //太阳轮齿数
            var z2 = Parameters.Z2;        //行星轮齿数
            var z3 = Parameters.Z3;        //内齿圈齿数
            var alphan = Parameters.AlphaN;    //分度圆法面压力角(°)
            var beta = Parameters.Beta;      //分度圆螺旋角(°)
            var mn = Parameters.Mn;        //分度圆法面模数(mm)
            var ha1star = Parameters.HaStar1;
            var aprm = Parameters.APrime;      //整机中心距(mm)
            var minjtta = Parameters.InputMinJnAc;
            var minjttb = Parameters.InputMinJnBc;
            #endregion
            #region 计算
            var a = Algorithm.CalculatedNgwModificationCoefficients2(z1, z2, z3, alphan, beta, mn, ha1star, aprm, minjtta, minjttb, out var xn1, out var xn3, out var totalxnac, out var totalxnbc,
                out var alfntaprmac, out var alfntaprmbc);
            // The first two outputs are the shifts the backlashes take: bc1 is the sun–planet
            // total xn1 + xn2 less its share, bc2 the planet–ring total xn3 − xn2 plus its share.
            var bc1 = totalxnac - xn1;
            var bc2 = totalxnbc + xn3;
            // With the planet coefficient fixed, xn1 = bc1 − xn2 and xn3 = bc2 + xn2. For example,
            // bc1 = 0.5 and an input xn2 of 0.1 give xn1 = 0.4.
            var bc3 = bc1 - xn2;
            var bc4 = bc2 + xn2;
            // Only Xn1 and Xn3 are written among the coefficients, so Xn2 keeps the value read at
            // the top.
            Parameters.TotalXnAc=(totalxnac);
            Parameters.TotalXnBc=(totalxnbc);
            Parameters.A=(a);
            Parameters.Xn1=(bc3);
            Parameters.Xn3=(bc4);
            Parameters.AlphaTPrimeAc=(alfntaprmac);
            Parameters.AlphaTPrimeBc=(alfntaprmbc);
            #endregion
        }

        /// <summary>
        /// Picks a recommended grade and roughness values from z1, β, mn and InputSpeed. The
        /// returned number is cast straight to CylindricalGearAccuracyGrades.
        /// </summary>
        private void CalculateAccuracyGrade()
        {
            #region 输入参数
            var z1 = Parameters.Z1;    //太阳轮齿数
            var beta = Parameters.Beta;  //分度圆螺旋角(°)
            var mn = Parameters.Mn;    //分度圆法面模数(mm)
            var speed = Parameters.InputSpeed;//转速
            #endregion
            #region 计算
            var algorithm = Algorithm.RecommendedGearAccuracy(z1, beta, mn, speed, out var rawRa3, out var rawRa1);
            // Q is one of the two properties handled in OnParametersPropertyChanged, which reruns
            // CalculateAccuracyParameters when this change is raised.
            Parameters.Q=((CylindricalGearAccuracyGrades)algorithm);
            // Ra1 takes the first roughness output; Ra2 and Ra3 both take the second.
            Parameters.Ra1=(rawRa3);
            Parameters.Ra2=(rawRa1);
            Parameters.Ra3=(rawRa1);
            #endregion
        }

        /// <summary>
        /// Looks up per-gear tolerance values for grade Q, and in the shown code runs only from the
        /// Q handler. Reference diameters use the transverse module mt = mn / cos β. For example,
        /// mn = 2, β = 0 and z1 = 20 give d1 = 40, while β = 60° doubles mt to 4 and d1 to 80. Fb
        /// uses the common face width B and the others use mn, with the same Q for all three gears.
        /// </summary>
        private void CalculateAccuracyParameters()
        {
            #region 输入参数
            var z1 = Parameters.Z1;    //太阳轮齿数
            var z2 = Parameters.Z2;    //行星轮齿数
            var z3 = Parameters.Z3;    //内齿圈齿数
            var beta = Parameters.Beta;  //分度圆螺旋角(°)
            var mn = Parameters.Mn;    //分度圆法面模数(mm)
            var b = Parameters.B;
            #endregion
            #region 计算
            var beta1 = beta * Math.PI / 180;
            var mt = mn / Math.Cos(beta1);
            var d1 = mt * z1;
            var d2 = mt * z2;
            var d3 = mt * z3;

            var q = Parameters.Q;
            Parameters.FAlpha1 = AccuracyGradesProvider.GetFa(d1, mn, q);
            Parameters.FBeta1 = AccuracyGradesProvider.GetFb(d1, b, q);
            Parameters.Fpt1 = AccuracyGradesProvider.GetFpt(d1, mn, q);
            Parameters.Fp1 = AccuracyGradesProvider.GetFp(d1, mn, q);
            Parameters.FfAlpha1 = AccuracyGradesProvider.GetFfa(d1, mn, q);
            Parameters.Fr1 = AccuracyGradesProvider.GetFr(d1, mn, q);

            Parameters.FAlpha2 = AccuracyGradesProvider.GetFa(d2, mn, q);
            Parameters.FBeta2 = AccuracyGradesProvider.GetFb(d2, b, q);
            Parameters.Fpt2 = AccuracyGradesProvider.GetFpt(d2, mn, q);
            Parameters.Fp2 = AccuracyGradesProvider.GetFp(d2, mn, q);
            Parameters.FfAlpha2 = AccuracyGradesProvider.GetFfa(d2, mn, q);
            Parameters.Fr2 = AccuracyGradesProvider.GetFr(d2, mn, q);

            Parameters.FAlpha3 = AccuracyGradesProvider.GetFa(d3, mn, q);
            Parameters.FBeta3 = AccuracyGradesProvider.GetFb(d3, b, q);
            Parameters.Fpt3 = AccuracyGradesProvider.GetFpt(d3, mn, q);
            Parameters.Fp3 = AccuracyGradesProvider.GetFp(d3, mn, q);
            Parameters.FfAlpha3 = AccuracyGradesProvider.GetFfa(d3, mn, q);
            Parameters.Fr3 = AccuracyGradesProvider.GetFr(d3, mn, q);
            #endregion
        }

        /// <summary>
        /// Keeps Xn3 and derives Xn2 = xn3 − bc2 and then Xn1 = bc1 − Xn2, using the same relations
        /// as the Xn2-fixed variant. For example, xn3 = 0.3, bc2 = 0.1 and bc1 = 0.5 give Xn2 = 0.2
        /// and Xn1 = 0.3.
        /// </summary>
        private void CalculateacModificationCoefficient()
        {
            #region 输入参数
            var xn3 = Parameters.Xn3;
            var z1 = Parameters.Z1;        //太阳轮齿数
            var z2 = Parameters.Z2;        //行星轮齿数
            var z3 = Parameters.Z3;        //内齿圈齿数
            var alphan = Parameters.AlphaN;    //分度圆法面压力角(°)
            var beta = Parameters.Beta;      //分度圆螺旋角(°)
            var mn = Parameters.Mn;        //分度圆法面模数(mm)
            var ha1star = Parameters.HaStar1;
            var aprm = Parameters.APrime;      //整机中心距(mm)
            var minjtta = Parameters.InputMinJnAc;
            var minjttb = Parameters.InputMinJnBc;
            #endregion
            #region 计算
            var a = Algorithm.CalculatedNgwModificationCoefficients2(z1, z2, z3, alphan, beta, mn, ha1star, aprm, minjtta, minjttb, out var xn1, out var xn2, out var totalxnac, out var totalxnbc,
                out var alfntaprmac, out var alfntaprmbc);
            var bc1 = totalxnac - xn1;
            var bc2 = totalxnbc + xn2;
            var bc3 = xn3 - bc2;
            var bc4 = bc1 - bc3;
            Parameters.TotalXnAc=(totalxnac);
            Parameters.TotalXnBc=(totalxnbc);
            Parameters.A=(a);
            Parameters.Xn1=(bc4);
            Parameters.Xn2=(bc3);
            Parameters.AlphaTPrimeAc=(alfntaprmac);
            Parameters.AlphaTPrimeBc=(alfntaprmbc);
            #endregion
        }

        /// <summary>
        /// Keeps Xn1 and derives Xn2 = bc1 − xn1 and then Xn3 = bc2 + Xn2. For example, bc1 = 0.5,
        /// xn1 = 0.2 and bc2 = 0.1 give Xn2 = 0.3 and Xn3 = 0.4. xn1_r, the algorithm's own first
        /// output, only enters bc1.
        /// </summary>
        private void CalculatebcModificationCoefficient()
        {
            #region 输入参数
            var xn1 = Parameters.Xn1;
            var z1 = Parameters.Z1;        //太阳轮齿数
            var z2 = Parameters.Z2;        //行星轮齿数
            var z3 = Parameters.Z3;        //内齿圈齿数
            var alphan = Parameters.AlphaN;    //分度圆法面压力角(°)
            var beta = Parameters.Beta;      //分度圆螺旋角(°)
            var mn = Parameters.Mn;        //分度圆法面模数(mm)
            var ha1star = Parameters.HaStar1;
            var aprm = Parameters.APrime;      //整机中心距(mm)
            var minjtta = Parameters.InputMinJnAc;
            var minjttb = Parameters.InputMinJnBc;
            #endregion
            #region 计算
            var a = Algorithm.CalculatedNgwModificationCoefficients2(z1, z2, z3, alphan, beta, mn, ha1star, aprm, minjtta, minjttb, out var xn1_r, out var xn3, out var totalxnac, out var totalxnbc,
                out var alfntaprmac, out var alfntaprmbc);
            var bc1 = totalxnac - xn1_r;
            var bc2 = totalxnbc + xn3;
            var bc3 = bc1 - xn1;
            var bc4 = bc2 + bc3;
            Parameters.TotalXnAc=(totalxnac);
            Parameters.TotalXnBc=(totalxnbc);
            Parameters.A=(a);
            Parameters.Xn2=(bc3);
            Parameters.Xn3=(bc4);
            Parameters.AlphaTPrimeAc=(alfntaprmac);
            Parameters.AlphaTPrimeBc=(alfntaprmbc);
            #endregion
        }

        /// <summary>
        /// Recommends the center distance, the coefficients and a minimum backlash from the tooth
        /// numbers, angles, mn and HaStar1.
        /// </summary>
        private void CalculateCenterDistance()
        {
            #region 输入参数
            var z1 = Parameters.Z1;
            var z2 = Parameters.Z2;
            var z3 = Parameters.Z3;
            var alphan = Parameters.AlphaN;
            var beta = Parameters.Beta;
            var mn = Parameters.Mn;
            var ha1star = Parameters.HaStar1;
            #endregion
            #region 计算
            // The operating transverse angle used as the target comes from application settings,
            // not from Parameters.
            var alfntaprm = ApplicationSettingsProvider.ApplicationSettings.NgwPlanetaryGearTrainAlphaTPrimeAc;
            // Whether the NGW module is available is passed into the calculation, so results can
            // depend on the connection state.
            var connected = ConnectionStates.IsModuleAvailable(ModuleNames.NgwPlanetaryGearTrain);
            var totalxnac = Algorithm.NgwPlanetaryGearTrainCenterDistanceCalculation(alfntaprm, connected, z1, z2, z3, alphan, beta, mn, ha1star, out var aprm, out var a,
                out var recominjt, out _, out var xn1, out var xn2, out var xn3, out var alphatprmAc, out var alphatprmBc, out var totalxnbc);
            // Both totals are written before APrime. If the APrime change reaches
            // OnParametersPropertyChanged, the totals it recomputes are the ones that remain,
            // while its angles are replaced by the two assignments at the end.
            Parameters.TotalXnAc=(totalxnac);
            Parameters.TotalXnBc=(totalxnbc);
            Parameters.APrime=(aprm);
            Parameters.A=( a);
            // The recommended minimum backlash replaces both the Ac and the Bc input, so the
            // coefficient methods start from it afterwards.
            Parameters.InputMinJnAc=(recominjt);
            Parameters.InputMinJnBc=(recominjt);
            Parameters.RecommendedMinJn = recominjt;
            Parameters.Xn1=(xn1);
            Parameters.Xn2=(xn2);
            Parameters.Xn3=(xn3);
            Parameters.AlphaTPrimeAc=(alphatprmAc);
            Parameters.AlphaTPrimeBc=(alphatprmBc);
            #endregion
        }

        /// <summary>
        /// Computes tip and root diameters, span counts and Wk from the coefficients and APrime,
        /// using HaStar1 and HfStar1 for all three gears. The results go both to the editable
        /// fields and to the Recommended copies, so the two sets differ only once something else
        /// changes the editable ones.
        /// </summary>
        private void CalculateGeometricalParameters()
        {
            #region 输入参数
            var z1 = Parameters.Z1;
            var z2 = Parameters.Z2;
            var z3 = Parameters.Z3;
            var alphan = Parameters.AlphaN;
            var beta = Parameters.Beta;
            var mn = Parameters.Mn;
            var ha1star = Parameters.HaStar1;
            var df1star = Parameters.HfStar1;
            var aprm = Parameters.APrime;
            var xn1 = Parameters.Xn1;
            var xn2 = Parameters.Xn2;
            var xn3 = Parameters.Xn3;
            #endregion
            #region 计算
            Algorithm.NgwGeometricCalculation(z1, z2, z3, alphan, beta, mn, ha1star,
                df1star, xn1, xn2, xn3, aprm, out var da1, out var da2, out var da3, out var df1, out var df2, out var df3, out var k1, out var k2,
                out var k3, out var wk1, out var wk2, out var wk3);
            Parameters.Da1=(da1);
            Parameters.Da2=(da2);
            Parameters.Da3=(da3);
            Parameters.Df1=(df1);
            Parameters.Df2=(df2);
            Parameters.Df3=(df3);
            Parameters.K1=(k1);
            Parameters.K2=(k2);
            Parameters.K3=(k3);
            Parameters.Wk1=(wk1);
            Parameters.Wk2=(wk2);
            Parameters.Wk3=(wk3);

            Parameters.RecommendedDa1=(da1);
            Parameters.RecommendedDa2=(da2);
            Parameters.RecommendedDa3=(da3);
            Parameters.RecommendedDf1=(df1);
            Parameters.RecommendedDf2=(df2);
            Parameters.RecommendedDf3=(df3);
            Parameters.RecommendedK1=(k1);
            Parameters.RecommendedK2=(k2);
            Parameters.RecommendedK3=(k3);
            Parameters.RecommendedWk1=(wk1);
            Parameters.RecommendedWk2=(wk2);
            Parameters.RecommendedWk3=(wk3);
            #endregion
        }

        /// <summary>
        /// Computes all three coefficients together with CalculatedNgwModificationCoefficients, not
        /// the 2 variant, from APrime and both minimum backlash inputs.
        /// </summary>
        private void CalculateModificationCoefficient()
        {
            #region 输入参数
            var z1 = Parameters.Z1;        //太阳轮齿数
            var z2 = Parameters.Z2;        //行星轮齿数
            var z3 = Parameters.Z3;        //内齿圈齿数
            var alphan = Parameters.AlphaN;    //分度圆法面压力角(°)
            var beta = Parameters.Beta;      //分度圆螺旋角(°)
            var mn = Parameters.Mn;        //分度圆法面模数(mm)
            var ha1star = Parameters.HaStar1;
            var aprm = Parameters.APrime;      //整机中心距(mm)
            var minjtta = Parameters.InputMinJnAc;
            var minjttb = Parameters.InputMinJnBc;
            #endregion
            #region 计算
            var a = Algorithm.CalculatedNgwModificationCoefficients(z1, z2, z3, alphan, beta, mn, ha1star, aprm,
                minjtta, minjttb, out var xn1, out var xn2, out var xn3, out var totalxnac, out var totalxnbc, out var alfntaprmac, out var alfntaprmbc);
            Parameters.TotalXnAc=(totalxnac);
            Parameters.TotalXnBc = totalxnbc;
            Parameters.A=(a);
            Parameters.Xn1=(xn1);
            Parameters.Xn2=(xn2);
            Parameters.Xn3=(xn3);
            Parameters.AlphaTPrimeAc=(alfntaprmac);
            Parameters.AlphaTPrimeBc = alfntaprmbc;
            #endregion
        }

        /// <summary>
        /// Recomputes only the operating angles and the total coefficients from the current APrime.
        /// It is run on an APrime change and leaves the Xn values and sizes untouched.
        /// </summary>
        private void APrimeCalculatedAlfnAndXntol()
        {
            #region 输入参数
            var z1 = Parameters.Z1;        //太阳轮齿数
            var z2 = Parameters.Z2;        //行星轮齿数
            var z3 = Parameters.Z3;        //内齿圈齿数
            var alphan = Parameters.AlphaN;    //分度圆法面压力角(°)
            var beta = Parameters.Beta;      //分度圆螺旋角(°)
            var mn = Parameters.Mn;        //分度圆法面模数(mm)
            var aprm = Parameters.APrime;      //整机中心距(mm)
            #endregion
            #region 计算
            Algorithm.CalculatedNgwAlfnAndXntol(z1, z2, z3, alphan, beta, mn, aprm,
                out var totalxnac, out var totalxnbc, out var alfntaprmac, out var alfntaprmbc);
            Parameters.AlphaTPrimeAc=(alfntaprmac);
            Parameters.TotalXnAc = totalxnac;
            Parameters.AlphaTPrimeBc=(alfntaprmbc);
            Parameters.TotalXnBc = totalxnbc;
            #endregion
        }

        /// <summary>
        /// Called when a property on the <see cref="Parameters"/> changes.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> containing the arguments of the event.</param>
        protected override void OnParametersPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Q and APrime are handled. Every other change is ignored, so edits to teeth,
            // module or coefficients wait for an explicit calculation call.
            switch (e.PropertyName)
            {
                case nameof(Parameters.Q):
                    CalculateAccuracyParameters();
                    break;
                case nameof(Parameters.APrime):
                    APrimeCalculatedAlfnAndXntol();
                    break;
            }
        }
    }
}
