/*
 * Validates helical bevel gear pair parameters before 3D generation and derives the tooth
 * thicknesses and tool space widths the checks rest on. Each check method reads the current
 * Parameters and computes the pitch cone angles. It then calls CalculateParameters for the large
 * end, mid face and small end of both gears, applies the edge and thickness allowances, and throws
 * ArgumentException with a user-facing message at the first limit that fails. The two check
 * methods run the same steps; the view model picks one per build command and shows the exception
 * message.
 */
using System;
using System.Diagnostics.Contracts;
using System.Windows.Automation;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;

namespace Ixritra.Client.ThreeD.HelicalBevelGear3DModeling
{
    /// <summary>
    /// 3D参数的<see cref="PaneModel{T}"/>实现。
    /// </summary>
    public sealed class HelicalBevelGear3DModelingPaneModel : PaneModel<HelicalBevelGearParameters>
    {
        /// <summary>
        /// 使用指定参数初始化<see cref="HelicalBevelGear3DModelingPaneModel"/>的新实例。
        /// </summary>
        /// <param name="parameters">斜齿锥齿轮参数。</param>
        public HelicalBevelGear3DModelingPaneModel(HelicalBevelGearParameters parameters) : base(parameters) { }
        /// <summary>
        /// Throws ArgumentException at the first broken rule and returns normally only when every
        /// limit holds; nothing is written back to Parameters.
        /// </summary>
        public void CheckParameters()
        {            
            var z1P = Parameters.Z1;
            var z2P = Parameters.Z2;
            var betyd = Parameters.Beta;
            var an = Parameters.AlphaN;
            var eps = Parameters.ShaftAngle;
            var me = Parameters.Me;
            var ste1 = Parameters.StE1;
            var ste2 = Parameters.StE2;
            var b = Parameters.B;
            var ha1 = Parameters.Ha1;
            var ha2 = Parameters.Ha2;
            var hf1 = Parameters.Hf1;
            var hf2 = Parameters.Hf2;
            var thtaa1 = Parameters.ThetaA1;
            var thtaa2 = Parameters.ThetaA2;
            var thtaf1 = Parameters.ThetaF1;
            var thtaf2 = Parameters.ThetaF2;
            var ccE1 = Parameters.CcE1;
            var ccE2 = Parameters.CcE2;
            var ccS1 = Parameters.CcS1;
            var ccS2 = Parameters.CcS2;
            var e1 = Parameters.E1;
            var e2 = Parameters.E2;

            var epsr = eps * Math.PI / 180.0;
            // The cast keeps the ratio fractional: z1 = 12, z2 = 30 gives 2.5, not the integer
            // quotient 2.
            var udel = (double)z2P / z1P;
            // Pitch cone angle of gear 1 from shaft angle and ratio. At eps = 90° this is
            // atan(z1/z2), so z1 = 10, z2 = 30 gives about 18.43°, and delta2, the remainder of
            // the shaft angle, about 71.57°.
            var delta1 = Math.Atan(Math.Sin(epsr) / (udel + Math.Cos(epsr)));
            var delta2 = epsr - delta1;
            if (delta1 >= Math.PI * 0.5)
            {
                throw new ArgumentException("本3D模块不支持主动轮分锥角大于90度的锥齿轮造型。");
            }
            if (delta2 >= Math.PI * 0.5)
            {
                throw new ArgumentException("本3D模块不支持被动轮分锥角大于90度的锥齿轮造型。");
            }
            // Face width must exceed 0.03; zero or negative widths stop here, before the thickness
            // computation subtracts b and b/2 from the cone distance.
            if (b <= 0.03)
            {
                throw new ArgumentException("齿宽设置有误，请重新校核参数");
            }
            //计算齿厚与齿槽宽并添加修缘
            CalculateParameters(z1P, z2P, betyd, an, eps, me, ste1, ste2, b, ha1, ha2, hf1, hf2, thtaa1, thtaa2, thtaf1,
              thtaf2, out var snae1, out var snae2, out var snam1, out var snam2, out var snas1,
              out var snas2, out var snatoole1, out var snatoole2, out var snatoolm1, out var snatoolm2, out var snatools1,
              out var snatools2);
            // Tip thicknesses shrink by the allowance cc plus e, while tool space widths grow by
            // cc alone. The limits below test these adjusted values, so a larger cc lowers every
            // tip thickness and raises every space width.
            snae1 -= ccE1 + e1;
            snae2 -= ccE2 + e2;
            snas1 -= ccS1 + e1;
            snas2 -= ccS2 + e2;

            snatoole1 += ccE1;
            snatoole2 += ccE2;
            snatools1 += ccS1;
            snatools2 += ccS2;
            // Accepted module range is 0.5 to 25 inclusive: 0.5 and 25 pass, 0.49 and 25.01 throw.
            if (me < 0.5)
            {
                throw new ArgumentException("本软件无法构建模数小于0.5的齿轮3D");
            }
            if (me > 25)
            {
                throw new ArgumentException("本软件无法构建模数大于25的齿轮3D");
            }
            // Thickness limits are 0.03 for both gears, but tool space width must reach 0.05 for
            // gear 1 and only 0.03 for gear 2. A NaN result makes every < comparison false, so it
            // slips past these size tests and is caught only by the IsInvalid checks that follow.
            if (snae1 < 0.03)
            {
                throw new ArgumentException("主动轮大端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snatoole1 < 0.05)
            {
                throw new ArgumentException("主动轮大端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snae1.IsInvalid())
            {
                throw new ArgumentException("主动轮大端参数错误，请重新校核参数");
            }
            if (snatoole1.IsInvalid())
            {
                throw new ArgumentException("主动轮大端参数错误，请重新校核参数");
            }
            if (snae2 < 0.03)
            {
                throw new ArgumentException("被动轮大端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snatoole2 < 0.03)
            {
                throw new ArgumentException("被动轮大端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snae2.IsInvalid())
            {
                throw new ArgumentException("被动轮大端参数错误，请重新校核参数");
            }
            if (snatoole2.IsInvalid())
            {
                throw new ArgumentException("被动轮大端参数错误，请重新校核参数");
            }
            // Mid-face section, tested with the same limits as the large end.
            if (snam1 < 0.03)
            {
                throw new ArgumentException("主动轮中点齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snatoolm1 < 0.05)
            {
                throw new ArgumentException("主动轮中点齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snam1.IsInvalid())
            {
                throw new ArgumentException("主动轮中点参数错误，请重新校核参数");
            }
            if (snatoolm1.IsInvalid())
            {
                throw new ArgumentException("主动轮中点参数错误，请重新校核参数");
            }
            if (snam2 < 0.03)
            {
                throw new ArgumentException("被动轮中点齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snatoolm2 < 0.03)
            {
                throw new ArgumentException("被动轮中点齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snam2.IsInvalid())
            {
                throw new ArgumentException("被动轮中点参数错误，请重新校核参数");
            }
            if (snatoolm2.IsInvalid())
            {
                throw new ArgumentException("被动轮中点参数错误，请重新校核参数");
            }
            // Small-end section, computed from the cone distance rm1 - b, the shortest of the
            // three, and tested with the same limits.
            if (snas1 < 0.03)
            {
                throw new ArgumentException("主动轮小端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snatools1 < 0.05)
            {
                throw new ArgumentException("主动轮小端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snas1.IsInvalid())
            {
                throw new ArgumentException("主动轮小端参数错误，请重新校核参数");
            }
            if (snatools1.IsInvalid())
            {
                throw new ArgumentException("主动轮小端参数错误，请重新校核参数");
            }
            if (snas2 < 0.03)
            {
                throw new ArgumentException("被动轮小端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snatools2 < 0.03)
            {
                throw new ArgumentException("被动轮小端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snas2.IsInvalid())
            {
                throw new ArgumentException("被动轮小端参数错误，请重新校核参数");
            }
            if (snatools2.IsInvalid())
            {
                throw new ArgumentException("被动轮小端参数错误，请重新校核参数");
            }
            // Tip cone angles are compared in degrees as entered, unlike the pitch cone angles
            // above, which are in radians.
            if (thtaa1 > 90)
            {
                throw new ArgumentException("主动轮顶锥角大于90度，软件无法生成3D");
            }
            if (thtaa2 > 90)
            {
                throw new ArgumentException("被动轮顶锥角大于90度，软件无法生成3D");
            }
        }
        /// <summary>
        /// Runs the same steps and limits as CheckParameters; it is the check the view model uses
        /// before the spherical-involute build.
        /// </summary>
        public void CheckParametersBySphericalInvolute()
        {
            var z1P = Parameters.Z1;
            var z2P = Parameters.Z2;
            var betyd = Parameters.Beta;
            var an = Parameters.AlphaN;
            var eps = Parameters.ShaftAngle;
            var me = Parameters.Me;
            var ste1 = Parameters.StE1;
            var ste2 = Parameters.StE2;
            var b = Parameters.B;
            var ha1 = Parameters.Ha1;
            var ha2 = Parameters.Ha2;
            var hf1 = Parameters.Hf1;
            var hf2 = Parameters.Hf2;
            var thtaa1 = Parameters.ThetaA1;
            var thtaa2 = Parameters.ThetaA2;
            var thtaf1 = Parameters.ThetaF1;
            var thtaf2 = Parameters.ThetaF2;
            var ccE1 = Parameters.CcE1;
            var ccE2 = Parameters.CcE2;
            var ccS1 = Parameters.CcS1;
            var ccS2 = Parameters.CcS2;
            var e1 = Parameters.E1;
            var e2 = Parameters.E2;

            // delta2 is what remains of the shaft angle, so the two pitch cone angles always sum
            // to epsr.
            var epsr = eps * Math.PI / 180.0;
            var udel = (double)z2P / z1P;
            var delta1 = Math.Atan(Math.Sin(epsr) / (udel + Math.Cos(epsr)));
            var delta2 = epsr - delta1;
            if (delta1 >= Math.PI * 0.5)
            {
                throw new ArgumentException("本3D模块不支持主动轮分锥角大于90度的锥齿轮造型。");
            }
            if (delta2 >= Math.PI * 0.5)
            {
                throw new ArgumentException("本3D模块不支持被动轮分锥角大于90度的锥齿轮造型。");
            }
            if (b <= 0.03)
            {
                throw new ArgumentException("齿宽设置有误，请重新校核参数");
            }
            //计算齿厚与齿槽宽并添加修缘
            CalculateParameters(z1P, z2P, betyd, an, eps, me, ste1, ste2, b, ha1, ha2, hf1, hf2, thtaa1, thtaa2, thtaf1,
              thtaf2, out var snae1, out var snae2, out var snam1, out var snam2, out var snas1,
              out var snas2, out var snatoole1, out var snatoole2, out var snatoolm1, out var snatoolm2, out var snatools1,
              out var snatools2);
            // Allowances are applied before the limits are tested, exactly as in CheckParameters.
            snae1 -= ccE1 + e1;
            snae2 -= ccE2 + e2;
            snas1 -= ccS1 + e1;
            snas2 -= ccS2 + e2;

            snatoole1 += ccE1;
            snatoole2 += ccE2;
            snatools1 += ccS1;
            snatools2 += ccS2;
            if (me < 0.5)
            {
                throw new ArgumentException("本软件无法构建模数小于0.5的齿轮3D");
            }
            if (me > 25)
            {
                throw new ArgumentException("本软件无法构建模数大于25的齿轮3D");
            }
            if (snae1 < 0.03)
            {
                throw new ArgumentException("主动轮大端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snatoole1 < 0.05)
            {
                throw new ArgumentException("主动轮大端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snae1.IsInvalid())
            {
                throw new ArgumentException("主动轮大端参数错误，请重新校核参数");
            }
            if (snatoole1.IsInvalid())
            {
                throw new ArgumentException("主动轮大端参数错误，请重新校核参数");
            }
            if (snae2 < 0.03)
            {
                throw new ArgumentException("被动轮大端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snatoole2 < 0.03)
            {
                throw new ArgumentException("被动轮大端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snae2.IsInvalid())
            {
                throw new ArgumentException("被动轮大端参数错误，请重新校核参数");
            }
            if (snatoole2.IsInvalid())
            {
                throw new ArgumentException("被动轮大端参数错误，请重新校核参数");
            }
            if (snam1 < 0.03)
            {
                throw new ArgumentException("主动轮中点齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snatoolm1 < 0.05)
            {
                throw new ArgumentException("主动轮中点齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snam1.IsInvalid())
            {
                throw new ArgumentException("主动轮中点参数错误，请重新校核参数");
            }
            if (snatoolm1.IsInvalid())
            {
                throw new ArgumentException("主动轮中点参数错误，请重新校核参数");
            }
            if (snam2 < 0.03)
            {
                throw new ArgumentException("被动轮中点齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snatoolm2 < 0.03)
            {
                throw new ArgumentException("被动轮中点齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snam2.IsInvalid())
            {
                throw new ArgumentException("被动轮中点参数错误，请重新校核参数");
            }
            if (snatoolm2.IsInvalid())
            {
                throw new ArgumentException("被动轮中点参数错误，请重新校核参数");
            }
            if (snas1 < 0.03)
            {
                throw new ArgumentException("主动轮小端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snatools1 < 0.05)
            {
                throw new ArgumentException("主动轮小端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snas1.IsInvalid())
            {
                throw new ArgumentException("主动轮小端参数错误，请重新校核参数");
            }
            if (snatools1.IsInvalid())
            {
                throw new ArgumentException("主动轮小端参数错误，请重新校核参数");
            }
            if (snas2 < 0.03)
            {
                throw new ArgumentException("被动轮小端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snatools2 < 0.03)
            {
                throw new ArgumentException("被动轮小端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (snas2.IsInvalid())
            {
                throw new ArgumentException("被动轮小端参数错误，请重新校核参数");
            }
            if (snatools2.IsInvalid())
            {
                throw new ArgumentException("被动轮小端参数错误，请重新校核参数");
            }
            if (thtaa1 > 90)
            {
                throw new ArgumentException("主动轮顶锥角大于90度，软件无法生成3D");
            }
            if (thtaa2 > 90)
            {
                throw new ArgumentException("被动轮顶锥角大于90度，软件无法生成3D");
            }
        }

        #region CalculateParameters - 计算各截面齿厚与齿槽宽

        /// <summary>
        /// 根据几何参数计算大端、中点和小端的齿厚与齿槽宽。
        /// </summary>
        /// <param name="z1P">大轮齿数。</param>
        /// <param name="z2P">小轮齿数。</param>
        /// <param name="betyd">螺旋锥齿轮齿向旋转角β。单位为度</param>
        /// <param name="an">压力角。单位为度。</param>
        /// <param name="eps">轴交角ε。 单位为度。一对相交90度的锥齿轮，那么轴交角应该是90度。</param>
        /// <param name="me">齿轮模数。</param>
        /// <param name="ste1">大轮齿侧理论齿厚。单位为mm。</param>
        /// <param name="ste2">小轮齿侧理论齿厚。单位为mm。</param>
        /// <param name="b">齿宽</param>
        /// <param name="ha1">大轮齿顶高。单位为mm。</param>
        /// <param name="ha2">大小轮齿顶高。单位为mm。</param>
        /// <param name="hf1">大轮齿根高。单位为mm。</param>
        /// <param name="hf2">小轮齿根高。单位为mm。</param>
        /// <param name="thtaa1">大轮顶锥角 单位为度</param>
        /// <param name="thtaa2">小轮顶锥角 单位为度</param>
        /// <param name="thtaf1">大轮根锥角 单位为度</param>
        /// <param name="thtaf2">小轮根锥角 单位为度</param>
        /// <param name="snae1">大轮齿顶展点顶面齿厚。单位为mm。</param>
        /// <param name="snae2">小轮齿顶展点顶面齿厚。单位为mm。</param>
        /// <param name="snam1">大轮中点齿厚。单位为mm。</param>
        /// <param name="snam2">小轮中点齿厚。单位为mm。</param>
        /// <param name="snas1">大轮齿顶展点顶面齿厚。单位为mm。</param>
        /// <param name="snas2">小轮齿顶展点顶面齿厚。单位为mm。</param>
        /// <param name="snatoole1">大轮齿顶展点顶面齿槽宽。单位为mm。</param>
        /// <param name="snatoole2">小轮齿顶展点顶面齿槽宽。单位为mm。</param>
        /// <param name="snatoolm1">大轮中点齿槽宽。单位为mm。</param>
        /// <param name="snatoolm2">小轮中点齿槽宽。单位为mm。</param>
        /// <param name="snatools1">大轮齿顶展点顶面齿槽宽。单位为mm。</param>
        /// <param name="snatools2">小轮齿顶展点顶面齿槽宽。单位为mm。</param>

        private void CalculateParameters(int z1P, int z2P, double betyd, double an, double eps, double me, double ste1, double ste2,
            double b, double ha1, double ha2, double hf1, double hf2, double thtaa1, double thtaa2, double thtaf1,
            double thtaf2, out double snae1, out double snae2, out double snam1, out double snam2, out double snas1,
            out double snas2, out double snatoole1, out double snatoole2, out double snatoolm1, out double snatoolm2, out double snatools1,
            out double snatools2)
        {
            // Each section follows one pattern. Module and nominal thickness are scaled by that
            // section's cone distance over rm1, and the local spiral angle is found.
            // Algorithm.snaans gets virtual tooth count, normal module, spiral angle, pressure
            // angle, shift and virtual tip diameter, and its result becomes the tip thickness. The
            // root-depth space width comes from pitch minus thickness.
            var pi = Math.PI;
            var z1 = z1P * 1.0;
            var z2 = z2P * 1.0;
            // betyd stays in degrees for snaans while beta holds radians; eps is overwritten in
            // place and is in radians from here on.
            var beta = betyd * pi / 180.0;
            eps = eps * pi / 180.0;
            var d1 = me * z1;
            var d2 = me * z2;
            var uv = z2 * 1.0 / z1;
            var delta1 = Math.Atan(Math.Sin(eps) / (uv + Math.Cos(eps)));
            var delta2 = eps - delta1;
            // rm1 is the cone distance to the large end: me = 2, z1 = 10, delta1 ≈ 18.43° give d1
            // = 20 and rm1 ≈ 31.62. re, rm1 - b/2, is the mid-face distance, so b = 10 gives re ≈
            // 26.62.
            var rm1 = d1 * 0.5 / Math.Sin(delta1);
            var re = rm1 - 0.5 * b;
            // Module and nominal thicknesses scale with cone distance; the example gives rate ≈
            // 26.62·2/31.62 ≈ 1.684.
            var rate = re * me / rm1;
            var rateSte1 = ste1 * re / rm1;
            var rateSte2 = ste2 * re / rm1;

            thtaa1 = thtaa1 * pi / 180;
            thtaa2 = thtaa2 * pi / 180;
            thtaf1 = thtaf1 * pi / 180;
            thtaf2 = thtaf2 * pi / 180;


            // cone1/cone2 are the angles between pitch and root cones and conn1/conn2 between tip
            // and pitch cones, all in radians; they set how much dedendum and addendum are lost
            // per unit of face width.
            var cone1 = delta1 - thtaf1;
            var cone2 = delta2 - thtaf2;
            var conn1 = thtaa1 - delta1;
            var conn2 = thtaa2 - delta2;
            // Back-cone (virtual) pitch diameter. Past a 90° pitch angle the cosine turns
            // negative, so the absolute value below keeps the diameter positive.
            var dd1 = d1 / Math.Cos(delta1);
            var dd2 = d2 / Math.Cos(delta2);

            if (dd2 < 0)
            {
                dd2 = -dd2;
            }

            // Virtual tooth count is dd/me; the virtual tip diameter adds twice the addendum.
            var dd1z = dd1 / me;
            var dd2z = dd2 / me;
            var dd1e = dd1 + 2 * ha1;
            var dd2e = dd2 + 2 * ha2;

            // Normal module and the tangent of the transverse pressure angle; at beta = 0 these
            // are me and tan(an), e.g. tan 20° ≈ 0.364.
            var mne = me * Math.Cos(beta);
            var at1 = Math.Tan(an * pi / 180) / Math.Cos(beta);


            //计算坐标偏移
            var del1 = 0.5 * (ste1 - 0.5 * pi * me) / (at1 * mne);
            // del1/del2 turn the excess of the given thickness over half the circular pitch into a
            // shift value: ste1 = 3.5, me = 2, beta = 0 gives (3.5 − 3.1416)/2 ≈ 0.179, divided by
            // 0.364·2 = 0.728, about 0.246.
            var del2 = 0.5 * (ste2 - 0.5 * pi * me) / (at1 * mne);

            //大轮大端齿厚 Snae1

            snae1 = Algorithm.snaans(dd1z, mne, betyd, an, del1, dd1e);
            snae2 = Algorithm.snaans(dd2z, mne, betyd, an, del2, dd2e);

            // Space width at the pitch line is π·me minus the thickness, and each flank closes in
            // by at1·hf toward the root, hence 2·at1·hf. With ste1 = 3.5, hf1 = 2.4 and at1 ≈
            // 0.364: 2.783 − 1.747 ≈ 1.036.
            var nu1 = me * pi - ste1;
            snatoole1 = nu1 - 2 * at1 * hf1;
            var nu2 = me * pi - ste2;
            snatoole2 = nu2 - 2 * at1 * hf2;

            // Local spiral angle at mid-face from rm1·sin(beta) = re·sin(fi). Since re < rm1 the
            // argument grows, and above 1 Math.Asin returns NaN, which then flows into every
            // mid-face result.
            var fi = Math.Asin(rm1 * Math.Sin(beta) / re);
            var fi1 = fi * 180 / pi;

            var mnm = rate * Math.Cos(fi);
            // at1 is reassigned for the mid-face spiral angle, so the large-end results must be
            // computed before this line; the small end reassigns it again.
            at1 = Math.Tan(an * pi / 180) / Math.Cos(fi);


            var dd1m = rate * z1;
            var dd2m = rate * z2;
            var dd1mm = dd1m / Math.Cos(delta1);
            var dd2mm = dd2m / Math.Cos(delta2);
            if (dd2mm < 0)
            {
                dd2mm = -dd2mm;
            }
            // Addendum and dedendum at mid-face are reduced by half the face width times the
            // tip-angle and root-angle tangents.
            var cone1m = ha1 - 0.5 * b * Math.Tan(conn1);
            var conn2m = ha2 - 0.5 * b * Math.Tan(conn2);

            var dd1me = dd1mm + 2 * cone1m;
            var dd2me = dd2mm + 2 * conn2m;

            var cone1mF = hf1 - 0.5 * b * Math.Tan(cone1);
            var cone2mF = hf2 - 0.5 * b * Math.Tan(cone2);

            var delM1 = 0.5 * (rateSte1 - 0.5 * pi * rate) / (at1 * mnm);
            var delM2 = 0.5 * (rateSte2 - 0.5 * pi * rate) / (at1 * mnm);

            // The tooth count passed is still the large-end dd1z/dd2z; only module, spiral angle,
            // shift and tip diameter are mid-face values, and gear 2 uses fi1 as well.
            snam1 = Algorithm.snaans(dd1z, mnm, fi1, an, delM1, dd1me);
            snam2 = Algorithm.snaans(dd2z, mnm, fi1, an, delM2, dd2me);
            nu1 = pi * rate - rateSte1;
            snatoolm1 = nu1 - 2 * at1 * cone1mF;
            nu2 = pi * rate - rateSte2;
            snatoolm2 = nu2 - 2 * at1 * cone2mF;

            // Small-end cone distance rm1 − b is about 21.62 in the running example, giving rates
            // ≈ 1.368 and the largest asin argument of the three sections.
            var re1 = rm1 - b;
            var rates = me * re1 / rm1;
            var fis = Math.Asin(rm1 * Math.Sin(beta) / re1);
            var fis1 = fis * 180 / pi;
            var mns = rates * Math.Cos(fis);
            at1 = Math.Tan(an * pi / 180) / Math.Cos(fis);
            var dd1s = rates * z1;
            var dd2s = rates * z2;
            var dd1ss = dd1s / Math.Cos(delta1);
            var dd2ss = dd2s / Math.Cos(delta2);
            if (dd2ss < 0)
            {
                dd2ss = -dd2ss;
            }
            // Full face width b is used here instead of b/2, so addendum and dedendum drop twice
            // as much as at mid-face.
            var conn1s = ha1 - b * Math.Tan(conn1);
            var conn2s = ha2 - b * Math.Tan(conn2);
            var dd1e2 = dd1ss + 2 * conn1s;
            var dd2e2 = dd2ss + 2 * conn2s;

            var cone1F1 = hf1 - b * Math.Tan(cone1);
            var cone2F1 = hf2 - b * Math.Tan(cone2);

            // Nominal thicknesses are scaled to the small end before forming the shift, just as
            // rateSte1/rateSte2 are at mid-face.
            var rates1 = ste1 * re1 / rm1;
            var rates2 = ste2 * re1 / rm1;
            var del11 = 0.5 * (rates1 - 0.5 * pi * rates) / (at1 * mns);
            var del22 = 0.5 * (rates2 - 0.5 * pi * rates) / (at1 * mns);

            snas1 = Algorithm.snaans(dd1z, mns, fis1, an, del11, dd1e2);
            snas2 = Algorithm.snaans(dd2z, mns, fis1, an, del22, dd2e2);

            // Small-end space widths at root depth, same formula as the large and mid sections.
            nu1 = pi * rates - rates1;
            snatools1 = nu1 - 2 * at1 * cone1F1;
            nu2 = pi * rates - rates2;
            snatools2 = nu2 - 2 * at1 * cone2F1;
        }
        #endregion
    }
}
