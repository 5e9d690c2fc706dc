/*
 * Validates straight bevel gear parameters before a 3D build is requested. Each check method reads
 * the stored parameters and derives both pitch cone angles from the shaft angle and the tooth
 * ratio, rejecting either at 90 degrees or more. It then calls CalculateParameters for tip-circle
 * tooth thickness and root slot width at the large end, mid face and small end of both gears.
 * After applying the slot compensation and E allowance, it compares every value against fixed
 * minimums and the module range. The first failure throws an ArgumentException whose message is
 * meant for the user.
 */
using System;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;

namespace Ixritra.Client.ThreeD.StraightBevelGear3DModeling
{
    /// <summary>
    /// 直齿锥齿轮生成3D的面板模型
    /// </summary>
    public sealed class StraightBevelGear3DModelingPaneModel : PaneModel<StraightBevelGearParameters>
    {
        /// <inheritdoc />
        /// <summary>
        /// 直齿锥齿轮生成3D的面板模型
        /// </summary>
        public StraightBevelGear3DModelingPaneModel(StraightBevelGearParameters parameters)
            : base(parameters)
        {
        }

        /// <summary>
        /// 检验所有只可以测试的参数
        /// </summary>
        public void CheckParameters()
        {
            #region 取出已知的基本参数

            int z1 = this.Parameters.Z1;//主动轮的齿数
            int z2 = this.Parameters.Z2;//被动轮的齿数
            double betaD = this.Parameters.Beta;//节度螺旋角
            double alphaNyt = this.Parameters.AlphaN;//法向压力角
            double sigma = this.Parameters.ShaftAngle;//轴交角
            double s_me = this.Parameters.Me;//大端模数
            double note = this.Parameters.StE1;
            double note2 = this.Parameters.StE2;
            double faceWidth = this.Parameters.B;
            double s_ha = this.Parameters.Ha1;
            double s_ha2 = this.Parameters.Ha2;
            double s_hfe = this.Parameters.Hf1;
            double s_hfe2 = this.Parameters.Hf2;
            double delta_a = this.Parameters.ThetaA1;
            double delta_a2 = this.Parameters.ThetaA2;
            double delta_f = this.Parameters.ThetaF1;
            double delta_f2 = this.Parameters.ThetaF2;
            //各截面的齿槽补偿, 一般是齿轮齿槽磨出来刀具的刀尖转角R
            double s_caoCorrect1 = this.Parameters.CcE1;
            double s_caoCorrect2 = this.Parameters.CcE2;
            double s_caoCorrect3 = this.Parameters.CcS1;
            double s_caoCorrect4 = this.Parameters.CcS2;
            double s_epsilon = this.Parameters.E1;
            double s_epsilon2 = this.Parameters.E2;


            #endregion

            // The shaft angle arrives in degrees and the trigonometry below needs radians, so 90
            // becomes about 1.5708.
            double sigmaRad = sigma * 3.141592653589793 / 180.0;
            // The cast forces floating division: z2 = 30 and z1 = 20 give 1.5 here, not the 1 that
            // integer division would give.
            double u = (double)z2 / z1;
            // This is the driver's pitch cone angle. For a 90° shaft angle and u = 2, tan δ1 =
            // 1/(2 + 0) = 0.5, so δ1 ≈ 0.4636 rad (26.57°) and δ2 = 1.5708 − 0.4636 ≈ 1.1071 rad
            // (63.43°).
            double delta = Math.Atan(Math.Sin(sigmaRad) / (u + Math.Cos(sigmaRad)));
            double delta2 = sigmaRad - delta;
            // 1.5707963267948966 is π/2. A pitch cone at or beyond 90° on either gear aborts
            // before any thickness is computed.
            if (delta >= 1.5707963267948966)
            {
                throw new ArgumentException("本3D模块不支持主动轮分锥角大于90度的锥齿轮造型。");
            }
            if (delta2 >= 1.5707963267948966)
            {
                throw new ArgumentException("本3D模块不支持被动轮分锥角大于90度的锥齿轮造型。");
            }

            // Returns six tip-circle tooth thicknesses and six root-circle slot widths, one per
            // gear at the large end, mid face and small end. The inputs are passed as entered,
            // with angles still in degrees.
            this.CalculateParameters(z1, z2, betaD, alphaNyt, sigma, s_me, note, note2, faceWidth, s_ha, s_ha2, s_hfe,
                s_hfe2,
                delta_a, delta_a2, delta_f, delta_f2, out var s_ae, out var s_ae2, out var s_am, out var s_am2, out var s_as,
                out var s_as2, out var s_ae3, out var s_ae4, out var s_am3, out var s_am4, out var s_as3, out var s_as4);
            // Both the slot compensation and the E allowance come off the tip thickness, leaving
            // less tooth at the top. The large and small ends of a gear share the same E value.
            s_ae = s_ae - s_caoCorrect1 - s_epsilon;
            s_ae2 = s_ae2 - s_caoCorrect2 - s_epsilon2;
            s_as = s_as - s_caoCorrect3 - s_epsilon;
            s_as2 = s_as2 - s_caoCorrect4 - s_epsilon2;
            // The same compensation is added to the root slot width. The mid-face values get no
            // compensation and are checked as computed.
            s_ae3 += s_caoCorrect1;
            s_ae4 += s_caoCorrect2;
            s_as3 += s_caoCorrect3;
            s_as4 += s_caoCorrect4;

            // The module range, 0.5 to 25 inclusive, is checked only after CalculateParameters has
            // run, so an out-of-range module still goes through the whole calculation before being
            // rejected.
            if (s_me < 0.5)
            {
                throw new ArgumentException("本软件无法构建模数小于0.5的齿轮3D");
            }
            else if (s_me > 25.0)
            {
                throw new ArgumentException("本软件无法构建模数大于25的齿轮3D");
            }

            // Sections are checked in a fixed order: large end, then mid, then small, with the
            // driver before the driven gear, and the first failure throws. Every tip thickness
            // needs at least 0.03. The driver's root slot needs 0.05 while the driven gear's needs
            // 0.03.
            if (s_ae < 0.03)
            {
                throw new ArgumentException("主动轮大端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (s_ae3 < 0.05)
            {
                throw new ArgumentException("主动轮大端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            // A NaN makes each less-than comparison above false, so it passes the threshold checks
            // and reaches these IsInvalid checks instead.
            if (s_ae.IsInvalid())
            {
                throw new ArgumentException("主动轮大端参数错误，请重新校核参数");
            }
            if (s_ae3.IsInvalid())
            {
                throw new ArgumentException("主动轮大端参数错误，请重新校核参数");
            }

            if (s_ae2 < 0.03)
            {
                throw new ArgumentException("被动轮大端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (s_ae4 < 0.03)
            {
                throw new ArgumentException("被动轮大端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (s_ae2.IsInvalid())
            {
                throw new ArgumentException("被动轮大端参数错误，请重新校核参数");
            }
            if (s_ae4.IsInvalid())
            {
                throw new ArgumentException("被动轮大端参数错误，请重新校核参数");
            }

            // The mid-face values checked here were not reduced by compensation or E above.
            if (s_am < 0.03)
            {
                throw new ArgumentException("主动轮中点齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (s_am3 < 0.05)
            {
                throw new ArgumentException("主动轮中点齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (s_am.IsInvalid())
            {
                throw new ArgumentException("主动轮中点参数错误，请重新校核参数");
            }
            if (s_am3.IsInvalid())
            {
                throw new ArgumentException("主动轮中点参数错误，请重新校核参数");
            }

            if (s_am2 < 0.03)
            {
                throw new ArgumentException("被动轮中点齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (s_am4 < 0.03)
            {
                throw new ArgumentException("被动轮中点齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (s_am2.IsInvalid())
            {
                throw new ArgumentException("被动轮中点参数错误，请重新校核参数");
            }
            if (s_am4.IsInvalid())
            {
                throw new ArgumentException("被动轮中点参数错误，请重新校核参数");
            }

            if (s_as < 0.03)
            {
                throw new ArgumentException("主动轮小端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (s_as3 < 0.05)
            {
                throw new ArgumentException("主动轮小端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (s_as.IsInvalid())
            {
                throw new ArgumentException("主动轮小端参数错误，请重新校核参数");
            }
            if (s_as3.IsInvalid())
            {
                throw new ArgumentException("主动轮小端参数错误，请重新校核参数");
            }

            if (s_as2 < 0.03)
            {
                throw new ArgumentException("被动轮小端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (s_as4 < 0.03)
            {
                throw new ArgumentException("被动轮小端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (s_as2.IsInvalid())
            {
                throw new ArgumentException("被动轮小端参数错误，请重新校核参数");
            }
            if (s_as4.IsInvalid())
            {
                throw new ArgumentException("被动轮小端参数错误，请重新校核参数");
            }

            // Tip cone angles are compared in degrees as entered. Exactly 90 still passes because
            // the test is strictly greater than.
            if (delta_a > 90.0)
            {
                throw new ArgumentException("主动轮顶锥角大于90度，软件无法生成3D");
            }

            if (delta_a2 > 90.0)
            {
                throw new ArgumentException("被动轮顶锥角大于90度，软件无法生成3D");
            }
        }

        /// <summary>
        /// 检验球面渐开线基圆算法参数
        /// </summary>
        public void CheckParametersBySphericalInvolute()
        {
            #region 取出已知的基本参数

            int z1 = this.Parameters.Z1;//主动轮的齿数
            int z2 = this.Parameters.Z2;//被动轮的齿数
            double betaD = this.Parameters.Beta;//节度螺旋角
            double alphaNyt = this.Parameters.AlphaN;//法向压力角
            double sigma = this.Parameters.ShaftAngle;//轴交角
            double s_me = this.Parameters.Me;//大端模数
            double note = this.Parameters.StE1;
            double note2 = this.Parameters.StE2;
            double faceWidth = this.Parameters.B;
            double s_ha = this.Parameters.Ha1;
            double s_ha2 = this.Parameters.Ha2;
            double s_hfe = this.Parameters.Hf1;
            double s_hfe2 = this.Parameters.Hf2;
            double delta_a = this.Parameters.ThetaA1;
            double delta_a2 = this.Parameters.ThetaA2;
            double delta_f = this.Parameters.ThetaF1;
            double delta_f2 = this.Parameters.ThetaF2;
            //各截面的齿槽补偿, 一般是齿轮齿槽磨出来刀具的刀尖转角R
            double s_caoCorrect1 = this.Parameters.CcE1;
            double s_caoCorrect2 = this.Parameters.CcE2;
            double s_caoCorrect3 = this.Parameters.CcS1;
            double s_caoCorrect4 = this.Parameters.CcS2;
            double s_epsilon = this.Parameters.E1;
            double s_epsilon2 = this.Parameters.E2;

            #endregion

            // From here on, the steps, thresholds and messages are the same as in CheckParameters.
            // The callers differ only in which build command invokes which method.
            double sigmaRad = sigma * 3.141592653589793 / 180.0;
            double u = (double)z2 / z1;
            double delta = Math.Atan(Math.Sin(sigmaRad) / (u + Math.Cos(sigmaRad)));
            double delta2 = sigmaRad - delta;
            if (delta >= 1.5707963267948966)
            {
                throw new ArgumentException("本3D模块不支持主动轮分锥角大于90度的锥齿轮造型。");
            }
            if (delta2 >= 1.5707963267948966)
            {
                throw new ArgumentException("本3D模块不支持被动轮分锥角大于90度的锥齿轮造型。");
            }

            this.CalculateParameters(z1, z2, betaD, alphaNyt, sigma, s_me, note, note2, faceWidth, s_ha, s_ha2, s_hfe,
                s_hfe2,
                delta_a, delta_a2, delta_f, delta_f2, out var s_ae, out var s_ae2, out var s_am, out var s_am2, out var s_as,
                out var s_as2, out var s_ae3, out var s_ae4, out var s_am3, out var s_am4, out var s_as3, out var s_as4);
            s_ae = s_ae - s_caoCorrect1 - s_epsilon;
            s_ae2 = s_ae2 - s_caoCorrect2 - s_epsilon2;
            s_as = s_as - s_caoCorrect3 - s_epsilon;
            s_as2 = s_as2 - s_caoCorrect4 - s_epsilon2;
            s_ae3 += s_caoCorrect1;
            s_ae4 += s_caoCorrect2;
            s_as3 += s_caoCorrect3;
            s_as4 += s_caoCorrect4;

            if (s_me < 0.5)
            {
                throw new ArgumentException("本软件无法构建模数小于0.5的齿轮3D");
            }
            else if (s_me > 25.0)
            {
                throw new ArgumentException("本软件无法构建模数大于25的齿轮3D");
            }

            if (s_ae < 0.03)
            {
                throw new ArgumentException("主动轮大端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (s_ae3 < 0.05)
            {
                throw new ArgumentException("主动轮大端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (s_ae.IsInvalid())
            {
                throw new ArgumentException("主动轮大端参数错误，请重新校核参数");
            }
            if (s_ae3.IsInvalid())
            {
                throw new ArgumentException("主动轮大端参数错误，请重新校核参数");
            }

            if (s_ae2 < 0.03)
            {
                throw new ArgumentException("被动轮大端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (s_ae4 < 0.03)
            {
                throw new ArgumentException("被动轮大端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (s_ae2.IsInvalid())
            {
                throw new ArgumentException("被动轮大端参数错误，请重新校核参数");
            }
            if (s_ae4.IsInvalid())
            {
                throw new ArgumentException("被动轮大端参数错误，请重新校核参数");
            }

            if (s_am < 0.03)
            {
                throw new ArgumentException("主动轮中点齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (s_am3 < 0.05)
            {
                throw new ArgumentException("主动轮中点齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (s_am.IsInvalid())
            {
                throw new ArgumentException("主动轮中点参数错误，请重新校核参数");
            }
            if (s_am3.IsInvalid())
            {
                throw new ArgumentException("主动轮中点参数错误，请重新校核参数");
            }

            if (s_am2 < 0.03)
            {
                throw new ArgumentException("被动轮中点齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (s_am4 < 0.03)
            {
                throw new ArgumentException("被动轮中点齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (s_am2.IsInvalid())
            {
                throw new ArgumentException("被动轮中点参数错误，请重新校核参数");
            }
            if (s_am4.IsInvalid())
            {
                throw new ArgumentException("被动轮中点参数错误，请重新校核参数");
            }

            if (s_as < 0.03)
            {
                throw new ArgumentException("主动轮小端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (s_as3 < 0.05)
            {
                throw new ArgumentException("主动轮小端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (s_as.IsInvalid())
            {
                throw new ArgumentException("主动轮小端参数错误，请重新校核参数");
            }
            if (s_as3.IsInvalid())
            {
                throw new ArgumentException("主动轮小端参数错误，请重新校核参数");
            }

            if (s_as2 < 0.03)
            {
                throw new ArgumentException("被动轮小端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (s_as4 < 0.03)
            {
                throw new ArgumentException("被动轮小端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (s_as2.IsInvalid())
            {
                throw new ArgumentException("被动轮小端参数错误，请重新校核参数");
            }
            if (s_as4.IsInvalid())
            {
                throw new ArgumentException("被动轮小端参数错误，请重新校核参数");
            }

            if (delta_a > 90.0)
            {
                throw new ArgumentException("主动轮顶锥角大于90度，软件无法生成3D");
            }

            if (delta_a2 > 90.0)
            {
                throw new ArgumentException("被动轮顶锥角大于90度，软件无法生成3D");
            }
        }

        /// <summary>
        /// 校核齿轮参数
        /// </summary>
        /// <param name="z1P">主动轮的齿数</param>
        /// <param name="z2P">被动轮的齿数</param>
        /// <param name="betyd">螺旋角</param>
        /// <param name="an">法向压力角</param>
        /// <param name="eps">轴交角</param>
        /// <param name="me">大端模数</param>
        /// <param name="ste1">主动轮大端齿厚</param>
        /// <param name="ste2">被动轮大端齿厚</param>
        /// <param name="b">齿宽</param>
        /// <param name="ha1">主动轮大端齿顶高</param>
        /// <param name="ha2">被动轮大端齿顶高</param>
        /// <param name="hf1">主动轮大端齿根高</param>
        /// <param name="hf2">被动轮大端齿根高</param>
        /// <param name="thtaa1">主动轮顶锥角</param>
        /// <param name="thtaa2">被动轮顶锥角</param>
        /// <param name="thtaf1">主动轮根锥角</param>
        /// <param name="thtaf2">被动轮根锥角</param>
        /// <param name="snae1">主动轮大端齿顶圆处齿厚</param>
        /// <param name="snae2">被动轮大端齿顶圆处齿厚</param>
        /// <param name="snam1">主动轮中点齿顶圆处齿厚</param>
        /// <param name="snam2">被动轮中点齿顶圆处齿厚</param>
        /// <param name="snas1">主动轮小端齿顶圆处齿厚</param>
        /// <param name="snas2">被动轮小端齿顶圆处齿厚</param>
        /// <param name="snatoole1">主动轮大端齿根圆上齿槽宽</param>
        /// <param name="snatoole2">被动轮大端齿根圆上齿槽宽</param>
        /// <param name="snatoolm1">主动轮齿宽中点齿根圆上齿槽宽</param>
        /// <param name="snatoolm2">被动轮齿宽中点齿根圆上齿槽宽</param>
        /// <param name="snatools1">主动轮小端齿根圆上齿槽宽</param>
        /// <param name="snatools2">被动轮小端齿根圆上齿槽宽</param>
        private void CalculateParameters(int z1P, int z2P, double betyd, double an, double eps, double me, double ste1, double ste2, double b, double ha1, double ha2, double hf1, double hf2, double thtaa1, double thtaa2, double thtaf1, double thtaf2, out double snae1, out double snae2, out double snam1, out double snam2, out double snas1, out double snas2, out double snatoole1, out double snatoole2, out double snatoolm1, out double snatoolm2, out double snatools1, out double snatools2)
        {
            // Works only on its arguments and reads no model state. It evaluates three transverse
            // sections along the face width: the large end at cone distance re, the middle at re −
            // b/2 and the small end at re − b. It scales each section's module and thickness by
            // that section's distance ratio.
            double pi = 3.141592653589793;
            double z1 = z1P;
            double z2 = z2P;
            double beta = betyd * pi / 180.0;
            // eps and the four cone angles are reassigned in radians. The caller's values are
            // untouched because these are by-value parameters.
            eps = eps * pi / 180.0;
            double d = me * z1;
            double d2 = me * z2;
            // Both operands are already double here, so this is true division.
            double u = z2 / z1;
            double delta1 = Math.Atan(Math.Sin(eps) / (u + Math.Cos(eps)));
            double delta2 = eps - delta1;
            // Outer cone distance from the driver's pitch radius: with me = 3, z1 = 20 and δ1 =
            // 26.57°, d = 60 and re = 30 / 0.4472 ≈ 67.08.
            double re = d * 0.5 / Math.Sin(delta1);
            double rm = re - 0.5 * b;
            // Module scales linearly with cone distance: with b = 20, rm ≈ 57.08 and mm ≈ 57.08 ·
            // 3 / 67.08 ≈ 2.55.
            double mm = rm * me / re;
            double stm1 = ste1 * rm / re;
            double stm2 = ste2 * rm / re;
            thtaa1 = thtaa1 * pi / 180.0;
            thtaa2 = thtaa2 * pi / 180.0;
            thtaf1 = thtaf1 * pi / 180.0;
            thtaf2 = thtaf2 * pi / 180.0;
            // The dedendum angle is the pitch cone angle minus the root cone angle, and the
            // addendum angle is the tip cone angle minus the pitch cone angle. Both set how much
            // the heights shrink toward the small end.
            double dedendumAngle1 = delta1 - thtaf1;
            double dedendumAngle2 = delta2 - thtaf2;
            double addendumAngle1 = thtaa1 - delta1;
            double addendumAngle2 = thtaa2 - delta2;
            // Virtual diameters on the back cone. A pitch cone past 90° gives a negative cosine,
            // so the driven value is made positive before use.
            double dv1 = d / Math.Cos(delta1);
            double dv2 = d2 / Math.Cos(delta2);
            if (dv2 < 0.0)
            {
                dv2 = 0.0 - dv2;
            }
            // The virtual tooth counts and large-end virtual tip diameters feed the tip-thickness
            // calls below.
            double zv1 = dv1 / me;
            double zv2 = dv2 / me;
            double dva1 = dv1 + 2.0 * ha1;
            double dva2 = dv2 + 2.0 * ha2;
            // Normal module and the tangent of the transverse pressure angle come from the helix
            // angle. With β = 0 these are simply me and tan(αn).
            double mn = me * Math.Cos(beta);
            double tanAlphaT = Math.Tan(an * pi / 180.0) / Math.Cos(beta);
            // The modification coefficient is back-solved from the given thickness. A thickness of
            // exactly half the pitch, π·me/2, gives x = 0; a thicker tooth gives a positive x.
            double xe1 = 0.5 * (ste1 - 0.5 * pi * me) / (tanAlphaT * mn);
            double xe2 = 0.5 * (ste2 - 0.5 * pi * me) / (tanAlphaT * mn);
            // The result of Algorithm.snaans is stored as the large-end tip-circle thickness. The
            // helix angle is passed in degrees (betyd), not the radian value beta.
            snae1 = global::Ixritra.Client.Global.Algorithm.snaans(zv1, mn, betyd, an, xe1, dva1);
            snae2 = global::Ixritra.Client.Global.Algorithm.snaans(zv2, mn, betyd, an, xe2, dva2);
            // Slot width at the pitch circle is the pitch minus the tooth thickness, narrowed by
            // 2·tanα·hf toward the root. With me = 3, ste1 = 4.712, tanα = 0.364 and hf1 = 3.6,
            // the slot is 4.712 − 2.62 ≈ 2.09.
            double slot1 = pi * me - ste1;
            snatoole1 = slot1 - 2.0 * tanAlphaT * hf1;
            double slot2 = pi * me - ste2;
            snatoole2 = slot2 - 2.0 * tanAlphaT * hf2;
            // The mid-face helix angle follows re·sinβ = rm·sinβm, so it grows as cone distance
            // shrinks. If the ratio exceeds 1, Asin returns NaN and the NaN carries into the mid
            // results.
            double betaM = Math.Asin(re * Math.Sin(beta) / rm);
            double betaMDeg = betaM * 180.0 / pi;
            double mnm = mm * Math.Cos(betaM);
            // tanAlphaT is recomputed for each section's helix angle, so its value depends on
            // which section is being evaluated.
            tanAlphaT = Math.Tan(an * pi / 180.0) / Math.Cos(betaM);
            double dm1 = mm * z1;
            double dm2 = mm * z2;
            // The mid virtual diameters use the mid pitch diameters, but snaans below still
            // receives the large-end virtual tooth counts zv1 and zv2.
            double dvm1 = dm1 / Math.Cos(delta1);
            double dvm2 = dm2 / Math.Cos(delta2);
            if (dvm2 < 0.0)
            {
                dvm2 = 0.0 - dvm2;
            }
            // Addendum and dedendum shrink linearly along the face width by the tangent of their
            // cone angles: half of b gives the mid section and all of b gives the small end.
            double ham1 = ha1 - 0.5 * b * Math.Tan(addendumAngle1);
            double ham2 = ha2 - 0.5 * b * Math.Tan(addendumAngle2);
            double dvam1 = dvm1 + 2.0 * ham1;
            double dvam2 = dvm2 + 2.0 * ham2;
            double hfm1 = hf1 - 0.5 * b * Math.Tan(dedendumAngle1);
            double hfm2 = hf2 - 0.5 * b * Math.Tan(dedendumAngle2);
            // Same back-solving of the modification coefficient as at the large end, using the
            // scaled mid thickness and module.
            double xm1 = 0.5 * (stm1 - 0.5 * pi * mm) / (tanAlphaT * mnm);
            double xm2 = 0.5 * (stm2 - 0.5 * pi * mm) / (tanAlphaT * mnm);
            snam1 = global::Ixritra.Client.Global.Algorithm.snaans(zv1, mnm, betaMDeg, an, xm1, dvam1);
            snam2 = global::Ixritra.Client.Global.Algorithm.snaans(zv2, mnm, betaMDeg, an, xm2, dvam2);
            slot1 = pi * mm - stm1;
            snatoolm1 = slot1 - 2.0 * tanAlphaT * hfm1;
            slot2 = pi * mm - stm2;
            snatoolm2 = slot2 - 2.0 * tanAlphaT * hfm2;
            // Small-end section at cone distance re − b. If b reaches re, ri and every value
            // scaled by it become zero or negative.
            double ri = re - b;
            double mi = me * ri / re;
            // Small-end helix angle, again from re·sinβ = ri·sinβi.
            double betaI = Math.Asin(re * Math.Sin(beta) / ri);
            double betaIDeg = betaI * 180.0 / pi;
            double mni = mi * Math.Cos(betaI);
            tanAlphaT = Math.Tan(an * pi / 180.0) / Math.Cos(betaI);
            double di1 = mi * z1;
            double di2 = mi * z2;
            double dvi1 = di1 / Math.Cos(delta1);
            double dvi2 = di2 / Math.Cos(delta2);
            if (dvi2 < 0.0)
            {
                dvi2 = 0.0 - dvi2;
            }
            double hai1 = ha1 - b * Math.Tan(addendumAngle1);
            double hai2 = ha2 - b * Math.Tan(addendumAngle2);
            double dvai1 = dvi1 + 2.0 * hai1;
            double dvai2 = dvi2 + 2.0 * hai2;
            double hfi1 = hf1 - b * Math.Tan(dedendumAngle1);
            double hfi2 = hf2 - b * Math.Tan(dedendumAngle2);
            // Small-end tooth thickness scales from the large end by ri/re, the same way the
            // module does.
            double sti1 = ste1 * ri / re;
            double sti2 = ste2 * ri / re;
            double xi1 = 0.5 * (sti1 - 0.5 * pi * mi) / (tanAlphaT * mni);
            double xi2 = 0.5 * (sti2 - 0.5 * pi * mi) / (tanAlphaT * mni);
            snas1 = global::Ixritra.Client.Global.Algorithm.snaans(zv1, mni, betaIDeg, an, xi1, dvai1);
            snas2 = global::Ixritra.Client.Global.Algorithm.snaans(zv2, mni, betaIDeg, an, xi2, dvai2);
            slot1 = pi * mi - sti1;
            snatools1 = slot1 - 2.0 * tanAlphaT * hfi1;
            slot2 = pi * mi - sti2;
            snatools2 = slot2 - 2.0 * tanAlphaT * hfi2;
        }
    }
}
