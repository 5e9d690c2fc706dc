/*
 * Works out the geometry, measurement sizes, tolerances and strength of a pair of involute spline
 * members, numbered 1 and 2, that share one tooth count. It reads its inputs from the shared
 * InvoluteSplineParameters object and writes its results back into that same object. Calculate
 * runs the stages in a fixed order. Setp1Calculate fills in the nominal dimensions from whichever
 * quantity each option string marks as given, and Step2Calculate converts span-width deviations
 * into over-pin deviations or the reverse. After that come the k3 and k4 factors, then
 * GeometricCalculation and StrengthCalculation, each reading what the earlier stages stored. A
 * change of AccuracyGrade separately refreshes tolerance values through AccuracyGradesProvider,
 * and two helpers clear or load the sixteen deviation inputs.
 */
using System;

using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.DataProviders;
using System.ComponentModel;

namespace Ixritra.Client.InvoluteSpline.InvoluteSplineCheck
{
    /// <summary>
    /// Holds no fields of its own, so every stage passes data to the next only through the
    /// inherited Parameters object. A stage run out of order therefore reads whatever values an
    /// earlier run left there.
    /// </summary>
    public class InvoluteSplineCheckPaneModel : PaneModel<InvoluteSplineParameters>
    {
        /// <summary>
        /// Passes the optional parameters object, which may be null, straight to the PaneModel base
        /// constructor. Nothing else happens at construction.
        /// </summary>
        public InvoluteSplineCheckPaneModel(InvoluteSplineParameters parameters = null) : base(parameters)
        {
        }

        /// <summary>
        /// Step1计算
        /// </summary>
        private void Setp1Calculate()
        {
            //参数可计算部分赋值
            int z1 = Parameters.z1;
            // Member 2 is forced to the same tooth count as member 1. That is why every branch
            // below stores d2 equal to d1, and why CalculateAccuracyParameters later sees z2 equal
            // to z1.
            Parameters.z2 = z1;
            // Every input is first copied into a local so that a branch can overwrite the locals
            // it derives. Locals that are not derived keep the entered value, and later formulas
            // read the locals, not Parameters.
            double mn = Parameters.mn;
            double mt = Parameters.mt;
            double d1 = Parameters.d1;
            double Alphan = Parameters.Alphan;
            double Alphat = Parameters.Alphat;
            double beta = Parameters.Beta;
            double b1 = Parameters.b1;
            double haStar1 = Parameters.haStar1;
            double haStar2 = Parameters.haStar2;
            double ha1 = Parameters.ha1;
            double ha2 = Parameters.ha2;
            double da1 = Parameters.da1;
            double da2 = Parameters.da2;
            double hfStar1 = Parameters.hfStar1;
            double hfStar2 = Parameters.hfStar2;
            double hf1 = Parameters.hf1;
            double hf2 = Parameters.hf2;
            double df1 = Parameters.df1;
            double df2 = Parameters.df2;
            double xn1 = Parameters.xn1;
            double xn2 = Parameters.xn2;
            double sn1 = Parameters.sn1;
            double sn2 = Parameters.sn2;
            double st1 = Parameters.st1;
            double st2 = Parameters.st2;
            double k1 = Parameters.k1;
            double k2 = Parameters.k2;
            double Wk1 = Parameters.Wk1;
            double Wk2 = Parameters.Wk2;
            double dp1 = Parameters.dp1;
            double dp2 = Parameters.dp2;
            double M1 = Parameters.M1;
            double M2 = Parameters.M2;
            double RhofStar1 = Parameters.RhofStar1;
            double RhofStar2 = Parameters.RhofStar2;
            double Rhof1 = Parameters.Rhof1;
            double Rhof2 = Parameters.Rhof2;

            // 角度换算为弧度
            double alphaN = Alphan * Math.PI / 180;
            // With Beta = 0 every cos(beta1) below is 1, so normal and transverse module, pressure
            // angle and thickness coincide.
            double beta1 = beta * Math.PI / 180;
            double alphaT = Alphat * Math.PI / 180;

            // Only one of these two tangents is the source value. The Alphan/Alphat branch below
            // overwrites the other before it is used.
            double tanAlpha = Math.Tan(alphaN);
            double tanAlphat = Math.Tan(alphaT);
            // Sign flag passed as +1 for member 1 and as -fx (−1) for member 2 in the dpauto, xtom
            // and mtox calls. This matches the opposite signs that the two members get in the
            // height and thickness formulas.
            double fx = 1;

            //角度换算
            if (Parameters.mn_mt_d_Option == "mn")
            {
                // Normal module given, so mt = mn / cos β. Example: mn = 2, Beta = 0 and z1 = 20
                // give mt = 2 and d1 = 40.
                mt = mn / Math.Cos(beta1);
                d1 = mt * z1;
                Parameters.mt = Algorithm.CalculationAccuracyFunction(mt);
                Parameters.d1 = Algorithm.CalculationAccuracyFunction(d1);
                Parameters.d2 = Algorithm.CalculationAccuracyFunction(d1);
            }
            else if (Parameters.mn_mt_d_Option == "mt")
            {
                // Transverse module given, so the normal module is derived as mt·cos β. Pitch
                // diameter is still mt·z1.
                mn = mt * Math.Cos(beta1);
                d1 = mt * z1;
                Parameters.mn = Algorithm.CalculationAccuracyFunction(mn);
                Parameters.d1 = Algorithm.CalculationAccuracyFunction(d1);
                Parameters.d2 = Algorithm.CalculationAccuracyFunction(d1);
            }
            else
            {
                // Any option value other than "mn" or "mt" lands here and treats d1 as the input,
                // so d1 is not written back. Example: d1 = 40 and z1 = 20 give mt = 2, and with β
                // = 0, mn = 2. The division is done in double, so z1 = 0 yields an infinite mt
                // rather than an exception.
                mt = d1 / z1;
                mn = mt * Math.Cos(beta1);
                Parameters.mt = Algorithm.CalculationAccuracyFunction(mt);
                Parameters.mn = Algorithm.CalculationAccuracyFunction(mn);
                Parameters.d2 = Algorithm.CalculationAccuracyFunction(d1);
            }
            if (Parameters.Alphan_Alphat_Option == "Alphan")
            {
                // Normal angle given, and tan αt = tan αn / cos β. Example: αn = 30°, β = 20°:
                // 0.5774 / 0.9397 = 0.6144, so αt ≈ 31.57°. Both radian locals alphaN and alphaT
                // end up consistent, and the formulas below depend on that pair.
                tanAlphat = tanAlpha / Math.Cos(beta1);
                alphaT = Math.Atan(tanAlphat);
                Alphat = alphaT * 180 / Math.PI;
                Parameters.Alphat = Algorithm.CalculationAccuracyFunction(Alphat);
            }
            else
            {
                // Any option value other than "Alphan" takes Alphat as given and recovers the
                // normal angle from tan αn = tan αt·cos β.
                tanAlpha = tanAlphat * Math.Cos(beta1);
                alphaN = Math.Atan(tanAlpha);
                Alphan = (alphaN * 180 / Math.PI);
                Parameters.Alphan = Algorithm.CalculationAccuracyFunction(Alphan);
            }

            //变位系数xn
            if (Parameters.x_sn_st_kWk_dpM_Option == "x")
            {
                //齿高
                if (Parameters.haStar_ha_da_Option == "haStar")
                {
                    // Profile shift enters member 1's heights with + and member 2's with −, and
                    // member 2's tip circle lies inside d1 (d1 − 2·ha2). Example: mn = 2, d1 = 40,
                    // haStar1 = haStar2 = 0.5, xn1 = xn2 = 0.1 gives ha1 = 1.2, da1 = 42.4, ha2 =
                    // 0.8, da2 = 38.4.
                    ha1 = (haStar1 + xn1) * mn;
                    ha2 = (haStar2 - xn2) * mn;
                    da1 = d1 + 2 * ha1;
                    da2 = d1 - 2 * ha2;
                    Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha1);
                    Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha2);
                    Parameters.da1 = Algorithm.CalculationAccuracyFunction(da1);
                    Parameters.da2 = Algorithm.CalculationAccuracyFunction(da2);
                }
                else if (Parameters.haStar_ha_da_Option == "ha")
                {
                    // Heights entered, so the factors are back-solved by inverting the haStar
                    // formulas, and tip diameters are still derived from the heights.
                    haStar1 = (ha1 / mn) - xn1;
                    haStar2 = (ha2 / mn) + xn2;
                    da1 = d1 + 2 * ha1;
                    da2 = d1 - 2 * ha2;
                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar1);
                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar2);
                    Parameters.da1 = Algorithm.CalculationAccuracyFunction(da1);
                    Parameters.da2 = Algorithm.CalculationAccuracyFunction(da2);
                }
                else
                {
                    // Tip diameters entered, which is the case for any option value other than
                    // "haStar" or "ha". Example: da1 = 42.4 and d1 = 40 give ha1 = 1.2, and with
                    // mn = 2 and xn1 = 0.1, haStar1 = 0.5. Both heights come out positive only
                    // when da1 > d1 > da2.
                    ha1 = (da1 - d1) * 0.5;
                    ha2 = (d1 - da2) * 0.5;
                    haStar1 = (ha1 / mn) - xn1;
                    haStar2 = (ha2 / mn) + xn2;
                    Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha1);
                    Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha2);
                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar1);
                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar2);
                }
                //齿厚
                sn1 = Math.PI / 2 * mn + 2 * xn1 * Math.Tan(alphaN) * mn;
                // Normal thickness is half the normal pitch, π·mn/2, adjusted by 2·xn·tan αn·mn,
                // added for member 1 and subtracted for member 2. Example: mn = 2, αn = 30°, xn1 =
                // xn2 = 0.1 gives sn1 = 3.1416 + 0.2309 = 3.3725 and sn2 = 2.9107.
                sn2 = Math.PI / 2 * mn - 2 * xn2 * Math.Tan(alphaN) * mn;
                // Transverse thickness is the normal thickness divided by cos β.
                st1 = sn1 / Math.Cos(beta1);
                st2 = sn2 / Math.Cos(beta1);
                // inv is the involute function tan α − α. zs1 scales z1 by invt/inv and is used
                // for both members' span-count estimates. With β = 0, invt equals inv and zs1 =
                // z1.
                double inv1 = Math.Tan(alphaN) - alphaN;
                double invt1 = Math.Tan(alphaT) - alphaT;
                double zs1 = z1 * invt1 / inv1;
                // kw1 is the fractional ideal number of spanned teeth. Example: z1 = 20, αn = 30°,
                // β = 0, xn1 = 0 gives acos(0.8660) = 0.5236, so kw1 = 20·0.5236/π + 0.5 = 3.833.
                // If the Acos argument exceeds 1, because zs1·cos αn is larger than zs1 + 2·xn1,
                // Math.Acos returns NaN.
                double kw1 = (zs1 * Math.Acos(zs1 * Math.Cos(alphaN) / (zs1 + 2 * xn1)) / Math.PI) + 0.5;
                // Ceiling, followed by a step back when the gap exceeds 0.5, rounds to the nearest
                // integer with halves going up. So 3.833 gives 4, and 3.4 gives ceiling 4 with gap
                // 0.6, hence 3. For 3.5 the gap 0.5 is not greater than 0.5, so it gives 4.
                k1 = (int)Math.Ceiling(kw1);
                if (k1 - kw1 > 0.5)
                {
                    k1 = k1 - 1;
                }
                // Counts outside 1..z1 are replaced by a single tooth before Wk is computed.
                if (k1 < 1 || k1 > z1)
                {
                    k1 = 1;
                }
                // k, Wk, dp and M are stored further down without the CalculationAccuracyFunction
                // pass that the other results get.
                Wk1 = Algorithm.xtowk(xn1, alphaN, beta1, z1, k1, mn);
                // Member 2 reuses member 1's zs1 and the same rounding and clamping, differing
                // only in using xn2.
                double kw2 = (zs1 * Math.Acos(zs1 * Math.Cos(alphaN) / (zs1 + 2 * xn2)) / Math.PI) + 0.5;
                k2 = (int)Math.Ceiling(kw2);
                if (k2 - kw2 > 0.5)
                {
                    k2 = k2 - 1;
                }
                if (k2 < 1 || k2 > z1)
                {
                    k2 = 1;
                }
                Wk2 = Algorithm.xtowk(xn2, alphaN, beta1, z1, k2, mn);
                //分度圆上量棒直径dbp，界面值
                dp1 = Algorithm.dpauto(z1, alphaN, fx, xn1, mn, da1, beta1);
                dp2 = Algorithm.dpauto(z1, alphaN, -fx, xn2, mn, da2, beta1);
                // 量棒跨距上测量尺寸M，界面值
                M1 = Algorithm.xtom(beta1, alphaN, mn, z1, xn1, fx, dp1);
                M2 = Algorithm.xtom(beta1, alphaN, mn, z1, xn2, -fx, dp2);
                // This branch writes back every derived value. xn1 and xn2 are not written because
                // they were the input.
                Parameters.sn1 = Algorithm.CalculationAccuracyFunction(sn1);
                Parameters.sn2 = Algorithm.CalculationAccuracyFunction(sn2);
                Parameters.st1 = Algorithm.CalculationAccuracyFunction(st1);
                Parameters.st2 = Algorithm.CalculationAccuracyFunction(st2);
                Parameters.k1 = k1;
                Parameters.k2 = k2;
                Parameters.Wk1 = Wk1;
                Parameters.Wk2 = Wk2;
                Parameters.dp1 = dp1;
                Parameters.dp2 = dp2;
                Parameters.M1 = M1;
                Parameters.M2 = M2;

            }
            else if (Parameters.x_sn_st_kWk_dpM_Option == "sn")
            {
                //输入变位系数xn
                xn1 = ((sn1 - Math.PI / 2 * mn) * 0.5) / (Math.Tan(alphaN) * mn);
                // Shift is recovered by inverting the thickness formula. Example: mn = 2, αn =
                // 30°, sn1 = 3.3725 gives xn1 = (0.2309·0.5)/1.1547 = 0.1. The leading minus for
                // member 2 undoes its subtracted term.
                xn2 = -((sn2 - Math.PI / 2 * mn) * 0.5) / (Math.Tan(alphaN) * mn);
                //齿高
                if (Parameters.haStar_ha_da_Option == "haStar")
                {
                    // The height, span and pin steps use the same formulas as the "x" branch and
                    // are repeated in each of the five branches, so a formula change has to be
                    // made in every copy.
                    ha1 = (haStar1 + xn1) * mn;
                    ha2 = (haStar2 - xn2) * mn;
                    da1 = d1 + 2 * ha1;
                    da2 = d1 - 2 * ha2;
                    Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha1);
                    Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha2);
                    Parameters.da1 = Algorithm.CalculationAccuracyFunction(da1);
                    Parameters.da2 = Algorithm.CalculationAccuracyFunction(da2);
                }
                else if (Parameters.haStar_ha_da_Option == "ha")
                {
                    haStar1 = (ha1 / mn) - xn1;
                    haStar2 = (ha2 / mn) + xn2;
                    da1 = d1 + 2 * ha1;
                    da2 = d1 - 2 * ha2;
                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar1);
                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar2);
                    Parameters.da1 = Algorithm.CalculationAccuracyFunction(da1);
                    Parameters.da2 = Algorithm.CalculationAccuracyFunction(da2);
                }
                else
                {
                    ha1 = (da1 - d1) * 0.5;
                    ha2 = (d1 - da2) * 0.5;
                    haStar1 = (ha1 / mn) - xn1;
                    haStar2 = (ha2 / mn) + xn2;
                    Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha1);
                    Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha2);
                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar1);
                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar2);
                }
                //齿厚
                st1 = sn1 / Math.Cos(beta1);
                st2 = sn2 / Math.Cos(beta1);
                double inv1 = Math.Tan(alphaN) - alphaN;
                double invt1 = Math.Tan(alphaT) - alphaT;
                double zs1 = z1 * invt1 / inv1;
                double kw1 = (zs1 * Math.Acos(zs1 * Math.Cos(alphaN) / (zs1 + 2 * xn1)) / Math.PI) + 0.5;
                k1 = (int)Math.Ceiling(kw1);
                if (k1 - kw1 > 0.5)
                {
                    k1 = k1 - 1;
                }
                if (k1 < 1 || k1 > z1)
                {
                    k1 = 1;
                }
                Wk1 = Algorithm.xtowk(xn1, alphaN, beta1, z1, k1, mn);
                double kw2 = (zs1 * Math.Acos(zs1 * Math.Cos(alphaN) / (zs1 + 2 * xn2)) / Math.PI) + 0.5;
                k2 = (int)Math.Ceiling(kw2);
                if (k2 - kw2 > 0.5)
                {
                    k2 = k2 - 1;
                }
                if (k2 < 1 || k2 > z1)
                {
                    k2 = 1;
                }
                Wk2 = Algorithm.xtowk(xn2, alphaN, beta1, z1, k2, mn);
                //分度圆上量棒直径dbp，界面值
                dp1 = Algorithm.dpauto(z1, alphaN, fx, xn1, mn, da1, beta1);
                dp2 = Algorithm.dpauto(z1, alphaN, -fx, xn2, mn, da2, beta1);
                // 量棒跨距上测量尺寸M，界面值
                M1 = Algorithm.xtom(beta1, alphaN, mn, z1, xn1, fx, dp1);
                M2 = Algorithm.xtom(beta1, alphaN, mn, z1, xn2, -fx, dp2);
                // Writes xn and st back, plus the span and pin results. The entered sn values stay
                // as they were.
                Parameters.xn1 = Algorithm.CalculationAccuracyFunction(xn1);
                Parameters.xn2 = Algorithm.CalculationAccuracyFunction(xn2);
                Parameters.st1 = Algorithm.CalculationAccuracyFunction(st1);
                Parameters.st2 = Algorithm.CalculationAccuracyFunction(st2);
                Parameters.k1 = k1;
                Parameters.k2 = k2;
                Parameters.Wk1 = Wk1;
                Parameters.Wk2 = Wk2;
                Parameters.dp1 = dp1;
                Parameters.dp2 = dp2;
                Parameters.M1 = M1;
                Parameters.M2 = M2;

            }
            else if (Parameters.x_sn_st_kWk_dpM_Option == "st")
            {
                //输入st齿厚
                sn1 = st1 * Math.Cos(beta1);
                // Transverse thickness given: sn = st·cos β, after which xn is recovered exactly
                // as in the "sn" branch. With β = 0, sn equals st.
                sn2 = st2 * Math.Cos(beta1);
                //输入变位系数xn
                xn1 = ((sn1 - Math.PI / 2 * mn) * 0.5) / (Math.Tan(alphaN) * mn);
                xn2 = -((sn2 - Math.PI / 2 * mn) * 0.5) / (Math.Tan(alphaN) * mn);
                //齿高
                if (Parameters.haStar_ha_da_Option == "haStar")
                {
                    ha1 = (haStar1 + xn1) * mn;
                    ha2 = (haStar2 - xn2) * mn;
                    da1 = d1 + 2 * ha1;
                    da2 = d1 - 2 * ha2;
                    Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha1);
                    Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha2);
                    Parameters.da1 = Algorithm.CalculationAccuracyFunction(da1);
                    Parameters.da2 = Algorithm.CalculationAccuracyFunction(da2);
                }
                else if (Parameters.haStar_ha_da_Option == "ha")
                {
                    haStar1 = (ha1 / mn) - xn1;
                    haStar2 = (ha2 / mn) + xn2;
                    da1 = d1 + 2 * ha1;
                    da2 = d1 - 2 * ha2;
                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar1);
                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar2);
                    Parameters.da1 = Algorithm.CalculationAccuracyFunction(da1);
                    Parameters.da2 = Algorithm.CalculationAccuracyFunction(da2);
                }
                else
                {
                    ha1 = (da1 - d1) * 0.5;
                    ha2 = (d1 - da2) * 0.5;
                    haStar1 = (ha1 / mn) - xn1;
                    haStar2 = (ha2 / mn) + xn2;
                    Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha1);
                    Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha2);
                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar1);
                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar2);
                }
                // No thickness step follows here, because sn and st were both fixed above. The
                // span count is still re-estimated from the recovered shift.
                double inv1 = Math.Tan(alphaN) - alphaN;
                double invt1 = Math.Tan(alphaT) - alphaT;
                double zs1 = z1 * invt1 / inv1;
                double kw1 = (zs1 * Math.Acos(zs1 * Math.Cos(alphaN) / (zs1 + 2 * xn1)) / Math.PI) + 0.5;
                k1 = (int)Math.Ceiling(kw1);
                if (k1 - kw1 > 0.5)
                {
                    k1 = k1 - 1;
                }
                if (k1 < 1 || k1 > z1)
                {
                    k1 = 1;
                }
                Wk1 = Algorithm.xtowk(xn1, alphaN, beta1, z1, k1, mn);
                double kw2 = (zs1 * Math.Acos(zs1 * Math.Cos(alphaN) / (zs1 + 2 * xn2)) / Math.PI) + 0.5;
                k2 = (int)Math.Ceiling(kw2);
                if (k2 - kw2 > 0.5)
                {
                    k2 = k2 - 1;
                }
                if (k2 < 1 || k2 > z1)
                {
                    k2 = 1;
                }
                Wk2 = Algorithm.xtowk(xn2, alphaN, beta1, z1, k2, mn);
                //分度圆上量棒直径dbp，界面值
                dp1 = Algorithm.dpauto(z1, alphaN, fx, xn1, mn, da1, beta1);
                dp2 = Algorithm.dpauto(z1, alphaN, -fx, xn2, mn, da2, beta1);
                // 量棒跨距上测量尺寸M，界面值
                M1 = Algorithm.xtom(beta1, alphaN, mn, z1, xn1, fx, dp1);
                M2 = Algorithm.xtom(beta1, alphaN, mn, z1, xn2, -fx, dp2);
                Parameters.xn1 = Algorithm.CalculationAccuracyFunction(xn1);
                Parameters.xn2 = Algorithm.CalculationAccuracyFunction(xn2);
                Parameters.sn1 = Algorithm.CalculationAccuracyFunction(sn1);
                Parameters.sn2 = Algorithm.CalculationAccuracyFunction(sn2);
                Parameters.k1 = k1;
                Parameters.k2 = k2;
                Parameters.Wk1 = Wk1;
                Parameters.Wk2 = Wk2;
                Parameters.dp1 = dp1;
                Parameters.dp2 = dp2;
                Parameters.M1 = M1;
                Parameters.M2 = M2;

            }
            else if (Parameters.x_sn_st_kWk_dpM_Option == "kWk")
            {
                // Span count and span width are inputs, so the shift comes from wktox. k and Wk
                // are neither re-estimated nor written back.
                xn1 = Algorithm.wktox(alphaN, beta1, mn, Wk1, z1, k1);
                xn2 = Algorithm.wktox(alphaN, beta1, mn, Wk2, z1, k2);
                if (Parameters.haStar_ha_da_Option == "haStar")
                {
                    ha1 = (haStar1 + xn1) * mn;
                    ha2 = (haStar2 - xn2) * mn;
                    da1 = d1 + 2 * ha1;
                    da2 = d1 - 2 * ha2;
                    Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha1);
                    Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha2);
                    Parameters.da1 = Algorithm.CalculationAccuracyFunction(da1);
                    Parameters.da2 = Algorithm.CalculationAccuracyFunction(da2);
                }
                else if (Parameters.haStar_ha_da_Option == "ha")
                {
                    haStar1 = (ha1 / mn) - xn1;
                    haStar2 = (ha2 / mn) + xn2;
                    da1 = d1 + 2 * ha1;
                    da2 = d1 - 2 * ha2;
                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar1);
                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar2);
                    Parameters.da1 = Algorithm.CalculationAccuracyFunction(da1);
                    Parameters.da2 = Algorithm.CalculationAccuracyFunction(da2);
                }
                else
                {
                    ha1 = (da1 - d1) * 0.5;
                    ha2 = (d1 - da2) * 0.5;
                    haStar1 = (ha1 / mn) - xn1;
                    haStar2 = (ha2 / mn) + xn2;
                    Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha1);
                    Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha2);
                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar1);
                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar2);
                }
                //齿厚
                sn1 = Math.PI / 2 * mn + 2 * xn1 * Math.Tan(alphaN) * mn;
                sn2 = Math.PI / 2 * mn - 2 * xn2 * Math.Tan(alphaN) * mn;
                st1 = sn1 / Math.Cos(beta1);
                st2 = sn2 / Math.Cos(beta1);
                //dp M 界面值，和计算值保持一致
                dp1 = Algorithm.dpauto(z1, alphaN, fx, xn1, mn, da1, beta1);
                dp2 = Algorithm.dpauto(z1, alphaN, -fx, xn2, mn, da2, beta1);
                // 量棒跨距上测量尺寸M，界面值
                M1 = Algorithm.xtom(beta1, alphaN, mn, z1, xn1, fx, dp1);
                M2 = Algorithm.xtom(beta1, alphaN, mn, z1, xn2, -fx, dp2);
                Parameters.xn1 = Algorithm.CalculationAccuracyFunction(xn1);
                Parameters.xn2 = Algorithm.CalculationAccuracyFunction(xn2);
                Parameters.sn1 = Algorithm.CalculationAccuracyFunction(sn1);
                Parameters.sn2 = Algorithm.CalculationAccuracyFunction(sn2);
                Parameters.st1 = Algorithm.CalculationAccuracyFunction(st1);
                Parameters.st2 = Algorithm.CalculationAccuracyFunction(st2);
                Parameters.dp1 = dp1;
                Parameters.dp2 = dp2;
                Parameters.M1 = M1;
                Parameters.M2 = M2;
            }
            else
            {
                // Any option value other than "x", "sn", "st" or "kWk" lands here and treats pin
                // diameter and over-pin size as given. mtox returns the shift, and dp and M are
                // not written back.
                xn1 = Algorithm.mtox(M1, dp1, z1, fx, mn, alphaN, beta1);
                xn2 = Algorithm.mtox(M2, dp2, z1, -fx, mn, alphaN, beta1);
                if (Parameters.haStar_ha_da_Option == "haStar")
                {
                    ha1 = (haStar1 + xn1) * mn;
                    ha2 = (haStar2 - xn2) * mn;
                    da1 = d1 + 2 * ha1;
                    da2 = d1 - 2 * ha2;
                    Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha1);
                    Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha2);
                    Parameters.da1 = Algorithm.CalculationAccuracyFunction(da1);
                    Parameters.da2 = Algorithm.CalculationAccuracyFunction(da2);
                }
                else if (Parameters.haStar_ha_da_Option == "ha")
                {
                    haStar1 = (ha1 / mn) - xn1;
                    haStar2 = (ha2 / mn) + xn2;
                    da1 = d1 + 2 * ha1;
                    da2 = d1 - 2 * ha2;
                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar1);
                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar2);
                    Parameters.da1 = Algorithm.CalculationAccuracyFunction(da1);
                    Parameters.da2 = Algorithm.CalculationAccuracyFunction(da2);
                }
                else
                {
                    ha1 = (da1 - d1) * 0.5;
                    ha2 = (d1 - da2) * 0.5;
                    haStar1 = (ha1 / mn) - xn1;
                    haStar2 = (ha2 / mn) + xn2;
                    Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha1);
                    Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha2);
                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar1);
                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar2);
                }
                //齿厚
                sn1 = Math.PI / 2 * mn + 2 * xn1 * Math.Tan(alphaN) * mn;
                sn2 = Math.PI / 2 * mn - 2 * xn2 * Math.Tan(alphaN) * mn;
                st1 = sn1 / Math.Cos(beta1);
                st2 = sn2 / Math.Cos(beta1);
                //跨齿数k，界面值
                double inv1 = Math.Tan(alphaN) - alphaN;
                double invt1 = Math.Tan(alphaT) - alphaT;
                double zs1 = z1 * invt1 / inv1;
                // The span count is derived from the shift recovered via mtox, using the same
                // rounding and clamping as the other branches.
                double kw1 = (zs1 * Math.Acos(zs1 * Math.Cos(alphaN) / (zs1 + 2 * xn1)) / Math.PI) + 0.5;
                k1 = (int)Math.Ceiling(kw1);
                if (k1 - kw1 > 0.5)
                {
                    k1 = k1 - 1;
                }
                if (k1 < 1 || k1 > z1)
                {
                    k1 = 1;
                }
                Wk1 = Algorithm.xtowk(xn1, alphaN, beta1, z1, k1, mn);
                double kw2 = (zs1 * Math.Acos(zs1 * Math.Cos(alphaN) / (zs1 + 2 * xn2)) / Math.PI) + 0.5;
                k2 = (int)Math.Ceiling(kw2);
                if (k2 - kw2 > 0.5)
                {
                    k2 = k2 - 1;
                }
                if (k2 < 1 || k2 > z1)
                {
                    k2 = 1;
                }
                Wk2 = Algorithm.xtowk(xn2, alphaN, beta1, z1, k2, mn);
                Parameters.xn1 = Algorithm.CalculationAccuracyFunction(xn1);
                Parameters.xn2 = Algorithm.CalculationAccuracyFunction(xn2);
                Parameters.sn1 = Algorithm.CalculationAccuracyFunction(sn1);
                Parameters.sn2 = Algorithm.CalculationAccuracyFunction(sn2);
                Parameters.st1 = Algorithm.CalculationAccuracyFunction(st1);
                Parameters.st2 = Algorithm.CalculationAccuracyFunction(st2);
                Parameters.k1 = k1;
                Parameters.k2 = k2;
                Parameters.Wk1 = Wk1;
                Parameters.Wk2 = Wk2;
            }

            // Root heights use xn with the opposite sign to the tip heights, and member 2's root
            // circle lies outside d1. Example: hfStar1 = 0.6, xn1 = 0.1, mn = 2, d1 = 40 gives hf1
            // = 1.0 and df1 = 38. This block comes after the shift branches because it needs the
            // final xn1 and xn2.
            if (Parameters.hfStar_hf_df_Option == "hfStar")
            {
                hf1 = (hfStar1 - xn1) * mn;
                hf2 = (hfStar2 + xn2) * mn;
                df1 = d1 - 2 * hf1;
                df2 = d1 + 2 * hf2;
                Parameters.hf1 = Algorithm.CalculationAccuracyFunction(hf1);
                Parameters.hf2 = Algorithm.CalculationAccuracyFunction(hf2);
                Parameters.df1 = Algorithm.CalculationAccuracyFunction(df1);
                Parameters.df2 = Algorithm.CalculationAccuracyFunction(df2);
            }
            else if (Parameters.hfStar_hf_df_Option == "hf")
            {
                // Heights entered, so the factors are back-solved with xn1 added and xn2
                // subtracted, mirroring the hfStar formulas.
                hfStar1 = (hf1 / mn) + xn1;
                hfStar2 = (hf2 / mn) - xn2;
                df1 = d1 - 2 * hf1;
                df2 = d1 + 2 * hf2;
                Parameters.hfStar1 = Algorithm.CalculationAccuracyFunction(hfStar1);
                Parameters.hfStar2 = Algorithm.CalculationAccuracyFunction(hfStar2);
                Parameters.df1 = Algorithm.CalculationAccuracyFunction(df1);
                Parameters.df2 = Algorithm.CalculationAccuracyFunction(df2);
            }
            else
            {
                // Root diameters entered, which is the case for any option value other than
                // "hfStar" or "hf": hf1 = (d1 − df1)/2 and hf2 = (df2 − d1)/2.
                hf1 = (d1 - df1) * 0.5;
                hf2 = (df2 - d1) * 0.5;
                hfStar1 = (hf1 / mn) + xn1;
                hfStar2 = (hf2 / mn) - xn2;
                Parameters.hf1 = Algorithm.CalculationAccuracyFunction(hf1);
                Parameters.hf2 = Algorithm.CalculationAccuracyFunction(hf2);
                Parameters.hfStar1 = Algorithm.CalculationAccuracyFunction(hfStar1);
                Parameters.hfStar2 = Algorithm.CalculationAccuracyFunction(hfStar2);
            }
            // Fillet radius scales with mn in either direction. Example: RhofStar1 = 0.2 and mn =
            // 2 give Rhof1 = 0.4. Any option value other than "RhofStar" takes Rhof as given.
            if (Parameters.RhofStar_Rhof_Option == "RhofStar")
            {
                Rhof1 = RhofStar1 * mn;
                Rhof2 = RhofStar2 * mn;
                Parameters.Rhof1 = Algorithm.CalculationAccuracyFunction(Rhof1);
                Parameters.Rhof2 = Algorithm.CalculationAccuracyFunction(Rhof2);
            }
            else
            {
                RhofStar1 = Rhof1 / mn;
                RhofStar2 = Rhof2 / mn;
                Parameters.RhofStar1 = Algorithm.CalculationAccuracyFunction(RhofStar1);
                Parameters.RhofStar2 = Algorithm.CalculationAccuracyFunction(RhofStar2);
            }
        }
        /// <summary>
        /// Converts tolerances between span-width and over-pin measurement. The option names which
        /// kind of deviation was entered, and both limits of that kind are turned into profile
        /// shifts. The shifts are then turned into limits of the other kind and stored as
        /// deviations from the nominal value. It reads the nominal k, Wk, dp and M that
        /// Setp1Calculate stored, so it must run after that step.
        /// </summary>
        void Step2Calculate()
        {
            int z1 = Parameters.z1;
            double mn = Parameters.mn;
            double Alphan = Parameters.Alphan;
            double beta = Parameters.Beta;
            // The local named Alphat holds Alphan converted to radians. That normal angle is what
            // every Algorithm call in this method receives.
            double Alphat = Alphan * Math.PI / 180;
            double beta1 = beta * Math.PI / 180;

            double wkUpperDeviation1 = Parameters.Wk1UpperDeviation;
            double wkLowerDeviation1 = Parameters.Wk1LowerDeviation;
            double wkUpperDeviation2 = Parameters.Wk2UpperDeviation;
            double wkLowerDeviation2 = Parameters.Wk2LowerDeviation;
            double mUpperDeviation1 = Parameters.M1UpperDeviation;
            double mLowerDeviation1 = Parameters.M1LowerDeviation;
            double mUpperDeviation2 = Parameters.M2UpperDeviation;
            double mLowerDeviation2 = Parameters.M2LowerDeviation;

            double k1 = Parameters.k1;
            double k2 = Parameters.k2;
            double wk1 = Parameters.Wk1;
            double wk2 = Parameters.Wk2;
            double dp1 = Parameters.dp1;
            double dp2 = Parameters.dp2;
            double m1 = Parameters.M1;
            double m2 = Parameters.M2;

            // Deviations are signed offsets added to the nominal value. Example: Wk1 = 20 with
            // upper −0.05 and lower −0.10 gives maxWk1 = 19.95 and minWk1 = 19.90.
            double maxWk1 = wk1 + wkUpperDeviation1;
            double minWk1 = wk1 + wkLowerDeviation1;
            double maxWk2 = wk2 + wkUpperDeviation2;
            double minWk2 = wk2 + wkLowerDeviation2;
            double maxM1 = m1 + mUpperDeviation1;
            double minM1 = m1 + mLowerDeviation1;
            double maxM2 = m2 + mUpperDeviation2;
            double minM2 = m2 + mLowerDeviation2;
            double fx = 1;
            // xn1 and xn3 hold member 1's shift at its upper and lower limit, and xn2 and xn4 hold
            // member 2's.
            double xn1;
            double xn2;
            double xn3;
            double xn4;
            // Any option value other than "WkDeviation" is treated as entered M deviations.
            if (Parameters.WkDeviation_MDeviation_Option == "WkDeviation")
            {
                xn1 = Algorithm.wktox(Alphat, beta1, mn, maxWk1, z1, k1);
                xn2 = Algorithm.wktox(Alphat, beta1, mn, maxWk2, z1, k2);
                xn3 = Algorithm.wktox(Alphat, beta1, mn, minWk1, z1, k1);
                xn4 = Algorithm.wktox(Alphat, beta1, mn, minWk2, z1, k2);


                // Both M limits reuse the nominal pin diameters, so only the shift differs between
                // maxM and minM.
                maxM1 = Algorithm.xtom(beta1, Alphat, mn, z1, xn1, fx, dp1);
                maxM2 = Algorithm.xtom(beta1, Alphat, mn, z1, xn2, -fx, dp2);
                minM1 = Algorithm.xtom(beta1, Alphat, mn, z1, xn3, fx, dp1);
                minM2 = Algorithm.xtom(beta1, Alphat, mn, z1, xn4, -fx, dp2);
                // New deviations are stored as computed, limit minus nominal, without swapping.
                // Whether the upper value ends up above the lower one depends on the direction
                // xtom moves with the shift.
                mUpperDeviation1 = maxM1 - m1;
                mLowerDeviation1 = minM1 - m1;
                mUpperDeviation2 = maxM2 - m2;
                mLowerDeviation2 = minM2 - m2;
                Parameters.M1UpperDeviation = Algorithm.CalculationAccuracyFunction(mUpperDeviation1);
                Parameters.M1LowerDeviation = Algorithm.CalculationAccuracyFunction(mLowerDeviation1);
                Parameters.M2UpperDeviation = Algorithm.CalculationAccuracyFunction(mUpperDeviation2);
                Parameters.M2LowerDeviation = Algorithm.CalculationAccuracyFunction(mLowerDeviation2);
            }
            else
            {
                // Member 1 passes the literal 1 and member 2 passes −1, the same sign flags as fx
                // elsewhere.
                xn1 = Algorithm.mtox(maxM1, dp1, z1, 1, mn, Alphat, beta1);
                xn2 = Algorithm.mtox(maxM2, dp2, z1, -1, mn, Alphat, beta1);
                xn3 = Algorithm.mtox(minM1, dp1, z1, 1, mn, Alphat, beta1);
                xn4 = Algorithm.mtox(minM2, dp2, z1, -1, mn, Alphat, beta1);

                // 对 Wk 角度变位系数 xn 再计算公法线长度，界面值
                maxWk1 = Algorithm.xtowk(xn1, Alphat, beta1, z1, k1, mn);
                maxWk2 = Algorithm.xtowk(xn2, Alphat, beta1, z1, k2, mn);
                minWk1 = Algorithm.xtowk(xn3, Alphat, beta1, z1, k1, mn);
                minWk2 = Algorithm.xtowk(xn4, Alphat, beta1, z1, k2, mn);
                // Deviations are measured from the nominal Wk stored by Setp1Calculate, and only
                // the Wk deviations are written in this branch.
                wkUpperDeviation1 = maxWk1 - wk1;
                wkLowerDeviation1 = minWk1 - wk1;
                wkUpperDeviation2 = maxWk2 - wk2;
                wkLowerDeviation2 = minWk2 - wk2;
                Parameters.Wk1UpperDeviation = Algorithm.CalculationAccuracyFunction(wkUpperDeviation1);
                Parameters.Wk1LowerDeviation = Algorithm.CalculationAccuracyFunction(wkLowerDeviation1);
                Parameters.Wk2UpperDeviation = Algorithm.CalculationAccuracyFunction(wkUpperDeviation2);
                Parameters.Wk2LowerDeviation = Algorithm.CalculationAccuracyFunction(wkLowerDeviation2);
            }
        }

        /// <summary>
        /// K4系数计算
        /// </summary>
        private void K4CoefficientCalculate()
        {
            // Looks up k4 in a three-level table. The levels are the normal module band (≤ 2, over
            // 2 up to 5, over 5), the mean of da1 and df1 (≤ 30, ≤ 50, ≤ 80, ≤ 120, above), and
            // face width over that mean (≤ 1, ≤ 1.5, above). Example: mn = 2, da1 = 42.4, df1 = 38
            // give a mean of 40.2 in the ≤ 50 band, and b1 = 30 gives 0.746, so k4 = 1.2.
            double mn1 = Parameters.mn;
            double da11 = Parameters.da1;
            double df11 = Parameters.df1;
            double b1 = Parameters.b1;
            double average = (da11 + df11) * 0.5;
            double b_d1 = b1 / average;
            // Every branch of the table assigns k4, so this initial 1.3 never reaches Parameters.
            double k4 = 1.3;
            // Band limits are inclusive at the top, so mn = 2 uses this first table and mn = 5 the
            // second.
            if (mn1 <= 2)
            {
                if (average <= 30)
                {
                    if (b_d1 <= 1)
                    {
                        k4 = 1.1;
                    }
                    else if (b_d1 <= 1.5)
                    {
                        k4 = 1.4;
                    }
                    else
                    {
                        k4 = 1.5;
                    }
                }
                else if (average <= 50)
                {
                    if (b_d1 <= 1)
                    {
                        k4 = 1.2;
                    }
                    else if (b_d1 <= 1.5)
                    {
                        k4 = 1.7;
                    }
                    else
                    {
                        k4 = 1.9;
                    }
                }
                else if (average <= 80)
                {
                    if (b_d1 <= 1)
                    {
                        k4 = 1.3;
                    }
                    else if (b_d1 <= 1.5)
                    {
                        k4 = 2.0;
                    }
                    else
                    {
                        k4 = 2.3;
                    }
                }
                else if (average <= 120)
                {
                    if (b_d1 <= 1)
                    {
                        k4 = 1.4;
                    }
                    else if (b_d1 <= 1.5)
                    {
                        k4 = 2.3;
                    }
                    else
                    {
                        k4 = 2.7;
                    }
                }
                else
                {
                    if (b_d1 <= 1)
                    {
                        k4 = 1.5;
                    }
                    else if (b_d1 <= 1.5)
                    {
                        k4 = 2.6;
                    }
                    else
                    {
                        k4 = 3.1;
                    }
                }
            }
            else if (2 < mn1 && mn1 <= 5)
            {
                // For the first four diameter ranges, this band's rows repeat the first table's
                // rows one range later. For example, 1.2/1.7/1.9 at ≤ 30 here equals the ≤ 50 row
                // above.
                if (average <= 30)
                {
                    if (b_d1 <= 1)
                    {
                        k4 = 1.2;
                    }
                    else if (b_d1 <= 1.5)
                    {
                        k4 = 1.7;
                    }
                    else
                    {
                        k4 = 1.9;
                    }
                }
                else if (average <= 50)
                {
                    if (b_d1 <= 1)
                    {
                        k4 = 1.3;
                    }
                    else if (b_d1 <= 1.5)
                    {
                        k4 = 2.0;
                    }
                    else
                    {
                        k4 = 2.3;
                    }
                }
                else if (average <= 80)
                {
                    if (b_d1 <= 1)
                    {
                        k4 = 1.4;
                    }
                    else if (b_d1 <= 1.5)
                    {
                        k4 = 2.3;
                    }
                    else
                    {
                        k4 = 2.7;
                    }
                }
                else if (average <= 120)
                {
                    if (b_d1 <= 1)
                    {
                        k4 = 1.5;
                    }
                    else if (b_d1 <= 1.5)
                    {
                        k4 = 2.6;
                    }
                    else
                    {
                        k4 = 3.1;
                    }
                }
                else
                {
                    if (b_d1 <= 1)
                    {
                        k4 = 1.6;
                    }
                    else if (b_d1 <= 1.5)
                    {
                        k4 = 2.9;
                    }
                    else
                    {
                        k4 = 3.5;
                    }
                }
            }
            else
            {
                // Modules above 5, and any mn that fails both earlier tests, use this table.
                if (average <= 30)
                {
                    if (b_d1 <= 1)
                    {
                        k4 = 1.3;
                    }
                    else if (b_d1 <= 1.5)
                    {
                        k4 = 2.1;
                    }
                    else
                    {
                        k4 = 2.5;
                    }
                }
                else if (average <= 50)
                {
                    if (b_d1 <= 1)
                    {
                        k4 = 1.4;
                    }
                    else if (b_d1 <= 1.5)
                    {
                        k4 = 2.4;
                    }
                    else
                    {
                        k4 = 2.9;
                    }
                }
                else if (average <= 80)
                {
                    if (b_d1 <= 1)
                    {
                        k4 = 1.5;
                    }
                    else if (b_d1 <= 1.5)
                    {
                        k4 = 2.7;
                    }
                    else
                    {
                        k4 = 3.3;
                    }
                }
                else if (average <= 120)
                {
                    if (b_d1 <= 1)
                    {
                        k4 = 1.6;
                    }
                    else if (b_d1 <= 1.5)
                    {
                        k4 = 3.0;
                    }
                    else
                    {
                        k4 = 3.7;
                    }
                }
                else
                {
                    if (b_d1 <= 1)
                    {
                        k4 = 1.7;
                    }
                    else if (b_d1 <= 1.5)
                    {
                        k4 = 3.2;
                    }
                    else
                    {
                        k4 = 4.0;
                    }
                }
            }
            // Stored so that StrengthCalculation can read it back from Parameters.
            Parameters.k4Coefficient = k4;
        }

        /// <summary>
        /// Derives fit and clearance figures from the nominal sizes and their tolerance limits
        /// stored by the earlier stages. These are profile shifts at nominal and limit Wk, whole
        /// depths, base diameter, interference and root-cut values, tip thicknesses, tip overlap,
        /// backlash and radial clearances. Most results pass through CalculationAccuracyFunction
        /// before being stored.
        /// </summary>
        private void GeometricCalculation()
        {
            double z1 = Parameters.z1;
            double mn = Parameters.mn;
            double beta = Parameters.Beta;
            double alphaN = Parameters.Alphan;
            double alphaT = Parameters.Alphat;
            double d1 = Parameters.d1;
            double DA1 = Parameters.da1;
            double DF1 = Parameters.df1;
            double DA2 = Parameters.da2;
            double DF2 = Parameters.df2;
            double ROF1 = Parameters.Rhof1;
            double ROF2 = Parameters.Rhof2;
            double HA1 = Parameters.ha1;
            double HF1 = Parameters.hf1;
            double HA2 = Parameters.ha2;
            double HF2 = Parameters.hf2;
            double da1UpperDeviation = Parameters.da1UpperDeviation;
            double da1LowerDeviation = Parameters.da1LowerDeviation;
            double da2UpperDeviation = Parameters.da2UpperDeviation;
            double da2LowerDeviation = Parameters.da2LowerDeviation;
            double df1UpperDeviation = Parameters.df1UpperDeviation;
            double df1LowerDeviation = Parameters.df1LowerDeviation;
            double df2UpperDeviation = Parameters.df2UpperDeviation;
            double df2LowerDeviation = Parameters.df2LowerDeviation;
            double k1 = Parameters.k1;
            double k2 = Parameters.k2;
            double wk1 = Parameters.Wk1;
            double wk2 = Parameters.Wk2;
            double wkUpperDeviation1 = Parameters.Wk1UpperDeviation;
            double wkLowerDeviation1 = Parameters.Wk1LowerDeviation;
            double wkUpperDeviation2 = Parameters.Wk2UpperDeviation;
            double wkLowerDeviation2 = Parameters.Wk2LowerDeviation;
            //计算部分
            double maxWk1 = wk1 + wkUpperDeviation1;
            double minWk1 = wk1 + wkLowerDeviation1;
            double maxWk2 = wk2 + wkUpperDeviation2;
            double minWk2 = wk2 + wkLowerDeviation2;
            double maxDA1 = DA1 + da1UpperDeviation;
            double minDA1 = DA1 + da1LowerDeviation;
            double maxDA2 = DA2 + da2UpperDeviation;
            double minDA2 = DA2 + da2LowerDeviation;
            double maxDF1 = DF1 + df1UpperDeviation;
            double minDF1 = DF1 + df1LowerDeviation;
            double maxDF2 = DF2 + df2UpperDeviation;
            double minDF2 = DF2 + df2LowerDeviation;
            double alphaN1 = alphaN * Math.PI / 180.0;
            double beta1 = beta * Math.PI / 180.0;
            // tempOut2 and tempOut3 are members 1 and 2's shifts at nominal Wk, tempOut4 and
            // tempOut5 at the upper Wk limit, and tempOut6 and tempOut7 at the lower limit.
            double tempOut2 = Algorithm.wktox(alphaN1, beta1, mn, wk1, z1, k1);
            double tempOut3 = Algorithm.wktox(alphaN1, beta1, mn, wk2, z1, k2);
            double tempOut4 = Algorithm.wktox(alphaN1, beta1, mn, maxWk1, z1, k1);
            double tempOut5 = Algorithm.wktox(alphaN1, beta1, mn, maxWk2, z1, k2);
            double tempOut6 = Algorithm.wktox(alphaN1, beta1, mn, minWk1, z1, k1);
            double tempOut7 = Algorithm.wktox(alphaN1, beta1, mn, minWk2, z1, k2);
            // Whole depth is tip height plus root height for each member.
            double H1 = HA1 + HF1;
            double H2 = HA2 + HF2;
            // tempOut13 is Alphat in radians, and db1 = d1·cos αt. Example: d1 = 40 and αt = 30°
            // give 34.641. It is also stored as db2, because Setp1Calculate set d2 equal to d1.
            double tempOut13 = alphaT * Math.PI / 180.0;
            double db1 = d1 * Math.Cos(tempOut13);
            // The interference and root-cut routines and snaans receive Beta and Alphan in degrees
            // as stored, not the radian values built above.
            Algorithm.InvoluteSplineInvoluteInterference(z1, mn, beta, alphaN, DA1, DF1, DA2, DF2, ROF1, ROF2, out double interference1, out double interference2);
            double cutting1 = Algorithm.rootcutans2019(z1, mn, beta, alphaN, DF1, ROF1);
            // Both tip values use the nominal shifts on the nominal tip diameters.
            double sa1 = Algorithm.snaans(z1, mn, beta, alphaN, tempOut2, DA1);
            double sa2 = Algorithm.snaans(z1, mn, beta, alphaN, tempOut3, DA2);
            // π·DA2/z1 is the arc per tooth on the DA2 circle, and subtracting sa2 leaves the gap
            // between teeth there. Parameters.sa2 receives this gap, not sa2 itself. Example: DA2
            // = 38.4 and z1 = 20 give 6.032 minus sa2.
            double raCenter1 = (Math.PI * DA2 / z1) - sa2;

            // sc2 is member 2's snaans value on its root diameter DF2.
            double tempOut17 = Algorithm.snaans(z1, mn, beta, alphaN, tempOut3, DF2);
            // hwMax pairs the largest member-1 tip with the smallest member-2 tip, and hwMin the
            // reverse. Example: DA1 = 42.4 with deviations 0/−0.1 and DA2 = 38.4 with +0.1/0 give
            // hwMax = 0.5·(42.4 − 38.4) = 2.0 and hwMin = 0.5·(42.3 − 38.5) = 1.9.
            double hwMax = 0.5 * (maxDA1 - minDA2);
            double hwMin = 0.5 * (minDA1 - maxDA2);
            // These thicknesses use the plus-sign form for both members, with the limit-Wk shifts.
            // jnMax = snMax2 − snMin1, and jnMin is the thickness from tempOut7 minus snMax1.
            double snMax1 = Math.PI / 2 * mn + 2 * tempOut4 * Math.Tan(alphaN1) * mn;
            double snMin1 = Math.PI / 2 * mn + 2 * tempOut6 * Math.Tan(alphaN1) * mn;
            double snMax2 = Math.PI / 2 * mn + 2 * tempOut5 * Math.Tan(alphaN1) * mn;
            double jnMin = Math.PI / 2 * mn + 2 * tempOut7 * Math.Tan(alphaN1) * mn - snMax1;
            double jnMax = snMax2 - snMin1;
            // Transverse values divide the normal ones by cos β.
            double jtMax = jnMax / Math.Cos(beta1);
            double jtMin = jnMin / Math.Cos(beta1);
            // c1 pairs member 2's root with member 1's tip, and c2 pairs member 2's tip with
            // member 1's root. Each is half the diameter difference, taken at opposite tolerance
            // extremes for max and min.
            double c1Max = 0.5 * (maxDF2 - minDA1);
            double c1Min = 0.5 * (minDF2 - maxDA1);
            double c2Max = 0.5 * (maxDA2 - minDF1);
            double c2Min = 0.5 * (minDA2 - maxDF1);
            Parameters.H1 = Algorithm.CalculationAccuracyFunction(H1);
            Parameters.H2 = Algorithm.CalculationAccuracyFunction(H2);
            Parameters.db1 = Algorithm.CalculationAccuracyFunction(db1);
            Parameters.db2 = Algorithm.CalculationAccuracyFunction(db1);
            // Interference, Cutting1, sa1 and sc2 are stored without the
            // CalculationAccuracyFunction pass.
            Parameters.Interference1 = interference1;
            Parameters.Interference2 = interference2;
            Parameters.daMeasuring2 = Algorithm.CalculationAccuracyFunction(DA2 - db1);
            Parameters.Cutting1 = cutting1;
            Parameters.sa1 = sa1;
            Parameters.sa2 = Algorithm.CalculationAccuracyFunction(raCenter1);
            Parameters.sc2 = tempOut17;
            Parameters.hwMax = Algorithm.CalculationAccuracyFunction(hwMax);
            Parameters.hwMin = Algorithm.CalculationAccuracyFunction(hwMin);
            Parameters.jnMax = Algorithm.CalculationAccuracyFunction(jnMax);
            Parameters.jnMin = Algorithm.CalculationAccuracyFunction(jnMin);
            Parameters.jtMax = Algorithm.CalculationAccuracyFunction(jtMax);
            Parameters.jtMin = Algorithm.CalculationAccuracyFunction(jtMin);
            Parameters.c1Max = Algorithm.CalculationAccuracyFunction(c1Max);
            Parameters.c1Min = Algorithm.CalculationAccuracyFunction(c1Min);
            Parameters.c2Max = Algorithm.CalculationAccuracyFunction(c2Max);
            Parameters.c2Min = Algorithm.CalculationAccuracyFunction(c2Min);
        }
        /// <summary>
        /// Collects the geometry, torque T, k1Coefficient through k4Coefficient and the material
        /// limits from Parameters. It converts Alphan and Beta to radians, hands everything to
        /// InvoluteSplineStrengthCalculation, and copies the stresses, permissible values and
        /// safety factors back. k3Coefficient and k4Coefficient come from Parameters, so Calculate
        /// must set them before this runs.
        /// </summary>
        private void StrengthCalculation()
        {
            double ZA = Parameters.z1;
            double alphaAR = Parameters.Alphan;
            double mn = Parameters.mn;
            double beta = Parameters.Beta;
            double b1 = Parameters.b1;
            double da1 = Parameters.da1;
            double df1 = Parameters.df1;
            double da2 = Parameters.da2;
            double T = Parameters.T;
            double k1Coefficient = Parameters.k1Coefficient;
            double k2Coefficient = Parameters.k2Coefficient;
            double k3Coefficient = Parameters.k3Coefficient;
            double k4Coefficient = Parameters.k4Coefficient;
            double sigmasArg = Parameters.sigmas;
            double rhof1 = Parameters.Rhof1;
            double xn1 = Parameters.xn1;
            double sigmabArg = Parameters.sigmab;
            double sigmahp1 = Parameters.sigmaHp1;
            double sigmahp2 = Parameters.sigmaHp2;
            // Parameters.Mb is passed as the w argument.
            double w = Parameters.Mb;

            double alphaN = alphaAR * Math.PI / 180;
            double beta1 = beta * Math.PI / 180;

            // 调用计算方法
            Algorithm.InvoluteSplineStrengthCalculation(ZA, alphaN, mn, beta1, b1, da1, df1, da2, T, k1Coefficient, k2Coefficient, k3Coefficient, k4Coefficient, sigmasArg, rhof1, xn1, sigmabArg, sigmahp1, sigmahp2, w,
                                                        out double sigmaH, out _, out _, out double ft, out double sigmaHp, out double strengthSh,
                                                        out double sigmaF, out double sigmaFp, out double strengthSf, out double tauFMax,
                                                        out double tauFp, out double strengthStau, out double sh1, out double sh2, out double sigmaV,
                                                        out double sigmaVp, out double sigmaVShRatio);

            // The two out values that follow sigmaH are discarded. The rest map one-to-one onto
            // Parameters, with sigmaVShRatio stored as SV.
            Parameters.Ft = ft;
            Parameters.sigmaH = sigmaH;
            Parameters.sigmaHp = sigmaHp;
            Parameters.SH = strengthSh;
            Parameters.SH1 = sh1;
            Parameters.SH2 = sh2;
            Parameters.sigmaF = sigmaF;
            Parameters.sigmaFp = sigmaFp;
            Parameters.SF = strengthSf;
            Parameters.tauFMax = tauFMax;
            Parameters.tauFp = tauFp;
            Parameters.Stau = strengthStau;
            Parameters.sigmaV = sigmaV;
            Parameters.sigmaVp = sigmaVp;
            Parameters.SV = sigmaVShRatio;
        }
        /// <summary>
        /// Public entry point. It runs the stages in the order their reads of Parameters depend on,
        /// and each stage overwrites the previous run's results. The accuracy-grade tolerances are
        /// not refreshed here; OnParametersPropertyChanged refreshes them when AccuracyGrade
        /// changes.
        /// </summary>
        public void Calculate()
        {
            Setp1Calculate();
            Step2Calculate();
            // k3 depends on the enum's underlying integer: below 7 gives 1.1, 7 gives 1.2, 8 gives
            // 1.3, 9 gives 1.5, and 10 or more gives 1.6. Every branch assigns, so the initial 1.1
            // only matters as a definite-assignment value.
            int accuracyGrade = (int)Parameters.AccuracyGrade;
            double k3Coefficient = 1.1;
            if (accuracyGrade < 7)
            {
                k3Coefficient = 1.1;
            }
            else if (accuracyGrade < 8)
            {
                k3Coefficient = 1.2;
            }
            else if (accuracyGrade < 9)
            {
                k3Coefficient = 1.3;
            }
            else if (accuracyGrade < 10)
            {
                k3Coefficient = 1.5;
            }
            else
            {
                k3Coefficient = 1.6;
            }
            // Stored before K4CoefficientCalculate and StrengthCalculation, which reads it back.
            Parameters.k3Coefficient = k3Coefficient;
            K4CoefficientCalculate();
            GeometricCalculation();
            StrengthCalculation();
        }
        /// <summary>
        /// Recomputes both pitch diameters from mn, Beta and the stored tooth counts instead of
        /// reading d1/d2. It then asks AccuracyGradesProvider for six tolerance values per member
        /// at the current grade, and both members' face-width lookups use b1. Example: mn = 2, β =
        /// 0 and z1 = z2 = 20 give d1 = d2 = 40, so both members get identical values.
        /// </summary>
        private void CalculateAccuracyParameters()
        {
            int z1 = Parameters.z1;
            int z2 = Parameters.z2;
            double beta = Parameters.Beta;
            double mn = Parameters.mn;
            double b1 = Parameters.b1;
            double beta1 = beta * Math.PI / 180;
            double mt = mn / Math.Cos(beta1);
            double d1 = mt * z1;
            double d2 = mt * z2;
            CylindricalGearAccuracyGrades accuracyGrade = Parameters.AccuracyGrade;
            // Member 1 values use d1, and the matching member 2 calls below differ only in using
            // d2.
            Parameters.FAlpha1 = AccuracyGradesProvider.GetFa(d1, mn, accuracyGrade);
            Parameters.FBeta1 = AccuracyGradesProvider.GetFb(d1, b1, accuracyGrade);
            Parameters.fpt1 = AccuracyGradesProvider.GetFpt(d1, mn, accuracyGrade);
            Parameters.Fp1 = AccuracyGradesProvider.GetFp(d1, mn, accuracyGrade);
            Parameters.ffAlpha1 = AccuracyGradesProvider.GetFfa(d1, mn, accuracyGrade);
            Parameters.Fr1 = AccuracyGradesProvider.GetFr(d1, mn, accuracyGrade);
            Parameters.FAlpha2 = AccuracyGradesProvider.GetFa(d2, mn, accuracyGrade);
            Parameters.FBeta2 = AccuracyGradesProvider.GetFb(d2, b1, accuracyGrade);
            Parameters.fpt2 = AccuracyGradesProvider.GetFpt(d2, mn, accuracyGrade);
            Parameters.Fp2 = AccuracyGradesProvider.GetFp(d2, mn, accuracyGrade);
            Parameters.ffAlpha2 = AccuracyGradesProvider.GetFfa(d2, mn, accuracyGrade);
            Parameters.Fr2 = AccuracyGradesProvider.GetFr(d2, mn, accuracyGrade);
        }
        /// <summary>
        /// Only the property name "AccuracyGrade" triggers work. Changes to any other property fall
        /// through the switch with no recalculation.
        /// </summary>
        protected override void OnParametersPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case ("AccuracyGrade"):
                    CalculateAccuracyParameters();
                    break;
            }
        }


        /// <summary>
        /// Sets all sixteen deviations to zero: upper and lower for both members' tip diameter,
        /// root diameter, span width and over-pin size. The next Calculate then uses nominal sizes
        /// as every tolerance limit.
        /// </summary>
        public void SetDeviationsToZero()
        {
            Parameters.da1UpperDeviation = 0;
            Parameters.da1LowerDeviation = 0;
            Parameters.da2UpperDeviation = 0;
            Parameters.da2LowerDeviation = 0;
            Parameters.df1UpperDeviation = 0;
            Parameters.df1LowerDeviation = 0;
            Parameters.df2UpperDeviation = 0;
            Parameters.df2LowerDeviation = 0;
            Parameters.Wk1UpperDeviation = 0;
            Parameters.Wk1LowerDeviation = 0;
            Parameters.Wk2UpperDeviation = 0;
            Parameters.Wk2LowerDeviation = 0;
            Parameters.M1UpperDeviation = 0;
            Parameters.M1LowerDeviation = 0;
            Parameters.M2UpperDeviation = 0;
            Parameters.M2LowerDeviation = 0;
        }

        public void SetDeviationsToDefault()
        {

            // Copies the same sixteen deviations from the application settings, each IS_ setting
            // going to the property with the matching name. Nothing is recalculated until
            // Calculate runs.
            var dev = ApplicationSettingsProvider.ApplicationSettings;
            Parameters.da1UpperDeviation = dev.IS_da1UpperDeviation;
            Parameters.da1LowerDeviation = dev.IS_da1LowerDeviation;
            Parameters.da2UpperDeviation = dev.IS_da2UpperDeviation;
            Parameters.da2LowerDeviation = dev.IS_da2LowerDeviation;
            Parameters.df1UpperDeviation = dev.IS_df1UpperDeviation;
            Parameters.df1LowerDeviation = dev.IS_df1LowerDeviation;
            Parameters.df2UpperDeviation = dev.IS_df2UpperDeviation;
            Parameters.df2LowerDeviation = dev.IS_df2LowerDeviation;
            Parameters.Wk1UpperDeviation = dev.IS_Wk1UpperDeviation;
            Parameters.Wk1LowerDeviation = dev.IS_Wk1LowerDeviation;
            Parameters.Wk2UpperDeviation = dev.IS_Wk2UpperDeviation;
            Parameters.Wk2LowerDeviation = dev.IS_Wk2LowerDeviation;
            Parameters.M1UpperDeviation = dev.IS_M1UpperDeviation;
            Parameters.M1LowerDeviation = dev.IS_M1LowerDeviation;
            Parameters.M2UpperDeviation = dev.IS_M2UpperDeviation;
            Parameters.M2LowerDeviation = dev.IS_M2LowerDeviation;
        }
    }
}
