/*
 * Keeps the parameters of a worm paired with a helical gear and fills in the values that follow
 * from whichever input the user picked in each group. Six integer option selectors are read from
 * Settings.Default when the model is built, and written back and saved when it is disposed.
 * ConversionParameter uses those selectors to decide which stored values are inputs and which are
 * recomputed, with helpers in Global.Algorithm doing part of the gear geometry. CheckParameters
 * runs the conversion first, then the gear and worm checks, which throw ArgumentException, and
 * writes Rf2 only when every check passes.
 */
using System;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Properties;
using ZiWormWithHelicalGearParameters = Ixritra.Client.Global.Models.ZiWormWithHelicalGearParameters;

namespace Ixritra.Client.ThreeD.ZiWormWithHelicalGear3DModeling
{
    public class ZiWormWithHelicalGear3DModelingPaneModel : PaneModel<ZiWormWithHelicalGearParameters>
    {
        /// <summary>
        /// Backing fields for the selectors. Option0 and Option1 drive the worm tip and root,
        /// Option5 the gear tooth-size input, and Option3 and Option4 the gear tip and root.
        /// </summary>
        private int _option0;
        private int _option1;
        private int _option2;
        private int _option3;
        private int _option4;
        private int _option5;

        /// <summary>
        /// The values go through the property setters, so a negative value from Settings is dropped
        /// and the field stays 0.
        /// </summary>
        public ZiWormWithHelicalGear3DModelingPaneModel(ZiWormWithHelicalGearParameters parameters) : base(parameters)
        {
            Option0 = Settings.Default.ZiWormWithHelicalGear3DModelingPaneOption0;
            Option1 = Settings.Default.ZiWormWithHelicalGear3DModelingPaneOption1;
            Option2 = Settings.Default.ZiWormWithHelicalGear3DModelingPaneOption2;
            Option3 = Settings.Default.ZiWormWithHelicalGear3DModelingPaneOption3;
            Option4 = Settings.Default.ZiWormWithHelicalGear3DModelingPaneOption4;
            Option5 = Settings.Default.ZiWormWithHelicalGear3DModelingPaneOption5;
        }

        /// <summary>
        /// The options are written back only when disposing is true, and Save is then called so the
        /// next pane starts with the same choices.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Settings.Default.ZiWormWithHelicalGear3DModelingPaneOption0 = Option0;
                Settings.Default.ZiWormWithHelicalGear3DModelingPaneOption1 = Option1;
                Settings.Default.ZiWormWithHelicalGear3DModelingPaneOption2 = Option2;
                Settings.Default.ZiWormWithHelicalGear3DModelingPaneOption3 = Option3;
                Settings.Default.ZiWormWithHelicalGear3DModelingPaneOption4 = Option4;
                Settings.Default.ZiWormWithHelicalGear3DModelingPaneOption5 = Option5;
                Settings.Default.Save();
            }

            base.Dispose(disposing);
        }
        /// <summary>
        /// Negative values are ignored without an error. Values above a handled case are accepted
        /// here and fail later, in ConversionParameter, with ArgumentOutOfRangeException.
        /// </summary>
        public int Option0
        {
            get => _option0;
            set
            {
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
        public int Option3
        {
            get => _option3;
            set
            {
                if (value >= 0)
                {
                    _option3 = value;
                }
            }
        }
        public int Option4
        {
            get => _option4;
            set
            {
                if (value >= 0)
                {
                    _option4 = value;
                }
            }
        }
        public int Option5
        {
            get => _option5;
            set
            {
                if (value >= 0)
                {
                    _option5 = value;
                }
            }
        }

        /// <summary>
        /// Derives the span tooth count k, span measurement wk, normal and transverse thickness sn
        /// and st, and the dpauto and xtom results dp1 and m1 from the shift coefficient xn. Angles
        /// arrive in degrees and are converted to radians first.
        /// </summary>
        private void Xntoall(double z, double an, double bety, double mn, double hax, double xn, out double k, out double wk, out double sn, out double st, out double dp1, out double m1)
        {
            double pi = Math.PI;
            an = an * pi / 180;
            bety = bety * pi / 180;
            // p is the transverse module. Because b is 0, d is (hax + xn) * mn, and e = p * z + 2
            // * d is passed to dpauto.
            double p = mn / Math.Cos(bety);
            double b = 0;
            double d = (hax + xn - b) * mn;
            double e = p * z + 2 * d;
            // height is the transverse pressure angle atan(tan an / cos bety), and zp and hzp are
            // the involutes tan(angle) - angle, so l is the tooth count scaled by their ratio.
            double height = Math.Atan(Math.Tan(an) / Math.Cos(bety));
            double zp = Math.Tan(an) - an;
            double hzp = Math.Tan(height) - height;
            double l = z * hzp / zp;
            double n = (l * Math.Acos(l * Math.Cos(an) / (l + 2 * xn)) / pi) + 0.5;
            // Ceiling followed by the decrement rounds n to the nearest whole number, with halves
            // going up. For n = 3.2, 4 - 3.2 = 0.8 > 0.5 gives 3. For n = 3.6 or 3.5 the result
            // stays at 4.
            k = Math.Ceiling(n);
            if (k - n > 0.5)
            {
                k--;
            }
            wk = Global.Algorithm.xtowk(xn, an, bety, z, k, mn);
            // Reference normal thickness is pi/2 * mn + 2 * xn * tan(an) * mn. st is taken from
            // the unrounded sn, and both are rounded only at the end.
            sn = 0.5 * pi * mn + 2 * xn * Math.Tan(an) * mn;
            st = sn / Math.Cos(bety);
            // A fixed addendum coefficient of 1.0 goes to dpauto and xtom, regardless of the
            // worm's own values.
            const double ha1 = 1.0;
            dp1 = Global.Algorithm.dpauto(z, an, ha1, xn, mn, e, bety);
            m1 = Global.Algorithm.xtom(bety, an, mn, z, xn, ha1, dp1);
            sn = Global.Algorithm.CalculationAccuracyFunction(sn);
            st = Global.Algorithm.CalculationAccuracyFunction(st);
        }
        /// <summary>
        /// The inverse of Xntoall: xn comes from the given k and wk through wktox, and k is kept as
        /// given rather than recomputed. The remaining outputs follow the same formulas as in
        /// Xntoall.
        /// </summary>
        private void Wktoall(double z, double an, double bety, double mn, double k, double wk, double hax, out double xn, out double sn, out double st, out double dp1, out double m1)
        {
            const double ha1 = 1.0;
            bety = bety * Math.PI / 180;
            an = an * Math.PI / 180;
            xn = Global.Algorithm.wktox(an, bety, mn, wk, z, k);
            double d = (hax + xn) * mn;
            double e = mn / Math.Cos(bety) * z + 2 * d;
            sn = Math.PI / 2 * mn + 2 * xn * Math.Tan(an) * mn;
            st = sn / Math.Cos(bety);
            dp1 = Global.Algorithm.dpauto(z, an, ha1, xn, mn, e, bety);
            m1 = Global.Algorithm.xtom(bety, an, mn, z, xn, ha1, dp1);
            sn = Global.Algorithm.CalculationAccuracyFunction(sn);
            st = Global.Algorithm.CalculationAccuracyFunction(st);
        }
        /// <summary>
        /// Derives xn from the given dp and m through mtox, then k, wk, sn and st as in Xntoall. dp
        /// and m are inputs, so they are not outputs here.
        /// </summary>
        private void Mtoall(double z, double an, double bety, double mn, double dp, double m, out double xn, out double k, out double wk, out double sn, out double st)
        {
            double ha1 = 1.0;
            double pi = Math.PI;
            an = an * pi / 180;
            bety = bety * pi / 180;
            double height = Math.Atan(Math.Tan(an) / Math.Cos(bety));
            double zp = Math.Tan(an) - an;
            double hzp = Math.Tan(height) - height;
            xn = Global.Algorithm.mtox(m, dp, z, ha1, mn, an, bety);
            double l = z * hzp / zp;
            double n = (l * Math.Acos(l * Math.Cos(an) / (l + 2 * xn)) / pi) + 0.5;
            k = Math.Ceiling(n);
            if (k - n > 0.5)
            {
                k--;
            }
            wk = Global.Algorithm.xtowk(xn, an, bety, z, k, mn);
            sn = 0.5 * pi * mn + 2 * xn * Math.Tan(an) * mn;
            st = sn / Math.Cos(bety);
            sn = Global.Algorithm.CalculationAccuracyFunction(sn);
            st = Global.Algorithm.CalculationAccuracyFunction(st);
        }
        /// <summary>
        /// Inverts the thickness formula: xn = (sn - pi/2 * mn) / (2 * mn * tan an). For mn = 2, an
        /// = 20° and sn = 3.8695, xn = 0.7279 * 0.5 / 0.7279 = 0.5. xn is rounded before k, wk, dp1
        /// and m1 are computed from it, and sn is left as given.
        /// </summary>
        private void Sntoall(double z, double an, double bety, double mn, double hax, out double dp1, out double m1, out double xn, out double k, out double wk, double sn, out double st)
        {
            double pi = Math.PI;
            an = an * pi / 180;
            bety = bety * pi / 180;
            double height = Math.Atan(Math.Tan(an) / Math.Cos(bety));
            double p = mn / Math.Cos(bety);
            double zp = Math.Tan(an) - an;
            double hzp = Math.Tan(height) - height;
            xn = (sn - 0.5 * pi * mn) * 0.5 / (Math.Tan(an) * mn);
            xn = Global.Algorithm.CalculationAccuracyFunction(xn);
            double l = z * hzp / zp;
            double n = (l * Math.Acos(l * Math.Cos(an) / (l + 2 * xn)) / pi) + 0.5;
            k = Math.Ceiling(n);
            if (k - n > 0.5)
            {
                k--;
            }
            wk = Global.Algorithm.xtowk(xn, an, bety, z, k, mn);
            st = sn / Math.Cos(bety);
            const double ha1 = 1.0;
            double d = (hax + xn) * mn;
            double e = p * z + 2 * d;
            dp1 = Global.Algorithm.dpauto(z, an, ha1, xn, mn, e, bety);
            m1 = Global.Algorithm.xtom(bety, an, mn, z, xn, ha1, dp1);
            st = Global.Algorithm.CalculationAccuracyFunction(st);
        }
        /// <summary>
        /// Converts st to sn = st * cos(bety) and rounds it, then follows the same path as Sntoall.
        /// st is an input, so it is not rounded.
        /// </summary>
        private void Sttoall(double z, double an, double bety, double mn, double hax, out double dp1, out double m1, out double xn, out double k, out double wk, out double sn, double st)
        {
            double pi = Math.PI;
            an = an * pi / 180;
            bety = bety * pi / 180;
            sn = st * Math.Cos(bety);
            sn = Global.Algorithm.CalculationAccuracyFunction(sn);
            double height = Math.Atan(Math.Tan(an) / Math.Cos(bety));
            double p = mn / Math.Cos(bety);
            double zp = Math.Tan(an) - an;
            double hzp = Math.Tan(height) - height;
            xn = (sn - 0.5 * pi * mn) * 0.5 / (Math.Tan(an) * mn);
            xn = Global.Algorithm.CalculationAccuracyFunction(xn);
            double l = z * hzp / zp;
            double n = (l * Math.Acos(l * Math.Cos(an) / (l + 2 * xn)) / pi) + 0.5;
            k = Math.Ceiling(n);
            if (k - n > 0.5)
            {
                k--;
            }
            wk = Global.Algorithm.xtowk(xn, an, bety, z, k, mn);
            const double ha1 = 1.0;
            double d = (hax + xn) * mn;
            double e = p * z + 2 * d;
            dp1 = Global.Algorithm.dpauto(z, an, ha1, xn, mn, e, bety);
            m1 = Global.Algorithm.xtom(bety, an, mn, z, xn, ha1, dp1);
        }

        /// <summary>
        /// shift is 0, so every shift * mn term drops out. Worm heights use the axial module Mx,
        /// and D1 is never changed.
        /// </summary>
        private void ConversionParameter()
        {
            const double shift = 0;
            double modu = Parameters.Mx;
            double mn = Parameters.Mn;
            double hastar1 = Parameters.HaStar1;
            double ha1 = Parameters.Ha1;
            double da1 = Parameters.Da1;
            double d1 = Parameters.D1;
            double hfStar1 = Parameters.HfStar1;
            double hf1 = Parameters.Hf1;
            double df1 = Parameters.Df1;
            // Option0 chooses the worm tip input: 0 uses HaStar1, 1 uses Ha1, 2 uses Da1. For
            // example, HaStar1 = 1, Mx = 2 and D1 = 20 give Ha1 = 2 and Da1 = 24.
            switch (Option0)
            {
                case 0:
                    ha1 = hastar1 * modu + shift * mn;
                    da1 = d1 + 2 * ha1;
                    Parameters.Ha1 = ha1;
                    Parameters.Da1 = da1;
                    break;
                case 1:
                    hastar1 = (ha1 - shift * mn) / modu;
                    da1 = d1 + 2 * ha1;
                    Parameters.HaStar1 = hastar1;
                    Parameters.Da1 = da1;
                    break;
                case 2:
                    ha1 = (da1 - d1) * 0.5;
                    hastar1 = (ha1 - shift * mn) / modu;
                    Parameters.HaStar1 = hastar1;
                    Parameters.Ha1 = ha1;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Option1 works the same way for the root, with Df1 = D1 - 2 * Hf1.
            switch (Option1)
            {
                case 0:
                    hf1 = hfStar1 * modu - shift * mn;
                    df1 = d1 - 2 * hf1;
                    Parameters.Hf1 = hf1;
                    Parameters.Df1 = df1;
                    break;
                case 1:
                    hfStar1 = (hf1 + shift * mn) / modu;
                    df1 = d1 - 2 * hf1;
                    Parameters.HfStar1 = hfStar1;
                    Parameters.Df1 = df1;
                    break;
                case 2:
                    hf1 = (d1 - df1) * 0.5;
                    hfStar1 = (hf1 + shift * mn) / modu;
                    Parameters.HfStar1 = hfStar1;
                    Parameters.Hf1 = hf1;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // These locals are overwritten by the out arguments in the Option5 switch. The Option3
            // and Option4 switches that follow therefore use the freshly derived x2.
            int z2 = Parameters.Z2;
            double an = Parameters.AlphaN;
            double bety = Parameters.Beta;
            double x2 = Parameters.X2;
            double k2 = Parameters.K2;
            double wk2 = Parameters.Wk2;
            double sn2 = Parameters.Sn2;
            double st2 = Parameters.St2;
            double dp2 = Parameters.Dp2;
            double m2 = Parameters.M2;
            double da2 = Parameters.Da2;
            double df2 = Parameters.Df2;
            double hastar2 = Parameters.HaStar2;
            double hfStar2 = Parameters.HfStar2;
            // Used as the addendum coefficient in the e value that the five conversion helpers
            // pass to dpauto.
            const double hax = 1.0;
            {
                double bet = bety * Math.PI / 180;
                // dt is the transverse module, so dt * z2 is the gear's reference diameter.
                double dt = mn / Math.Cos(bet);
                // Option5 picks the tooth-size input: 0 X2, 1 K2 and Wk2, 2 Dp2 and M2, 3 Sn2, 4
                // St2. Each derived value is written back, and the inputs are left untouched. The
                // (int) cast on K2 drops nothing, because k is already whole.
                switch (Option5)
                {
                    case 0:
                        Xntoall(z2, an, bety, mn, hax, x2, out k2, out wk2, out sn2, out st2, out dp2, out m2);
                        Parameters.K2 = (int)k2;
                        Parameters.Wk2 = wk2;
                        Parameters.Dp2 = dp2;
                        Parameters.M2 = m2;
                        Parameters.Sn2 = sn2;
                        Parameters.St2 = st2;
                        break;
                    case 1:
                        Wktoall(z2, an, bety, mn, k2, wk2, hax, out x2, out sn2, out st2, out dp2, out m2);
                        Parameters.X2 = x2;
                        Parameters.Dp2 = dp2;
                        Parameters.M2 = m2;
                        Parameters.Sn2 = sn2;
                        Parameters.St2 = st2;
                        break;
                    case 2:
                        Mtoall(z2, an, bety, mn, dp2, m2, out x2, out k2, out wk2, out sn2, out st2);
                        Parameters.X2 = x2;
                        Parameters.K2 = (int)k2;
                        Parameters.Wk2 = wk2;
                        Parameters.Sn2 = sn2;
                        Parameters.St2 = st2;
                        break;
                    case 3:
                        Sntoall(z2, an, bety, mn, hax, out dp2, out m2, out x2, out k2, out wk2, sn2, out st2);
                        Parameters.X2 = x2;
                        Parameters.K2 = (int)k2;
                        Parameters.Wk2 = wk2;
                        Parameters.Dp2 = dp2;
                        Parameters.M2 = m2;
                        Parameters.St2 = st2;
                        break;
                    case 4:
                        Sttoall(z2, an, bety, mn, hax, out dp2, out m2, out x2, out k2, out wk2, out sn2, st2);
                        Parameters.X2 = x2;
                        Parameters.K2 = (int)k2;
                        Parameters.Wk2 = wk2;
                        Parameters.Dp2 = dp2;
                        Parameters.M2 = m2;
                        Parameters.Sn2 = sn2;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                // Option3 0 derives Da2 = dt * z2 + 2 * (HaStar2 + x2) * mn. For mn = 2, a beta of
                // 0, z2 = 30, HaStar2 = 1 and x2 = 0.5, this gives 60 + 6 = 66. Option3 1 derives
                // HaStar2 from Da2.
                switch (Option3)
                {
                    case 0:
                        double h0Star = (hastar2 + x2) * mn;
                        da2 = dt * z2 + 2 * h0Star;
                        da2 = Global.Algorithm.CalculationAccuracyFunction(da2);
                        Parameters.Da2 = da2;
                        break;
                    case 1:
                        hastar2 = (da2 - dt * z2) * 0.5 / mn - x2;
                        hastar2 = Global.Algorithm.CalculationAccuracyFunction(hastar2);
                        Parameters.HaStar2 = hastar2;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                // The root is dt * z2 - 2 * (HfStar2 - x2) * mn. Option4 0 takes HfStar2 as input,
                // 1 takes CnStar2, and 2 takes Df2. CnStar2 is HfStar2 - HaStar2 and is read from
                // Parameters, so it reflects any HaStar2 just set by Option3.
                switch (Option4)
                {
                    case 0:
                        double hfStar = (hfStar2 - x2) * mn;
                        df2 = dt * z2 - 2 * hfStar;
                        df2 = Global.Algorithm.CalculationAccuracyFunction(df2);
                        Parameters.Df2 = df2;
                        Parameters.CnStar2 = Parameters.HfStar2 - Parameters.HaStar2;
                        break;
                    case 1:
                        hfStar2 = Parameters.HaStar2 + Parameters.CnStar2;
                        // hf and df22 are computed from the unrounded hfStar2. Only the stored
                        // values are rounded.
                        double hf = (hfStar2 - x2) * mn;
                        double df22 = dt * z2 - 2 * hf;
                        hfStar2 = Global.Algorithm.CalculationAccuracyFunction(hfStar2);
                        df22 = Global.Algorithm.CalculationAccuracyFunction(df22);
                        Parameters.Df2 = df22;
                        Parameters.HfStar2 = hfStar2;
                        break;
                    case 2:
                        double hf2 = (dt * z2 - df2) * 0.5;
                        hfStar2 = hf2 / mn + x2;
                        hfStar2 = Global.Algorithm.CalculationAccuracyFunction(hfStar2);
                        Parameters.HfStar2 = hfStar2;
                        Parameters.CnStar2 = hfStar2 - Parameters.HaStar2;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
        /// <summary>
        /// Validates the gear side against the current Parameters and throws ArgumentException at
        /// the first failure. The root value from CalculatedSnatool and the tip thickness from
        /// snaans at Da2 must both be at least 0.03. A NaN fails every &lt; comparison, so it gets
        /// past the threshold checks and reaches the IsInvalid checks.
        /// </summary>
        private void GearCheck()
        {
            int n = Parameters.Z2;
            double mn = Parameters.Mn;
            double an = Parameters.AlphaN;
            double beta = Parameters.Beta;
            double x = Parameters.X2;
            double df = Parameters.Df2;
            double da = Parameters.Da2;
            double b = Parameters.B2;
            double sn = Global.Algorithm.CalculatedSnatool(n, mn, an, beta, x, df, out _);
            double snTop = Global.Algorithm.snaans(n, mn, beta, an, x, da);
            if (df > da)
            {
                throw new ArgumentException("外啮合的齿顶圆不能小于齿根圆");
            }
            if (snTop < 0.03)
            {
                throw new ArgumentException("齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (sn < 0.03)
            {
                throw new ArgumentException("齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snTop.IsInvalid())
            {
                throw new ArgumentException("齿轮参数错误，请重新校核参数");
            }
            if (sn.IsInvalid())
            {
                throw new ArgumentException("齿轮参数错误，请重新校核参数");
            }
            if (b <= 0.03)
            {
                throw new ArgumentException("齿宽设置有误，请重新校核参数");
            }
        }
        /// <summary>
        /// Checks the worm in the axial section. Tip thickness is Sx1Real - 2 * Ha1 * tan(AlphaX),
        /// and the root gap is pi * Mx minus (Sx1Real + 2 * Hf1 * tan(AlphaX)). For Mx = 2, Sx1Real
        /// = pi, Ha1 = 2 and Hf1 = 2.5 at 20°, these come to 1.686 and 1.322.
        /// </summary>
        private void WormZACheck()
        {
            double modu = Parameters.Mx;
            double df = Parameters.Df1;
            double da = Parameters.Da1;
            double sn = Parameters.Sx1Real;
            double ha = Parameters.Ha1;
            double an = Parameters.AlphaX;
            double hf = Parameters.Hf1;
            double snTop = sn - ha * Math.Tan(an * Math.PI / 180) * 2;
            double sn1 = Math.PI * modu - (sn + hf * Math.Tan(an * Math.PI / 180) * 2);
            double b = Parameters.B1;
            if (df < 0.01)
            {
                throw new ArgumentException("蜗杆齿根圆小于0.01，无法绘制3D");
            }
            if (df > da)
            {
                throw new ArgumentException("外啮合的齿顶圆不能小于齿根圆");
            }
            if (snTop < 0.03)
            {
                throw new ArgumentException("齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (sn1 < 0.03)
            {
                throw new ArgumentException("齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snTop.IsInvalid())
            {
                throw new ArgumentException("齿轮参数错误，请重新校核参数");
            }
            if (sn1.IsInvalid())
            {
                throw new ArgumentException("齿轮参数错误，请重新校核参数");
            }
            if (b <= 0.03)
            {
                throw new ArgumentException("齿宽设置有误，请重新校核参数");
            }
        }
        /// <summary>
        /// Runs the conversion again, then takes the out value of CalculatedSnatool (the one
        /// GearCheck discards) and caps it at 0.38 * mn.
        /// </summary>
        private void CalculateRf()
        {
            ConversionParameter();
            int n = Parameters.Z2;
            double mn = Parameters.Mn;
            double an = Parameters.AlphaN;
            double beta = Parameters.Beta;
            double x = Parameters.X2;
            double df = Parameters.Df2;
            Global.Algorithm.CalculatedSnatool(n, mn, an, beta, x, df, out double sn);
            double rf2 = Math.Min(0.38 * mn, sn);
            // Rounds to two decimals with the same nearest-value rule used for k. For example,
            // 0.8734 becomes 87.34, its ceiling 88 is more than 0.5 above, so the result is 87,
            // stored as 0.87.
            double rf = Math.Ceiling(rf2 * 100);
            if (rf - rf2 * 100 > 0.5)
            {
                rf--;
            }

            rf = rf / 100;
            Parameters.Rf2 = rf;
        }
        /// <summary>
        /// Order matters: the conversion comes first so that the checks see the derived diameters.
        /// Rf2 is written only if neither check throws.
        /// </summary>
        public void CheckParameters()
        {
            ConversionParameter();
            GearCheck();
            WormZACheck();

            CalculateRf();
        }
    }
}
