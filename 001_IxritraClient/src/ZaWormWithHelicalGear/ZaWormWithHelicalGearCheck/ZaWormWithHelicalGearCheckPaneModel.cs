/*
 * Converts between the different ways of giving the dimensions of a ZA worm and the helical gear
 * it drives, then runs the check calculations on the result. Six option indices pick which value
 * in each related group is the input. They are loaded from application settings and saved back
 * there. ConversionParameter derives the rest of each group and writes it into Parameters. Check
 * calls ConversionParameter first, passes the completed values to the Algorithm check, geometric
 * and efficiency routines, stores each output back on Parameters and ends with the BetaOffset
 * difference. The private *toall helpers do the gear-tooth conversions and expect their angles in
 * degrees.
 */
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Properties;
using System;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using System.Dynamic;
using Newtonsoft.Json;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using ModuleNames = Ixritra.Shared.NetStandard.Enumerations.ModuleNames;
using Ixritra.Client.Global.Extensions;
using Microsoft.Win32;
using NLog;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;

namespace Ixritra.Client.ZaWormWithHelicalGear.ZaWormWithHelicalGearCheck
{
    public class ZaWormWithHelicalGearCheckPaneModel : PaneModel<ZaWormWithHelicalGearParameters>
    {
        /// <summary>
        /// The options are set through their setters, so a negative value stored in settings leaves
        /// that option at 0.
        /// </summary>
        public ZaWormWithHelicalGearCheckPaneModel(ZaWormWithHelicalGearParameters parameters) : base(parameters)
        {
            Option0 = Settings.Default.ZaWormWithHelicalGearCheckPaneOption0;
            Option1 = Settings.Default.ZaWormWithHelicalGearCheckPaneOption1;
            Option2 = Settings.Default.ZaWormWithHelicalGearCheckPaneOption2;
            Option3 = Settings.Default.ZaWormWithHelicalGearCheckPaneOption3;
            Option4 = Settings.Default.ZaWormWithHelicalGearCheckPaneOption4;
            Option5 = Settings.Default.ZaWormWithHelicalGearCheckPaneOption5;
        }

        /// <summary>
        /// Only a call with disposing true writes the six options back and saves settings, so the
        /// chosen input modes carry over to the next session.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Settings.Default.ZaWormWithHelicalGearCheckPaneOption0 = Option0;
                Settings.Default.ZaWormWithHelicalGearCheckPaneOption1 = Option1;
                Settings.Default.ZaWormWithHelicalGearCheckPaneOption2 = Option2;
                Settings.Default.ZaWormWithHelicalGearCheckPaneOption3 = Option3;
                Settings.Default.ZaWormWithHelicalGearCheckPaneOption4 = Option4;
                Settings.Default.ZaWormWithHelicalGearCheckPaneOption5 = Option5;

                Settings.Default.Save();
            }

            base.Dispose(disposing);
        }

        private int _option0;
        /// <summary>
        /// Picks the worm addendum input in ConversionParameter: 0 uses HaStar1, 1 uses Ha1, 2 uses
        /// Da1. The setter silently ignores negatives, and a value past the last case makes
        /// ConversionParameter throw ArgumentOutOfRangeException.
        /// </summary>
        public int Option0
        {
            get { return _option0; }
            set { if (value >= 0) _option0 = value; }
        }

        private int _option1;
        /// <summary>
        /// Picks the worm root input: 0 uses HfStar1, 1 uses Hf1, 2 uses Df1.
        /// </summary>
        public int Option1
        {
            get { return _option1; }
            set { if (value >= 0) _option1 = value; }
        }

        private int _option2;
        /// <summary>
        /// 0 derives Sx1Real from X1; 1 derives X1 from Sx1Real.
        /// </summary>
        public int Option2
        {
            get { return _option2; }
            set { if (value >= 0) _option2 = value; }
        }

        private int _option3;
        /// <summary>
        /// 0 derives Da2 from HaStar2; 1 derives HaStar2 from Da2.
        /// </summary>
        public int Option3
        {
            get { return _option3; }
            set { if (value >= 0) _option3 = value; }
        }

        private int _option4;
        /// <summary>
        /// 0 derives Df2 and CnStar2 from HfStar2; 1 derives HfStar2 and Df2 from HaStar2 plus
        /// CnStar2; 2 derives HfStar2 and CnStar2 from Df2.
        /// </summary>
        public int Option4
        {
            get { return _option4; }
            set { if (value >= 0) _option4 = value; }
        }

        private int _option5;
        /// <summary>
        /// Picks which gear tooth-thickness value drives the rest: 0 is X2, 1 is Wk2 with K2, 2 is
        /// M2 with Dp2, 3 is Sn2, 4 is St2.
        /// </summary>
        public int Option5
        {
            get { return _option5; }
            set { if (value >= 0) _option5 = value; }
        }


        
        
        /// <summary>
        /// Xn->All
        /// </summary>
        private void Xntoall(double z, double an, double bety, double mn, double hax, double xn, out double k, out double wk, out double sn, out double st, out double dp1, out double m1)
        {
            // Angles arrive in degrees and are converted to radians here, so callers must not
            // convert them first.
            double pi = 3.141592653589793;
            an = an * pi / 180;
            bety = bety * pi / 180;
            
            // Re is the transverse module, so Re*z is the pitch diameter; adding the addendum
            // factor and shift gives the tip diameter da1 that is passed to dpauto.
            double Re = mn / Math.Cos(bety);
            double yn_st = 0;
            double ha1 = (hax + xn - yn_st) * mn;
            double da1 = Re * z + 2 * ha1;
            // Transverse pressure angle from the normal one; with beta 0 it equals an.
            double alpht_a = Math.Atan(Math.Tan(an) / Math.Cos(bety));

            double inv_an = Math.Tan(an) - an;
            double inv_alpht = Math.Tan(alpht_a) - alpht_a;

            //K
            double k1;
            // The involute ratio gives the virtual tooth count; with beta 0 it is exactly z.
            k1 = z * inv_alpht / inv_an;
            // Span tooth-count estimate: for z 20, an 20°, beta 0 and xn 0 it is 20·0.349/π + 0.5
            // ≈ 2.72.
            k1 = (k1) * Math.Acos(k1 * Math.Cos(an) / (k1 + 2 * xn)) / pi + 0.5;
            // Taking the ceiling and stepping back when it is more than 0.5 above rounds to the
            // nearest whole number, halves up: 2.72 gives 3, 3.3 gives 3, 3.5 gives 4.
            k = Math.Ceiling(k1);
            if ((k - k1) > 0.5)
            {
                k = k - 1;
            }
            //wk
            wk = Algorithm.xtowk(xn, an, bety, z, k, mn);

            //sn
            sn = 0.5 * pi * mn + 2 * xn * Math.Tan(an) * mn;
            //st
            st = sn / Math.Cos(bety);

            //dp
            double d = 1.0;//sx1/mn

            // d is fixed at 1; m1 is then computed by xtom for the dp1 returned here.
            dp1= Algorithm.dpauto(z, an, d, xn, mn, da1, bety);
            //m1
            m1 = Algorithm.xtom(bety, an, mn, z, xn, d , dp1);

            // Normal thickness is half the normal pitch plus the shift term, so mn 2 and xn 0 give
            // 3.1416, and st = sn/cos(beta). Only sn and st pass through
            // CalculationAccuracyFunction; k, wk, dp1 and m1 are returned as the routines give
            // them.
            sn = Algorithm.CalculationAccuracyFunction(sn);
            st = Algorithm.CalculationAccuracyFunction(st);
        }

        /// <summary>
        /// Wk->All
        /// </summary>
        private void Wktoall(double z, double an, double bety, double mn, double k, double wk, double hax, out double xn, out double sn, out double st, out double dp1, out double m1)
        {
            // Unlike the other helpers, k is taken as given and not recomputed, so the Wk2 input
            // must match the K2 already set.
            double pi = 3.141592653589793;
            bety = bety * pi / 180;
            an = an * pi / 180;
            // xn is recovered from the span measurement, then reused for the tip diameter,
            // thicknesses and pin values the same way as in Xntoall.
            xn = Algorithm.wktox(an, bety, mn, wk, z, k);

            //da1
            double ha1 = (hax + xn) * mn;
            double re1 = mn / Math.Cos(bety);
            double da1 = re1 * z + 2 * ha1;

            //sn
            sn = pi / 2.0 * mn + 2 * xn * Math.Tan(an) * mn;
            //st
            st = sn / Math.Cos(bety);

            //dp
            double d = 1.0;//sx1/mn

            dp1 = Algorithm.dpauto(z, an, d, xn, mn, da1, bety);
            //m1
            m1 = Algorithm.xtom(bety, an, mn, z, xn, d, dp1);

            sn = Algorithm.CalculationAccuracyFunction(sn);
            st = Algorithm.CalculationAccuracyFunction(st);
        }

        /// <summary>
        /// M1->All
        /// </summary>
        private void Mtoall(double z, double an, double bety, double mn, double dp, double m, out double xn, out double k, out double wk, out double sn, out double st)
        {
            //xn
            double d = 1.0;// sx1 / mn
            // Degrees to radians, as in the other helpers.
            double pi = 3.141592653589793;
            an = an * pi / 180;
            bety = bety * pi / 180;

            double alpht_a = Math.Atan(Math.Tan(an) / Math.Cos(bety));

            double inv_an = Math.Tan(an) - an;
            double inv_alpht = Math.Tan(alpht_a) - alpht_a;

            // The shift comes from the measurement over pins m for pin size dp. k and wk then
            // follow from that shift as in Xntoall; dp and m are inputs and are not returned.
            xn = Algorithm.mtox(m, dp, z, d, mn, an, bety);
            
            double t1 = z * inv_alpht / inv_an;
            //K
            t1 = (t1) * Math.Acos(t1 * Math.Cos(an) / (t1 + 2 * xn)) / pi + 0.5;
            // Same round-to-nearest step as in Xntoall.
            k = Math.Ceiling(t1);
            if ((k - t1) > 0.5)
            {
                k = k - 1;
            }
            //wk
            wk = Algorithm.xtowk(xn, an, bety, z, k, mn);

            //sn
            sn = 0.5 * pi * mn + 2 * xn * Math.Tan(an) * mn;
            //st
            st = sn / Math.Cos(bety);

            // Only the thicknesses pass through CalculationAccuracyFunction here.
            sn = Algorithm.CalculationAccuracyFunction(sn);
            st = Algorithm.CalculationAccuracyFunction(st);
        }

        /// <summary>
        /// SX2Real->All
        /// </summary>
        private void Sntoall(double z, double an, double bety, double mn, double hax, out double dp1, out double m1, out double xn, out double k, out double wk, double sn, out double st)
        {
            //xn
            double pi = 3.141592653589793;
            an = an * pi / 180;
            bety = bety * pi / 180;



            double alpht_a = Math.Atan(Math.Tan(an) / Math.Cos(bety));
            double re = mn / Math.Cos(bety);
            double inv_an = Math.Tan(an) - an;
            double inv_alpht = Math.Tan(alpht_a) - alpht_a;

            // Inverts the thickness formula, xn = (sn − π·mn/2)/(2·mn·tan an); sn 3.1416 with mn 2
            // gives xn 0.
            xn = (sn - 0.5 * pi * mn) * 0.5 / (Math.Tan(an) * mn);
            // The shift passes through CalculationAccuracyFunction before k, wk and the pin values
            // are worked out, so they all use the adjusted value.
            xn = Algorithm.CalculationAccuracyFunction(xn);
            double t1 = z * inv_alpht / inv_an;
            //K
            t1 = (t1) * Math.Acos(t1 * Math.Cos(an) / (t1 + 2 * xn)) / pi + 0.5;
            k = Math.Ceiling(t1);
            if ((k - t1) > 0.5)
            {
                k = k - 1;
            }
            //wk
            wk = Algorithm.xtowk(xn, an, bety, z, k, mn);

            //st
            st = sn / Math.Cos(bety);
            //da1
            double d1 = 1.0;
            // re1 holds the tip diameter passed to dpauto, built the same way as da1 in Xntoall.
            double ha1 = (hax + xn) * mn;
            double re1 = re * z + 2 * ha1;

            dp1 = Algorithm.dpauto(z, an, d1, xn, mn, re1, bety);
            m1 = Algorithm.xtom(bety, an, mn, z, xn, d1, dp1);

            st = Algorithm.CalculationAccuracyFunction(st);
        }

        /// <summary>
        /// st->All
        /// </summary>
        private void Sttoall(double z, double an, double bety, double mn, double hax, out double dp1, out double m1, out double xn, out double k, out double wk, out double sn, double st)
        {
            //xn
            double pi = 3.141592653589793;
            an = an * pi / 180;
            bety = bety * pi / 180;
            // The normal thickness is recovered first as sn = st·cos(beta), and the rest follows
            // the Sntoall path; st is an input and is not rewritten.
            sn = st * Math.Cos(bety);
            sn = Algorithm.CalculationAccuracyFunction(sn);




            double alpht_a = Math.Atan(Math.Tan(an) / Math.Cos(bety));
            double re = mn / Math.Cos(bety);
            double inv_an = Math.Tan(an) - an;
            double inv_alpht = Math.Tan(alpht_a) - alpht_a;

            xn = (sn - 0.5 * pi * mn) * 0.5 / (Math.Tan(an) * mn);
            xn = Algorithm.CalculationAccuracyFunction(xn);
            double t1 = z * inv_alpht / inv_an;
            //K
            t1 = (t1) * Math.Acos(t1 * Math.Cos(an) / (t1 + 2 * xn)) / pi + 0.5;
            k = Math.Ceiling(t1);
            if ((k - t1) > 0.5)
            {
                k = k - 1;
            }
            //wk
            wk = Algorithm.xtowk(xn, an, bety, z, k, mn);

            //da1
            double d1 = 1.0;
            double ha1 = (hax + xn) * mn;
            double re1 = re * z + 2 * ha1;

            dp1 = Algorithm.dpauto(z, an, d1, xn, mn, re1, bety);
            m1 = Algorithm.xtom(bety, an, mn, z, xn, d1, dp1);
        }
        
        /// <summary>
        /// 参数转换
        /// </summary>
        private void ConversionParameter()
        {

        #region 计算加载齿轮参数

            // c multiplies every clearance term below and is 0 here, so heights reduce to factor
            // times Mn; for example HaStar1 1 with Mn 2 gives Ha1 2.
            int c = 0;
            //砂轮齿形角度
            double mx = Parameters.Mx;
            // Only the worm axial angle is converted here; AlphaN and Beta stay in degrees because
            // the *toall helpers convert them.
            double ax = Parameters.AlphaX * Math.PI / 180;
            double mn = Parameters.Mn;

            //sx1
            double sx1 = Parameters.Sx1Real;

            //ha1star  ha1  x1（xn）   da1 dp1 m1
            double ha1star = Parameters.HaStar1;
            double ha1 = Parameters.Ha1;
            double da1 = Parameters.Da1;
            double d1 = Parameters.D1;

            // Worm thread thickness and shift are tied by one formula; Option2 decides which side
            // is the input.
            switch (Option2)
            {
                case 0:
                    // The worm shift x1 thickens the thread, e.g. mx = 2 and x1 = 0 give half the
                    // axial pitch, 3.1416.
                    sx1 = 0.5 * Math.PI * mx + 2 * Parameters.X1 * Math.Tan(ax) * mn;
                    Parameters.Sx1Real = Algorithm.CalculationAccuracyFunction(sx1);
                    break;
                case 1:
                    // Inverse of case 0, solving the same formula for the shift.
                    double x1 = (sx1 - 0.5 * Math.PI * mx) * 0.5 / (Math.Tan(ax) * mn);
                    Parameters.X1 = Algorithm.CalculationAccuracyFunction(x1);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // Exactly one of HaStar1, Ha1 and Da1 is the input, and the other two are written
            // back, with Da1 = D1 + 2·Ha1; for example D1 40 and Ha1 2 give 44.
            switch (Option0)
            {
                case 0:
                    ha1 = Algorithm.CalculationAccuracyFunction(ha1star * mn + c * mn);
                    da1 = Algorithm.CalculationAccuracyFunction(d1 + 2 * ha1);
                    Parameters.Ha1 = ha1;
                    Parameters.Da1 = da1;
                    break;
                case 1:
                    ha1star = Algorithm.CalculationAccuracyFunction((ha1 - c * mn) / mn);
                    da1 = Algorithm.CalculationAccuracyFunction(d1 + 2 * ha1);
                    Parameters.HaStar1 = ha1star;
                    Parameters.Da1 = da1;
                    break;
                case 2:
                    ha1 = Algorithm.CalculationAccuracyFunction((da1 - d1) * 0.5);
                    ha1star = Algorithm.CalculationAccuracyFunction((ha1 - c * mn) / mn);
                    Parameters.HaStar1 = ha1star;
                    Parameters.Ha1 = ha1;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }


            //hf1star  hf1 dfw1
            double hf1star = Parameters.HfStar1;
            double hf1 = Parameters.Hf1;
            double df1 = Parameters.Df1;
            // The root uses the same scheme with Df1 = D1 − 2·Hf1; for example D1 40, HfStar1 1.25
            // and Mn 2 give Hf1 2.5 and Df1 35.
            switch (Option1)
            {
                case 0:
                    hf1 = Algorithm.CalculationAccuracyFunction(hf1star * mn - c * mn);
                    df1 = Algorithm.CalculationAccuracyFunction(d1 - 2 * hf1);
                    
                    Parameters.Hf1 = hf1;
                    Parameters.Df1 = df1;
                    break;
                case 1:
                    hf1star = Algorithm.CalculationAccuracyFunction((hf1 + c * mn) / mn);
                    df1 = Algorithm.CalculationAccuracyFunction(d1 - 2 * hf1);
                    Parameters.HfStar1 = hf1star;
                    Parameters.Df1 = df1;
                    break;
                case 2:
                    hf1 = Algorithm.CalculationAccuracyFunction((d1 - df1) * 0.5);
                    hf1star = Algorithm.CalculationAccuracyFunction((hf1 + c * mn) / mn);
                    Parameters.HfStar1 = hf1star;
                    Parameters.Hf1 = hf1;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

        #endregion


        #region 计算被加工齿轮参数

            //z2 αn betan sx2 k2 wk2 sn2，sn2*
            int z2 = Parameters.Z2;
            double an = Parameters.AlphaN;
            double bety = Parameters.Beta;
            double sx2 = Parameters.X2;
            double k2 = Parameters.K2;
            double wk2 = Parameters.Wk2;
            double sn2 = Parameters.Sn2;
            double st2 = Parameters.St2;
            double dp2 = Parameters.Dp2;
            double m2 = Parameters.M2;
            double da2 = Parameters.Da2;
            double df2 = Parameters.Df2;
            double ha2star = Parameters.HaStar2;
            double hf2star = Parameters.HfStar2;

            // Beta is converted here only for re; the helpers below receive the degree value.
            double bety_rad = bety * Math.PI / 180;
            double re = mn / Math.Cos(bety_rad);
            // Runs before the tip and root switches because the helpers may rewrite sx2 through
            // their out parameters, and those switches must use the new shift.
            switch (Option5)
            {
                case 0:
                    // The helpers' tip diameter uses an addendum factor of 1 here, not HaStar2.
                    Xntoall(z2, an, bety, mn, 1, sx2, out k2, out wk2, out sn2, out st2, out dp2, out m2);
                    // The cast only drops the fraction, and k is already whole after the rounding
                    // in the helper.
                    Parameters.K2 = (int)k2;
                    Parameters.Wk2 = wk2;
                    Parameters.Dp2 = dp2;
                    Parameters.M2 = m2;
                    Parameters.Sn2 = sn2;
                    Parameters.St2 = st2;
                    break;
                case 1:
                    Wktoall(z2, an, bety, mn, k2, wk2, 1, out sx2, out sn2, out st2, out dp2, out m2);
                    Parameters.X2 = sx2;
                    Parameters.Dp2 = dp2;
                    Parameters.M2 = m2;
                    Parameters.Sn2 = sn2;
                    Parameters.St2 = st2;
                    break;
                case 2:
                    // Dp2 and M2 are inputs in this case and stay as stored.
                    Mtoall(z2, an, bety, mn, dp2, m2, out sx2, out k2, out wk2, out sn2, out st2);
                    Parameters.X2 = sx2;
                    Parameters.K2 = (int)k2;
                    Parameters.Wk2 = wk2;
                    Parameters.Sn2 = sn2;
                    Parameters.St2 = st2;
                    break;
                case 3:
                    Sntoall(z2, an, bety, mn, 1, out dp2, out m2, out sx2, out k2, out wk2, sn2, out st2);
                    Parameters.X2 = sx2;
                    Parameters.K2 = (int)k2;
                    Parameters.Wk2 = wk2;
                    Parameters.Dp2 = dp2;
                    Parameters.M2 = m2;
                    Parameters.St2 = st2;
                    break;
                case 4:
                    Sttoall(z2, an, bety, mn, 1,out dp2, out m2, out sx2, out k2, out wk2,out sn2, st2);
                    Parameters.X2 = sx2;
                    Parameters.K2 = (int)k2;
                    Parameters.Wk2 = wk2;
                    Parameters.Dp2 = dp2;
                    Parameters.M2 = m2;
                    Parameters.Sn2 = sn2;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // Case 0 example: Mn 2, Beta 0, Z2 20, HaStar2 1 and X2 0 give re 2 and Da2 40 + 4 =
            // 44; case 1 turns 44 back into HaStar2 1.
            switch (Option3)
            {
                case 0:
                    double ha2 = (ha2star + sx2) * mn;
                    da2 = re * z2 + 2 * ha2;
                    da2 = Algorithm.CalculationAccuracyFunction(da2);
                    Parameters.Da2 = da2;
                    break;
                case 1:
                    ha2star = (da2 - re * z2) * 0.5 / mn - sx2;
                    ha2star = Algorithm.CalculationAccuracyFunction(ha2star);
                    Parameters.HaStar2 = ha2star;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // Reads Parameters.HaStar2 directly, so an Option3 case 1 update made just above is
            // already in effect.
            switch (Option4)
            {

                case 0:
                    // With HfStar2 1.25 on the same gear, Hf2 is 2.5, Df2 is 35, and CnStar2
                    // becomes 1.25 − 1 = 0.25.
                    double hf2 = (hf2star - sx2) * mn;
                    df2 = re * z2 - 2 * hf2;
                    df2 = Algorithm.CalculationAccuracyFunction(df2);
                    Parameters.Df2 = df2;
                    Parameters.CnStar2 = Parameters.HfStar2 - Parameters.HaStar2;
                    break;
                case 1:
                    // The clearance factor is kept, and the root factor is rebuilt from it.
                    hf2star = Parameters.HaStar2 + Parameters.CnStar2;
                    hf2 = (hf2star - sx2) * mn;
                    df2 = re * z2 - 2 * hf2;
                    hf2star = Algorithm.CalculationAccuracyFunction(hf2star);
                    df2 = Algorithm.CalculationAccuracyFunction(df2);
                    Parameters.Df2 = df2;
                    Parameters.HfStar2 = hf2star;
                    break;
                case 2:
                    // Inverse of case 0: Df2 35 on that gear gives Hf2 2.5 and HfStar2 1.25.
                    hf2 = (re * z2 - df2) * 0.5;
                    hf2star = hf2 / mn + sx2;
                    hf2star = Algorithm.CalculationAccuracyFunction(hf2star);
                    Parameters.HfStar2 = hf2star;
                    Parameters.CnStar2 = hf2star - Parameters.HaStar2;

                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

        #endregion
        
        }
        public void Check()
        {
            // ConversionParameter throws for an out-of-range option, so Check stops before any
            // result is written.
            ConversionParameter();

            #region 输入参数

            //齿轮插齿刀有关参数
            double z1 = Parameters.Z1;
            double d1 = Parameters.D1;
            double mx = Parameters.Mx;
            double alpha2 = Parameters.AlphaX;
            double sx1 = Parameters.Sx1Real;
            double ha1 = Parameters.Ha1;
            double hf1 = Parameters.Hf1;

            double z2 = Parameters.Z2;
            double mn = Parameters.Mn;
            double alpha1 = Parameters.AlphaN;
            double Beta = Parameters.Beta;
            double a_star = Parameters.APrime;
            double d2 = Parameters.Da2;
            double df2 = Parameters.Df2;
            double deta_2 = Parameters.X2;
            double N1 = Parameters.N1;

            // The angles are stored in degrees on Parameters and go to the Algorithm routines in
            // radians.
            double q_rad = Beta * Math.PI / 180; //el->2.30e

            double alpha1_rad = alpha1 * Math.PI / 180;//el->2.28b

            double alpha2_rad = alpha2 * Math.PI / 180;//el->2.28c

            #endregion

            #region 计算结果

            double q1;
            double d1_star;
            double gam_star;
            double gamma_star;
            double sa1;
            double sc1;
            double dp1;
            double m1;
            double B1;
            double d2_Prime;
            double ha2;
            double hf2;
            double sa2;
            double B2;

            // The d2 passed here is Da2 and deta_2 is X2, and either may just have been rewritten
            // by ConversionParameter.
            Algorithm.ZaWormGearCheck(z1, d1,
                mx, alpha2_rad, sx1, ha1, hf1,
                z2, mn, alpha1_rad, q_rad, a_star,
                d2, df2, deta_2,
                out q1, out d2_Prime, out d1_star,
                out gam_star, out gamma_star, out sa1, out sc1,
                out dp1, out m1, out B1,
                out ha2, out hf2, out sa2, out B2);

            Parameters.Q1 = q1;
            Parameters.D1Prime = d1_star;
            // These two angle outputs come back in radians and are stored in degrees; the other
            // outputs are stored as returned.
            Parameters.Gama = Algorithm.CalculationAccuracyFunction(gam_star * 180 / Math.PI);
            Parameters.GamaPrime = Algorithm.CalculationAccuracyFunction(gamma_star * 180 / Math.PI);
            Parameters.Sa1 = sa1;
            Parameters.Sc1 = sc1;
            Parameters.Dp1 = dp1;
            Parameters.M1 = m1;
            Parameters.B1 = B1;
            // The returned d2_Prime is stored as D2.
            Parameters.D2 = d2_Prime;
            Parameters.Ha2 = ha2;
            Parameters.Hf2 = hf2;
            Parameters.Sa2 = sa2;
            Parameters.B2 = B2;

            #endregion

            #region 3D校核

            // The geometric check takes the worm tip and root diameters from ConversionParameter,
            // along with the gear's Da2 and Df2.
            double d1_wc = Parameters.Da1;
            double df_wc = Parameters.Df1;

            

            double EpsilonA;
            double Interference;
            double Cn1;
            double Cn2;
            double Jt;

            Algorithm.ZaWormGeometricCheck(z1, z2, mn,
                alpha1_rad, q_rad, d1_wc, d2, df_wc, df2, a_star,
                d1, sx1, deta_2, out EpsilonA, out Interference,
                out Cn1, out Cn2, out Jt);

            Parameters.EpsilonA = EpsilonA;
            Parameters.Interference = Interference;
            Parameters.Cn1 = Cn1;
            Parameters.Cn2 = Cn2;
            Parameters.Jt = Jt;

            #endregion

            #region 效率计算

            double Vs;
            double VsPrime;
            double DrivingEfficiency;
            double DrivenEfficiency;
            // Efficiency uses the worm speed N1, the diameter D1, the D1Prime value from the first
            // check and the helix angle.
            Algorithm.ZawormEfficiencyCalculation(N1, d1, d1_star, q_rad, out Vs, out VsPrime, out DrivingEfficiency, out DrivenEfficiency);

            Parameters.Vs = Vs;
            Parameters.VsPrime = VsPrime;
            Parameters.DrivingEfficiency = DrivingEfficiency;
            Parameters.DrivenEfficiency = DrivenEfficiency;

            #endregion

            #region BetaOffset

            // Transverse pressure angle of the gear.
            double gamma_2 = Math.Atan(Math.Tan(alpha1_rad) / Math.Cos(q_rad));
            double d2_Prime2 = (mn / Math.Cos(q_rad)) * Math.Cos(gamma_2);
            double d2_Prime1 = (mx * Math.Cos(alpha2_rad));

            // Compares (Mn/cos Beta)·cos of that angle with Mx·cos(AlphaX); for example Mn = Mx =
            // 2, Beta 0 and both angles 20° give 1.879 each and an offset of 0.
            double BetaOffset = Math.Abs(d2_Prime2 - d2_Prime1);
            BetaOffset = Algorithm.CalculationAccuracyFunction(BetaOffset);
            Parameters.BetaOffset = BetaOffset;
            #endregion
        }
    }
}
