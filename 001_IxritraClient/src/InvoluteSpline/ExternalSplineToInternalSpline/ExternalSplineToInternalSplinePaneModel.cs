/*
 * Computes the geometry of an external involute spline and of the internal spline that mates with
 * it. Every input and result is read from and written back to the Parameters object. Calculate and
 * Recalculate run the same pipeline. Step1Calculate completes the external part from whichever
 * input of each option group was chosen, and Step2Calculate fills the expected backlash and
 * clearances. A third step then fills the internal part, and CalculateResult derives fit results
 * and then accuracy tolerances. Each step reads values the previous one wrote, so the call order
 * matters.
 */
#region NameSpaceReference

using System;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.DataProviders;

#endregion

namespace Ixritra.Client.InvoluteSpline.ExternalSplineToInternalSpline
{
    /// <summary>
    /// Declares no fields of its own, so all calculation state lives in the
    /// InvoluteSplineParameters instance handed to the constructor and reached through Parameters.
    /// </summary>
    public class ExternalSplineToInternalSplinePaneModel:PaneModel<InvoluteSplineParameters>
    {
        /// <summary>
        /// Only passes the parameter set to the base class; nothing is calculated until Calculate
        /// or Recalculate runs.
        /// </summary>
        public ExternalSplineToInternalSplinePaneModel(InvoluteSplineParameters parameters) : base(parameters)
        {
        }

        /// <summary>
        /// Completes the external spline's data. Each option string names the member of a group
        /// that was entered, and the other members of that group are derived from it. Groups run in
        /// a fixed order: module and diameter, pressure angles, profile shift with addendum,
        /// dedendum, then root radius. Later groups use the mn, mt, d1, angles and xn1 that earlier
        /// ones fixed. An option value that matches none of the named strings falls through to the
        /// last branch of its group.
        /// </summary>
        private void Step1Calculate()
        {
            // Snapshots every external value once. Derived values stay unrounded in these locals
            // for the later formulas, while the copies written back pass through
            // CalculationAccuracyFunction.
            var z1 = Parameters.z1;
            var mn = Parameters.mn;
            var mt = Parameters.mt;
            var d1 = Parameters.d1;
            var alphan = Parameters.Alphan;
            var alphat = Parameters.Alphat;
            var beta = Parameters.Beta;
            var haStar1 = Parameters.haStar1;
            var ha1 = Parameters.ha1;
            var da1 = Parameters.da1;
            var hfStar1 = Parameters.hfStar1;
            var hf1 = Parameters.hf1;
            var df1 = Parameters.df1;
            var xn1 = Parameters.xn1;
            var sn1 = Parameters.sn1;
            var st1 = Parameters.st1;
            var k1 = Parameters.k1;
            var Wk1 = Parameters.Wk1;
            var dp1 = Parameters.dp1;
            var M1 = Parameters.M1;
            var RhofStar1 = Parameters.RhofStar1;
            var Rhof1 = Parameters.Rhof1;

            // Angles are stored in degrees; every formula below works in radians.
            var alphanRad = alphan * Math.PI / 180d;
            var betaRad = beta * Math.PI / 180d;
            var alphatRad = alphat * Math.PI / 180d;

            // Both tangents start from the stored angles; the angle option below replaces one of
            // them once it is known which angle is the input.
            var tan_alphan = Math.Tan(alphanRad);
            var tan_alphat = Math.Tan(alphatRad);
            // b is passed as +1 to dpauto, xtom and mtox for this external part, while the
            // internal part passes -1 in the same argument position.
            double b = 1;

            if (Parameters.mn_mt_d1_Option == "mn")
            {
                // mn branch: mt = mn / cos(beta) and d1 = mt * z1, e.g. mn = 2, beta = 0, z1 = 20
                // gives mt = 2 and d1 = 40.
                mt = mn/Math.Cos(betaRad);
                d1 = mt*z1;
                Parameters.mt = Algorithm.CalculationAccuracyFunction(mt);
                Parameters.d1 = Algorithm.CalculationAccuracyFunction(d1);
            }
            else
                if (Parameters.mn_mt_d1_Option == "mt")
                {
                    // mt branch: the same relation is solved for mn, and d1 again follows from mt
                    // and z1.
                    mn = mt * Math.Cos(betaRad);
                    d1 = mt * z1;
                    Parameters.mn = Algorithm.CalculationAccuracyFunction(mn);
                    Parameters.d1 = Algorithm.CalculationAccuracyFunction(d1);
                }
                else
                {
                    // Fallback branch for any other option: d1 is the input, so mt = d1 / z1 and
                    // z1 must be nonzero.
                    mt = d1/z1;
                    mn = mt*Math.Cos(betaRad);
                    Parameters.mt = Algorithm.CalculationAccuracyFunction(mt);
                    Parameters.mn = Algorithm.CalculationAccuracyFunction(mn);
                }


            if (Parameters.Alphan_Alphat_Option == "Alphan")
            {
                // Transverse angle from the normal one: tan(alphat) = tan(alphan) / cos(beta).
                // With alphan = 30 and beta = 15, tan 30 = 0.5774 / 0.9659 = 0.5977, so alphat is
                // about 30.87 degrees.
                tan_alphat = tan_alphan/Math.Cos(betaRad);
                // alphatRad is reassigned here, so the span estimates below use the derived angle
                // and not the stored one.
                alphatRad = Math.Atan(tan_alphat);
                alphat = alphatRad*180/Math.PI;
                Parameters.Alphat = Algorithm.CalculationAccuracyFunction(alphat);
            }
            else
            {
                // Any other option treats Alphat as the input and solves the same relation for
                // alphan. alphanRad is overwritten because the thickness and span formulas below
                // read it.
                tan_alphan = tan_alphat*Math.Cos(betaRad);
                alphanRad = Math.Atan(tan_alphan);
                alphan = alphanRad*180d/Math.PI;
                Parameters.Alphan = Algorithm.CalculationAccuracyFunction(alphan);
            }

            // This option group picks the input from xn1, sn1, st1, the k1/Wk1 pair or the dp1/M1
            // pair. Every branch first settles xn1, because the addendum formulas and the
            // measurement helpers all take it.
            if (Parameters.x1_sn1_st1_k1Wk1_dp1M1_Option == "x1")
            {
                if (Parameters.haStar1_ha1_da1_Option == "haStar1")
                {
                    // External addendum: ha1 = (haStar1 + xn1) * mn and da1 = d1 + 2 * ha1. E.g.
                    // haStar1 = 0.45, xn1 = 0.1, mn = 2, d1 = 40 gives ha1 = 1.1 and da1 = 42.2.
                    // The same three-way block repeats in every branch of this group.
                    ha1 = (haStar1 + xn1)*mn;
                    da1 = d1 + 2*ha1;
                    Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha1);
                    Parameters.da1 = Algorithm.CalculationAccuracyFunction(da1);
                }
                else
                    if (Parameters.haStar1_ha1_da1_Option == "ha1")
                    {
                        // An entered height gives the factor back: ha1 = 1.1, mn = 2, xn1 = 0.1
                        // gives haStar1 = 0.45.
                        haStar1 = ha1/mn - xn1;
                        da1 = d1 + 2*ha1;
                        Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar1);
                        Parameters.da1 = Algorithm.CalculationAccuracyFunction(da1);
                    }
                    else
                    {
                        // Fallback: da1 is the input, so ha1 is half the gap between da1 and d1.
                        ha1 = (da1 - d1)*0.5;
                        haStar1 = ha1/mn - xn1;
                        Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha1);
                        Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar1);
                    }

                // The constant is pi/2, so sn1 = (pi/2 + 2 * xn1 * tan(alphan)) * mn. With mn = 2,
                // xn1 = 0.1 and alphan = 30 this is 3.1416 + 0.2309 = 3.3725.
                sn1 = 1.5707963267948966*mn + 2*xn1*Math.Tan(alphanRad)*mn;
                // Dividing by cos(beta) gives the transverse value, which equals sn1 when beta is
                // 0.
                st1 = sn1/Math.Cos(betaRad);
                // The involute function inv(a) = tan(a) - a at the transverse and normal angles
                // feeds the span estimate.
                var inv_alphat = Math.Tan(alphatRad) - alphatRad;
                var inv_alphant = Math.Tan(alphanRad) - alphanRad;
                var k1x = (z1*inv_alphat)/inv_alphant;
                // k2x estimates the number of teeth to span for the span measurement; Math.Acos
                // yields NaN if its ratio exceeds 1.
                var k2x = k1x*Math.Acos((k1x*Math.Cos(alphanRad))/(k1x + 2*xn1))/Math.PI + 0.5;

                // Rounds k2x to the nearest integer with halves going up. 3.2 ceils to 4, which is
                // 0.8 above, so it drops to 3; 3.6 stays 4; 3.5 also stays 4 because the test is
                // strictly greater than 0.5.
                k1 = (int) Math.Ceiling(k2x);
                if (k1 - k2x >0.5)
                {
                    k1--;
                }

                // A span count outside 1..z1 is replaced by 1, not clamped to the nearer bound.
                if (k1 < 1 || k1 > z1)
                {
                    k1 = 1;
                }

                // These calls take the unrounded locals. xtom needs the dp1 that dpauto returns,
                // and dpauto needs the da1 from the addendum block above, so the order must stay.
                Wk1 = Algorithm.xtowk(xn1, alphanRad, betaRad, z1, k1, mn);
                dp1 = Algorithm.dpauto(z1, alphanRad, b, xn1, mn, da1, betaRad);

                M1 = Algorithm.xtom(betaRad, alphanRad, mn, z1, xn1, b, dp1);

                // Only sn1 and st1 are rounded; k1, Wk1, dp1 and M1 are stored as computed.
                Parameters.sn1 = Algorithm.CalculationAccuracyFunction(sn1);
                Parameters.st1 = Algorithm.CalculationAccuracyFunction(st1);
                Parameters.k1 = k1;
                Parameters.Wk1 = Wk1;
                Parameters.dp1 = dp1;
                Parameters.M1 = M1;

            }
            else
                if (Parameters.x1_sn1_st1_k1Wk1_dp1M1_Option == "sn1")
                {
                    // sn1 branch inverts the thickness formula: xn1 = (sn1 - pi/2 * mn) / (2 *
                    // tan(alphan) * mn). sn1 = 3.3725 with mn = 2 and alphan = 30 gives 0.2309 *
                    // 0.5 / 1.1547 = 0.1.
                    xn1 = (sn1 - 1.5707963267948966*mn)*0.5/(Math.Tan(alphanRad)*mn);
                    if (Parameters.haStar1_ha1_da1_Option == "haStar1")
                    {
                        ha1 = (haStar1 + xn1) * mn;
                        da1 = d1 + 2 * ha1;
                        Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha1);
                        Parameters.da1 = Algorithm.CalculationAccuracyFunction(da1);
                    }
                    else
                        if (Parameters.haStar1_ha1_da1_Option == "ha1")
                        {
                            haStar1 = ha1 / mn - xn1;
                            da1 = d1 + 2 * ha1;
                            Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar1);
                            Parameters.da1 = Algorithm.CalculationAccuracyFunction(da1);
                        }
                        else
                        {
                            ha1 = (da1 - d1) * 0.5;
                            haStar1 = ha1 / mn - xn1;
                            Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha1);
                            Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar1);
                        }
                    
                    st1 = sn1/Math.Cos(betaRad);
                    var inv_alphat = Math.Tan(alphatRad) - alphatRad;
                    var inv_alphant = Math.Tan(alphanRad) - alphanRad;
                    var k1x = (z1*inv_alphat)/inv_alphant;
                    var k2x = k1x*Math.Acos((k1x*Math.Cos(alphanRad))/(k1x + 2*xn1))/Math.PI + 0.5;

                    k1 = (int) Math.Ceiling(k2x);
                    if (k1 - k2x >0.5)
                    {
                        k1--;
                    }

                    if (k1 < 1 || k1 > z1)
                    {
                        k1 = 1;
                    }

                    Wk1 = Algorithm.xtowk(xn1, alphanRad, betaRad, z1, k1, mn);
                    dp1 = Algorithm.dpauto(z1, alphanRad, b, xn1, mn, da1, betaRad);

                    M1 = Algorithm.xtom(betaRad, alphanRad, mn, z1, xn1, b, dp1);

                    // The entered sn1 is not written back; xn1 and st1 are the derived values
                    // stored.
                    Parameters.xn1 = Algorithm.CalculationAccuracyFunction(xn1);
                    Parameters.st1 = Algorithm.CalculationAccuracyFunction(st1);
                    Parameters.k1 = k1;
                    Parameters.Wk1 = Wk1;
                    Parameters.dp1 = dp1;
                    Parameters.M1 = M1;
                }
                else
                    if (Parameters.x1_sn1_st1_k1Wk1_dp1M1_Option == "st1")
                    {
                        // st1 branch: sn1 = st1 * cos(beta) first, then the same inversion as the
                        // sn1 branch gives xn1; st1 itself is not rewritten.
                        sn1 = st1 * Math.Cos(betaRad);
                        xn1 = (sn1 - 1.5707963267948966 * mn) * 0.5 / (Math.Tan(alphanRad) * mn);
                        if (Parameters.haStar1_ha1_da1_Option == "haStar1")
                        {
                            ha1 = (haStar1 + xn1) * mn;
                            da1 = d1 + 2 * ha1;
                            Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha1);
                            Parameters.da1 = Algorithm.CalculationAccuracyFunction(da1);
                        }
                        else
                            if (Parameters.haStar1_ha1_da1_Option == "ha1")
                            {
                                haStar1 = ha1 / mn - xn1;
                                da1 = d1 + 2 * ha1;
                                Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar1);
                                Parameters.da1 = Algorithm.CalculationAccuracyFunction(da1);
                            }
                            else
                            {
                                ha1 = (da1 - d1) * 0.5;
                                haStar1 = ha1 / mn - xn1;
                                Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha1);
                                Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar1);
                            }

                        var inv_alphat = Math.Tan(alphatRad) - alphatRad;
                        var inv_alphant = Math.Tan(alphanRad) - alphanRad;
                        var k1x = (z1*inv_alphat)/inv_alphant;
                        var k2x = k1x*Math.Acos((k1x*Math.Cos(alphanRad))/(k1x + 2*xn1))/Math.PI + 0.5;

                        k1 = (int) Math.Ceiling(k2x);
                        if (k1 - k2x >0.5)
                        {
                            k1--;
                        }

                        if (k1 < 1 || k1 > z1)
                        {
                            k1 = 1;
                        }

                        Wk1 = Algorithm.xtowk(xn1, alphanRad, betaRad, z1, k1, mn);
                        dp1 = Algorithm.dpauto(z1, alphanRad, b, xn1, mn, da1, betaRad);

                        M1 = Algorithm.xtom(betaRad, alphanRad, mn, z1, xn1, b, dp1);

                        Parameters.xn1 = Algorithm.CalculationAccuracyFunction(xn1);
                        Parameters.sn1 = Algorithm.CalculationAccuracyFunction(sn1);
                        Parameters.k1 = k1;
                        Parameters.Wk1 = Wk1;
                        Parameters.dp1 = dp1;
                        Parameters.M1 = M1;
                    }
                    else
                        if (Parameters.x1_sn1_st1_k1Wk1_dp1M1_Option == "k1Wk1")
                        {
                            // The entered span count and span measurement give xn1 through wktox.
                            // k1 and Wk1 are inputs, so the span estimate is skipped and neither
                            // is written back.
                            xn1 = Algorithm.wktox(alphanRad, betaRad, mn, Wk1, z1, k1);
                            if (Parameters.haStar1_ha1_da1_Option == "haStar1")
                            {
                                ha1 = (haStar1 + xn1) * mn;
                                da1 = d1 + 2 * ha1;
                                Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha1);
                                Parameters.da1 = Algorithm.CalculationAccuracyFunction(da1);
                            }
                            else
                                if (Parameters.haStar1_ha1_da1_Option == "ha1")
                                {
                                    haStar1 = ha1 / mn - xn1;
                                    da1 = d1 + 2 * ha1;
                                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar1);
                                    Parameters.da1 = Algorithm.CalculationAccuracyFunction(da1);
                                }
                                else
                                {
                                    ha1 = (da1 - d1) * 0.5;
                                    haStar1 = ha1 / mn - xn1;
                                    Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha1);
                                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar1);
                                }


                            // Thicknesses follow from the derived xn1 with the same formula as the
                            // x1 branch.
                            sn1 = 1.5707963267948966 * mn + 2 * xn1 * Math.Tan(alphanRad) * mn;
                            st1 = sn1 / Math.Cos(betaRad);
                          
                            // dp1 still comes from dpauto with the da1 fixed just above, and M1
                            // then depends on that dp1.
                            dp1 = Algorithm.dpauto(z1, alphanRad, b, xn1, mn, da1, betaRad);

                            M1 = Algorithm.xtom(betaRad, alphanRad, mn, z1, xn1, b, dp1);

                            Parameters.xn1 = Algorithm.CalculationAccuracyFunction(xn1);
                            Parameters.sn1 = Algorithm.CalculationAccuracyFunction(sn1);
                            Parameters.st1 = Algorithm.CalculationAccuracyFunction(st1);
                            Parameters.dp1 = dp1;
                            Parameters.M1 = M1;
                        }
                        else
                        {
                            // Any other option is the dp1/M1 pair: mtox derives xn1 from the
                            // entered M1 and dp1, and k1 and Wk1 are computed instead of dp1 and
                            // M1.
                            xn1 = Algorithm.mtox(M1, dp1, z1, b, mn, alphanRad, betaRad);
                            if (Parameters.haStar1_ha1_da1_Option == "haStar1")
                            {
                                ha1 = (haStar1 + xn1) * mn;
                                da1 = d1 + 2 * ha1;
                                Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha1);
                                Parameters.da1 = Algorithm.CalculationAccuracyFunction(da1);
                            }
                            else
                                if (Parameters.haStar1_ha1_da1_Option == "ha1")
                                {
                                    haStar1 = ha1 / mn - xn1;
                                    da1 = d1 + 2 * ha1;
                                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar1);
                                    Parameters.da1 = Algorithm.CalculationAccuracyFunction(da1);
                                }
                                else
                                {
                                    ha1 = (da1 - d1) * 0.5;
                                    haStar1 = ha1 / mn - xn1;
                                    Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha1);
                                    Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(haStar1);
                                }

                            sn1 = 1.5707963267948966 * mn + 2 * xn1 * Math.Tan(alphanRad) * mn;
                            st1 = sn1 / Math.Cos(betaRad);
                           
                            var inv_alphat = Math.Tan(alphatRad) - alphatRad;
                            var inv_alphant = Math.Tan(alphanRad) - alphanRad;
                            var k1x = (z1*inv_alphat)/inv_alphant;
                            var k2x = k1x*Math.Acos((k1x*Math.Cos(alphanRad))/(k1x + 2*xn1))/Math.PI + 0.5;

                            k1 = (int) Math.Ceiling(k2x);
                            if (k1 - k2x >0.5)
                            {
                                k1--;
                            }

                            if (k1 < 1 || k1 > z1)
                            {
                                k1 = 1;
                            }

                            // Only k1 and Wk1 are refreshed here; dp1 and M1 keep their entered
                            // values.
                            Wk1 = Algorithm.xtowk(xn1, alphanRad, betaRad, z1, k1, mn);

                            Parameters.xn1 = Algorithm.CalculationAccuracyFunction(xn1);
                            Parameters.sn1 = Algorithm.CalculationAccuracyFunction(sn1);
                            Parameters.st1 = Algorithm.CalculationAccuracyFunction(st1);
                            Parameters.k1 = k1;
                            Parameters.Wk1 = Wk1;
                         
                        }


            // Runs after the shift group because it needs the final xn1. A positive shift shortens
            // the dedendum: hf1 = (hfStar1 - xn1) * mn and df1 = d1 - 2 * hf1. E.g. hfStar1 = 0.6,
            // xn1 = 0.1, mn = 2, d1 = 40 gives hf1 = 1.0 and df1 = 38.
            if (Parameters.hfStar1_hf1_df1_Option == "hfStar1")
            {
                hf1 = (hfStar1 - xn1)*mn;
                df1 = d1 - 2*hf1;
                Parameters.hf1 = Algorithm.CalculationAccuracyFunction(hf1);
                Parameters.df1 = Algorithm.CalculationAccuracyFunction(df1);
            }
            else
                if (Parameters.hfStar1_hf1_df1_Option == "hf1")
                {
                    // The entered height gives the factor: hf1 = 1.0, mn = 2, xn1 = 0.1 gives
                    // hfStar1 = 0.6.
                    hfStar1 = hf1/mn + xn1;
                    df1 = d1 - 2*hf1;
                    Parameters.hfStar1 = Algorithm.CalculationAccuracyFunction(hfStar1);
                    Parameters.df1 = Algorithm.CalculationAccuracyFunction(df1);
                }
                else
                {
                    // Fallback: df1 is the input, and hf1 is half the gap between d1 and df1.
                    hf1 = (d1 - df1)*0.5;
                    hfStar1 = hf1/mn + xn1;
                    Parameters.hf1 = Algorithm.CalculationAccuracyFunction(hf1);
                    Parameters.hfStar1 = Algorithm.CalculationAccuracyFunction(hfStar1);
                }

            // The root radius scales with the module in both directions, using the mn settled in
            // the first group.
            if (Parameters.RhofStar1_Rhof1_Option == "RhofStar1")
            {
                Rhof1 = RhofStar1*mn;
                Parameters.Rhof1 = Algorithm.CalculationAccuracyFunction(Rhof1);
            }
            else
            {
                RhofStar1 = Rhof1/mn;
                Parameters.RhofStar1 = Algorithm.CalculationAccuracyFunction(RhofStar1);
            }
        }


        /// <summary>
        /// Fills the expected transverse backlash and the two expected clearances, each only when
        /// its AutoCalculate flag is set; otherwise the stored value is kept. It runs after
        /// Step1Calculate so that it reads the mn and Alphat that step may have derived.
        /// </summary>
        private void Step2Calculate()
        {
            var mn = Parameters.mn;
            var alphat = Parameters.Alphat;

            // Alphat stays in degrees in Parameters; the local is reused to hold radians.
            alphat = alphat*Math.PI/180;

            if (Parameters.AutoCalculate_jtExpectation)
            {
                // Backlash grows linearly with the module: mn = 2 gives 0.04 + 0.04 = 0.08.
                var jt =  0.04 + 0.02*mn;
                Parameters.jtExpectation = Algorithm.CalculationAccuracyFunction(jt);
            }

            if (Parameters.AutoCalculate_c1Expectation)
            {
                // Reads jtExpectation back from Parameters. It therefore sees either the rounded
                // value just written above or an entered value when auto backlash is off.
                var jt = Parameters.jtExpectation;
                // Half the backlash divided by tan(alphat) is added to 0.15 * mn. With mn = 2, jt
                // = 0.08 and alphat = 30 degrees: 0.3 + 0.04 / 0.5774 = 0.3693.
                var c1 = 0.15*mn + (jt*0.5)/Math.Tan(alphat);

                Parameters.c1Expectation = Algorithm.CalculationAccuracyFunction(c1);
            }

            if (Parameters.AutoCalculate_c2Expectation)
            {
                var jt = Parameters.jtExpectation;
                // Same formula as c1, so when both flags are set the two clearances come out
                // equal.
                var c2 = 0.15*mn + (jt*0.5)/Math.Tan(alphat);
                Parameters.c2Expectation = Algorithm.CalculationAccuracyFunction(c2);
            }
        }

        /// <summary>
        /// Completes the internal spline from entered internal values and is used by Recalculate in
        /// place of Step3Calculate. It mirrors Step1Calculate with signs reversed: addendum and
        /// dedendum move the diameters the other way, a positive xn2 thins sn2, and dpauto, xtom
        /// and mtox get -b. It takes mn and the angles from Step1Calculate and works with z2, d2
        /// and the xn2 option group.
        /// </summary>
        private void Step3ConversionCalculate()
        {
            var z2 = Parameters.z2;
            var mn = Parameters.mn;
            var d2 = Parameters.d2;
            var alphan = Parameters.Alphan;
            var alphat = Parameters.Alphat;
            var beta = Parameters.Beta;
            var haStar2 = Parameters.haStar2;
            var ha2 = Parameters.ha2;
            var da2 = Parameters.da2;
            var hfStar2 = Parameters.hfStar2;
            var hf2 = Parameters.hf2;
            var df2 = Parameters.df2;
            var xn2 = Parameters.xn2;
            var sn2 = Parameters.sn2;
            var st2 = Parameters.st2;
            // k2 is cast to int because it counts whole teeth; the k2Wk2 branch uses this entered
            // value directly.
            var k2 = (int) Parameters.k2;
            var Wk2 = Parameters.Wk2;
            var dp2 = Parameters.dp2;
            var M2 = Parameters.M2;
            var RhofStar2 = Parameters.RhofStar2;
            var Rhof2 = Parameters.Rhof2;


            var alphanRad = alphan * Math.PI / 180d;
            var betaRad = beta * Math.PI / 180d;
            var alphatRad = alphat * Math.PI / 180d;
            double b = 1;


            if (Parameters.x2_sn2_st2_k2Wk2_dp2M2_Option == "x2")
            {
                // Internal addendum: ha2 = (haStar2 - xn2) * mn, and the tip diameter lies inside
                // the reference one. E.g. haStar2 = 0.45, xn2 = 0.1, mn = 2, d2 = 40 gives ha2 =
                // 0.7 and da2 = 38.6.
                if (Parameters.haStar2_ha2_da2_Option == "haStar2")
                {
                    ha2 = (haStar2 - xn2) * mn;
                    da2 = d2 - 2 * ha2;
                    Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha2);
                    Parameters.da2 = Algorithm.CalculationAccuracyFunction(da2);
                }
                else
                    if (Parameters.haStar2_ha2_da2_Option == "ha2")
                    {
                        // The factor adds xn2 back: ha2 = 0.7, mn = 2, xn2 = 0.1 gives 0.45.
                        haStar2 = ha2/mn + xn2;
                        da2 = d2 - 2*ha2;
                        Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar2);
                        Parameters.da2 = Algorithm.CalculationAccuracyFunction(da2);
                    }
                    else
                    {
                        // Fallback: da2 is the input, and ha2 is half the gap between d2 and da2.
                        ha2 = (d2 - da2)*0.5;
                        haStar2 = ha2/mn + xn2;
                        Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha2);
                        Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar2);
                    }

                // The shift term is subtracted here: with mn = 2, xn2 = 0.1 and alphan = 30, sn2 =
                // 3.1416 - 0.2309 = 2.9107.
                sn2 = 1.5707963267948966*mn - 2*xn2*Math.Tan(alphanRad)*mn;
                st2 = sn2/Math.Cos(betaRad);
                var inv_alphat = Math.Tan(alphatRad) - alphatRad;
                var inv_alphant = Math.Tan(alphanRad) - alphanRad;
                // Same span expression as the external part but with z2 and xn2; k2 is then
                // rounded and range-checked against z2 the same way.
                var k1x = (z2*inv_alphat)/inv_alphant;
                var k2x = k1x*Math.Acos((k1x*Math.Cos(alphanRad))/(k1x + 2*xn2))/Math.PI + 0.5;

                k2 = (int) Math.Ceiling(k2x);
                if (k2 - k2x >0.5)
                {
                    k2--;
                }

                if (k2 < 1 || k2 > z2)
                {
                    k2 = 1;
                }

                Wk2 = Algorithm.xtowk(xn2, alphanRad, betaRad, z2, k2, mn);
                // Passing -b is what distinguishes these internal calls from the external ones in
                // Step1Calculate.
                dp2 = Algorithm.dpauto(z2, alphanRad, -b, xn2, mn, da2, betaRad);

                M2 = Algorithm.xtom(betaRad, alphanRad, mn, z2, xn2, -b, dp2);

                Parameters.sn2 = Algorithm.CalculationAccuracyFunction(sn2);
                Parameters.st2 = Algorithm.CalculationAccuracyFunction(st2);
                Parameters.k2 = k2;
                Parameters.Wk2 = Wk2;
                Parameters.dp2 = dp2;
                Parameters.M2 = M2;

            }
            else
                if (Parameters.x2_sn2_st2_k2Wk2_dp2M2_Option == "sn2")
                {
                    // Inverse of the thickness formula with the leading minus: sn2 = 2.9107, mn =
                    // 2, alphan = 30 gives xn2 = 0.1.
                    xn2 = -(sn2 - 1.5707963267948966*mn)*0.5/(Math.Tan(alphanRad)*mn);

                    if (Parameters.haStar2_ha2_da2_Option == "haStar2")
                    {
                        ha2 = (haStar2 - xn2) * mn;
                        da2 = d2 - 2 * ha2;
                        Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha2);
                        Parameters.da2 = Algorithm.CalculationAccuracyFunction(da2);
                    }
                    else
                        if (Parameters.haStar2_ha2_da2_Option == "ha2")
                        {
                            haStar2 = ha2 / mn + xn2;
                            da2 = d2 - 2 * ha2;
                            Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar2);
                            Parameters.da2 = Algorithm.CalculationAccuracyFunction(da2);
                        }
                        else
                        {
                            ha2 = (d2 - da2) * 0.5;
                            haStar2 = ha2 / mn + xn2;
                            Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha2);
                            Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar2);
                        }

                    st2 = sn2/Math.Cos(betaRad);
                    var inv_alphat = Math.Tan(alphatRad) - alphatRad;
                    var inv_alphant = Math.Tan(alphanRad) - alphanRad;
                    var k1x = (z2*inv_alphat)/inv_alphant;
                    var k2x = k1x*Math.Acos((k1x*Math.Cos(alphanRad))/(k1x + 2*xn2))/Math.PI + 0.5;

                    k2 = (int) Math.Ceiling(k2x);
                    if (k2 - k2x >0.5)
                    {
                        k2--;
                    }

                    if (k2 < 1 || k2 > z2)
                    {
                        k2 = 1;
                    }

                    Wk2 = Algorithm.xtowk(xn2, alphanRad, betaRad, z2, k2, mn);
                    dp2 = Algorithm.dpauto(z2, alphanRad, -b, xn2, mn, da2, betaRad);

                    M2 = Algorithm.xtom(betaRad, alphanRad, mn, z2, xn2, -b, dp2);

                    Parameters.xn2 = Algorithm.CalculationAccuracyFunction(xn2);
                    Parameters.st2 = Algorithm.CalculationAccuracyFunction(st2);
                    Parameters.k2 = k2;
                    Parameters.Wk2 = Wk2;
                    Parameters.dp2 = dp2;
                    Parameters.M2 = M2;

                }
                else
                    if (Parameters.x2_sn2_st2_k2Wk2_dp2M2_Option == "st2")
                    {
                        // st2 branch converts to sn2 with cos(beta), then inverts the thickness
                        // formula for xn2; st2 itself is not rewritten.
                        sn2 = st2 * Math.Cos(betaRad);
                        xn2 = -(sn2 - 1.5707963267948966*mn)*0.5/(Math.Tan(alphanRad)*mn);
                        if (Parameters.haStar2_ha2_da2_Option == "haStar2")
                        {
                            ha2 = (haStar2 - xn2) * mn;
                            da2 = d2 - 2 * ha2;
                            Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha2);
                            Parameters.da2 = Algorithm.CalculationAccuracyFunction(da2);
                        }
                        else
                            if (Parameters.haStar2_ha2_da2_Option == "ha2")
                            {
                                haStar2 = ha2 / mn + xn2;
                                da2 = d2 - 2 * ha2;
                                Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar2);
                                Parameters.da2 = Algorithm.CalculationAccuracyFunction(da2);
                            }
                            else
                            {
                                ha2 = (d2 - da2) * 0.5;
                                haStar2 = ha2 / mn + xn2;
                                Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha2);
                                Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar2);
                            }

                        var inv_alphat = Math.Tan(alphatRad) - alphatRad;
                        var inv_alphant = Math.Tan(alphanRad) - alphanRad;
                        var k1x = (z2*inv_alphat)/inv_alphant;
                        var k2x = k1x*Math.Acos((k1x*Math.Cos(alphanRad))/(k1x + 2*xn2))/Math.PI + 0.5;

                        k2 = (int) Math.Ceiling(k2x);
                        if (k2 - k2x >0.5)
                        {
                            k2--;
                        }

                        if (k2 < 1 || k2 > z2)
                        {
                            k2 = 1;
                        }

                        Wk2 = Algorithm.xtowk(xn2, alphanRad, betaRad, z2, k2, mn);
                        dp2 = Algorithm.dpauto(z2, alphanRad, -b, xn2, mn, da2, betaRad);

                        M2 = Algorithm.xtom(betaRad, alphanRad, mn, z2, xn2, -b, dp2);

                        Parameters.xn2 = Algorithm.CalculationAccuracyFunction(xn2);
                        Parameters.sn2 = Algorithm.CalculationAccuracyFunction(sn2);
                        Parameters.k2 = k2;
                        Parameters.Wk2 = Wk2;
                        Parameters.dp2 = dp2;
                        Parameters.M2 = M2;
                    }
                    else
                        if (Parameters.x2_sn2_st2_k2Wk2_dp2M2_Option == "k2Wk2")
                        {
                            // The entered k2 and Wk2 give xn2 through wktox, which takes no sign
                            // argument. Neither input is written back.
                            xn2 = Algorithm.wktox(alphanRad, betaRad, mn, Wk2, z2, k2);
                            if (Parameters.haStar2_ha2_da2_Option == "haStar2")
                            {
                                ha2 = (haStar2 - xn2) * mn;
                                da2 = d2 - 2 * ha2;
                                Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha2);
                                Parameters.da2 = Algorithm.CalculationAccuracyFunction(da2);
                            }
                            else
                                if (Parameters.haStar2_ha2_da2_Option == "ha2")
                                {
                                    haStar2 = ha2 / mn + xn2;
                                    da2 = d2 - 2 * ha2;
                                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar2);
                                    Parameters.da2 = Algorithm.CalculationAccuracyFunction(da2);
                                }
                                else
                                {
                                    ha2 = (d2 - da2) * 0.5;
                                    haStar2 = ha2 / mn + xn2;
                                    Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha2);
                                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar2);
                                }


                            sn2 = 1.5707963267948966 * mn - 2 * xn2 * Math.Tan(alphanRad) * mn;
                            st2 = sn2 / Math.Cos(betaRad);
                 
                            dp2 = Algorithm.dpauto(z2, alphanRad, -b, xn2, mn, da2, betaRad);

                            M2 = Algorithm.xtom(betaRad, alphanRad, mn, z2, xn2, -b, dp2);

                            Parameters.xn2 = Algorithm.CalculationAccuracyFunction(xn2);
                            Parameters.sn2 = Algorithm.CalculationAccuracyFunction(sn2);
                            Parameters.st2 = Algorithm.CalculationAccuracyFunction(st2);
                            Parameters.dp2 = dp2;
                            Parameters.M2 = M2;
                        }
                        else
                        {
                            // Any other option: mtox gets -b with the entered M2 and dp2 and
                            // returns xn2, and k2 and Wk2 are computed afterwards.
                            xn2 = Algorithm.mtox(M2, dp2, z2, -b, mn, alphanRad, betaRad);
                            if (Parameters.haStar2_ha2_da2_Option == "haStar2")
                            {
                                ha2 = (haStar2 - xn2) * mn;
                                da2 = d2 - 2 * ha2;
                                Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha2);
                                Parameters.da2 = Algorithm.CalculationAccuracyFunction(da2);
                            }
                            else
                                if (Parameters.haStar2_ha2_da2_Option == "ha2")
                                {
                                    haStar2 = ha2 / mn + xn2;
                                    da2 = d2 - 2 * ha2;
                                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar2);
                                    Parameters.da2 = Algorithm.CalculationAccuracyFunction(da2);
                                }
                                else
                                {
                                    ha2 = (d2 - da2) * 0.5;
                                    haStar2 = ha2 / mn + xn2;
                                    Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha2);
                                    Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(haStar2);
                                }

                            sn2 = 1.5707963267948966 * mn - 2 * xn2 * Math.Tan(alphanRad) * mn;
                            st2 = sn2 / Math.Cos(betaRad);
                            var inv_alphat = Math.Tan(alphatRad) - alphatRad;
                            var inv_alphant = Math.Tan(alphanRad) - alphanRad;
                            var k1x = (z2*inv_alphat)/inv_alphant;
                            var k2x = k1x*Math.Acos((k1x*Math.Cos(alphanRad))/(k1x + 2*xn2))/Math.PI + 0.5;

                            k2 = (int) Math.Ceiling(k2x);
                            if (k2 - k2x >0.5)
                            {
                                k2--;
                            }

                            if (k2 < 1 || k2 > z2)
                            {
                                k2 = 1;
                            }

                            Wk2 = Algorithm.xtowk(xn2, alphanRad, betaRad, z2, k2, mn);

                            Parameters.xn2 = Algorithm.CalculationAccuracyFunction(xn2);
                            Parameters.sn2 = Algorithm.CalculationAccuracyFunction(sn2);
                            Parameters.st2 = Algorithm.CalculationAccuracyFunction(st2);
                            Parameters.k2 = k2;
                            Parameters.Wk2 = Wk2;

                        }


            // Internal dedendum: hf2 = (hfStar2 + xn2) * mn, and the root diameter lies outside
            // the reference one. E.g. hfStar2 = 0.6, xn2 = 0.1, mn = 2, d2 = 40 gives hf2 = 1.4
            // and df2 = 42.8.
            if (Parameters.hfStar2_hf2_df2_Option == "hfStar2")
            {
                hf2 = (hfStar2 + xn2)*mn;
                df2 = d2 + 2*hf2;
                Parameters.hf2 = Algorithm.CalculationAccuracyFunction(hf2);
                Parameters.df2 = Algorithm.CalculationAccuracyFunction(df2);
            }
            else
                if (Parameters.hfStar2_hf2_df2_Option == "hf2")
                {
                    hfStar2 = hf2/mn - xn2;
                    df2 = d2 + 2*hf2;
                    Parameters.hfStar2 = Algorithm.CalculationAccuracyFunction(hfStar2);
                    Parameters.df2 = Algorithm.CalculationAccuracyFunction(df2);
                }
                else
                {
                    // Fallback: df2 is the input, and hf2 is half the gap between df2 and d2.
                    hf2 = (df2 - d2)*0.5;
                    hfStar2 = hf2/mn - xn2;
                    Parameters.hf2 = Algorithm.CalculationAccuracyFunction(hf2);
                    Parameters.hfStar2 = Algorithm.CalculationAccuracyFunction(hfStar2);
                }

            // The root radius scales with mn exactly as for the external part.
            if (Parameters.RhofStar2_Rhof2_Option == "RhofStar2")
            {
                Rhof2 = RhofStar2*mn;
                Parameters.Rhof2 = Algorithm.CalculationAccuracyFunction(Rhof2);
            }
            else
            {
                RhofStar2 = Rhof2/mn;
                Parameters.RhofStar2 = Algorithm.CalculationAccuracyFunction(RhofStar2);
            }
            }

        /// <summary>
        /// Derives the internal spline from the external one and the expectations, and is used by
        /// Calculate. The internal part takes over z1, d1, b1 and the root radius. Its transverse
        /// thickness is the pitch pi * mt minus st1 and jtExpectation. Its tip diameter is the
        /// external root diameter plus 2 * c2, and its root diameter is the external tip diameter
        /// plus 2 * c1.
        /// </summary>
        private void Step3Calculate()
        {
            var z1 = Parameters.z1;
            var mn = Parameters.mn;
            var mt = Parameters.mt;
            
            // FS holds the external transverse tooth thickness st1.
            var FS = Parameters.st1;
            var beta = Parameters.Beta;
            var d1 = Parameters.d1;
            var jt = Parameters.jtExpectation;
            var c1 = Parameters.c1Expectation;
            var c2 = Parameters.c2Expectation;
            // ha1 and hf1 hold the external tip and root diameters da1 and df1, not heights.
            var ha1 = Parameters.da1;
            var hf1 = Parameters.df1;

			var alphan = Parameters.Alphan;
            var alphat = Parameters.Alphat;

            var alphanRad = alphan*Math.PI/180d;
            var betaRad = beta*Math.PI/180d;
            var alphatRad = alphat*Math.PI/180d;

            double b = 1;

            // With mt = 2, beta = 0, st1 = 3.3725 and jt = 0.08: st2 = 6.2832 - 3.4525 = 2.8307.
            var st2 = Math.PI*mt - (FS + jt);
            var sn2 = st2*Math.Cos(betaRad);
            // Same inversion as in Step3ConversionCalculate: (3.1416 - 2.8307) * 0.5 / 1.1547
            // gives xn2 of about 0.1346.
            var xn2 = -(sn2 - 1.5707963267948966*mn)*0.5/(Math.Tan(alphanRad)*mn);

            // ha2 becomes the internal tip diameter and hf2 the internal root diameter; they are
            // stored as da2 and df2 below.
            var ha2 = hf1 + 2*c2;
            var hf2 = ha1 + 2*c1;
               

            // hStar2 is half of d1 minus that tip diameter and is stored as ha2; h2 is its factor
            // over mn plus xn2 and is stored as haStar2.
            var hStar2 = (d1 - ha2)*0.5;
            var h2 = hStar2/mn + xn2;

            // hfStar2 is half of the root diameter minus d1 and is stored as hf2; hff2 is its
            // factor and is stored as hfStar2.
            var hfStar2 = (hf2 - d1)*0.5;
            var hff2 = hfStar2/mn - xn2;

            var inv_alphat = Math.Tan(alphatRad) - alphatRad;
            var inv_alphant = Math.Tan(alphanRad) - alphanRad;
            // The span estimate uses z1, since z2 is set to z1 below.
            var k1x = (z1*inv_alphat)/inv_alphant;
            var k2x = k1x*Math.Acos((k1x*Math.Cos(alphanRad))/(k1x + 2*xn2))/Math.PI + 0.5;

            var k2 = (int) Math.Ceiling(k2x);
            if (k2 - k2x >0.5)
            {
                k2--;
            }

            if (k2 < 1 || k2 > z1)
            {
                k2 = 1;
            }

            var Wk2 = Algorithm.xtowk(xn2, alphanRad, betaRad, z1, k2, mn);
            // dpauto receives the internal tip diameter held in ha2, in the same position where
            // other calls pass da.
            var dp2 = Algorithm.dpauto(z1, alphanRad, -b, xn2, mn, ha2, betaRad);

            var M2 = Algorithm.xtom(betaRad, alphanRad, mn, z1, xn2, -b, dp2);

            // Gives the internal part the same tooth count, reference diameter, width and root
            // radius as the external part.
            Parameters.z2 = z1;
            Parameters.d2 = d1;
            Parameters.b2 = Parameters.b1;
            Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(h2);
            Parameters.ha2 = Algorithm.CalculationAccuracyFunction(hStar2);
            Parameters.da2 = Algorithm.CalculationAccuracyFunction(ha2);
            Parameters.hfStar2 = Algorithm.CalculationAccuracyFunction(hff2);
            Parameters.hf2 = Algorithm.CalculationAccuracyFunction(hfStar2);
            Parameters.df2 = Algorithm.CalculationAccuracyFunction(hf2);
            Parameters.xn2 = Algorithm.CalculationAccuracyFunction(xn2);
            Parameters.sn2 = Algorithm.CalculationAccuracyFunction(sn2);
            Parameters.st2 = Algorithm.CalculationAccuracyFunction(st2);
            Parameters.k2 = k2;
            // Wk2 is rounded in this step, while Step3ConversionCalculate stores it as computed.
            Parameters.Wk2 = Algorithm.CalculationAccuracyFunction(Wk2);
            Parameters.dp2 = dp2;
            Parameters.M2 = M2;
            Parameters.Rhof2 = Parameters.Rhof1;
            Parameters.RhofStar2 = Parameters.RhofStar1;
        }

        /// <summary>
        /// Builds the fit results from the completed parameters of both parts, reading only stored
        /// values so it works after either third step. xn1 and xn2 are recovered from the span
        /// measurements with wktox instead of being read from the stored shifts.
        /// </summary>
        private void CalculateResult()
        {
            var z1 = Parameters.z1;
            var beta = Parameters.Beta;
            var mn = Parameters.mn;
            var alphan = Parameters.Alphan;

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

            var alphanRad = alphan*Math.PI/180d;
            var betaRad = beta*Math.PI/180d;

            var xn1 = Algorithm.wktox(alphanRad, betaRad, mn, Wk1, z1, k1);
            // Both shifts are recovered with z1 as the tooth count.
            var xn2 = Algorithm.wktox(alphanRad, betaRad, mn, Wk2, z1, k2);

            // mt here holds mn / cos(beta) * z1, the formula Step1Calculate uses for d1; the
            // heights below are measured from it.
            var mt = mn/Math.Cos(betaRad)*z1;

            // Each height is half a diameter difference from that value, e.g. da1 = 42.2 against
            // 40 gives hStar1 = 1.1.
            var hStar1 = (da1 - mt)*0.5;
            var hStar2 = (mt - da2)*0.5;
            var hfStar1 = (mt - df1)*0.5;
            var hfStar2 = (df2 - mt)*0.5;

            // Both thicknesses use the same formula with the + sign on the recovered shifts;
            // jnPrime below is their difference.
            var st1 = 1.5707963267948966*mn + 2*xn1*Math.Tan(alphanRad)*mn;
            var st2 = 1.5707963267948966*mn + 2*xn2*Math.Tan(alphanRad)*mn;
            // alphat is recomputed from alphan and beta instead of being read from Parameters.
            var alphatRad = Math.Atan(Math.Tan(alphanRad)/Math.Cos(betaRad));

            // H1 and H2 add the addendum and dedendum of each part.
            var H1 = hStar1 + hfStar1;
            var H2 = hStar2 + hfStar2;

            // For the running example: 40 * cos(30 degrees) = 34.64; db2 below receives this same
            // value.
            var db1 = mt*Math.Cos(alphatRad);

            double interference1;
            double interference2;

            // The two interference values come back through out parameters and are stored
            // unrounded.
            Algorithm.InvoluteSplineInvoluteInterference(z1, mn, beta, alphan, da1, df1, da2, df2, Rhof1,
                Rhof2, out interference1, out interference2);

            var cutting1 =  Algorithm.rootcutans2019(z1, mn, beta, alphan, df1, Rhof1);

            // sa1 stores the unrounded value snaans returns for xn1 at da1.
            var sa1x = Algorithm.snaans(z1, mn, beta, alphan, xn1, da1);
            
            var da2x = Algorithm.snaans(z1, mn, beta, alphan, xn2, da2);
            // For the internal part, the snaans value at da2 is subtracted from the arc pitch pi *
            // da2 / z1.
            var sa2x = Math.PI*da2/z1 - da2x;

            var dfc2x = Algorithm.snaans(z1, mn, beta, alphan, xn2, df2);

            // Each result is half a diameter difference, e.g. da1 = 42.2 and da2 = 38.6 give hwMin
            // = 1.8. After Calculate, df2 = da1 + 2 * c1 and da2 = df1 + 2 * c2, so c1Min and
            // c2Min reproduce the expected clearances up to rounding.
            var hwMin = 0.5*(da1 - da2);
            var  jnPrime = st2 - st1;
            var  jtx = jnPrime/Math.Cos(betaRad);
            var  c1Min = 0.5*(df2 - da1);
            var c2Min = 0.5*(da2 - df1);

            Parameters.H1 = Algorithm.CalculationAccuracyFunction(H1);
            Parameters.H2 = Algorithm.CalculationAccuracyFunction(H2);
            Parameters.db1 = Algorithm.CalculationAccuracyFunction(db1);
            Parameters.db2 = Algorithm.CalculationAccuracyFunction(db1);
            Parameters.Interference1 = interference1;
            Parameters.Interference2 = interference2;
            Parameters.daMeasuring2 = Algorithm.CalculationAccuracyFunction(da2 - db1);
            Parameters.Cutting1 = cutting1;
            Parameters.sa1 = sa1x;
            Parameters.sa2 = Algorithm.CalculationAccuracyFunction(sa2x);
            Parameters.sc2 = dfc2x;
            Parameters.hwMin = Algorithm.CalculationAccuracyFunction(hwMin);
            Parameters.jnMin = Algorithm.CalculationAccuracyFunction(jnPrime);
            Parameters.jtMin = Algorithm.CalculationAccuracyFunction(jtx);
            Parameters.c1Min = Algorithm.CalculationAccuracyFunction(c1Min);
            Parameters.c2Min = Algorithm.CalculationAccuracyFunction(c2Min);
            // The grade is reset to Q7 on every run, so any earlier choice is overwritten before
            // the tolerances are looked up.
            Parameters.AccuracyGrade = CylindricalGearAccuracyGrades.Q7;

            // Must follow the grade assignment above, since the lookups read
            // Parameters.AccuracyGrade.
            CalculateAccuracyParameters();
        }

        /// <summary>
        /// Looks up the tolerances for each part from AccuracyGradesProvider by diameter, module or
        /// width, and grade. The diameters are recomputed from mn, beta and the tooth counts rather
        /// than read from d1 and d2, and b1 serves as the width for both parts.
        /// </summary>
        private void CalculateAccuracyParameters()
        {
            var z1 = Parameters.z1;
            var z2 = Parameters.z2;
            var beta = Parameters.Beta;
            var mn = Parameters.mn;
            var b = Parameters.b1;

            var betaRad = beta*Math.PI/180;

            var mt = mn/Math.Cos(betaRad);

            // E.g. mn = 2, beta = 0, z1 = 20 gives d1 = 40; d2 uses z2, which equals z1 after
            // Calculate.
            var d1 = mt*z1;
            var d2 = mt*z2;

            var accuracyGrade = Parameters.AccuracyGrade;

            Parameters.FAlpha1 = AccuracyGradesProvider.GetFa(d1, mn, accuracyGrade);
            Parameters.FBeta1 = AccuracyGradesProvider.GetFb(d1, b, accuracyGrade);
            Parameters.fpt1 = AccuracyGradesProvider.GetFpt(d1, mn, accuracyGrade);
            Parameters.Fp1 = AccuracyGradesProvider.GetFp(d1, mn, accuracyGrade);
            Parameters.ffAlpha1 = AccuracyGradesProvider.GetFfa(d1, mn, accuracyGrade);
            Parameters.Fr1 = AccuracyGradesProvider.GetFr(d1, mn, accuracyGrade);
            Parameters.FAlpha2 = AccuracyGradesProvider.GetFa(d2, mn, accuracyGrade);
            Parameters.FBeta2 = AccuracyGradesProvider.GetFb(d2, b, accuracyGrade);
            Parameters.fpt2 = AccuracyGradesProvider.GetFpt(d2, mn, accuracyGrade);
            Parameters.Fp2 = AccuracyGradesProvider.GetFp(d2, mn, accuracyGrade);
            Parameters.ffAlpha2 = AccuracyGradesProvider.GetFfa(d2, mn, accuracyGrade);
            Parameters.Fr2 = AccuracyGradesProvider.GetFr(d2, mn, accuracyGrade);
        }


        /// <summary>
        /// Derives the internal spline from the external one: Step3Calculate overwrites the
        /// internal inputs, so values entered for the internal part are replaced.
        /// </summary>
        public void Calculate()
        {
            Step1Calculate();
            Step2Calculate();
            Step3Calculate();
            CalculateResult();
        }

        /// <summary>
        /// Keeps the entered internal-part inputs and completes them with Step3ConversionCalculate,
        /// after recomputing the external part and expectations as Calculate does.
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
