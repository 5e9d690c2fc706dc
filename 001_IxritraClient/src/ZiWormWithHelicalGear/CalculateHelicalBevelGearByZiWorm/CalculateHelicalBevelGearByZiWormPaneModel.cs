/*
 * Works out a wheel that meshes with a worm. Option2 picks which of the wheel's tooth-thickness
 * measures is the input, and Option0 and Option1 pick which tip and root values are inputs; the
 * missing wheel values are filled in from those. The wheel data then goes to
 * Algorithm.GeartoZiWorm for the worm geometry, and further Algorithm routines run the geometric
 * check and the efficiency calculation. Every result is written into the shared Parameters object,
 * and the tolerance methods then read from it. A change to either quality grade reruns only the
 * matching tolerance set.
 */
namespace Ixritra.Client.ZiWormWithHelicalGear.CalculateHelicalBevelGearByZiWorm
{
    #region 命名空间

    using System;
    using System.ComponentModel;
    using Ixritra.Client.Global.Enumerations;
    using Ixritra.Client.Global.Models;
    using Ixritra.Client.Gui.Mvvm;
    using Ixritra.Client.Properties;
    using global::Ixritra.Client.Global;
    using global::Ixritra.Client.DataProviders;
    using Ixritra.Client.ZiWormWithHelicalGear.CalculateTeethNumber;

    #endregion

    public class CalculateHelicalBevelGearByZiWormPaneModel : PaneModel<ZiWormWithHelicalGearParameters>
    {
        #region 私有字段

        /// <summary>
        /// Option0 picks the tip input. With 0, Da2 is computed from HaStar2; with 1, HaStar2 is
        /// computed from Da2. Any other value makes Calculate throw.
        /// </summary>
        private int _option0;

        /// <summary>
        /// Option1 picks the root input. With 0, Df2 is computed from HfStar2; with 1, HfStar2 is
        /// built from HaStar2 plus CnStar2; with 2, HfStar2 is computed from Df2.
        /// </summary>
        private int _option1;

        /// <summary>
        /// Option2 picks the wheel thickness input: 0 is X2, 1 is K2 with Wk2, 2 is Dp2 with M2, 3
        /// is Sn2 and 4 is St2. All the other measures are derived from the chosen one.
        /// </summary>
        private int _option2;

        #endregion

        #region 公有属性

        /// <summary>
        /// This value is only loaded from settings and saved back; Calculate never reads it.
        /// </summary>
        public bool UseAPrime { get; set; }

        #endregion

        #region 公有方法

        public CalculateHelicalBevelGearByZiWormPaneModel(ZiWormWithHelicalGearParameters parameters) : base(parameters)
        {
            // Stored values go through the property setters. A negative stored value is therefore
            // ignored, and the field keeps its default of 0.
            Option0 = Settings.Default.CalculateHelicalBevelGearByZiWormPaneOption0;
            Option1 = Settings.Default.CalculateHelicalBevelGearByZiWormPaneOption1;
            Option2 = Settings.Default.CalculateHelicalBevelGearByZiWormPaneOption2;
            UseAPrime = Settings.Default.CalculateHelicalBevelGearByZiWormPaneUseAPrime;

        }

        /// <inheritdoc />
        protected override void OnParametersPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A grade change recomputes only its own tolerance set and does not rerun Calculate,
            // so the geometry stays as last calculated.
            switch (e.PropertyName)
            {
                case nameof(ZiWormWithHelicalGearParameters.QualityGrade1):
                    {
                        CalculateWormAccuracyParameters();
                        break;
                    }
                case nameof(ZiWormWithHelicalGearParameters.QualityGrade2):
                    {
                        CalculateCylindricalGearAccuracyParameters();
                        break;
                    }
            }
        }

        /// <summary>
        /// Takes a row of the tooth-number dialog as the gear to start from. Its profile shift x2
        /// (used when Option2 is 0) puts the pair at the row's centre distance, which Calculate
        /// then works out again.
        /// </summary>
        public void UseTeethNumber(CalculateTeethNumberDialogOutputParameters output)
        {
            // Only these seven values are copied. When Option2 is not 0, Calculate derives X2 from
            // the chosen thickness input and overwrites the X2 copied here.
            Parameters.Z1 = output.Z1;
            Parameters.Z2 = output.Z2;
            Parameters.Mn = output.Mn;
            Parameters.AlphaN = output.AlphaN;
            Parameters.Beta = output.Beta;
            Parameters.X2 = output.X2;
            Parameters.APrime = output.B;
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 由蜗杆齿数Z1到所有变位参数计算
        /// </summary>
        private void Xntoall(double z, double an, double bety, double mn, double hax, double xn, out double k, out double wk, out double sn, out double st,
            out double dp1,
            out double m1)
        {
            // Angles arrive in degrees and are converted to radians here, so callers must pass
            // AlphaN and Beta in degrees.
            double PI = Math.PI;
            an = an * PI / 180;
            bety = bety * PI / 180;
            double mt = mn / Math.Cos(bety);
            double hxs = 0.0;
            // hxs is fixed at zero, so ha2 reduces to (hax + xn) * mn. The resulting tip diameter
            // da2 is used only as input to dpauto.
            double ha2 = (hax + xn - hxs) * mn;
            double da2 = mt * z + 2 * ha2;
            // This is the transverse pressure angle. With bety = 0 it equals an, and it grows as
            // the helix angle grows.
            double ta = Math.Atan(Math.Tan(an) / Math.Cos(bety));
            double invan = Math.Tan(an) - an;
            double invta = Math.Tan(ta) - ta;
            // This local z1 is the tooth count scaled by the ratio of the two involute functions;
            // it is not the worm thread count. With bety = 0 it equals z.
            double z1 = z * invta / invan;
            // kt is the unrounded span count for the base tangent length.
            double kt = z1 * Math.Acos(z1 * Math.Cos(an) / (z1 + 2 * xn)) / PI + 0.5;
            // Together with the check below, this rounds kt to the nearest integer, with halves
            // going up. For example, 3.2 gives ceiling 4 and a gap of 0.8, so k becomes 3. Both
            // 3.7 and 3.5 give 4, and 3.0 stays 3.
            k = Math.Ceiling(kt);
            if ((k - kt) > 0.5)
            {
                k -= 1.0;
            }
            // wk uses the rounded k, so the base tangent length always spans a whole number of
            // teeth.
            wk = Algorithm.xtowk(xn, an, bety, z, k, mn);
            // sn is the normal tooth thickness at the reference circle. For mn = 2, an = 20° and
            // xn = 0.5, it is about 3.1416 + 0.7279 = 3.8695.
            sn = 0.5 * PI * mn + 2 * xn * Math.Tan(an) * mn;
            st = sn / Math.Cos(bety);
            double xn1 = 1;
            // xn1 is fixed at 1 and passed to both dpauto and xtom. dp1 is itself an input to
            // xtom, so dpauto must run first. sn and st are rounded only after they are no longer
            // used.
            dp1 = Algorithm.dpauto(z, an, xn1, xn, mn, da2, bety);
            //得到变位蜗杆模数
            m1 = Algorithm.xtom(bety, an, mn, z, xn, xn1, dp1);
            //计算精度调整
            sn = Algorithm.CalculationAccuracyFunction(sn);
            st = Algorithm.CalculationAccuracyFunction(st);
        }

        /// <summary>
        /// 由公法线跨齿数到所有变位参数的计算
        /// </summary>
        private void Wktoall(double z, double an, double bety, double mn, double k, double wk, double hax, out double xn, out double sn, out double st,
            out double dp1,
            out double m1)
        {
            double PI = Math.PI;
            bety = bety * PI / 180;
            an = an * PI / 180;
            // xn comes from the given wk and k through Algorithm.wktox. k is taken as given here
            // and is not re-derived from xn.
            xn = Algorithm.wktox(an, bety, mn, wk, z, k);
            // This has no hxs term, but the result is the same as in Xntoall because hxs was zero
            // there.
            double ha2 = (hax + xn) * mn;
            double mt = mn / Math.Cos(bety);
            double da2 = mt * z + 2 * ha2;
            sn = PI / 2 * mn + 2 * xn * Math.Tan(an) * mn;
            st = sn / Math.Cos(bety);
            double xn1 = 1;
            dp1 = Algorithm.dpauto(z, an, xn1, xn, mn, da2, bety);
            m1 = Algorithm.xtom(bety, an, mn, z, xn, xn1, dp1);
            //计算精度调整
            sn = Algorithm.CalculationAccuracyFunction(sn);
            st = Algorithm.CalculationAccuracyFunction(st);
        }

        /// <summary>
        /// 由跨棒距到所有变位参数的计算
        /// </summary>
        private void Mtoall(double z, double an, double bety, double mn, double dp, double m, out double xn, out double k, out double wk, out double sn,
            out double st)
        {
            // dp and m are inputs here, so no tip diameter is needed. Only xn, k, wk, sn and st
            // are returned.
            double xn1 = 1;
            double PI = Math.PI;
            an = an * PI / 180;
            bety = bety * PI / 180;
            double ta = Math.Atan(Math.Tan(an) / Math.Cos(bety));
            double invan = Math.Tan(an) - an;
            double invta = Math.Tan(ta) - ta;
            // xn is found from the measured m and dp through Algorithm.mtox. The span count and
            // thicknesses then follow from xn exactly as in Xntoall.
            xn = Algorithm.mtox(m, dp, z, xn1, mn, an, bety);
            double z1 = z * invta / invan;
            double kt = z1 * Math.Acos(z1 * Math.Cos(an) / (z1 + 2 * xn)) / PI + 0.5;
            k = Math.Ceiling(kt);
            if ((k - kt) > 0.5)
            {
                k -= 1.0;
            }
            wk = Algorithm.xtowk(xn, an, bety, z, k, mn);
            sn = 0.5 * PI * mn + 2 * xn * Math.Tan(an) * mn;
            st = sn / Math.Cos(bety);
            //计算精度调整
            sn = Algorithm.CalculationAccuracyFunction(sn);
            st = Algorithm.CalculationAccuracyFunction(st);
        }

        /// <summary>
        /// 已知法向测量齿厚到所有参数的计算
        /// </summary>
        private void Sntoall(double z, double an, double bety, double mn, double hax, out double dp1, out double m1, out double xn, out double k,
            out double wk,
            double sn, out double st)
        {
            double PI = Math.PI;
            an = an * PI / 180;
            bety = bety * PI / 180;
            double ta = Math.Atan(Math.Tan(an) / Math.Cos(bety));
            double mt = mn / Math.Cos(bety);
            double invan = Math.Tan(an) - an;
            double invta = Math.Tan(ta) - ta;
            // This inverts the sn formula used in Xntoall; for mn = 2 and an = 20°, sn = 3.8695
            // gives xn ≈ 0.5. xn is rounded before k, wk, dp1 and m1 are computed, so all of them
            // use the rounded value.
            xn = (sn - 0.5 * PI * mn) * 0.5 / (Math.Tan(an) * mn);
            //计算精度调整
            xn = Algorithm.CalculationAccuracyFunction(xn);
            double z1 = z * invta / invan;
            double kt = z1 * Math.Acos(z1 * Math.Cos(an) / (z1 + 2 * xn)) / PI + 0.5;
            k = Math.Ceiling(kt);
            if ((k - kt) > 0.5)
            {
                k -= 1.0;
            }
            wk = Algorithm.xtowk(xn, an, bety, z, k, mn);
            // st comes from the given sn, which is not rounded here because it is an input.
            st = sn / Math.Cos(bety);
            double xn1 = 1;
            double ha2 = (hax + xn) * mn;
            double da2 = mt * z + 2 * ha2;
            dp1 = Algorithm.dpauto(z, an, xn1, xn, mn, da2, bety);
            m1 = Algorithm.xtom(bety, an, mn, z, xn, xn1, dp1);
            //计算精度调整
            st = Algorithm.CalculationAccuracyFunction(st);
        }

        /// <summary>
        /// 已知端截面齿厚到所有参数的计算
        /// </summary>
        private void Sttoall(double z, double an, double bety, double mn, double hax, out double dp1, out double m1, out double xn, out double k,
            out double wk,
            out double sn, double st)
        {
            double PI = Math.PI;
            an = an * PI / 180;
            bety = bety * PI / 180;
            // sn is derived from st and rounded first, so xn below is computed from the rounded
            // sn.
            sn = st * Math.Cos(bety);
            //计算精度调整
            sn = Algorithm.CalculationAccuracyFunction(sn);
            double ta = Math.Atan(Math.Tan(an) / Math.Cos(bety));
            double mt = mn / Math.Cos(bety);
            double invan = Math.Tan(an) - an;
            double invta = Math.Tan(ta) - ta;
            // This is the same inversion as in Sntoall.
            xn = (sn - 0.5 * PI * mn) * 0.5 / (Math.Tan(an) * mn);
            //计算精度调整
            xn = Algorithm.CalculationAccuracyFunction(xn);
            double z1 = z * invta / invan;
            double kt = z1 * Math.Acos(z1 * Math.Cos(an) / (z1 + 2 * xn)) / PI + 0.5;
            k = Math.Ceiling(kt);
            if ((k - kt) > 0.5)
            {
                k -= 1.0;
            }
            wk = Algorithm.xtowk(xn, an, bety, z, k, mn);
            double xn1 = 1;
            double ha2 = (hax + xn) * mn;
            double da2 = mt * z + 2 * ha2;
            dp1 = Algorithm.dpauto(z, an, xn1, xn, mn, da2, bety);
            m1 = Algorithm.xtom(bety, an, mn, z, xn, xn1, dp1);
        }

        /// <inheritdoc />
        /// <summary>
        /// 计算
        /// </summary>
        public void Calculate()
        {
            //正向设计
            int z1 = Parameters.Z1;
            // Each of these current values serves as input only for the Option cases that read it.
            // The values the chosen cases derive are overwritten below.
            int z2 = Parameters.Z2;
            double hax = Parameters.HaStar2;
            double hfx = Parameters.HfStar2;
            double xn = Parameters.X2;
            double mn = Parameters.Mn;
            double da = Parameters.Da2;
            double df = Parameters.Df2;
            double beta = Parameters.Beta;
            // bt is the helix angle in radians and mt the transverse module. With Beta = 0, mt
            // equals mn.
            double bt = beta * Math.PI / 180;
            double mt = mn / Math.Cos(bt);
            double an = Parameters.AlphaN;
            // at holds AlphaN in radians, which is the normal angle. It goes under this name to
            // GeartoZiWorm and to the geometric check.
            double at = an * Math.PI / 180;
            double k = Parameters.K2;
            double wk = Parameters.Wk2;
            double sn = Parameters.Sn2;
            double st = Parameters.St2;
            double dp = Parameters.Dp2;
            double m = Parameters.M2;
            double jnStar = Parameters.JnStar;
            // Each case writes back only the derived values and leaves the chosen input untouched.
            switch (Option2)
            {
                case 0:
                    // All five helpers receive the constant 1.0 as hax, not HaStar2.
                    Xntoall(z2, an, beta, mn, 1.0, xn, out k, out wk, out sn, out st, out dp, out m);
                    // k already holds a whole number, so the cast loses nothing.
                    Parameters.K2 = (int)k;
                    Parameters.Wk2 = wk;
                    Parameters.Dp2 = dp;
                    Parameters.M2 = m;
                    Parameters.Sn2 = sn;
                    Parameters.St2 = st;
                    break;
                case 1:
                    Wktoall(z2, an, beta, mn, k, wk, 1.0, out xn, out sn, out st, out dp, out m);
                    Parameters.X2 = xn;
                    Parameters.Dp2 = dp;
                    Parameters.M2 = m;
                    Parameters.Sn2 = sn;
                    Parameters.St2 = st;
                    break;
                case 2:
                    Mtoall(z2, an, beta, mn, dp, m, out xn, out k, out wk, out sn, out st);
                    Parameters.X2 = xn;
                    Parameters.K2 = (int)k;
                    Parameters.Wk2 = wk;
                    Parameters.Sn2 = sn;
                    Parameters.St2 = st;
                    break;
                case 3:
                    Sntoall(z2, an, beta, mn, 1.0, out dp, out m, out xn, out k, out wk, sn, out st);
                    Parameters.X2 = xn;
                    Parameters.K2 = (int)k;
                    Parameters.Wk2 = wk;
                    Parameters.Dp2 = dp;
                    Parameters.M2 = m;
                    Parameters.St2 = st;
                    break;
                case 4:
                    Sttoall(z2, an, beta, mn, 1.0, out dp, out m, out xn, out k, out wk, out sn, st);
                    Parameters.X2 = xn;
                    Parameters.K2 = (int)k;
                    Parameters.Wk2 = wk;
                    Parameters.Dp2 = dp;
                    Parameters.M2 = m;
                    Parameters.Sn2 = sn;
                    break;
                // The setters reject negative values, so only values above 4 arrive here. When a
                // later switch throws, values written by earlier switches stay in Parameters.
                default:
                    throw new ArgumentOutOfRangeException();
            }
            double ha2;
            // Option0 is resolved before Option1. Option1 cases read Parameters.HaStar2, which
            // case 1 here may just have updated.
            switch (Option0)
            {
                case 0:
                    {
                        ha2 = (hax + xn) * mn;
                        // For mn = 2, Beta = 0, z2 = 40, hax = 1 and xn = 0.5, ha2 = 3 and da = 80
                        // + 6 = 86.
                        da = mt * z2 + 2 * ha2;
                        da = Algorithm.CalculationAccuracyFunction(da);
                        Parameters.Da2 = da;
                        break;
                    }
                case 1:
                    {
                        // This inverts case 0. With the same numbers, da = 86 gives (86 − 80) / 4
                        // − 0.5 = 1. ha2 is not set here; GeartoZiWorm supplies it below.
                        hax = (da - mt * z2) * 0.5 / mn - xn;
                        hax = Algorithm.CalculationAccuracyFunction(hax);
                        Parameters.HaStar2 = hax;
                        break;
                    }
                default:
                    throw new ArgumentOutOfRangeException();
            }

            double hf2;
            switch (Option1)
            {
                case 0:
                    {
                        // For hfx = 1.25, xn = 0.5, mn = 2, mt = 2 and z2 = 40, hf2 = 1.5 and df =
                        // 80 − 3 = 77.
                        hf2 = (hfx - xn) * mn;
                        df = mt * z2 - 2 * hf2;
                        df = Algorithm.CalculationAccuracyFunction(df);
                        Parameters.Df2 = df;
                        // CnStar2 comes from the stored HfStar2 and HaStar2, not from the local
                        // hfx.
                        Parameters.CnStar2 = Parameters.HfStar2 - Parameters.HaStar2;
                        break;
                    }
                case 1:
                    {
                        // For example, HaStar2 = 1 and CnStar2 = 0.25 give hfx = 1.25.
                        hfx = Parameters.HaStar2 + Parameters.CnStar2;
                        hf2 = (hfx - xn) * mn;
                        df = mt * z2 - 2 * hf2;
                        hfx = Algorithm.CalculationAccuracyFunction(hfx);
                        df = Algorithm.CalculationAccuracyFunction(df);
                        Parameters.Df2 = df;
                        Parameters.HfStar2 = hfx;
                        break;
                    }
                case 2:
                    {
                        // This inverts case 0. df = 77 with mt = 2 and z2 = 40 gives hf2 = 1.5,
                        // and hfx = 0.75 + 0.5 = 1.25.
                        hf2 = (mt * z2 - df) * 0.5;
                        hfx = hf2 / mn + xn;
                        hfx = Algorithm.CalculationAccuracyFunction(hfx);
                        Parameters.HfStar2 = hfx;
                        Parameters.CnStar2 = hfx - Parameters.HaStar2;
                        break;
                    }
                default:
                    throw new ArgumentOutOfRangeException();
            }

            double a1P, d11, d2, q1, mx, alphax, hf1, ha1, h1, da1, df1, sx1, sx1Prime, sa1, sc1, dp1, m1, b1, sa2, b2, d1P, gamaP, gama,
                gamaBase1, dBase1, pBase1;
            // GeartoZiWorm also overwrites hf2, ha2 and st. Ha2, Hf2, H2 and St2 below therefore
            // take its values, not the ones worked out above.
            Algorithm.GeartoZiWorm(z1, z2, mn, at, bt, xn, df, da, jnStar, out a1P, out d11, out d2, out q1, out mx, out alphax, out hf1, out hf2,
                out ha1, out ha2, out h1, out da1, out df1, out sx1, out sx1Prime, out sa1, out sc1, out dp1, out m1, out b1, out st, out sa2,
                out b2, out d1P, out gamaP, out gama, out gamaBase1, out dBase1, out pBase1);
            Parameters.APrime = a1P;
            Parameters.D1 = d11;
            Parameters.Q1 = q1;
            // Mx stores the wheel's transverse module mt. The mx returned by GeartoZiWorm is used
            // only to scale ha1 and hf1.
            Parameters.Mx = mt.CalculationAccuracyFunction();
            Parameters.AlphaX = (alphax * 180 / Math.PI).CalculationAccuracyFunction();
            Parameters.D1Prime = d1P.CalculationAccuracyFunction();
            Parameters.Gama = (gama * 180 / Math.PI).CalculationAccuracyFunction();
            Parameters.GamaPrime = (gamaP * 180 / Math.PI).CalculationAccuracyFunction();
            Parameters.Ha1 = ha1;
            Parameters.Hf1 = hf1;
            Parameters.HaStar1 = (ha1 / mx).CalculationAccuracyFunction();
            Parameters.HfStar1 = (hf1 / mx).CalculationAccuracyFunction();
            Parameters.H1 = h1;
            Parameters.Da1 = da1;
            Parameters.Df1 = df1;
            Parameters.Sa1 = sa1;
            Parameters.Sc1 = sc1;
            Parameters.Sx1 = sx1;
            Parameters.Sx1Real = sx1Prime;
            // Mn1 and AlphaN1 must be set before snaans, because it reads Parameters.Mn1 and
            // Parameters.AlphaN1.
            Parameters.Mn1 = (mt * Math.Cos(gama)).CalculationAccuracyFunction();
            Parameters.AlphaN1 = (Math.Atan(Math.Tan(alphax) * Math.Cos(gama)) * 180 / Math.PI).CalculationAccuracyFunction();
            // Dividing by cos(π/2 − gama) is the same as dividing by sin(gama).
            double a2Star = sx1Prime * Math.Cos(gama);
            double stTheory = a2Star / Math.Cos(Math.PI / 2 - gama);
            // This is the same inversion as Sntoall, with module mt·cos(gama) and the unrounded
            // AlphaN1 angle in radians. The result is stored as X1.
            double st21 = ((a2Star - Math.PI / 2 * mt * Math.Cos(gama)) * 0.5 /
                           (mt * Math.Cos(gama) * Math.Tan(Math.Atan(Math.Tan(alphax) * Math.Cos(gama))))).CalculationAccuracyFunction();
            // snaans gets 90 − beta in degrees, taken from the unrounded input Beta.
            double calculateA2 = Algorithm.snaans(z1, Parameters.Mn1, 90 - beta, Parameters.AlphaN1, st21, da1);
            Parameters.St1 = stTheory.CalculationAccuracyFunction();
            Parameters.Sat1 = calculateA2;
            Parameters.X1 = st21;
            Parameters.Dp1 = dp1;
            Parameters.M1 = m1;
            Parameters.B1 = b1;
            Parameters.D2 = d2;
            Parameters.X2 = xn;
            Parameters.Beta = (bt * 180 / Math.PI).CalculationAccuracyFunction();
            Parameters.Beta1 = 90 - Parameters.Beta;
            Parameters.Hf2 = hf2;
            Parameters.Ha2 = ha2;
            Parameters.H2 = hf2 + ha2;
            Parameters.Da2 = da;
            Parameters.Df2 = df;
            // These are recomputed from GeartoZiWorm's hf2 and ha2 using the inverse of the
            // formulas above, and CnStar2 follows from them.
            Parameters.HfStar2 = (hf2 / mn + xn).CalculationAccuracyFunction();
            Parameters.HaStar2 = (ha2 / mn - xn).CalculationAccuracyFunction();
            Parameters.CnStar2 = Parameters.HfStar2 - Parameters.HaStar2;
            Parameters.K2 = (int)k;
            Parameters.Wk2 = wk;
            Parameters.St2 = st;
            Parameters.Sa2 = sa2;
            Parameters.B2 = b2;
            Parameters.GamaBase1 = gamaBase1;
            Parameters.DBase1 = dBase1;
            Parameters.PBase1 = pBase1;
            // Gama is compared in rounded degrees. For example, 3.2 sets SelfLocking and 3.5
            // clears it.
            if (Parameters.Gama < 3.5)
            {
                Parameters.SelfLocking = true;
            }
            else
            {
                Parameters.SelfLocking = false;
            }
            //几何尺寸检查
            double epsilon, hcs, emax, emin, jt;
            // The check uses da and df as resolved by Option0 and Option1, together with the worm
            // values just computed.
            Algorithm.ZaWormGeometricCheck(z1, z2, mn, at, bt, da1, da, df1, df, a1P, d11, sx1Prime, xn, out epsilon, out hcs, out emax, out emin, out jt);
            Parameters.EpsilonA = epsilon;
            Parameters.Interference = hcs;
            Parameters.Cn1 = emax;
            Parameters.Cn2 = emin;
            Parameters.Jt = jt;
            double nuszh, nuszhp, ns, nv;
            // N1 is read here and again in CalculateAccuracyGrade.
            Algorithm.ZawormEfficiencyCalculation(Parameters.N1, d11, d1P, bt, out nuszh, out nuszhp, out ns, out nv);
            Parameters.Vs = nuszh;
            Parameters.VsPrime = nuszhp;
            Parameters.DrivingEfficiency = ns;
            Parameters.DrivenEfficiency = nv;
            //加工精度参数
            CalculateAccuracyGrade();
            // Grades are set first so the tolerances use them. This explicit call recomputes both
            // tolerance sets whether or not a grade value changed.
            CalculateAccuracyParameters();
        }

        public int Option0
        {
            get => _option0;
            set
            {
                // Negative values are dropped and the previous choice is kept.
                if (value >= 0)
                {
                    _option0 = value;
                }
            }
        }

        public int Option1
        {
            get => _option1;
            set
            {
                if (value >= 0)
                {
                    _option1 = value;
                }
            }
        }

        public int Option2
        {
            get => _option2;
            set
            {
                if (value >= 0)
                {
                    _option2 = value;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The options are stored only when disposing is true. Save runs once, after all
                // four values are set.
                Settings.Default.CalculateHelicalBevelGearByZiWormPaneOption0 = Option0;
                Settings.Default.CalculateHelicalBevelGearByZiWormPaneOption1 = Option1;
                Settings.Default.CalculateHelicalBevelGearByZiWormPaneOption2 = Option2;
                Settings.Default.CalculateHelicalBevelGearByZiWormPaneUseAPrime = UseAPrime;
                Settings.Default.Save();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 计算推荐的精度等级
        /// </summary>
        private void CalculateAccuracyGrade()
        {
            var z1 = Parameters.Z1;
            int z2 = Parameters.Z2;
            double beta = Parameters.Beta;
            double mn = Parameters.Mn;
            // For example, N1 = 1500, z1 = 2 and z2 = 40 give v1 = 75.
            double v1 = Parameters.N1 * z1 / z2;
            Parameters.QualityGrade2 =
                (CylindricalGearAccuracyGrades)Algorithm.RecommendedGearAccuracy(z2, beta, mn, v1, out _, out _);
            // The worm grade is the enum whose underlying value is one less than the wheel
            // grade's.
            Parameters.QualityGrade1 = (WormAccuracyGrades)(Parameters.QualityGrade2 - 1);
        }

        /// <summary>
        /// 计算精度参数
        /// </summary>
        private void CalculateAccuracyParameters()
        {
            CalculateWormAccuracyParameters();
            CalculateCylindricalGearAccuracyParameters();
        }

        /// <summary>
        /// 计算蜗杆精度参数
        /// </summary>
        private void CalculateWormAccuracyParameters()
        {
            //公差计算
            Parameters.Ff1 = WormAccuracyGradesProvider.GetFf1(Parameters.Mx, Parameters.QualityGrade1);
            // Before Calculate has run, Mx and D1 hold whatever the parameters carried in.
            Parameters.FhL1 = WormAccuracyGradesProvider.GetFhL(Parameters.Mx, Parameters.QualityGrade1);
            Parameters.Fpx1 = WormAccuracyGradesProvider.GetFpx(Parameters.Mx, Parameters.QualityGrade1);
            Parameters.Fr1 = WormAccuracyGradesProvider.GetFr(Parameters.Mx, Parameters.D1, Parameters.QualityGrade1);
        }

        /// <summary>
        /// 计算圆柱齿轮精度参数
        /// </summary>
        private void CalculateCylindricalGearAccuracyParameters()
        {
            int z2 = Parameters.Z2;
            double mn = Parameters.Mn;
            double b2 = Parameters.B2;
            // Mx holds the transverse module set by Calculate. For mn = 2, Beta = 0 and z2 = 40,
            // d2 is 80.
            double d2 = Parameters.Mx * z2;
            double d1 = Parameters.D1;
            // The worm-side values use the gear tolerance tables with d1 and the wheel's grade.
            Parameters.Fa1 = AccuracyGradesProvider.GetFa(d1, mn, Parameters.QualityGrade2);
            Parameters.Fb1 = AccuracyGradesProvider.GetFb(d1, b2, Parameters.QualityGrade2);
            Parameters.Fpt1 = AccuracyGradesProvider.GetFpt(d1, mn, Parameters.QualityGrade2);
            Parameters.Fp1 = AccuracyGradesProvider.GetFp(d1, mn, Parameters.QualityGrade2);
            Parameters.Ffa1 = AccuracyGradesProvider.GetFfa(d1, mn, Parameters.QualityGrade2);

            Parameters.Fa2 = AccuracyGradesProvider.GetFa(d2, mn, Parameters.QualityGrade2);
            Parameters.Fb2 = AccuracyGradesProvider.GetFb(d2, b2, Parameters.QualityGrade2);
            Parameters.Fpt2 = AccuracyGradesProvider.GetFpt(d2, mn, Parameters.QualityGrade2);
            Parameters.Fp2 = AccuracyGradesProvider.GetFp(d2, mn, Parameters.QualityGrade2);
            Parameters.Ffa2 = AccuracyGradesProvider.GetFfa(d2, mn, Parameters.QualityGrade2);
            // Only the wheel gets Fr from these tables; the worm's Fr1 comes from the worm table.
            Parameters.Fr2 = AccuracyGradesProvider.GetFr(d2, mn, Parameters.QualityGrade2);
        }

        #endregion
    }
}
