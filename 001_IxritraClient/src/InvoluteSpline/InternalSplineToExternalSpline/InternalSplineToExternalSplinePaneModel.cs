/*
 * Sizes an involute spline fit: it solves the internal spline (fields ending in 2) from whichever
 * linked values the user entered, sets backlash and chamfer targets, then derives the mating
 * external spline (fields ending in 1), and finally computes fit checks and accuracy tolerances.
 * All state lives in the shared Parameters object. Each step reads values the previous step wrote,
 * so the call order in Calculate and Recalculate matters. Calculate derives the external spline
 * from the internal one plus clearances. Recalculate instead solves the external spline from its
 * own user-chosen inputs. Option strings pick which value of each linked group is the input; the
 * rest are recomputed and written back.
 */
using System;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.InvoluteSpline.InternalSplineToExternalSpline
{
    /// <summary>
    /// 内齿转外齿Model
    /// </summary>
    public class InternalSplineToExternalSplinePaneModel : Gui.Mvvm.PaneModel<InvoluteSplineParameters>
    {
       
        /// <summary>
        /// 构造函数
        /// </summary>
        public InternalSplineToExternalSplinePaneModel(InvoluteSplineParameters parameters) : base(parameters)
        {
        }
        /// <summary>
        /// Solves the internal spline's geometry. Each option group names the value the user
        /// supplied; the other members of that group are derived and written back to Parameters.
        /// Later groups use the locals updated by earlier ones, so module and pressure angle are
        /// settled before the profile-shift group, and xn is settled before the root-height and
        /// fillet groups.
        /// </summary>
        private void Step1Calculate()
        {
            // Snapshot of every input. Locals that a branch derives are overwritten, while
            // user-supplied ones keep their Parameters value.
            var z = Parameters.z2;
            var mn = Parameters.mn;
            var mt = Parameters.mt;
            var d = Parameters.d2;
            var alphanAngle = Parameters.Alphan;
            var alphatAngle = Parameters.Alphat;
            var betaAngle = Parameters.Beta;
            var b = Parameters.b2;
            var haStar = Parameters.haStar2;
            var ha = Parameters.ha2;
            var da = Parameters.da2;
            var hfStar = Parameters.hfStar2;
            var hf = Parameters.hf2;
            var df = Parameters.df2;
            var xn = Parameters.xn2;
            var sn = Parameters.sn2;
            var st = Parameters.st2;
            // k2 is held as a non-integer in Parameters and truncated here. Only the k2Wk2 branch
            // uses this value as an input; the other branches recompute k.
            var k = (int)Parameters.k2;
            var Wk = Parameters.Wk2;
            var dp = Parameters.dp2;
            var M = Parameters.M2;
            var RhofStar2 = Parameters.RhofStar2;
            var Rhof2 = Parameters.Rhof2;

            // Angles are stored in degrees and converted to radians here because Math.Tan,
            // Math.Cos and Math.Atan work in radians.
            var alphanCalcualte = alphanAngle * Math.PI / 180.0;
            var betaCalculate = betaAngle * Math.PI / 180.0;
            var alphatCalculate = alphatAngle * Math.PI / 180.0;
            var tanAlpha = Math.Tan(alphanCalcualte);
            var tanAlphaT = Math.Tan(alphatCalculate);
            var deltaM = -1.0; // 内齿为-1.0，外齿为1.0

            // With helix angle 0 the cosine is 1, so mn and mt are equal. For example, mn = 2 and
            // z = 20 give mt = 2 and d2 = 40.
            if (Parameters.mn_mt_d2_Option == "mn")
            {
                // 计算mt和d2
                mt = mn / Math.Cos(betaCalculate);
                // Pitch diameter is the transverse module times the tooth count, whichever of mn
                // or mt was entered.
                d = mt * z;

                Parameters.mt = Algorithm.CalculationAccuracyFunction(mt);
                Parameters.d2 = Algorithm.CalculationAccuracyFunction(d);
            }
            else if (Parameters.mn_mt_d2_Option == "mt")
            {
                // 计算mn和d2
                mn = mt * Math.Cos(betaCalculate);
                d = mt * z;

                Parameters.mn = Algorithm.CalculationAccuracyFunction(mn);
                Parameters.d2 = Algorithm.CalculationAccuracyFunction(d);
            }
            else
            {
                // 计算mt和mn
                mt = d / z;
                mn = mt * Math.Cos(betaCalculate);

                Parameters.mt = Algorithm.CalculationAccuracyFunction(mt);
                Parameters.mn = Algorithm.CalculationAccuracyFunction(mn);
            }

            // Normal and transverse pressure angles are linked by tan(alphat) = tan(alphan) /
            // cos(beta). The branch not chosen is derived, and its radian local is updated too, so
            // the involute and k calculations below use it.
            if (Parameters.Alphan_Alphat_Option == "Alphan")
            {
                // 计算alphat2
                tanAlphaT = tanAlpha / Math.Cos(betaCalculate);
                // Example: alphan = 30° and beta = 30° give tan(alphat) = 0.5774 / 0.8660 =
                // 0.6667, so alphat ≈ 33.69°. With beta = 0, alphat equals alphan.
                alphatCalculate = Math.Atan(tanAlphaT);
                alphatAngle = alphatCalculate * 180.0 / Math.PI;

                Parameters.Alphat = Algorithm.CalculationAccuracyFunction(alphatAngle);
            }
            else
            {
                // 计算alphan2
                tanAlpha = tanAlphaT * Math.Cos(betaCalculate);
                alphanCalcualte = Math.Atan(tanAlpha);
                alphanAngle = alphanCalcualte * 180.0 / Math.PI;

                Parameters.Alphan = Algorithm.CalculationAccuracyFunction(alphanAngle);
            }

            // 计算x
            if (Parameters.x2_sn2_st2_k2Wk2_dp2M2_Option == "x2")
            {
                // Addendum group for the internal spline. The profile shift enters with a minus
                // sign here, and the tip diameter lies inside the pitch circle (d − 2·ha).
                if (Parameters.haStar2_ha2_da2_Option == "haStar2")
                {
                    // Example: haStar = 0.5, xn = 0, mn = 2 and d = 40 give ha = 1 and da = 38.
                    ha = (haStar - xn) * mn;
                    da = d - 2.0 * ha;

                    Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha);
                    Parameters.da2 = Algorithm.CalculationAccuracyFunction(da);
                }
                else if (Parameters.haStar2_ha2_da2_Option == "ha2")
                {
                    // ha was entered: the coefficient is recovered by reversing ha = (haStar −
                    // xn)·mn.
                    haStar = ha / mn + xn;
                    da = d - 2.0 * ha;

                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar);
                    Parameters.da2 = Algorithm.CalculationAccuracyFunction(da);
                }
                else
                {
                    // da was entered: the addendum is half the gap between the pitch and tip
                    // diameters, and the coefficient follows from it.
                    ha = (d - da) / 2.0;
                    haStar = ha / mn + xn;

                    Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha);
                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar);
                }

                // Normal space/tooth width for the internal form: half the normal pitch, minus
                // 2·xn·tan(alphan)·mn. Example: mn = 2, xn = 0 gives sn = π ≈ 3.1416.
                sn = Math.PI / 2.0 * mn - 2.0 * xn * Math.Tan(alphanCalcualte) * mn;
                // Transverse value is the normal one divided by cos(beta), so it equals sn when
                // beta = 0.
                st = sn / Math.Cos(betaCalculate);

                // 计算齿数z和k1
                var tanAlphaCalcualte = Math.Tan(alphanCalcualte) - alphanCalcualte;
                // tan(a) − a is the involute function. The ratio of transverse to normal involutes
                // scales z into an equivalent tooth count zk used for the span estimate.
                var tanAlphaTCalculate = Math.Tan(alphatCalculate) - alphatCalculate;
                // With beta = 0 both involutes are equal, so zk = z.
                var zkCalculate = (z * tanAlphaTCalculate) / tanAlphaCalcualte;
                // Estimate of the number of teeth spanned. Example: z = 20, alphan = 30°, xn = 0
                // gives acos(20·0.866 / 20) = π/6, so kCalculate = 20/6 + 0.5 ≈ 3.833. If the acos
                // argument leaves [−1, 1], Math.Acos returns NaN.
                var kCalculate = zkCalculate * Math.Acos(zkCalculate * Math.Cos(alphanCalcualte) / (zkCalculate + 2.0 * xn)) / (Math.PI) + 0.5;
                // Ceiling, followed by stepping down when it overshoots by more than 0.5, rounds
                // kCalculate to the nearest integer. An exact .5 fraction keeps the ceiling. For
                // 3.833: ceiling 4, overshoot 0.167, so k stays 4.
                k = (int)(Math.Ceiling(kCalculate));
                if (k - kCalculate > 0.5)
                {
                    k -= 1;
                }
                // A span count below one tooth or above the total tooth count is replaced by 1.
                if (k < 1 || k > z)
                {
                    k = 1;
                }

                // Order matters here: dpauto needs da from the addendum block above, and xtom
                // needs the dp it returns. deltaM passes the internal-form sign to both.
                Wk = Algorithm.xtowk(xn, alphanCalcualte, betaCalculate, z, k, mn);
                dp = Algorithm.dpauto(z, alphanCalcualte, deltaM, xn, mn, da, betaCalculate);
                M = Algorithm.xtom(betaCalculate, alphanCalcualte, mn, z, xn, deltaM, dp);

                // Derived values are stored through CalculationAccuracyFunction. k, Wk, dp and M
                // are stored as returned. The locals keep full precision for the rest of this
                // method, but later steps read the stored values.
                Parameters.sn2 = Algorithm.CalculationAccuracyFunction(sn);
                Parameters.st2 = Algorithm.CalculationAccuracyFunction(st);
                Parameters.k2 = k;
                Parameters.Wk2 = Wk;
                Parameters.dp2 = dp;
                Parameters.M2 = M;

            }
            else if (Parameters.x2_sn2_st2_k2Wk2_dp2M2_Option == "sn2")
            {
                // Inverts the sn formula above to find xn. Example: mn = 2, alphan = 30°, sn = 3.0
                // gives xn = (π − 3.0) / (2·0.5774·2) ≈ 0.0613.
                xn = -(sn - Math.PI / 2.0 * mn) / 2.0 / (Math.Tan(alphanCalcualte) * mn);

                if (Parameters.haStar2_ha2_da2_Option == "haStar2")
                {
                    ha = (haStar - xn) * mn;
                    da = d - 2.0 * ha;

                    Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha);
                    Parameters.da2 = Algorithm.CalculationAccuracyFunction(da);
                }
                else if (Parameters.haStar2_ha2_da2_Option == "ha2")
                {
                    haStar = ha / mn + xn;
                    da = d - 2.0 * ha;

                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar);
                    Parameters.da2 = Algorithm.CalculationAccuracyFunction(da);
                }
                else
                {
                    ha = (d - da) / 2.0;
                    haStar = ha / mn + xn;

                    Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha);
                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar);
                }

                // sn was entered, so only st is derived here. sn2 is not written back.
                st = sn / Math.Cos(betaCalculate);

                // 计算齿数z和k1
                var tanAlphaCalcualte = Math.Tan(alphanCalcualte) - alphanCalcualte;
                var tanAlphaTCalculate = Math.Tan(alphatCalculate) - alphatCalculate;
                var zkCalculate = (z * tanAlphaTCalculate) / tanAlphaCalcualte;
                var kCalculate = zkCalculate * Math.Acos(zkCalculate * Math.Cos(alphanCalcualte) / (zkCalculate + 2.0 * xn)) / (Math.PI) + 0.5;
                k = (int)(Math.Ceiling(kCalculate));
                if (k - kCalculate > 0.5)
                {
                    k -= 1;
                }
                if (k < 1 || k > z) 
                {
                    k = 1;
                }

                Wk = Algorithm.xtowk(xn, alphanCalcualte, betaCalculate, z, k, mn);
                dp = Algorithm.dpauto(z, alphanCalcualte, deltaM, xn, mn, da, betaCalculate);
                M = Algorithm.xtom(betaCalculate, alphanCalcualte, mn, z, xn, deltaM, dp);

                Parameters.xn2 = Algorithm.CalculationAccuracyFunction(xn);
                Parameters.st2 = Algorithm.CalculationAccuracyFunction(st);
                Parameters.k2 = k;
                Parameters.Wk2 = Wk;
                Parameters.dp2 = dp;
                Parameters.M2 = M;

            }
            else if (Parameters.x2_sn2_st2_k2Wk2_dp2M2_Option == "st2")
            {
                // The transverse width is projected to the normal plane first, then xn is solved
                // from it as in the sn2 branch.
                sn = st * Math.Cos(betaCalculate);   // 可以当做已知值处理
                xn = -(sn - Math.PI / 2.0 * mn) / 2.0 / (Math.Tan(alphanCalcualte) * mn); // 可以当做已知值处理

                if (Parameters.haStar2_ha2_da2_Option == "haStar2")
                {
                    ha = (haStar - xn) * mn;
                    da = d - 2.0 * ha;

                    Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha);
                    Parameters.da2 = Algorithm.CalculationAccuracyFunction(da);
                }
                else if (Parameters.haStar2_ha2_da2_Option == "ha2")
                {
                    haStar = ha / mn + xn;
                    da = d - 2.0 * ha;

                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar);
                    Parameters.da2 = Algorithm.CalculationAccuracyFunction(da);
                }
                else
                {
                    ha = (d - da) / 2.0;
                    haStar = ha / mn + xn;

                    Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha);
                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar);
                }
                // 计算齿数z和k1
                var tanAlphaCalcualte = Math.Tan(alphanCalcualte) - alphanCalcualte;
                var tanAlphaTCalculate = Math.Tan(alphatCalculate) - alphatCalculate;
                var zkCalculate = (z * tanAlphaTCalculate) / tanAlphaCalcualte;
                var kCalculate = zkCalculate * Math.Acos(zkCalculate * Math.Cos(alphanCalcualte) / (zkCalculate + 2.0 * xn)) / (Math.PI) + 0.5;
                k = (int)(Math.Ceiling(kCalculate));
                if (k - kCalculate > 0.5)
                {
                    k -= 1;
                }
                if (k < 1 || k > z)
                {
                    k = 1;
                }

                Wk = Algorithm.xtowk(xn, alphanCalcualte, betaCalculate, z, k, mn);
                dp = Algorithm.dpauto(z, alphanCalcualte, deltaM, xn, mn, da, betaCalculate);
                M = Algorithm.xtom(betaCalculate, alphanCalcualte, mn, z, xn, deltaM, dp);

                Parameters.xn2 = Algorithm.CalculationAccuracyFunction(xn);
                Parameters.sn2 = Algorithm.CalculationAccuracyFunction(sn);
                Parameters.k2 = k;
                Parameters.Wk2 = Wk;
                Parameters.dp2 = dp;
                Parameters.M2 = M;
            }
            else if (Parameters.x2_sn2_st2_k2Wk2_dp2M2_Option == "k2Wk2")
            {
                // Profile shift solved from the entered span measurement. Here k and Wk are the
                // values read from Parameters at the top of the method, so k2 and Wk2 are not
                // written back.
                xn = Algorithm.wktox(alphanCalcualte, betaCalculate, mn, Wk, z, k);

                if (Parameters.haStar2_ha2_da2_Option == "haStar2")
                {
                    ha = (haStar - xn) * mn;
                    da = d - 2.0 * ha;

                    Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha);
                    Parameters.da2 = Algorithm.CalculationAccuracyFunction(da);
                }
                else if (Parameters.haStar2_ha2_da2_Option == "ha2")
                {
                    haStar = ha / mn + xn;
                    da = d - 2.0 * ha;

                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar);
                    Parameters.da2 = Algorithm.CalculationAccuracyFunction(da);
                }
                else
                {
                    ha = (d - da) / 2.0;
                    haStar = ha / mn + xn;

                    Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha);
                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar);
                }


                sn = Math.PI / 2.0 * mn - 2.0 * xn * Math.Tan(alphanCalcualte) * mn;
                st = sn / Math.Cos(betaCalculate);

                // dp and M are derived only after the addendum block, because dpauto uses the da
                // that block set.
                dp = Algorithm.dpauto(z, alphanCalcualte, deltaM, xn, mn, da, betaCalculate);
                M = Algorithm.xtom(betaCalculate, alphanCalcualte, mn, z, xn, deltaM, dp);

                Parameters.xn2 = Algorithm.CalculationAccuracyFunction(xn);
                Parameters.sn2 = Algorithm.CalculationAccuracyFunction(sn);
                Parameters.st2 = Algorithm.CalculationAccuracyFunction(st);
                Parameters.dp2 = dp;
                Parameters.M2 = M;

            }
            else
            {
                // Over-pin measurement M and pin diameter dp are the inputs. mtox solves xn from
                // them, and dp2 and M2 are left as entered.
                xn = Algorithm.mtox(M, dp, z, deltaM, mn, alphanCalcualte, betaCalculate);

                if (Parameters.haStar2_ha2_da2_Option == "haStar2")
                {
                    ha = (haStar - xn) * mn;
                    da = d - 2.0 * ha;

                    Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha);
                    Parameters.da2 = Algorithm.CalculationAccuracyFunction(da);
                }
                else if (Parameters.haStar2_ha2_da2_Option == "ha2")
                {
                    haStar = ha / mn + xn;
                    da = d - 2.0 * ha;

                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar);
                    Parameters.da2 = Algorithm.CalculationAccuracyFunction(da);
                }
                else
                {
                    ha = (d - da) / 2.0;
                    haStar = ha / mn + xn;

                    Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha);
                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar);
                }

                sn = Math.PI / 2.0 * mn - 2.0 * xn * Math.Tan(alphanCalcualte) * mn;
                st = sn / Math.Cos(betaCalculate);

                // 计算齿数z和k1
                var tanAlphaCalcualte = Math.Tan(alphanCalcualte) - alphanCalcualte;
                var tanAlphaTCalculate = Math.Tan(alphatCalculate) - alphatCalculate;
                var zkCalculate = (z * tanAlphaTCalculate) / tanAlphaCalcualte;
                var kCalculate = zkCalculate * Math.Acos(zkCalculate * Math.Cos(alphanCalcualte) / (zkCalculate + 2.0 * xn)) / Math.PI + 0.5;
                k = (int)(Math.Ceiling(kCalculate));
                if (k - kCalculate > 0.5)
                {
                    k -= 1;
                }
                if (k < 1 || k > z)
                {
                    k = 1;
                }

                // The span measurement is derived from the solved xn; this branch writes neither
                // dp2 nor M2.
                Wk = Algorithm.xtowk(xn, alphanCalcualte, betaCalculate, z, k, mn);

                Parameters.xn2 = Algorithm.CalculationAccuracyFunction(xn);
                Parameters.sn2 = Algorithm.CalculationAccuracyFunction(sn);
                Parameters.st2 = Algorithm.CalculationAccuracyFunction(st);
                Parameters.k2 = k;
                Parameters.Wk2 = Wk;
            }

            // 计算hf2（齿根工作高度）和df2（齿根直径）
            if (Parameters.hfStar2_hf2_df2_Option == "hfStar2")
            {
                // Root group for the internal spline. Root height grows with +xn, and the root
                // diameter lies outside the pitch circle. Example: hfStar = 0.7, xn = 0, mn = 2, d
                // = 40 gives hf = 1.4 and df = 42.8.
                hf = (hfStar + xn) * mn;
                df = d + 2.0 * hf;

                Parameters.hf2 = Algorithm.CalculationAccuracyFunction(hf);
                Parameters.df2 = Algorithm.CalculationAccuracyFunction(df);
            }
            else if (Parameters.hfStar2_hf2_df2_Option == "hf2")
            {
                // hf was entered; the coefficient comes from reversing hf = (hfStar + xn)·mn.
                hfStar = hf / mn - xn;
                df = d + 2.0 * hf;

                Parameters.hfStar2 = Algorithm.CalculationAccuracyFunction(hfStar);
                Parameters.df2 = Algorithm.CalculationAccuracyFunction(df);
            }
            else
            {
                // df was entered; the root height is half the gap between the root and pitch
                // diameters.
                hf = (df - d) / 2.0;
                hfStar = hf / mn - xn;

                Parameters.hf2 = Algorithm.CalculationAccuracyFunction(hf);
                Parameters.hfStar2 = Algorithm.CalculationAccuracyFunction(hfStar);
            }

            // 计算Rhof2齿根圆角半径
            if (Parameters.RhofStar2_Rhof2_Option == "RhofStar2")
            {
                // The fillet radius scales with the normal module, for example RhofStar2 = 0.2
                // with mn = 2 gives 0.4.
                Rhof2 = RhofStar2 * mn;

                Parameters.Rhof2 = Algorithm.CalculationAccuracyFunction(Rhof2);
            }
            else
            {
                // The fillet radius was entered, and its coefficient is the radius divided by mn.
                RhofStar2 = Rhof2 / mn;

                Parameters.RhofStar2 = Algorithm.CalculationAccuracyFunction(RhofStar2);
            }
        }

        /// <summary>
        /// Sets the target transverse backlash and the two chamfer targets, each only when its
        /// AutoCalculate flag is set. Otherwise the value already in Parameters is kept, and
        /// Step3Calculate reads it either way.
        /// </summary>
        private void Step2Calculate()
        {
            // 设置参数
            var mn = Parameters.mn;
            // Reads the transverse angle that Step1Calculate may just have written. The same
            // variable is then reused to hold radians.
            var alphatAngle = Parameters.Alphat;

            // 转换为弧度
            alphatAngle = (alphatAngle * Math.PI / 180.0);

            // 计算齿侧间隙Expectation
            if (Parameters.AutoCalculate_jtExpectation)
            {
                // Backlash grows linearly with module, for example mn = 2 gives 0.04 + 0.04 =
                // 0.08.
                var jtExpectationValue = 0.04 + 0.02 * mn;
                Parameters.jtExpectation = Algorithm.CalculationAccuracyFunction(jtExpectationValue);
            }
            // 计算倒角值c1属性
            if (Parameters.AutoCalculate_c1Expectation)
            {
                // Reads the stored backlash, so a manually entered jtExpectation also feeds the
                // chamfer formulas.
                var dfTolerance = Parameters.jtExpectation;

                // Example: mn = 2, jt = 0.08, alphat = 30° gives 0.3 + 0.04 / 0.5774 ≈ 0.369. An
                // alphat of 0 makes tan zero and the division infinite.
                var c1 = 0.15 * mn + dfTolerance * 0.5 / Math.Tan(alphatAngle);
                Parameters.c1Expectation = Algorithm.CalculationAccuracyFunction(c1);
            }
            // 计算倒角值c2属性
            if (Parameters.AutoCalculate_c2Expectation)
            {
                // c2 uses the same backlash-based formula as c1, so with the same inputs both
                // targets come out equal.
                var daTolerance = Parameters.jtExpectation;

                var c2 = 0.15 * mn + daTolerance * 0.5 / Math.Tan(alphatAngle);
                Parameters.c2Expectation = Algorithm.CalculationAccuracyFunction(c2);
            }
        }

        /// <summary>
        /// Used by Recalculate in place of Step3Calculate. It copies tooth count, pitch diameter
        /// and width from the internal spline, then solves the external spline from its own option
        /// groups. The group structure mirrors Step1Calculate with the signs of the external form.
        /// </summary>
        private void Step3ConversionCalculate()
        {
            // These copies must precede the reads below, because z and d are taken from the fields
            // just set.
            Parameters.z1 = Parameters.z2;
            Parameters.d1 = Parameters.d2;
            Parameters.b1 = Parameters.b2;
            var z = Parameters.z1;
            var mn = Parameters.mn;
            var d = Parameters.d1;
            var alphan = Parameters.Alphan;
            var alphat = Parameters.Alphat;
            var beta = Parameters.Beta;
            var haStar = Parameters.haStar1;
            var ha = Parameters.ha1;
            var da = Parameters.da1;
            var hfStar = Parameters.hfStar1;
            var hf = Parameters.hf1;
            var df = Parameters.df1;
            var xn = Parameters.xn1;
            var sn = Parameters.sn1;
            var st = Parameters.st1;
            var k = Parameters.k1;
            var Wk = Parameters.Wk1;
            var dp = Parameters.dp1;
            var M = Parameters.M1;
            var RhofStar1 = Parameters.RhofStar1;
            var Rhof1 = Parameters.Rhof1;

            var alphanCalcualte = alphan * Math.PI / 180.0;
            var betaCalculate = beta * Math.PI / 180.0;
            var alphatCalculate = alphat * Math.PI / 180.0;
            var deltaM = 1.0; // 内齿为-1.0，外齿为1.0

            // 计算x1
            if (Parameters.x1_sn1_st1_k1Wk1_dp1M1_Option == "x1")
            {
                // External form: the addendum grows with +xn, and the tip diameter lies outside
                // the pitch circle (d + 2·ha).
                if (Parameters.haStar1_ha1_da1_Option == "haStar1")
                {
                    ha = (haStar + xn) * mn;
                    da = d + 2.0 * ha;

                    Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha);
                    Parameters.da1 = Algorithm.CalculationAccuracyFunction(da);
                }
                else if (Parameters.haStar1_ha1_da1_Option == "ha1")
                {
                    haStar = ha / mn - xn;
                    da = d + 2.0 * ha;

                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar);
                    Parameters.da1 = Algorithm.CalculationAccuracyFunction(da);
                }
                else
                {
                    ha = (da - d) / 2.0;
                    haStar = ha / mn - xn;

                    Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha);
                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar);
                }

                // External tooth thickness adds the profile-shift term, where the internal form
                // subtracts it. Example: mn = 2, xn = 0.1, alphan = 30° gives π + 0.2309 ≈ 3.3725.
                sn = Math.PI / 2.0 * mn + 2.0 * xn * Math.Tan(alphanCalcualte) * mn;
                st = sn / Math.Cos(betaCalculate);

                // 计算齿数z和k1
                var tanAlphaCalcualte = Math.Tan(alphanCalcualte) - alphanCalcualte;
                var tanAlphaTCalculate = Math.Tan(alphatCalculate) - alphatCalculate;
                var zkCalculate = (z * tanAlphaTCalculate) / tanAlphaCalcualte;
                var kCalculate = zkCalculate * Math.Acos(zkCalculate * Math.Cos(alphanCalcualte) / (zkCalculate + 2.0 * xn)) / (Math.PI) + 0.5;
                k = (int)(Math.Ceiling(kCalculate));
                if (k - kCalculate > 0.5)
                {
                    k -= 1;
                }
                if (k < 1 || k > z)
                {
                    k = 1;
                }

                Wk = Algorithm.xtowk(xn, alphanCalcualte, betaCalculate, z, k, mn);
                dp = Algorithm.dpauto(z, alphanCalcualte, deltaM, xn, mn, da, betaCalculate);
                M = Algorithm.xtom(betaCalculate, alphanCalcualte, mn, z, xn, deltaM, dp);

                Parameters.sn1 = Algorithm.CalculationAccuracyFunction(sn);
                Parameters.st1 = Algorithm.CalculationAccuracyFunction(st);
                Parameters.k1 = k;
                Parameters.Wk1 = Wk;
                Parameters.dp1 = dp;
                Parameters.M1 = M;

            }
            else if (Parameters.x1_sn1_st1_k1Wk1_dp1M1_Option == "sn1")
            {
                // Inverse of the external sn formula, without the leading minus used for the
                // internal spline.
                xn = (sn - Math.PI / 2.0 * mn) / 2.0 / (Math.Tan(alphanCalcualte) * mn);

                if (Parameters.haStar1_ha1_da1_Option == "haStar1")
                {
                    ha = (haStar + xn) * mn;
                    da = d + 2.0 * ha;

                    Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha);
                    Parameters.da1 = Algorithm.CalculationAccuracyFunction(da);
                }
                else if (Parameters.haStar1_ha1_da1_Option == "ha1")
                {
                    haStar = ha / mn - xn;
                    da = d + 2.0 * ha;

                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar);
                    Parameters.da1 = Algorithm.CalculationAccuracyFunction(da);
                }
                else
                {
                    ha = (da - d) / 2.0;
                    haStar = ha / mn - xn;

                    Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha);
                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar);
                }

                st = sn / Math.Cos(betaCalculate);

                // 计算齿数z和k1
                var tanAlphaCalcualte = Math.Tan(alphanCalcualte) - alphanCalcualte;
                var tanAlphaTCalculate = Math.Tan(alphatCalculate) - alphatCalculate;
                var zkCalculate = (z * tanAlphaTCalculate) / tanAlphaCalcualte;
                var kCalculate = zkCalculate * Math.Acos(zkCalculate * Math.Cos(alphanCalcualte) / (zkCalculate + 2.0 * xn)) / (Math.PI) + 0.5;
                k = (int)(Math.Ceiling(kCalculate));
                if (k - kCalculate > 0.5)
                {
                    k -= 1;
                }
                if (k < 1 || k > z)
                {
                    k = 1;
                }


                Wk = Algorithm.xtowk(xn, alphanCalcualte, betaCalculate, z, k, mn);
                dp = Algorithm.dpauto(z, alphanCalcualte, deltaM, xn, mn, da, betaCalculate);
                M = Algorithm.xtom(betaCalculate, alphanCalcualte, mn, z, xn, deltaM, dp);


                Parameters.xn1 = Algorithm.CalculationAccuracyFunction(xn);
                Parameters.st1 = Algorithm.CalculationAccuracyFunction(st);
                Parameters.k1 = k;
                Parameters.Wk1 = Wk;
                Parameters.dp1 = dp;
                Parameters.M1 = M;

            }
            else if (Parameters.x1_sn1_st1_k1Wk1_dp1M1_Option == "st1")
            {
                sn = st * Math.Cos(betaCalculate);
                xn = (sn - Math.PI / 2.0 * mn) / 2.0 / (Math.Tan(alphanCalcualte) * mn);

                if (Parameters.haStar1_ha1_da1_Option == "haStar1")
                {
                    ha = (haStar + xn) * mn;
                    da = d + 2.0 * ha;

                    Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha);
                    Parameters.da1 = Algorithm.CalculationAccuracyFunction(da);
                }
                else if (Parameters.haStar1_ha1_da1_Option == "ha1")
                {
                    haStar = ha / mn - xn;
                    da = d + 2.0 * ha;

                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar);
                    Parameters.da1 = Algorithm.CalculationAccuracyFunction(da);
                }
                else
                {
                    ha = (da - d) / 2.0;
                    haStar = ha / mn - xn;

                    Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha);
                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar);
                }

                // 计算齿数z和k1
                var tanAlphaCalcualte = Math.Tan(alphanCalcualte) - alphanCalcualte;
                var tanAlphaTCalculate = Math.Tan(alphatCalculate) - alphatCalculate;
                var zkCalculate = (z * tanAlphaTCalculate) / tanAlphaCalcualte;
                var kCalculate = zkCalculate * Math.Acos(zkCalculate * Math.Cos(alphanCalcualte) / (zkCalculate + 2.0 * xn)) / (Math.PI) + 0.5;
                k = (int)(Math.Ceiling(kCalculate));
                if (k - kCalculate > 0.5)
                {
                    k -= 1;
                }
                if (k < 1 || k > z)
                {
                    k = 1;
                }

                Wk = Algorithm.xtowk(xn, alphanCalcualte, betaCalculate, z, k, mn);
                dp = Algorithm.dpauto(z, alphanCalcualte, deltaM, xn, mn, da, betaCalculate);
                M = Algorithm.xtom(betaCalculate, alphanCalcualte, mn, z, xn, deltaM, dp);

                Parameters.xn1 = Algorithm.CalculationAccuracyFunction(xn);
                Parameters.sn1 = Algorithm.CalculationAccuracyFunction(sn);
                Parameters.k1 = k;
                Parameters.Wk1 = Wk;
                Parameters.dp1 = dp;
                Parameters.M1 = M;

            }
            else if (Parameters.x1_sn1_st1_k1Wk1_dp1M1_Option == "k1Wk1")
            {
                // As in Step1Calculate, k1 and Wk1 are taken as entered, and only the derived
                // values are written back.
                xn = Algorithm.wktox(alphanCalcualte, betaCalculate, mn, Wk, z, k);

                if (Parameters.haStar1_ha1_da1_Option == "haStar1")
                {
                    ha = (haStar + xn) * mn;
                    da = d + 2.0 * ha;

                    Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha);
                    Parameters.da1 = Algorithm.CalculationAccuracyFunction(da);
                }
                else if (Parameters.haStar1_ha1_da1_Option == "ha1")
                {
                    haStar = ha / mn - xn;
                    da = d + 2.0 * ha;

                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar);
                    Parameters.da1 = Algorithm.CalculationAccuracyFunction(da);
                }
                else
                {
                    ha = (da - d) / 2.0;
                    haStar = ha / mn - xn;

                    Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha);
                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar);
                }

                sn = Math.PI / 2.0 * mn + 2.0 * xn * Math.Tan(alphanCalcualte) * mn;
                st = sn / Math.Cos(betaCalculate);
                dp = Algorithm.dpauto(z, alphanCalcualte, deltaM, xn, mn, da, betaCalculate);
                M = Algorithm.xtom(betaCalculate, alphanCalcualte, mn, z, xn, deltaM, dp);

                Parameters.xn1 = Algorithm.CalculationAccuracyFunction(xn);
                Parameters.sn1 = Algorithm.CalculationAccuracyFunction(sn);
                Parameters.st1 = Algorithm.CalculationAccuracyFunction(st);
                Parameters.dp1 = dp;
                Parameters.M1 = M;

            }
            else
            {
                // M1 and dp1 are inputs here; mtox with deltaM = 1 solves the external profile
                // shift.
                xn = Algorithm.mtox(M, dp, z, deltaM, mn, alphanCalcualte, betaCalculate);

                if (Parameters.haStar1_ha1_da1_Option == "haStar1")
                {
                    ha = (haStar + xn) * mn;
                    da = d + 2.0 * ha;

                    Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha);
                    Parameters.da1 = Algorithm.CalculationAccuracyFunction(da);
                }
                else if (Parameters.haStar1_ha1_da1_Option == "ha1")
                {
                    haStar = ha / mn - xn;
                    da = d + 2.0 * ha;

                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar);
                    Parameters.da1 = Algorithm.CalculationAccuracyFunction(da);
                }
                else
                {
                    ha = (da - d) / 2.0;
                    haStar = ha / mn - xn;

                    Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha);
                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar);
                }

                sn = Math.PI / 2.0 * mn + 2.0 * xn * Math.Tan(alphanCalcualte) * mn;
                st = sn / Math.Cos(betaCalculate);

                // 计算齿数z和k1
                var tanAlphaCalcualte = Math.Tan(alphanCalcualte) - alphanCalcualte;
                var tanAlphaTCalculate = Math.Tan(alphatCalculate) - alphatCalculate;
                var zkCalculate = (z * tanAlphaTCalculate) / tanAlphaCalcualte;
                var kCalculate = zkCalculate * Math.Acos(zkCalculate * Math.Cos(alphanCalcualte) / (zkCalculate + 2.0 * xn)) / Math.PI + 0.5;
                k = (int)(Math.Ceiling(kCalculate));
                if (k - kCalculate > 0.5)
                {
                    k -= 1;
                }
                if (k < 1 || k > z)
                {
                    k = 1;
                }

                Wk = Algorithm.xtowk(xn, alphanCalcualte, betaCalculate, z, k, mn);


                Parameters.xn1 = Algorithm.CalculationAccuracyFunction(xn);
                Parameters.sn1 = Algorithm.CalculationAccuracyFunction(sn);
                Parameters.st1 = Algorithm.CalculationAccuracyFunction(st);
                Parameters.k1 = k;
                Parameters.Wk1 = Wk;
            }

            // 计算hf1（齿根工作高度）和df1（齿根直径）
            if (Parameters.hfStar1_hf1_df1_Option == "hfStar1")
            {
                // External root: the height shrinks with +xn, and the root diameter lies inside
                // the pitch circle.
                hf = (hfStar - xn) * mn;
                df = d - 2.0 * hf;

                Parameters.hf1 = Algorithm.CalculationAccuracyFunction(hf);
                Parameters.df1 = Algorithm.CalculationAccuracyFunction(df);
            }
            else if (Parameters.hfStar1_hf1_df1_Option == "hf1")
            {
                hfStar = hf / mn + xn;
                df = d - 2.0 * hf;

                Parameters.hfStar1 = Algorithm.CalculationAccuracyFunction(hfStar);
                Parameters.df1 = Algorithm.CalculationAccuracyFunction(df);
            }
            else
            {
                hf = (d - df) / 2.0;
                hfStar = hf / mn + xn;

                Parameters.hf1 = Algorithm.CalculationAccuracyFunction(hf);
                Parameters.hfStar1 = Algorithm.CalculationAccuracyFunction(hfStar);
            }

            // 计算Rhof1齿根圆角半径
            if (Parameters.RhofStar1_Rhof1_Option == "RhofStar1")
            {
                Rhof1 = RhofStar1 * mn;

                Parameters.Rhof1 = Algorithm.CalculationAccuracyFunction(Rhof1);
            }
            else
            {
                RhofStar1 = Rhof1 / mn;

                Parameters.RhofStar1 = Algorithm.CalculationAccuracyFunction(RhofStar1);
            }
        }

        /// <summary>
        /// Used by Calculate. It derives the external spline from the solved internal spline, the
        /// backlash target and the chamfer targets, rather than from external inputs. The results
        /// overwrite every external geometry field, and the fillet values are copied from the
        /// internal spline.
        /// </summary>
        private void Step3Calculate()
        {
            var z = Parameters.z2;
            var mn = Parameters.mn;
            var mt = Parameters.mt;
            var st = Parameters.st2;
            var betaAngle = Parameters.Beta;
            var d = Parameters.d2;
            var jtExpectation = Parameters.jtExpectation;
            var c1 = Parameters.c1Expectation;
            var c2 = Parameters.c2Expectation;
            var da2 = Parameters.da2;
            var df2 = Parameters.df2;
            var alphanAngle = Parameters.Alphan;
            var alphatAngle = Parameters.Alphat;

            var alphanCalcualte = alphanAngle * Math.PI / 180.0;
            var betaCalculate = betaAngle * Math.PI / 180.0;
            var alphatCalculate = alphatAngle * Math.PI / 180.0;


            // 计算st1和sn1
            var snCalculate = (Math.PI * mt) - st - (jtExpectation);
            // External transverse thickness is the transverse pitch π·mt less the internal st2 and
            // the backlash. Example: mt = 2, st2 = 3.1416, jt = 0.08 gives 3.0616, so with beta =
            // 0, xn ≈ (3.0616 − 3.1416) / 2.3094 ≈ −0.0346.
            var sn = snCalculate * Math.Cos(betaCalculate);

            // 计算xn1
            var xn = (sn - Math.PI / 2.0 * mn) / 2.0 / (Math.Tan(alphanCalcualte) * mn);

            // 计算da1（齿顶直径）
            var df = df2 - 2.0 * c1;
            // 计算df1（齿根直径）
            var da = da2 - 2.0 * c2;
            // 计算haStar1
            var ha = (df - d) / 2.0;
            // The variable named df holds the internal root diameter less 2·c1, and it is used
            // here as the external tip diameter. For example, df2 = 42.8 and c1 = 0.369 give
            // 42.062.
            var haStar = ha / mn - xn;
            // 计算hfStar1
            var hf = (d - da) / 2.0;
            // The variable named da holds the internal tip diameter less 2·c2, and it is used as
            // the external root diameter to get the root height.
            var hfStar = hf / mn + xn;
            // 计算齿数z和k1
            var tanAlphaCalcualte = Math.Tan(alphanCalcualte) - alphanCalcualte;
            // Same nearest-integer span count as in the other steps, using the external xn.
            var tanAlphaTCalculate = Math.Tan(alphatCalculate) - alphatCalculate;
            var zkCalculate = (z * tanAlphaTCalculate) / tanAlphaCalcualte;
            var kCalculate = zkCalculate * Math.Acos(zkCalculate * Math.Cos(alphanCalcualte) / (zkCalculate + 2.0 * xn)) / Math.PI + 0.5;
            var k = (int)(Math.Ceiling(kCalculate));
            if (k - kCalculate > 0.5)
            {
                k -= 1;
            }
            if (k < 1 || k > z)
            {
                k = 1;
            }
            // 计算WkExpectation
            var WkExpectation = Algorithm.xtowk(xn, alphanCalcualte, betaCalculate, z, k, mn);
            // 计算dpExpectation
            var dpExpectation = Algorithm.dpauto(z, alphanCalcualte, 1, xn, mn, df, betaCalculate);
            // 计算MExpectation
            var MExpectation = Algorithm.xtom(betaCalculate, alphanCalcualte, mn, z, xn, 1, dpExpectation);


            // Outputs are stored with tip and root swapped relative to the local names: da1 takes
            // the df variable and df1 takes the da variable. dpauto above also received the df
            // variable as its diameter argument.
            Parameters.z1 = Parameters.z2;
            Parameters.d1 = Parameters.d2;
            Parameters.b1 = Parameters.b2;
            Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar);
            Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha);
            Parameters.da1 = Algorithm.CalculationAccuracyFunction(df);
            Parameters.hfStar1 = Algorithm.CalculationAccuracyFunction(hfStar);
            Parameters.hf1 = Algorithm.CalculationAccuracyFunction(hf);
            Parameters.df1 = Algorithm.CalculationAccuracyFunction(da);
            Parameters.xn1 = Algorithm.CalculationAccuracyFunction(xn);
            Parameters.sn1 = Algorithm.CalculationAccuracyFunction(sn);
            // st1 is the transverse value computed before projection to the normal plane.
            Parameters.st1 = Algorithm.CalculationAccuracyFunction(snCalculate);
            Parameters.k1 = k;
            Parameters.Wk1 = Algorithm.CalculationAccuracyFunction(WkExpectation);
            Parameters.dp1 = dpExpectation;
            Parameters.M1 = MExpectation;
            // The external fillet is not solved; it copies the internal one after Step1Calculate
            // has settled it.
            Parameters.Rhof1 = Parameters.Rhof2;
            Parameters.RhofStar1 = Parameters.RhofStar2;
        }

        /// <summary>
        /// 运行计算
        /// </summary>
        private void CalculateResult()
        {
            // Checks the fit from the stored external and internal geometry. It recomputes the
            // profile shifts from the span measurements, the depths, the base circle,
            // interference, root cut, tip thicknesses and the minimum clearances, then resets the
            // grade and runs the tolerance lookups.
            var z1 = Parameters.z1;
            var betaAngle = Parameters.Beta;
            var mn = Parameters.mn;
            var alphanAngle = Parameters.Alphan;
            var da1 = Parameters.da1;
            var da2 = Parameters.da2;
            var df1 = Parameters.df1;
            var df2 = Parameters.df2;
            var k1 = Parameters.k1;
            var k2 = Parameters.k2;
            var Wk1 = Parameters.Wk1;
            var Wk2 = Parameters.Wk2;
            var Rhof1 = Parameters.Rhof1;
            var Rhof2 = Parameters.Rhof2;

            // 设置参数
            var alphanCalcualte = alphanAngle * Math.PI / 180.0;
            var betaCalculate = betaAngle * Math.PI / 180.0;
            // 变位系数计算
            var x1 = Algorithm.wktox(alphanCalcualte, betaCalculate, mn, Wk1, z1, k1);
            // Both shifts are solved with z1, which each Step3 variant sets equal to z2
            // beforehand.
            var x2 = Algorithm.wktox(alphanCalcualte, betaCalculate, mn, Wk2, z1, k2);

            // 分度圆直径计算
            var dCalculate = mn / Math.Cos(betaCalculate) * z1;
            // 齿顶高
            var hfh1 = (da1 - dCalculate) / 2.0;
            // Internal addendum is measured inward from the pitch diameter, the external one
            // outward.
            var hfh2 = (dCalculate - da2) / 2.0;
            // 齿根高
            var bp1 = (dCalculate - df1) / 2.0;
            // The internal root lies outside the pitch circle, so its height is df2 − d over 2.
            var bp2 = (df2 - dCalculate) / 2.0;

            // 法向齿厚计算
            var dsnCalculate1 = Math.PI / 2.0 * mn + 2.0 * x1 * Math.Tan(alphanCalcualte) * mn;
            // Both thicknesses use the same sign of the shift term, so jnMin below is their
            // difference under one formula.
            var dsnCalculate2 = Math.PI / 2.0 * mn + 2.0 * x2 * Math.Tan(alphanCalcualte) * mn;

            // 端面压力角和全齿高计算
            var alphatCalculate = Math.Atan(Math.Tan(alphanCalcualte) / Math.Cos(betaCalculate));
            var w1 = hfh1 + bp1;
            // Whole depth is addendum plus root height for each spline.
            var w2 = hfh2 + bp2;
            // 基圆直径计算
            var dbCalculate = dCalculate * Math.Cos(alphatCalculate);

            // 干涉计算
            Ixritra.Client.Global.Algorithm.InvoluteSplineInvoluteInterference(z1, mn, betaAngle, alphanAngle, da1, df1, da2, df2, Rhof1, Rhof2, out double interference1, out double interference2);

            //根切计算
            var rootcut1 = Ixritra.Client.Global.Algorithm.rootcutans2019(z1, mn, betaAngle, alphanAngle, df1, Rhof1);

            //齿顶厚计算
            var sans1 = Algorithm.snaans(z1, mn, betaAngle, alphanAngle, x1, da1);
            // Tip thickness is evaluated at each spline's own tip diameter with its own shift.
            var sans2 = Algorithm.snaans(z1, mn, betaAngle, alphanAngle, x2, da2);

            //齿顶处齿槽宽计算
            var sa2Calculate = Math.PI * da2 / z1;
            // Circumference at da2 per tooth, less the tip thickness. Example: da2 = 38, z1 = 20
            // gives π·38/20 ≈ 5.969 before the subtraction.
            var sa2 = sa2Calculate - sans2;

            //齿根圆处齿厚
            var sc2 = Ixritra.Client.Global.Algorithm.snaans(z1, mn, betaAngle, alphanAngle, x2, df2);

            //齿宽中部齿槽宽最小值
            var hwMinCalculate = 0.5 * (da1 - da2);
            //公法线上波动范围最小值
            var jnMinCalculate = dsnCalculate2 - dsnCalculate1;
            // 圆周倾斜量最小值
            var jtMinCalculate = jnMinCalculate / Math.Cos(betaCalculate);
            // 齿端倒角值最小值
            var c1Min = 0.5 * (df2 - da1);
            // Radial chamfer clearances: internal root to external tip, and internal tip to
            // external root. A negative result means the diameters overlap.
            var c2Min = 0.5 * (da2 - df1);

            // Whole depths, clearances and the tip gap are stored rounded, while interference,
            // root cut, sa1 and sc2 are stored as returned.
            Parameters.H1 = Algorithm.CalculationAccuracyFunction(w1);
            Parameters.H2 = Algorithm.CalculationAccuracyFunction(w2);
            Parameters.db1 = Algorithm.CalculationAccuracyFunction(dbCalculate);
            // Both splines share one pitch diameter here, so db1 and db2 hold the same value.
            Parameters.db2 = Algorithm.CalculationAccuracyFunction(dbCalculate);
            Parameters.Interference1 = interference1;
            Parameters.Interference2 = interference2;
            // Distance between the internal tip diameter and the base diameter, stored as given.
            Parameters.daMeasuring2 = Algorithm.CalculationAccuracyFunction((da2 - dbCalculate));
            Parameters.Cutting1 = rootcut1;
            Parameters.sa1 = sans1;
            Parameters.sa2 = Algorithm.CalculationAccuracyFunction(sa2);
            Parameters.sc2 = sc2;
            Parameters.hwMin = Algorithm.CalculationAccuracyFunction(hwMinCalculate);
            Parameters.jnMin = Algorithm.CalculationAccuracyFunction(jnMinCalculate);
            Parameters.jtMin = Algorithm.CalculationAccuracyFunction(jtMinCalculate);
            Parameters.c1Min = Algorithm.CalculationAccuracyFunction(c1Min);
            Parameters.c2Min = Algorithm.CalculationAccuracyFunction(c2Min);
            // Grade Q7 is forced on every run, replacing any stored grade, and must be set before
            // CalculateAccuracyParameters reads it.
            Parameters.AccuracyGrade = Global.Enumerations.CylindricalGearAccuracyGrades.Q7;
            CalculateAccuracyParameters();
        }

        /// <summary>
        /// 运行误差计算
        /// </summary>
        private void CalculateAccuracyParameters()
        {
            // Looks up profile, helix, pitch, cumulative pitch, form and runout tolerances for
            // both splines at the current grade. The pitch diameter is rebuilt from mn, beta and
            // each tooth count rather than read from d1 or d2.
            var z1 = Parameters.z1;
            var z2 = Parameters.z2;
            var betaAngle = Parameters.Beta;
            var mn = Parameters.mn;
            var b1 = Parameters.b1;
            // 设置参数
            var betaCalculate = betaAngle * Math.PI / 180.0;
            // 计算d
            var dCalcualte = mn / Math.Cos(betaCalculate);
            // With z1 equal to z2 after either Step3 variant, both diameters and therefore both
            // lookup rows are the same.
            var d1 = dCalcualte * z1;
            var d2 = dCalcualte * z2;
            // 齿轮精度等级
            var accuracyGrades = Parameters.AccuracyGrade;
            // Profile, pitch, form and runout lookups take the diameter and mn; the helix lookup
            // below takes the diameter and face width.
            Parameters.FAlpha1 = Client.DataProviders.AccuracyGradesProvider.GetFa(d1, mn, accuracyGrades);
            Parameters.FBeta1 = Client.DataProviders.AccuracyGradesProvider.GetFb(d1, b1, accuracyGrades);
            Parameters.fpt1 = Client.DataProviders.AccuracyGradesProvider.GetFpt(d1, mn, accuracyGrades);
            Parameters.Fp1 = Client.DataProviders.AccuracyGradesProvider.GetFp(d1, mn, accuracyGrades);
            Parameters.ffAlpha1 = Client.DataProviders.AccuracyGradesProvider.GetFfa(d1, mn, accuracyGrades);
            Parameters.Fr1 = Client.DataProviders.AccuracyGradesProvider.GetFr(d1, mn, accuracyGrades);
            Parameters.FAlpha2 = Client.DataProviders.AccuracyGradesProvider.GetFa(d2, mn, accuracyGrades);
            // The helix tolerance for the internal spline also uses b1, which the Step3 methods
            // copy from b2.
            Parameters.FBeta2 = Client.DataProviders.AccuracyGradesProvider.GetFb(d2, b1, accuracyGrades);
            Parameters.fpt2 = Client.DataProviders.AccuracyGradesProvider.GetFpt(d2, mn, accuracyGrades);
            Parameters.Fp2 = Client.DataProviders.AccuracyGradesProvider.GetFp(d2, mn, accuracyGrades);
            Parameters.ffAlpha2 = Client.DataProviders.AccuracyGradesProvider.GetFfa(d2, mn, accuracyGrades);
            Parameters.Fr2 = Client.DataProviders.AccuracyGradesProvider.GetFr(d2, mn, accuracyGrades);
        }

        /// <summary>
        /// Full forward run: internal spline, targets, external spline derived from clearances,
        /// then fit results. Each step depends on what the previous one wrote.
        /// </summary>
        public void Calculate()
        {
            Step1Calculate();
            Step2Calculate();
            Step3Calculate();
            CalculateResult();
        }

        /// <summary>
        /// Same pipeline, but the external spline is solved from its own option groups, so user
        /// edits to external fields are kept rather than regenerated from the backlash and chamfer
        /// targets.
        /// </summary>
        public void Recalculate()
        {
            Step1Calculate();
            Step2Calculate();
            Step3ConversionCalculate();
            CalculateResult();
        }
    }
}
