/*
 * Holds the pane state for modelling a ZA worm paired with a helical gear. Six integer options,
 * kept across sessions in application settings, tell ConversionParameter which value in each
 * parameter group the user entered; it derives the rest of that group from it and writes the
 * results back into Parameters. CheckParameters runs that conversion, then the gear check, then
 * the worm check, then recomputes Rf2. Each check therefore sees derived values, and a failed
 * check stops the run before Rf2 changes. The five gear converters share one path: convert degrees
 * to radians, get the shift xn, then derive the span count, span width, tooth thicknesses and
 * over-pin values from it.
 */
namespace Ixritra.Client.ThreeD.ZaWormWithHelicalGear3DModeling
{
    using System;
    using Properties;
    using Global;
    using Global.Extensions;
    using Global.Interfaces;
    using Global.Models;
    using Gui.Mvvm;

    public class ZaWormWithHelicalGear3DModelingPaneModel : PaneModel<ZaWormWithHelicalGearParameters>
    {
        /// <summary>
        /// Each option is a zero-based choice index read by a switch in ConversionParameter. A
        /// value with no matching case makes that switch throw ArgumentOutOfRangeException.
        /// </summary>
        private int _option0;
        private int _option1;
        private int _option2;
        private int _option3;
        private int _option4;
        private int _option5;

        /// <summary>
        /// Options are restored from the saved settings. Because the setters reject negative
        /// values, a negative stored value leaves that option at 0.
        /// </summary>
        public ZaWormWithHelicalGear3DModelingPaneModel(ZaWormWithHelicalGearParameters parameters) : base(parameters)
        {
            Option0 = Settings.Default.ZaWormWithHelicalGear3DModelingPaneOption0;
            Option1 = Settings.Default.ZaWormWithHelicalGear3DModelingPaneOption1;
            Option2 = Settings.Default.ZaWormWithHelicalGear3DModelingPaneOption2;
            Option3 = Settings.Default.ZaWormWithHelicalGear3DModelingPaneOption3;
            Option4 = Settings.Default.ZaWormWithHelicalGear3DModelingPaneOption4;
            Option5 = Settings.Default.ZaWormWithHelicalGear3DModelingPaneOption5;
        }

        /// <summary>
        /// Options are written back and the settings saved only when disposing is true, so a
        /// finalizer-style call persists nothing. The base class is disposed afterwards in both
        /// cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Settings.Default.ZaWormWithHelicalGear3DModelingPaneOption0 = Option0;
                Settings.Default.ZaWormWithHelicalGear3DModelingPaneOption1 = Option1;
                Settings.Default.ZaWormWithHelicalGear3DModelingPaneOption2 = Option2;
                Settings.Default.ZaWormWithHelicalGear3DModelingPaneOption3 = Option3;
                Settings.Default.ZaWormWithHelicalGear3DModelingPaneOption4 = Option4;
                Settings.Default.ZaWormWithHelicalGear3DModelingPaneOption5 = Option5;
                Settings.Default.Save();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every option setter silently ignores negative values and keeps the previous one. For
        /// example, if Option0 is 2, setting it to -1 leaves it at 2.
        /// </summary>
        public int Option0
        {
            get { return _option0; }
            set { if (value >= 0) _option0 = value; }
        }

        public int Option1
        {
            get { return _option1; }
            set { if (value >= 0) _option1 = value; }
        }

        public int Option2
        {
            get { return _option2; }
            set { if (value >= 0) _option2 = value; }
        }

        public int Option3
        {
            get { return _option3; }
            set { if (value >= 0) _option3 = value; }
        }

        public int Option4
        {
            get { return _option4; }
            set { if (value >= 0) _option4 = value; }
        }

        public int Option5
        {
            get { return _option5; }
            set { if (value >= 0) _option5 = value; }
        }

        /// <summary>
        /// Derives every gear quantity from a given shift xn. Angles arrive in degrees, and hax is
        /// the tip height factor; ConversionParameter always passes 1.
        /// </summary>
        private void Xntoall(double z, double an, double bety, double mn, double hax, double xn,
            out double k, out double wk, out double sn, out double st, out double dp1, out double m1)
        {
            double PI = Math.PI;
            // From here on an and bety are in radians, and the Algorithm calls below receive them
            // in that form.
            an = (an * PI) / 180;
            bety = (bety * PI) / 180;
            double mnp = mn / Math.Cos(bety);
            double cn = 0;
            // cn is fixed at 0, so dap is (hax + xn) * mn and dt is the tip diameter. For example,
            // mn=2, bety=0, z=30, hax=1 and xn=0.5 give dap=3 and dt=60+6=66.
            double dap = (hax + xn - cn) * mn;
            double dt = mnp * z + 2 * dap;
            // alphatx is the transverse pressure angle. The ratio of its involute to the involute
            // of the normal angle scales z into z1, which is used for the span count.
            double alphatx = Math.Atan(Math.Tan(an) / Math.Cos(bety));
            double invalphatx = Math.Tan(an) - an;
            double invalphatxa = Math.Tan(alphatx) - alphatx;
            double z1 = z * invalphatxa / invalphatx;
            // The span count estimate is rounded half up by taking the ceiling and stepping back
            // when that overshoots by more than 0.5. For example, 3.4 gives ceiling 4, and since
            // 4-3.4=0.6 it becomes 3; 3.5 gives 4, and since the gap is exactly 0.5 it stays 4.
            double dummyK = z1 * Math.Acos(z1 * Math.Cos(an) / (z1 + 2 * xn)) / PI + 0.5;
            k = Math.Ceiling(dummyK);
            if (k - dummyK > 0.5)
            {
                k = k - 1;
            }
            wk = Algorithm.xtowk(xn, an, bety, z, k, mn);
            // Normal tooth thickness is (pi/2 + 2 xn tan an) * mn. For example, mn=2, an=20
            // degrees and xn=0.5 give 3.1416+0.728, about 3.870; with xn=0 it is pi*mn.
            sn = 0.5 * PI * mn + 2 * xn * Math.Tan(an) * mn;
            st = sn / Math.Cos(bety);
            // The table dimension is fixed at 1 for both the over-pin diameter and the
            // measurement.
            double DimensionsOfTable = 1;
            dp1 = Algorithm.dpauto(z, an, DimensionsOfTable, xn, mn, dt, bety);
            m1 = Algorithm.xtom(bety, an, mn, z, xn, DimensionsOfTable, dp1);
            // Only sn and st go through CalculationAccuracyFunction, and only at the end. wk, dp1
            // and m1 are returned exactly as the Algorithm calls produce them.
            sn = Algorithm.CalculationAccuracyFunction(sn);
            st = Algorithm.CalculationAccuracyFunction(st);
        }

        /// <summary>
        /// Recovers xn from the span width wk over the given span count k. k is an input here and
        /// is not recomputed. The tip diameter passed to dpauto is built as in Xntoall, without the
        /// cn term.
        /// </summary>
        private void Wktoall(double z, double an, double bety, double mn, double k, double wk, double hax,
            out double xn, out double sn, out double st, out double dp1, out double m1)
        {
            bety = (bety * Math.PI) / 180;
            an = (an * Math.PI) / 180;
            xn = Algorithm.wktox(an, bety, mn, wk, z, k);
            double dap = (hax + xn) * mn;
            double dummyDt = mn / Math.Cos(bety) * z + 2 * dap;
            sn = Math.PI / 2 * mn + 2 * xn * Math.Tan(an) * mn;
            st = sn / Math.Cos(bety);
            double neededLength = 1;
            dp1 = Algorithm.dpauto(z, an, neededLength, xn, mn, dummyDt, bety);
            m1 = Algorithm.xtom(bety, an, mn, z, xn, neededLength, dp1);
            sn = Algorithm.CalculationAccuracyFunction(sn);
            st = Algorithm.CalculationAccuracyFunction(st);
        }

        /// <summary>
        /// Recovers xn from the measurement m over pins of diameter dp. Because dp and m are
        /// inputs, this converter has no over-pin outputs; k, wk, sn and st follow the same path as
        /// Xntoall.
        /// </summary>
        private void Mtoall(double z, double an, double bety, double mn, double dp, double m,
            out double xn, out double k, out double wk, out double sn, out double st)
        {
            double dimensionsOfTable = 1;
            double PI = Math.PI;
            an = (an * PI) / 180;
            bety = (bety * PI) / 180;
            double alphatx = Math.Atan(Math.Tan(an) / Math.Cos(bety));
            double invalphatx = Math.Tan(an) - an;
            double invalphatxa = Math.Tan(alphatx) - alphatx;
            xn = Algorithm.mtox(m, dp, z, dimensionsOfTable, mn, an, bety);
            double z1 = z * invalphatxa / invalphatx;
            double dummyK = z1 * Math.Acos(z1 * Math.Cos(an) / (z1 + 2 * xn)) / PI + 0.5;
            k = Math.Ceiling(dummyK);
            if (k - dummyK > 0.5)
            {
                k = k - 1;
            }
            wk = Algorithm.xtowk(xn, an, bety, z, k, mn);
            sn = 0.5 * PI * mn + 2 * xn * Math.Tan(an) * mn;
            st = sn / Math.Cos(bety);
            sn = Algorithm.CalculationAccuracyFunction(sn);
            st = Algorithm.CalculationAccuracyFunction(st);
        }

        /// <summary>
        /// Inverts the thickness formula to get xn from sn. For example, sn=3.870, mn=2 and an=20
        /// degrees give (3.870-3.1416)*0.5/(0.364*2), about 0.5.
        /// </summary>
        private void Sntoall(double z, double an, double bety, double mn, double hax, double sn,
            out double dp1, out double m1, out double xn, out double k, out double wk, out double st)
        {
            double PI = Math.PI;
            an = (an * PI) / 180;
            bety = (bety * PI) / 180;
            double alphatx = Math.Atan(Math.Tan(an) / Math.Cos(bety));
            double mnp = mn / Math.Cos(bety);
            double invalphatx = Math.Tan(an) - an;
            double invalphatxa = Math.Tan(alphatx) - alphatx;
            xn = (sn - 0.5 * PI * mn) * 0.5 / (Math.Tan(an) * mn);
            // xn is rounded before it is used, so k, wk, dp1 and m1 all derive from the rounded
            // shift.
            xn = Algorithm.CalculationAccuracyFunction(xn);
            double z1 = z * invalphatxa / invalphatx;
            double dummyK = z1 * Math.Acos(z1 * Math.Cos(an) / (z1 + 2 * xn)) / PI + 0.5;
            k = Math.Ceiling(dummyK);
            if (k - dummyK > 0.5)
            {
                k = k - 1;
            }
            wk = Algorithm.xtowk(xn, an, bety, z, k, mn);
            // st is taken from the unrounded input sn and then rounded.
            st = sn / Math.Cos(bety);
            double dimensionsOfTable = 1;
            double dummyDap = (hax + xn) * mn;
            double dummyDt = mnp * z + 2 * dummyDap;
            dp1 = Algorithm.dpauto(z, an, dimensionsOfTable, xn, mn, dummyDt, bety);
            m1 = Algorithm.xtom(bety, an, mn, z, xn, dimensionsOfTable, dp1);
            st = Algorithm.CalculationAccuracyFunction(st);
        }

        /// <summary>
        /// Converts st to sn with sn = st * cos(bety); with bety=0 they are equal. sn is rounded
        /// first, and the remaining steps match Sntoall.
        /// </summary>
        private void Sttoall(double z, double an, double bety, double mn, double hax, double st,
            out double dp1, out double m1, out double xn, out double k, out double wk, out double sn)
        {
            double PI = Math.PI;
            an = (an * PI) / 180;
            bety = (bety * PI) / 180;
            sn = st * Math.Cos(bety);
            sn = Algorithm.CalculationAccuracyFunction(sn);
            double alphatx = Math.Atan(Math.Tan(an) / Math.Cos(bety));
            double mnp = mn / Math.Cos(bety);
            double invalphatx = Math.Tan(an) - an;
            double invalphatxa = Math.Tan(alphatx) - alphatx;
            xn = (sn - 0.5 * PI * mn) * 0.5 / (Math.Tan(an) * mn);
            xn = Algorithm.CalculationAccuracyFunction(xn);
            double z1 = z * invalphatxa / invalphatx;
            double dummyK = z1 * Math.Acos(z1 * Math.Cos(an) / (z1 + 2 * xn)) / PI + 0.5;
            k = Math.Ceiling(dummyK);
            if (k - dummyK > 0.5)
            {
                k = k - 1;
            }
            wk = Algorithm.xtowk(xn, an, bety, z, k, mn);
            double dimensionsOfTable = 1;
            double dummyDap = (hax + xn) * mn;
            double dummyDt = mnp * z + 2 * dummyDap;
            dp1 = Algorithm.dpauto(z, an, dimensionsOfTable, xn, mn, dummyDt, bety);
            m1 = Algorithm.xtom(bety, an, mn, z, xn, dimensionsOfTable, dp1);
        }

        /// <summary>
        /// The worm groups are converted first, then the gear groups. Every input is read from
        /// Parameters into locals up front, and each case writes back only the values it derives.
        /// </summary>
        private void ConversionParameter()
        {
            #region 蜗杆
            double mn = Parameters.Mn;
            double haStar1 = Parameters.HaStar1;
            double ha1 = Parameters.Ha1;
            double da1 = Parameters.Da1;
            double d1 = Parameters.D1;
            double hfStar1 = Parameters.HfStar1;
            double hf1 = Parameters.Hf1;

            double df1 = Parameters.Df1;
            // Option0 selects which of haStar1, ha1 and da1 is known. With mn=2 and d1=20, case 0
            // with haStar1=1 gives ha1=2 and da1=24, and case 2 with da1=24 gives back ha1=2 and
            // haStar1=1.
            switch (Option0)
            {
                case 0://齿顶高系数，已知齿顶高系数，求解齿顶高和齿顶圆
                    ha1 = haStar1 * mn;
                    da1 = d1 + 2 * ha1;
                    Parameters.Ha1 = ha1;
                    Parameters.Da1 = da1;
                    break;
                case 1://齿顶高，已知齿顶高，求解齿顶高系数和齿顶圆
                    haStar1 = ha1 / mn;
                    da1 = d1 + 2 * ha1;
                    Parameters.HaStar1 = haStar1;
                    Parameters.Da1 = da1;
                    break;
                case 2://齿顶圆，已知齿顶圆，反求齿顶高系数和齿顶高
                    ha1 = (da1 - d1) * 0.5;
                    haStar1 = ha1 / mn;
                    Parameters.HaStar1 = haStar1;
                    Parameters.Ha1 = ha1;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Option1 mirrors Option0 on the root side, subtracting from d1. For example,
            // hfStar1=1.2, mn=2 and d1=20 give hf1=2.4 and df1=15.2.
            switch (Option1)
            {
                case 0://齿根高系数，已知齿根高系数，求解齿根高和齿根圆
                    hf1 = hfStar1 * mn;
                    df1 = d1 - 2 * hf1;
                    Parameters.Hf1 = hf1;
                    Parameters.Df1 = df1;
                    break;
                case 1://齿根高，已知齿根高，求解齿根高系数和齿根圆
                    hfStar1 = hf1 / mn;
                    df1 = d1 - 2 * hf1;
                    Parameters.HfStar1 = hfStar1;
                    Parameters.Df1 = df1;
                    break;
                case 2://齿根圆，已知齿根圆，反求齿根高系数和齿根高
                    hf1 = (d1 - df1) * 0.5;
                    hfStar1 = hf1 / mn;
                    Parameters.HfStar1 = hfStar1;
                    Parameters.Hf1 = hf1;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            #endregion

            #region 齿轮
            int z = Parameters.Z2;
            double alphan = Parameters.AlphaN;
            double beta = Parameters.Beta;
            double x = Parameters.X2;
            double k2 = Parameters.K2;
            double wk = Parameters.Wk2;
            double sn = Parameters.Sn2;
            double st = Parameters.St2;
            double dp = Parameters.Dp2;
            double m = Parameters.M2;
            double da = Parameters.Da2;
            double df = Parameters.Df2;
            double haStar2 = Parameters.HaStar2;
            double hfStar2 = Parameters.HfStar2;

            // This holds beta in radians, and mt is the transverse module mn / cos(beta); with
            // beta=0, mt equals mn.
            double prepareAlphaT = (beta * Math.PI) / 180;
            double mt = mn / Math.Cos(prepareAlphaT);

            // Option5 selects the known gear quantity: 0 is X2, 1 is Wk2 with K2, 2 is M2 over
            // pins Dp2, 3 is Sn2 and 4 is St2. Angles are passed in degrees, and the span count is
            // stored truncated to int.
            switch (Option5)
            {
                case 0:
                    Xntoall(z, alphan, beta, mn, 1, x, out k2, out wk, out sn, out st, out dp, out m);
                    Parameters.K2 = (int)k2;
                    Parameters.Wk2 = wk;
                    Parameters.Dp2 = dp;
                    Parameters.M2 = m;
                    Parameters.Sn2 = sn;
                    Parameters.St2 = st;
                    break;
                case 1:
                    Wktoall(z, alphan, beta, mn, k2, wk, 1, out x, out sn, out st, out dp, out m);
                    Parameters.X2 = x;
                    Parameters.Dp2 = dp;
                    Parameters.M2 = m;
                    Parameters.Sn2 = sn;
                    Parameters.St2 = st;
                    break;
                case 2:
                    Mtoall(z, alphan, beta, mn, dp, m, out x, out k2, out wk, out sn, out st);
                    Parameters.X2 = x;
                    Parameters.K2 = (int)k2;
                    Parameters.Wk2 = wk;
                    Parameters.Sn2 = sn;
                    Parameters.St2 = st;
                    break;
                case 3:
                    Sntoall(z, alphan, beta, mn, 1, sn, out dp, out m, out x, out k2, out wk, out st);
                    Parameters.X2 = x;
                    Parameters.K2 = (int)k2;
                    Parameters.Wk2 = wk;
                    Parameters.Dp2 = dp;
                    Parameters.M2 = m;
                    Parameters.St2 = st;
                    break;
                case 4:
                    Sttoall(z, alphan, beta, mn, 1, st, out dp, out m, out x, out k2, out wk, out sn);
                    Parameters.X2 = x;
                    Parameters.K2 = (int)k2;
                    Parameters.Wk2 = wk;
                    Parameters.Dp2 = dp;
                    Parameters.M2 = m;
                    Parameters.Sn2 = sn;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            double hax, hfx;
            // Option3 uses the x updated by the Option5 branch, so a recovered shift flows into
            // the tip diameter. For example, mt=2, mn=2, z=30, haStar2=1 and x=0.5 give hax=3 and
            // da=66.
            switch (Option3)
            {
                case 0://齿顶高系数，已知齿顶高系数，求解齿顶圆
                    hax = (haStar2 + x) * mn;
                    da = mt * z + 2 * hax;
                    da = Algorithm.CalculationAccuracyFunction(da);
                    Parameters.Da2 = da;
                    break;
                case 1://齿顶圆，已知齿顶圆，求解齿顶高系数
                    // This inverts the tip diameter. With the numbers above, da=66 gives
                    // (66-60)*0.5/2 - 0.5 = 1.
                    haStar2 = (da - mt * z) * 0.5 / mn - x;
                    haStar2 = Algorithm.CalculationAccuracyFunction(haStar2);
                    Parameters.HaStar2 = haStar2;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // Option4 builds the root diameter as mt*z - 2*(hfStar2 - x)*mn. For example,
            // hfStar2=1.25, x=0.5, mn=2, mt=2 and z=30 give hfx=1.5 and df=57.
            switch (Option4)
            {
                case 0://齿根高系数，已知齿根高系数，求解齿根圆和顶隙系数
                    hfx = (hfStar2 - x) * mn;
                    df = mt * z - 2 * hfx;
                    df = Algorithm.CalculationAccuracyFunction(df);
                    Parameters.Df2 = df;
                    // This reads HaStar2 from Parameters after Option3 may have rewritten it, so
                    // the clearance factor uses the updated tip factor.
                    Parameters.CnStar2 = Parameters.HfStar2 - Parameters.HaStar2;
                    break;
                case 1://顶隙系数，已知顶隙系数，求解齿根圆和齿根高系数
                    // The root factor comes from HaStar2 plus CnStar2, and df is computed from it
                    // before it is rounded.
                    hfStar2 = Parameters.HaStar2 + Parameters.CnStar2;
                    hfx = (hfStar2 - x) * mn;
                    df = mt * z - 2 * hfx;
                    hfStar2 = Algorithm.CalculationAccuracyFunction(hfStar2);
                    df = Algorithm.CalculationAccuracyFunction(df);
                    Parameters.Df2 = df;
                    Parameters.HfStar2 = hfStar2;
                    break;
                case 2://齿根圆，已知齿根圆，求解齿根高系数和顶隙系数
                    // This inverts the root diameter. df=57 gives hfx=1.5, and
                    // hfStar2=1.5/2+0.5=1.25.
                    hfx = (mt * z - df) * 0.5;
                    hfStar2 = hfx / mn + x;
                    hfStar2 = Algorithm.CalculationAccuracyFunction(hfStar2);
                    Parameters.HfStar2 = hfStar2;
                    Parameters.CnStar2 = hfStar2 - Parameters.HaStar2;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            #endregion

        }
        /// <summary>
        /// Validates the converted gear values. st1 is computed at the root and sn at the tip, and
        /// the hfx output is not used here. Each failure throws ArgumentException with a message
        /// meant for the user, and the checks run in order so the first failure wins.
        /// </summary>
        private void GearCheck()
        {
            int z = Parameters.Z2;
            double mn = Parameters.Mn;
            double alphan = Parameters.AlphaN;
            double beta = Parameters.Beta;
            double x = Parameters.X2;
            double df = Parameters.Df2;
            double da = Parameters.Da2;
            double b = Parameters.B2;

            double st1 = Algorithm.CalculatedSnatool(z, mn, alphan, beta, x, df, out double hfx);
            double sn = Algorithm.snaans(z, mn, beta, alphan, x, da);

            if (df > da)
            {
                throw new ArgumentException("外啮合的齿顶圆不能小于齿根圆");
            }

            if (sn < 0.03)
            {
                throw new ArgumentException("齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (st1 < 0.03)
            {
                throw new ArgumentException("齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }

            // Comparisons with NaN are false, so a NaN sn or st1 gets past the 0.03 checks above
            // and reaches these checks.
            if (sn.IsInvalid())
            {
                throw new ArgumentException("齿轮参数错误，请重新校核参数");
            }
            if (st1.IsInvalid())
            {
                throw new ArgumentException("齿轮参数错误，请重新校核参数");
            }

            if (b <= 0.03)
            {
                throw new ArgumentException("齿宽设置有误，请重新校核参数");
            }
        }
        /// <summary>
        /// Tip thickness sx1 narrows the reference thickness by the flank slope over ha, and root
        /// gap ex1 is the pitch minus the thickness widened over hf. For example, mx=2,
        /// sx1Real=3.1416, ha=2, hf=2.4 and alphaX=20 degrees give sx1 of about 1.686 and ex1 of
        /// about 6.283-4.889=1.394.
        /// </summary>
        private void WormZACheck()
        {
            double mx = Parameters.Mx;
            double df = Parameters.Df1;
            double da = Parameters.Da1;
            double sx1Real = Parameters.Sx1Real;
            double ha = Parameters.Ha1;
            double alpha1 = Parameters.AlphaX;
            double hf = Parameters.Hf1;

            double sx1 = sx1Real - (ha * Math.Tan(alpha1 * Math.PI / 180) * 2);
            double ex1 = (Math.PI * mx) - (sx1Real + hf * Math.Tan(alpha1 * Math.PI / 180) * 2);
            double b1 = Parameters.B1;

            if (df < 0.01)
            {
                throw new ArgumentException("蜗杆齿根圆小于0.01，无法绘制3D");
            }

            if (df > da)
            {
                throw new ArgumentException("外啮合的齿顶圆不能小于齿根圆");
            }

            if (sx1 < 0.03)
            {
                throw new ArgumentException("齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (ex1 < 0.03)
            {
                throw new ArgumentException("齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }

            if (sx1.IsInvalid())
            {
                throw new ArgumentException("齿轮参数错误，请重新校核参数");
            }
            if (ex1.IsInvalid())
            {
                throw new ArgumentException("齿轮参数错误，请重新校核参数");
            }

            if (b1 <= 0.03)
            {
                throw new ArgumentException("齿宽设置有误，请重新校核参数");
            }
        }

        /// <summary>
        /// Re-runs the conversion so Df2 is current, then sets Rf2 to the smaller of 0.38*mn and
        /// hfx, rounded half up to two decimals.
        /// </summary>
        private void CalculateRf()
        {
            ConversionParameter();
            int z = Parameters.Z2;
            double mn = Parameters.Mn;
            double alphan = Parameters.AlphaN;
            double beta = Parameters.Beta;
            double x = Parameters.X2;
            double df = Parameters.Df2;
            Algorithm.CalculatedSnatool(z, mn, alphan, beta, x, df, out double hfx);
            double val = Math.Min(0.38 * mn, hfx);
            // The value is rounded half up in hundredths. For example, 0.76 stays 0.76; 0.7549
            // gives ceiling 76, and since 76-75.49=0.51 the result drops to 75, so Rf2 becomes
            // 0.75.
            double val2 = Math.Ceiling(val * 100);
            if (val2 - 100 * val > 0.5)
            {
                val2 -= 1;
            }
            val = val2 / 100;
            Parameters.Rf2 = val;
        }

        /// <summary>
        /// The conversion must run before the checks because they read derived values. Any check
        /// that throws stops the call before CalculateRf.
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
