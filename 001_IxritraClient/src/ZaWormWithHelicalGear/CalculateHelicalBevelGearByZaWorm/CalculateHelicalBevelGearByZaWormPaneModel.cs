/*
 * Computes the full geometry of a ZA worm paired with a rack-cut helical wheel by reading and
 * rewriting one shared ZaWormWithHelicalGearParameters object in place. Calculate runs in three
 * ordered stages. First, Option2 picks which one of the wheel's profile shift, span length Wk2,
 * measurement M2, normal thickness or transverse thickness the user entered, and one of the five
 * private helpers derives the rest. Second, Option0 and Option1 derive the wheel's tip and root
 * sizes from the updated shift. Third, Algorithm routines produce the worm dimensions, geometric
 * checks and efficiency, and every result is written back into Parameters. The three option
 * indices and UseAPrime are loaded from application settings in the constructor and saved again on
 * Dispose.
 */
namespace Ixritra.Client.ZaWormWithHelicalGear.CalculateHelicalBevelGearByZaWorm
{
    using System;
    using Ixritra.Client.Gui.Mvvm;
    using Ixritra.Client.Global;
    using Ixritra.Client.Global.Models;
    using Ixritra.Client.Properties;

    /// <summary>
    /// 斜齿条滚切法设计斜齿圆锥齿轮模型
    /// </summary>
    public class CalculateHelicalBevelGearByZaWormPaneModel : PaneModel<ZaWormWithHelicalGearParameters>
    {
        /// <summary>
        /// Backing fields for the three design-mode indices. The setters only accept values of 0 or
        /// more, and the meaning of each index is given on the matching property.
        /// </summary>
        private int _option0;
        private int _option1;
        private int _option2;

        #region Constructors

        /// <inheritdoc />
        public CalculateHelicalBevelGearByZaWormPaneModel(ZaWormWithHelicalGearParameters parameters)
            : base(parameters)
        {
            // 读取上次使用的设置
            this.Option0 = Settings.Default.CalculateHelicalBevelGearByZaWormPaneOption0;
            // These assignments go through the Option setters. A negative stored setting is
            // therefore dropped and the field keeps its default of 0.
            this.Option1 = Settings.Default.CalculateHelicalBevelGearByZaWormPaneOption1;
            this.Option2 = Settings.Default.CalculateHelicalBevelGearByZaWormPaneOption2;
            this.UseAPrime = Settings.Default.CalculateHelicalBevelGearByZaWormPaneUseAPrime;
        }

        #endregion Constructors

        /// <summary>
        /// 是否使用中心距
        /// </summary>
        public bool UseAPrime { get; set; }

        #region Methods

        /// <summary>
        /// Starts from the wheel's profile shift xn and derives span count k, span length wk,
        /// normal and transverse thickness, and the dp1/m1 pair. an and bety arrive in degrees.
        /// Only sn and st are rounded here; wk, dp1 and m1 are returned as the Algorithm helpers
        /// give them.
        /// </summary>
        private void Xntoall(double z, double an, double bety, double mn, double hax, double xn, out double k, out double wk, out double sn, out double st, out double dp1, out double m1)
        {
            const double pi = Math.PI;

            // The conversion changes only the local copies, so callers must pass degrees, as
            // Calculate does with an2 and bety2.
            an = an * pi / 180;
            bety = bety * pi / 180;
            // Transverse module mn/cos β. Multiplied by z it gives the reference diameter; for
            // example, mn 2 at β 15° gives 2.0706.
            var pt = mn / Math.Cos(bety); // 齿距
            // cn is zero, so the addendum below reduces to (hax + xn)·mn.
            double cn = 0;

            var a = (hax + xn - cn) * mn;
            // Tip diameter is the reference diameter plus two addenda. For example, z 40, mn 2, β
            // 0, hax 1 and xn 0.5 give 80 + 2·3 = 86.
            var da = (pt * z) + (2 * a);

            // Transverse pressure angle, from tan αt = tan αn / cos β.
            var alpht = Math.Atan(Math.Tan(an) / Math.Cos(bety));
            var invan = Math.Tan(an) - an;
            var invalht = Math.Tan(alpht) - alpht;
            // Ratio of involute functions z·inv αt / inv αn, used as the tooth count in the span
            // formula. At β 0 it equals z.
            var au = (z * invalht) / invan;
            // Raw span count au·αx/π + 0.5, where cos αx = au·cos αn / (au + 2xn). If that ratio
            // leaves [-1, 1], Math.Acos returns NaN and the NaN flows on into k and wk.
            var x1 = au * Math.Acos(((au * Math.Cos(an)) / (au + (2 * xn)))) / pi + 0.5;
            k = Math.Ceiling(x1);
            // Together with the ceiling this rounds to the nearest whole count, with halves going
            // up. 3.3 gives ceil 4, and 4 − 3.3 = 0.7 > 0.5, so k becomes 3. 3.7 and 3.5 stay at
            // 4.
            if ((k - x1) > 0.5)
            {
                k = k - 1;
            }

            // xtowk receives the radian angles and the rounded k.
            wk = Algorithm.xtowk(xn, an, bety, z, k, mn);

            // 计算齿厚，齿高
            sn = (0.5 * pi * mn) + (2 * xn * Math.Tan(an) * mn);
            // sn above is the reference normal thickness (π/2 + 2·xn·tan αn)·mn. For mn 2, αn 20°
            // and xn 0.5 it is 3.8695, which divides by cos 15° to give st 4.006.
            st = sn / Math.Cos(bety);

            // df1 is passed as a fixed 1 to both dpauto and xtom. dpauto also needs da, so the tip
            // diameter must be computed first.
            var df1 = 1;
            dp1 = Algorithm.dpauto(z, an, df1, xn, mn, da, bety);

            // xtom consumes dp1, so it has to run after dpauto.
            m1 = Algorithm.xtom(bety, an, mn, z, xn, df1, dp1);

            // 进行一下四舍五入，保证精度小数点后三位
            sn = Algorithm.CalculationAccuracyFunction(sn);
            st = Algorithm.CalculationAccuracyFunction(st);
        }

        /// <summary>
        /// The inverse of Xntoall for a given span count k and span length wk. wktox recovers xn,
        /// and then the same thickness and dp1/m1 chain follows. k is only an input and is not
        /// returned.
        /// </summary>
        private void Wktoall(double z, double an, double bety, double mn, double k, double wk, double hax, out double xn, out double sn, out double st, out double dp1, out double m1)
        {
            bety = bety * Math.PI / 180;
            an = an * Math.PI / 180;

            // Every later value depends on xn, so this call has to come first.
            xn = Algorithm.wktox(an, bety, mn, wk, z, k);

            var a = (hax + xn) * mn;
            // This is the same tip diameter as in Xntoall, with the transverse module written
            // inline.
            var da = (mn / Math.Cos(bety) * z) + (2 * a);

            // 计算齿厚，齿高
            sn = (0.5 * Math.PI * mn) + (2 * xn * Math.Tan(an) * mn);
            st = sn / Math.Cos(bety);

            var df1 = 1;
            dp1 = Algorithm.dpauto(z, an, df1, xn, mn, da, bety);
            // m1 depends on dp1 from the line above.
            var f = Algorithm.xtom(bety, an, mn, z, xn, df1, dp1);

            m1 = f;

            // 进行一下四舍五入，保证精度小数点后三位
            sn = Algorithm.CalculationAccuracyFunction(sn);
            st = Algorithm.CalculationAccuracyFunction(st);
        }

        /// <summary>
        /// Starts from a measurement m with its dp and recovers xn through mtox, using a fixed
        /// addendum factor of 1. From xn it derives k, wk, sn and st. dp and m are not recomputed.
        /// </summary>
        private void Mtoall(double z, double an, double bety, double mn, double dp, double m, out double xn, out double k, out double wk, out double sn, out double st)
        {
            // 含变位齿轮计算
            // 变位系数xn计算
            const double hax = 1;

            const double pi = Math.PI;

            // Only an and bety are converted; the inputs mn, dp and m are used as given.
            an = an * pi / 180;

            // 蜗轮法面压力角
            bety = bety * pi / 180;

            // beta蜗轮的节圆螺旋角
            var alpht = Math.Atan(Math.Tan(an) / Math.Cos(bety));

            // 蜗轮端面压力角
            var invan = Math.Tan(an) - an;

            // 渐开线函数
            var invalht = Math.Tan(alpht) - alpht;

            // 变位系数
            xn = Algorithm.mtox(m, dp, z, hax, mn, an, bety);
            // au does not depend on xn and matches the ratio in Xntoall. Only the Acos step below
            // needs xn.
            var au = (z * invalht) / invan;

            // 蜗轮分度圆柱上的压力角与蜗杆在中间平面上的压力角不相等系数
            // 计算包角
            var x2 = au * Math.Acos(((au * Math.Cos(an)) / (au + (2 * xn)))) / pi + 0.5;

            // 跨测齿数
            k = Math.Ceiling(x2);
            // Same nearest-count rounding as in Xntoall, with halves going up.
            if ((k - x2) > 0.5)
            {
                k = k - 1;
            }

            // 计算公法线长度
            wk = Algorithm.xtowk(xn, an, bety, z, k, mn);

            // 计算齿厚，齿高
            sn = (0.5 * pi * mn) + (2 * xn * Math.Tan(an) * mn);
            st = sn / Math.Cos(bety);

            // 进行一下四舍五入，保证精度小数点后三位
            sn = Algorithm.CalculationAccuracyFunction(sn);
            st = Algorithm.CalculationAccuracyFunction(st);
        }

        /// <summary>
        /// Starts from the normal thickness sn and inverts the thickness formula to get xn, then
        /// derives k, wk, st, dp1 and m1. sn is an input here, so it is not rounded or returned.
        /// </summary>
        private void Sntoall(double z, double an, double bety, double mn, double hax, out double dp1, out double m1, out double xn, out double k, out double wk, double sn, out double st)
        {
            // 含变位齿轮计算
            // 变位系数xn计算
            const double pi = Math.PI;
            an = an * pi / 180;
            bety = bety * pi / 180;
            var bb = Math.Atan(Math.Tan(an) / Math.Cos(bety));  // 蜗轮端面压力角
            var pt = mn / Math.Cos(bety);
            var xx = Math.Tan(an) - an;
            var yy = Math.Tan(bb) - bb;

            // Example: sn 3.8695, mn 2 and αn 20° give (3.8695 − 3.1416)·0.5 / 0.7279 ≈ 0.5.
            xn = (sn - (0.5 * pi * mn)) * 0.5 / (Math.Tan(an) * mn);
            // xn is rounded before use, so k, wk, dp1 and m1 all reflect the rounded value rather
            // than the exact inverse.
            xn = Algorithm.CalculationAccuracyFunction(xn);
            // This is the same involute ratio called au in the other helpers.
            var xn1 = z * yy / xx;

            // 蜗轮分度圆柱上的压力角与蜗杆在中间平面上的压力角不相等系数
            // 计算包角
            var aa = xn1 * Math.Acos(((xn1 * Math.Cos(an)) / (xn1 + (2 * xn)))) / pi + 0.5;

            // /* ************   acos的实际函数意义为X=aCOS(n)意味着COSx=n即已知余弦值求角度   ************* */

            // 跨测齿数
            k = Math.Ceiling(aa);
            // Nearest-count rounding, with halves going up.
            if ((k - aa) > 0.5)
            {
                k = k - 1;
            }

            // 计算公法线长度
            wk = Algorithm.xtowk(xn, an, bety, z, k, mn);

            // 计算齿厚，齿高
            st = sn / Math.Cos(bety);
            var df1 = 1;
            var cn = 0;

            var a = (hax - cn + xn) * mn;

            var da = (pt * z) + (2 * a);
            dp1 = Algorithm.dpauto(z, an, df1, xn, mn, da, bety);

            m1 = Algorithm.xtom(bety, an, mn, z, xn, df1, dp1);

            // 进行一下四舍五入，保证精度小数点后三位
            st = Algorithm.CalculationAccuracyFunction(st);
        }

        /// <summary>
        /// Starts from the transverse thickness st. It first converts st to sn = st·cos β and
        /// rounds it, then follows the same path as Sntoall. For example, st 4.006 at β 15° gives
        /// sn 3.8695. st itself is only an input.
        /// </summary>
        private void Sttoall(double z, double an, double bety, double mn, double hax, out double dp1, out double m1, out double xn, out double k, out double wk, out double sn, double st)
        {
            // 含变位齿轮计算
            // 变位系数xn计算
            const double pi = Math.PI;
            an = an * pi / 180;
            bety = bety * pi / 180;

            sn = st * Math.Cos(bety);
            sn = Algorithm.CalculationAccuracyFunction(sn);
            var bb = Math.Atan(Math.Tan(an) / Math.Cos(bety));   // 蜗轮端面压力角
            var pt = mn / Math.Cos(bety);
            var xx = Math.Tan(an) - an;
            var yy = Math.Tan(bb) - bb;

            // xn is computed from the rounded sn, so the two rounding steps stack.
            xn = (sn - (0.5 * pi * mn)) * 0.5 / (Math.Tan(an) * mn);
            xn = Algorithm.CalculationAccuracyFunction(xn);
            var xn1 = z * yy / xx;

            // 蜗轮分度圆柱上的压力角与蜗杆在中间平面上的压力角不相等系数
            // 计算包角
            var aa = xn1 * Math.Acos(((xn1 * Math.Cos(an)) / (xn1 + (2 * xn)))) / pi + 0.5;

            // /* ************   acos的实际函数意义为X=aCOS(n)意味着COSx=n即已知余弦值求角度   ************* */

            // 跨测齿数
            k = Math.Ceiling(aa);
            // Nearest-count rounding, with halves going up.
            if ((k - aa) > 0.5)
            {
                k = k - 1;
            }

            // 计算公法线长度
            wk = Algorithm.xtowk(xn, an, bety, z, k, mn);
            var df1 = 1;
            double cn = 0;

            var a = (hax - cn + xn) * mn;

            var da = (pt * z) + (2 * a);
            dp1 = Algorithm.dpauto(z, an, df1, xn, mn, da, bety);

            m1 = Algorithm.xtom(bety, an, mn, z, xn, df1, dp1);
        }

        /// <summary>
        /// 计算
        /// 蜗杆传动的主要参数已分为3类：
        /// A、齿条滚切计算参数
        /// B、蜗杆和蜗轮的结构参数
        /// C、几何条件检验参数
        /// </summary>
        public void Calculate()
        {
            /*************************** A、齿条滚切计算参数***************************/
            // 1、蜗杆参数
            var z1 = this.Parameters.Z1;
            // Inputs are copied into locals once. The switches below update both the locals and
            // Parameters, and later stages read the locals, so values produced in stage A feed
            // stages B and C.
            var z2 = this.Parameters.Z2;

            // 2、蜗轮参数
            var hax2 = this.Parameters.HaStar2;
            var hfx2 = this.Parameters.HfStar2;
            var x2 = this.Parameters.X2;
            var mn = this.Parameters.Mn;
            var da2 = this.Parameters.Da2;
            var df2 = this.Parameters.Df2;

            // 3、基本参数 螺旋角，端面压力角，端面齿距
            var bety2 = this.Parameters.Beta;
            // beta and an are in radians and are used by the inline formulas and the Algorithm
            // calls. bety2 and an2 stay in degrees for the five helpers, which convert by
            // themselves; passing radians to the helpers would convert twice.
            var beta = bety2 * Math.PI / 180;
            var pt = mn / Math.Cos(beta);
            var an2 = this.Parameters.AlphaN;
            var an = an2 * Math.PI / 180;
            // Held as a double so it can be passed as an out argument; it is cast back to int when
            // stored.
            double k2 = this.Parameters.K2;
            var wk2 = this.Parameters.Wk2;
            var sn2 = this.Parameters.Sn2;
            var st2 = this.Parameters.St2;
            var dp2 = this.Parameters.Dp2;
            var m2 = this.Parameters.M2;
            // JnStar reaches GeartoZaWorm through the cha argument.
            var cha = this.Parameters.JnStar;

            // /*****************************************************************************************/
            // /*****************齿条滚切计算*1：接受初始参数并输出结果，以便实现重复计算的简便性***********/
            switch (this.Option2)
            {
                // The addendum factor is passed as a literal 1 here, not as HaStar2. Each case
                // writes only the derived fields back and leaves the user's input field as
                // entered.
                case 0:
                    // xn
                    this.Xntoall(z2, an2, bety2, mn, 1, x2, out k2, out wk2, out sn2, out st2, out dp2, out m2);
                    // The cast does not lose anything, because k2 was already rounded to a whole
                    // number.
                    this.Parameters.K2 = (int)k2;
                    this.Parameters.Wk2 = wk2;
                    this.Parameters.Dp2 = dp2;
                    this.Parameters.M2 = m2;
                    this.Parameters.Sn2 = sn2;
                    this.Parameters.St2 = st2; // 出

                    break;
                // The user's K2 is both the input and the stored value, so it is not written back.
                case 1:
                    // wk
                    this.Wktoall(z2, an2, bety2, mn, k2, wk2, 1, out x2, out sn2, out st2, out dp2, out m2);
                    this.Parameters.X2 = x2;
                    this.Parameters.Dp2 = dp2;
                    this.Parameters.M2 = m2;
                    this.Parameters.Sn2 = sn2;
                    this.Parameters.St2 = st2; // 出

                    break;
                case 2:
                    // m
                    this.Mtoall(z2, an2, bety2, mn, dp2, m2, out x2, out k2, out wk2, out sn2, out st2);
                    this.Parameters.X2 = x2;
                    this.Parameters.K2 = (int)k2;
                    this.Parameters.Wk2 = wk2;
                    this.Parameters.Sn2 = sn2;
                    this.Parameters.St2 = st2; // 出

                    break;
                case 3:
                    // sn
                    this.Sntoall(z2, an2, bety2, mn, 1, out dp2, out m2, out x2, out k2, out wk2, sn2, out st2);
                    this.Parameters.X2 = x2;
                    this.Parameters.K2 = (int)k2;
                    this.Parameters.Wk2 = wk2;
                    this.Parameters.Dp2 = dp2;
                    this.Parameters.M2 = m2;
                    this.Parameters.St2 = st2; // 出

                    break;
                case 4:
                    // st
                    this.Sttoall(z2, an2, bety2, mn, 1, out dp2, out m2, out x2, out k2, out wk2, out sn2, st2);
                    this.Parameters.X2 = x2;
                    this.Parameters.K2 = (int)k2;
                    this.Parameters.Wk2 = wk2;
                    this.Parameters.Dp2 = dp2;
                    this.Parameters.M2 = m2;
                    this.Parameters.Sn2 = sn2; // 出

                    break;
                default:
                    // Option2 is checked first, so a value above 4 throws before any parameter is
                    // changed.
                    throw new ArgumentOutOfRangeException();
            }

            /*************************** B、蜗杆和蜗轮的结构参数***************************/

            double ha2, hf2;

            // 1、蜗轮齿顶高和齿根高计算
            switch (this.Option0)
            {
                // HaStar2 is given and da2 is derived. For example, z2 40, pt 2, hax2 1, x2 0.5
                // and mn 2 give da2 = 80 + 6 = 86. The ha2 local is replaced later by
                // GeartoZaWorm.
                case 0:
                    // ha2
                    ha2 = (hax2 + x2) * mn;
                    da2 = (z2 * pt) + (2 * ha2);
                    da2 = Algorithm.CalculationAccuracyFunction(da2);
                    this.Parameters.Da2 = da2;
                    break;
                // da2 is given, and the inverse gives hax2 = (86 − 80)·0.5/2 − 0.5 = 1.
                case 1:
                    // da2
                    hax2 = (da2 - (z2 * pt)) * 0.5 / mn - x2;
                    hax2 = Algorithm.CalculationAccuracyFunction(hax2);
                    this.Parameters.HaStar2 = hax2;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            switch (this.Option1)
            {
                // HfStar2 is given. For example, hf* 1.25, x2 0.5 and mn 2 give hf2 1.5 and df2
                // 77. CnStar2 is read back from Parameters, so it reflects any HaStar2 that
                // Option0 case 1 just wrote.
                case 0:
                    // hf2
                    hf2 = (hfx2 - x2) * mn;
                    df2 = (z2 * pt) - (2 * hf2);
                    df2 = Algorithm.CalculationAccuracyFunction(df2);
                    this.Parameters.Df2 = df2;
                    this.Parameters.CnStar2 = this.Parameters.HfStar2 - this.Parameters.HaStar2;
                    break;
                // The clearance factor is given, and the root factor becomes HaStar2 + CnStar2
                // before df2 is derived.
                case 1:
                    // cn
                    hfx2 = this.Parameters.HaStar2 + this.Parameters.CnStar2;
                    hf2 = (hfx2 - x2) * mn;
                    df2 = (z2 * pt) - (2 * hf2);
                    hfx2 = Algorithm.CalculationAccuracyFunction(hfx2);
                    df2 = Algorithm.CalculationAccuracyFunction(df2);
                    this.Parameters.Df2 = df2;
                    this.Parameters.HfStar2 = hfx2; // 出
                    break;
                // df2 is given. For example, (80 − 77)·0.5 = 1.5 gives hf* = 1.5/2 + 0.5 = 1.25,
                // and CnStar2 is then taken against the current HaStar2.
                case 2:
                    // df2
                    hf2 = (z2 * pt - df2) * 0.5;
                    hfx2 = (hf2 / mn) + x2;
                    hfx2 = Algorithm.CalculationAccuracyFunction(hfx2);
                    this.Parameters.HfStar2 = hfx2;
                    this.Parameters.CnStar2 = hfx2 - this.Parameters.HaStar2;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // /*****************************************************************************************/
            // /********************************** C、几何条件检验 *************************************/
            // /***利用函数，计算出蜗杆相关的直径值***/
            double ap;
            // ap is passed by ref. Whatever value GeartoZaWorm leaves in it is what gets stored in
            // APrime and used by the later formulas.
            if (this.UseAPrime)
            {
                ap = this.Parameters.APrime;
            }
            else
            {
                ap = 0;
            }

            // This call receives the radian angles plus x2, da2 and df2 as updated by stages A and
            // B. Its ha2, hf2 and st2 outputs replace those locals.
            Algorithm.GeartoZaWorm(
                z1,
                z2,
                mn,
                an,
                beta,
                x2,
                df2,
                da2,
                cha,
                ref ap,
                out var d1,
                out _,
                out var q1,
                out var vs,
                out var an0,
                out var hf1,
                out hf2,
                out var ha1,
                out ha2,
                out var h1,
                out var da1,
                out var df1,
                out var sx1,
                out var sn1,
                out var sa1,
                out var sc1,
                out var dp1,
                out var m1,
                out var b1,
                out st2,
                out var sa2,
                out var b2);

            // 计算出结果后，赋值到属性中
            this.Parameters.APrime = ap;

            this.Parameters.D1 = d1;
            this.Parameters.Q1 = q1;
            // Mx receives vs.
            this.Parameters.Mx = vs;
            this.Parameters.AlphaX = Algorithm.CalculationAccuracyFunction(an0 * 180 / Math.PI); // 蜗杆端面压力角
            // This uses ap after GeartoZaWorm, not the value that was passed in.
            this.Parameters.D1Prime = Algorithm.CalculationAccuracyFunction(
                (2 * ap) - (z2 * vs)); // D1PRIME : 蜗杆节圆直径（中心距和蜗轮节圆直径之差）

            // tan of the lead angle on d1. For example, z1 2, vs 2 and d1 40 give 0.1, which is
            // 5.711°.
            var x1 = z1 * vs / d1;
            // The same ratio taken on D1Prime. If 2ap equals z2·vs, the division yields infinity
            // and Atan returns 90°.
            var x2Star = z1 * vs / ((2 * ap) - (z2 * vs));

            // vs是蜗轮端面模数
            this.Parameters.Gama = Algorithm.CalculationAccuracyFunction(Math.Atan(x1) * 180 / Math.PI);
            this.Parameters.GamaPrime = Algorithm.CalculationAccuracyFunction(Math.Atan(x2Star) * 180 / Math.PI);

            this.Parameters.Ha1 = ha1;
            this.Parameters.Hf1 = hf1;
            this.Parameters.H1 = h1;

            this.Parameters.Da1 = da1;
            this.Parameters.Df1 = df1;

            this.Parameters.Sa1 = sa1;
            this.Parameters.Sc1 = sc1;
            this.Parameters.Sx1 = sx1;
            this.Parameters.Sx1Real = sn1;

            // X1 comes from inverting the thickness formula on sn1, with vs in the π term and mn
            // as the divisor.
            var x = ((sn1 - (Math.PI * 0.5 * vs)) * 0.5) / (Math.Tan(an0) * mn); // x1为变位系数
            // Worm height factors are the heights divided by the normal module.
            var hax = ha1 / mn;
            var hfx = hf1 / mn;

            this.Parameters.X1 = Algorithm.CalculationAccuracyFunction(x);
            this.Parameters.HaStar1 = Algorithm.CalculationAccuracyFunction(hax);
            this.Parameters.HfStar1 = Algorithm.CalculationAccuracyFunction(hfx);

            this.Parameters.Dp1 = dp1;
            this.Parameters.M1 = m1;
            this.Parameters.B1 = b1;

            // D2 is the wheel reference diameter z2·mn/cos β.
            this.Parameters.D2 = Algorithm.CalculationAccuracyFunction(z2 * pt);
            this.Parameters.Ha2 = ha2;
            this.Parameters.Hf2 = hf2;
            // H2 adds the ha2 and hf2 returned by GeartoZaWorm, not the stage-B values.
            this.Parameters.H2 = ha2 + hf2;
            // St2 is recomputed from x2 with the helpers' formula. It replaces both GeartoZaWorm's
            // st2 and the value stored in stage A; for example, x2 0.5, mn 2 and β 15° give 4.006.
            st2 = (Math.PI * 0.5 * mn / Math.Cos(beta)) + (2 * x2 * Math.Tan(an) * mn / Math.Cos(beta));
            this.Parameters.St2 = Algorithm.CalculationAccuracyFunction(st2); // St2是分度圆齿厚
            this.Parameters.Sa2 = sa2;
            this.Parameters.B2 = b2;

            // 几何条件计算后，赋值到属性
            double EpsilonA, interference, Cn1, Cn2, Jt;
            // The check uses the final ap and the d1, da1, df1 and sn1 produced by GeartoZaWorm.
            Algorithm.ZaWormGeometricCheck(
                z1,
                z2,
                mn,
                an,
                beta,
                da1,
                da2,
                df1,
                df2,
                ap,
                d1,
                sn1,
                x2,
                out EpsilonA,
                out interference,
                out Cn1,
                out Cn2,
                out Jt);
            this.Parameters.EpsilonA = EpsilonA;
            this.Parameters.Interference = interference;
            this.Parameters.Cn1 = Cn1;
            this.Parameters.Cn2 = Cn2;
            this.Parameters.Jt = Jt;

            // 蜗杆传动效率计算
            var n1 = this.Parameters.N1;
            // D1Prime is read back from Parameters, so this has to run after it is set above.
            var d1Prime = this.Parameters.D1Prime;

            double vj, vjStar, yita, vs2;
            // The outputs map in order: vj to Vs, vjStar to VsPrime, vs2 to DrivingEfficiency and
            // yita to DrivenEfficiency.
            Algorithm.ZawormEfficiencyCalculation(n1, d1, d1Prime, beta, out vj, out vjStar, out vs2, out yita);
            this.Parameters.Vs = vj;
            this.Parameters.VsPrime = vjStar;
            this.Parameters.DrivingEfficiency = vs2;
            this.Parameters.DrivenEfficiency = yita;
        }

        #endregion Methods

        /// <summary>
        /// 设计方案 0:ha2 1:da2
        /// </summary>
        public int Option0
        {
            get
            {
                return this._option0;
            }

            set
            {
                // A negative value is silently ignored. A value above the valid range is accepted
                // here and only rejected when Calculate throws.
                if (value >= 0)
                {
                    this._option0 = value;
                }
            }
        }

        /// <summary>
        /// 设计方案 0:hf2 1:cn 2:df2
        /// </summary>
        public int Option1
        {
            get
            {
                return this._option1;
            }

            set
            {
                // Same rule as Option0: only values of 0 or more are stored.
                if (value >= 0)
                {
                    this._option1 = value;
                }
            }
        }

        /// <summary>
        /// 设计方案 0:xn 1:wk 2:m 3:sn 4:st
        /// </summary>
        public int Option2
        {
            get
            {
                return this._option2;
            }

            set
            {
                // Same rule as Option0: only values of 0 or more are stored.
                if (value >= 0)
                {
                    this._option2 = value;
                }
            }
        }

        #region Overrides of ViewModelBase

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            // Settings are written only on an explicit dispose, and Save persists all four values
            // together.
            if (disposing)
            {
                Settings.Default.CalculateHelicalBevelGearByZaWormPaneOption0 = this.Option0;
                Settings.Default.CalculateHelicalBevelGearByZaWormPaneOption1 = this.Option1;
                Settings.Default.CalculateHelicalBevelGearByZaWormPaneOption2 = this.Option2;
                Settings.Default.CalculateHelicalBevelGearByZaWormPaneUseAPrime = this.UseAPrime;
                Settings.Default.Save();
            }

            // 执行基类函数
            base.Dispose(disposing);
        }

        #endregion Overrides of ViewModelBase
    }
}
