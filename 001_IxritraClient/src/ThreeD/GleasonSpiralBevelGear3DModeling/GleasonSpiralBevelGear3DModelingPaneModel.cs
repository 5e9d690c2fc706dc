/*
 * Validates Gleason spiral bevel gear parameters before a 3D model is built. Each public check
 * method reads the current parameter set and rejects pitch-cone angles, face widths and modules
 * outside the supported ranges. It then calls CalculateParameters to derive tip thicknesses and
 * tool slot widths at the large end, mid-face and small end of both gears. It corrects those
 * values by the tip control and relief amounts and compares them against minimum thresholds. The
 * first rule that fails throws an ArgumentException carrying a user-facing message, and a normal
 * return means every rule passed.
 */
using System;

// ReSharper disable InconsistentNaming

namespace Ixritra.Client.ThreeD.GleasonSpiralBevelGear3DModeling
{
    using Gui.Mvvm;
    using Global;
    using Global.Models;
    using Global.Extensions;

    public sealed class GleasonSpiralBevelGear3DModelingPaneModel : PaneModel<GleasonSpiralBevelGearParameters>
    {
        public GleasonSpiralBevelGear3DModelingPaneModel(GleasonSpiralBevelGearParameters parameters) : base(parameters)
        {
        }

        #region Bevel Gear 3D Options
        /// <summary>
        /// 校验生成3D的锥齿轮参数
        /// </summary>
        public void CheckParameters()
        {
            //锥齿轮参数


            //主动轮齿数
            var Z1 = Parameters.Z1;
            //从动轮齿数
            var Z2 = Parameters.Z2;
            //螺旋角（齿宽中点）
            var MidBeta = Parameters.Beta;
            //齿形角
            var AlphaN = Parameters.AlphaN;
            //装配角（轴交角）
            var delta = Parameters.ShaftAngle;
            //大端模数
            var me = Parameters.Me;
            //大端主动轮齿厚
            var SteA1 = Parameters.StE1;
            //大端从动轮齿厚
            var SteA2 = Parameters.StE2;
            //齿宽
            var b = Parameters.B;
            //主动轮大端齿顶高
            var ha1 = Parameters.Ha1;
            //从动轮大端齿顶高
            var ha2 = Parameters.Ha2;
            //主动轮大端齿根高
            var hf1 = Parameters.Hf1;
            //从动轮大端齿根高
            var hf2 = Parameters.Hf2;
            //主动轮齿顶角
            var thetaA1 = Parameters.ThetaA1;
            //从动轮齿顶角
            var thetaA2 = Parameters.ThetaA2;
            //主动轮齿根角
            var thetaF1 = Parameters.ThetaF1;
            //从动轮齿根角
            var thetaF2 = Parameters.ThetaF2;
            //主动轮齿顶控制量
            var CcE1 = Parameters.CcE1;
            //从动轮齿顶控制量
            var CcE2 = Parameters.CcE2;
            //主动轮齿顶厚控制量
            var CcS1 = Parameters.CcS1;
            //从动轮齿顶厚控制量
            var CcS2 = Parameters.CcS2;
            //主动轮外径处齿顶修缘量
            var E1 = Parameters.E1;
            //从动轮外径处齿顶修缘量
            var E2 = Parameters.E2;
            //刀盘名义直径
            var D0 = (int)Parameters.D0;

            // The shaft angle is converted to radians. The driving gear's pitch-cone angle is
            // atan(sin Σ / (Z2/Z1 + cos Σ)), and the driven gear's is what remains of Σ. For
            // example, Σ = 90°, Z1 = 10 and Z2 = 30 give atan(1/3) ≈ 18.43° and about 71.57°.
            var deltaMid = delta * Math.PI / 180;
            // The cast to double avoids integer division; with Z1 = 10 and Z2 = 15, integer
            // division would give 1 instead of 1.5.
            var Cone = (double)Z2 / Z1;
            var MidTransAngle = Math.Atan(Math.Sin(deltaMid) / (Cone + Math.Cos(deltaMid)));
            var ConeOfSlave = deltaMid - MidTransAngle;
            if (MidTransAngle >= (0.5 * Math.PI))
            {
                throw new ArgumentException("本3D模块不支持主动轮分锥角大于90度的锥齿轮造型。");
            }
            // A large shaft angle can push the driven cone past a right angle. For example, Σ =
            // 170° with Z2/Z1 = 3 gives a driving cone near 4.93°, which leaves about 165° for the
            // driven gear.
            if (ConeOfSlave >= (0.5 * Math.PI))
            {
                throw new ArgumentException("本3D模块不支持被动轮分锥角大于90度的锥齿轮造型。");
            }
            // The small-end values below are computed at cone distance Re − b, so the face width
            // also feeds every small-end check.
            if (b <= 0.03)
            {
                throw new ArgumentException("齿宽设置有误，请重新校核参数");
            }

            // The out values are raw tip thicknesses (SNaA…) and tool slot widths (SNatoolA…) at
            // the large end, mid-face and small end, for the driving (1) and driven (2) gear,
            // matching the order of the error messages below.
            CalculateParameters(Z1, Z2, MidBeta, AlphaN, delta, me, SteA1, SteA2, b, ha1, ha2, hf1, hf2, thetaA1,
               thetaA2, thetaF1, thetaF2, D0, out double SNaAE1, out double SNaAE2, out double SNaAM1, out double SNaAM2, out double SNaAI1, out double SNaAI2,
               out double SNatoolAE1, out double SNatoolAE2, out double SNatoolAM1, out double SNatoolAM2, out double SNatoolAI1, out double SNatoolAI2);
            // Tip thicknesses lose the control amount and the relief. The large end uses CcE, the
            // small end uses CcS, and E applies at both; for example, 0.50 − 0.10 − 0.05 leaves
            // 0.35. Mid-face values are left unadjusted.
            SNaAE1 = SNaAE1 - CcE1 - E1;
            SNaAE2 = SNaAE2 - CcE2 - E2;
            SNaAI1 = SNaAI1 - CcS1 - E1;
            SNaAI2 = SNaAI2 - CcS2 - E2;


            // The same control amounts widen the tool slot widths, so raising a control amount
            // tightens the thickness checks and loosens the slot checks.
            SNatoolAE1 += CcE1;
            SNatoolAE2 += CcE2;
            SNatoolAI1 += CcS1;
            SNatoolAI2 += CcS2;




            // The module range 0.5 to 25 is tested only after the computation, so an out-of-range
            // module always produces this message rather than a thickness message.
            if (me < 0.5)
            {
                throw new ArgumentException("本软件无法构建模数小于0.5的齿轮3D");
            }
            if (me > 25)
            {
                throw new ArgumentException("本软件无法构建模数大于25的齿轮3D");
            }


            // Checks run large end, then mid-face, then small end, with the driving gear before
            // the driven gear at each position. Tip thicknesses need at least 0.03, and
            // driving-gear slot widths need at least 0.05.
            if (SNaAE1 < 0.03)
            {
                throw new ArgumentException("主动轮大端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (SNatoolAE1 < 0.05)
            {
                throw new ArgumentException("主动轮大端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            // A NaN compares false with 0.03, so it passes the threshold test above, and only this
            // IsInvalid test can stop it.
            if (SNaAE1.IsInvalid())
            {
                throw new ArgumentException("主动轮大端参数错误，请重新校核参数");
            }
            if (SNatoolAE1.IsInvalid())
            {
                throw new ArgumentException("主动轮大端参数错误，请重新校核参数");
            }

            if (SNaAE2 < 0.03)
            {
                throw new ArgumentException("被动轮大端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            // Driven-gear slot widths use the lower limit of 0.03 at every position.
            if (SNatoolAE2 < 0.03)
            {
                throw new ArgumentException("被动轮大端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (SNaAE2.IsInvalid())
            {
                throw new ArgumentException("被动轮大端参数错误，请重新校核参数");
            }
            if (SNatoolAE2.IsInvalid())
            {
                throw new ArgumentException("被动轮大端参数错误，请重新校核参数");
            }
            if (SNaAM1 < 0.03)
            {
                throw new ArgumentException("主动轮中点齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (SNatoolAM1 < 0.05)
            {
                throw new ArgumentException("主动轮中点齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (SNaAM1.IsInvalid())
            {
                throw new ArgumentException("主动轮中点参数错误，请重新校核参数");
            }
            if (SNatoolAM1.IsInvalid())
            {
                throw new ArgumentException("主动轮中点参数错误，请重新校核参数");
            }

            if (SNaAM2 < 0.03)
            {
                throw new ArgumentException("被动轮中点齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (SNatoolAM2 < 0.03)
            {
                throw new ArgumentException("被动轮中点齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (SNaAM2.IsInvalid())
            {
                throw new ArgumentException("被动轮中点参数错误，请重新校核参数");
            }
            if (SNatoolAM2.IsInvalid())
            {
                throw new ArgumentException("被动轮中点参数错误，请重新校核参数");
            }
            // The small-end thickness here has already had CcS and E subtracted, and the slot
            // width has had CcS added.
            if (SNaAI1 < 0.03)
            {
                throw new ArgumentException("主动轮小端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (SNatoolAI1 < 0.05)
            {
                throw new ArgumentException("主动轮小端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (SNaAI1.IsInvalid())
            {
                throw new ArgumentException("主动轮小端参数错误，请重新校核参数");
            }
            if (SNatoolAI1.IsInvalid())
            {
                throw new ArgumentException("主动轮小端参数错误，请重新校核参数");
            }

            if (SNaAI2 < 0.03)
            {
                throw new ArgumentException("被动轮小端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (SNatoolAI2 < 0.03)
            {
                throw new ArgumentException("被动轮小端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (SNaAI2.IsInvalid())
            {
                throw new ArgumentException("被动轮小端参数错误，请重新校核参数");
            }
            if (SNatoolAI2.IsInvalid())
            {
                throw new ArgumentException("被动轮小端参数错误，请重新校核参数");
            }
            // Tip angles are compared in degrees as entered, with no conversion.
            if (thetaA1 > 90)
            { throw new ArgumentException("主动轮顶锥角大于90度，软件无法生成3D"); }
            if (thetaA2 > 90)
            { throw new ArgumentException("被动轮顶锥角大于90度，软件无法生成3D"); }
        }


        /// <summary>
        /// 校验生成3D的锥齿轮参数（球面渐开线）
        /// </summary>
        public void CheckParametersBySphericalInvolute()
        {
            //锥齿轮参数


            //主动轮齿数
            var Z1 = Parameters.Z1;
            //从动轮齿数
            var Z2 = Parameters.Z2;
            //螺旋角（齿宽中点）
            var MidBeta = Parameters.Beta;
            //齿形角
            var AlphaN = Parameters.AlphaN;
            //装配角（轴交角）
            var delta = Parameters.ShaftAngle;
            //大端模数
            var me = Parameters.Me;
            //大端主动轮齿厚
            var SteA1 = Parameters.StE1;
            //大端从动轮齿厚
            var SteA2 = Parameters.StE2;
            //齿宽
            var b = Parameters.B;
            //主动轮大端齿顶高
            var ha1 = Parameters.Ha1;
            //从动轮大端齿顶高
            var ha2 = Parameters.Ha2;
            //主动轮大端齿根高
            var hf1 = Parameters.Hf1;
            //从动轮大端齿根高
            var hf2 = Parameters.Hf2;
            //主动轮齿顶角
            var thetaA1 = Parameters.ThetaA1;
            //从动轮齿顶角
            var thetaA2 = Parameters.ThetaA2;
            //主动轮齿根角
            var thetaF1 = Parameters.ThetaF1;
            //从动轮齿根角
            var thetaF2 = Parameters.ThetaF2;
            //主动轮齿顶控制量
            var CcE1 = Parameters.CcE1;
            //从动轮齿顶控制量
            var CcE2 = Parameters.CcE2;
            //主动轮齿顶厚控制量
            var CcS1 = Parameters.CcS1;
            //从动轮齿顶厚控制量
            var CcS2 = Parameters.CcS2;
            //主动轮外径处齿顶修缘量
            var E1 = Parameters.E1;
            //从动轮外径处齿顶修缘量
            var E2 = Parameters.E2;
            //刀盘名义直径
            var D0 = (int)Parameters.D0;

            // From here on, the method repeats CheckParameters step for step, with the same
            // thresholds and messages; the spherical involute build command calls it.
            var deltaMid = delta * Math.PI / 180;
            var Cone = (double)Z2 / Z1;
            var MidTransAngle = Math.Atan(Math.Sin(deltaMid) / (Cone + Math.Cos(deltaMid)));
            var ConeOfSlave = deltaMid - MidTransAngle;
            if (MidTransAngle >= (0.5 * Math.PI))
            {
                throw new ArgumentException("本3D模块不支持主动轮分锥角大于90度的锥齿轮造型。");
            }
            if (ConeOfSlave >= (0.5 * Math.PI))
            {
                throw new ArgumentException("本3D模块不支持被动轮分锥角大于90度的锥齿轮造型。");
            }
            if (b <= 0.03)
            {
                throw new ArgumentException("齿宽设置有误，请重新校核参数");
            }

            CalculateParameters(Z1, Z2, MidBeta, AlphaN, delta, me, SteA1, SteA2, b, ha1, ha2, hf1, hf2, thetaA1,
               thetaA2, thetaF1, thetaF2, D0, out double SNaAE1, out double SNaAE2, out double SNaAM1, out double SNaAM2, out double SNaAI1, out double SNaAI2,
               out double SNatoolAE1, out double SNatoolAE2, out double SNatoolAM1, out double SNatoolAM2, out double SNatoolAI1, out double SNatoolAI2);
            // The same corrections as in CheckParameters apply: CcE or CcS plus E come off the
            // thicknesses, and the control amounts are added to the slot widths.
            SNaAE1 = SNaAE1 - CcE1 - E1;
            SNaAE2 = SNaAE2 - CcE2 - E2;
            SNaAI1 = SNaAI1 - CcS1 - E1;
            SNaAI2 = SNaAI2 - CcS2 - E2;


            SNatoolAE1 += CcE1;
            SNatoolAE2 += CcE2;
            SNatoolAI1 += CcS1;
            SNatoolAI2 += CcS2;




            if (me < 0.5)
            {
                throw new ArgumentException("本软件无法构建模数小于0.5的齿轮3D");
            }
            if (me > 25)
            {
                throw new ArgumentException("本软件无法构建模数大于25的齿轮3D");
            }


            // This uses the same check order and limits as CheckParameters, so the first failing
            // value again decides the message.
            if (SNaAE1 < 0.03)
            {
                throw new ArgumentException("主动轮大端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (SNatoolAE1 < 0.05)
            {
                throw new ArgumentException("主动轮大端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (SNaAE1.IsInvalid())
            {
                throw new ArgumentException("主动轮大端参数错误，请重新校核参数");
            }
            if (SNatoolAE1.IsInvalid())
            {
                throw new ArgumentException("主动轮大端参数错误，请重新校核参数");
            }

            if (SNaAE2 < 0.03)
            {
                throw new ArgumentException("被动轮大端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (SNatoolAE2 < 0.03)
            {
                throw new ArgumentException("被动轮大端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (SNaAE2.IsInvalid())
            {
                throw new ArgumentException("被动轮大端参数错误，请重新校核参数");
            }
            if (SNatoolAE2.IsInvalid())
            {
                throw new ArgumentException("被动轮大端参数错误，请重新校核参数");
            }
            if (SNaAM1 < 0.03)
            {
                throw new ArgumentException("主动轮中点齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (SNatoolAM1 < 0.05)
            {
                throw new ArgumentException("主动轮中点齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (SNaAM1.IsInvalid())
            {
                throw new ArgumentException("主动轮中点参数错误，请重新校核参数");
            }
            if (SNatoolAM1.IsInvalid())
            {
                throw new ArgumentException("主动轮中点参数错误，请重新校核参数");
            }

            if (SNaAM2 < 0.03)
            {
                throw new ArgumentException("被动轮中点齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (SNatoolAM2 < 0.03)
            {
                throw new ArgumentException("被动轮中点齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (SNaAM2.IsInvalid())
            {
                throw new ArgumentException("被动轮中点参数错误，请重新校核参数");
            }
            if (SNatoolAM2.IsInvalid())
            {
                throw new ArgumentException("被动轮中点参数错误，请重新校核参数");
            }
            if (SNaAI1 < 0.03)
            {
                throw new ArgumentException("主动轮小端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (SNatoolAI1 < 0.05)
            {
                throw new ArgumentException("主动轮小端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (SNaAI1.IsInvalid())
            {
                throw new ArgumentException("主动轮小端参数错误，请重新校核参数");
            }
            if (SNatoolAI1.IsInvalid())
            {
                throw new ArgumentException("主动轮小端参数错误，请重新校核参数");
            }

            if (SNaAI2 < 0.03)
            {
                throw new ArgumentException("被动轮小端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (SNatoolAI2 < 0.03)
            {
                throw new ArgumentException("被动轮小端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (SNaAI2.IsInvalid())
            {
                throw new ArgumentException("被动轮小端参数错误，请重新校核参数");
            }
            if (SNatoolAI2.IsInvalid())
            {
                throw new ArgumentException("被动轮小端参数错误，请重新校核参数");
            }
            if (thetaA1 > 90)
            { throw new ArgumentException("主动轮顶锥角大于90度，软件无法生成3D"); }
            if (thetaA2 > 90)
            { throw new ArgumentException("被动轮顶锥角大于90度，软件无法生成3D"); }
        }

        /// <summary>
        /// 通过参数计算切刀齿形角
        /// </summary>
        /// <param name="iz1">主动轮齿数</param>
        /// <param name="iz2">从动轮齿数</param>
        /// <param name="betyd">中点螺旋角</param>
        /// <param name="an">齿形角</param>
        /// <param name="eps">装配角</param>
        /// <param name="me">大端模数</param>
        /// <param name="ste1">大端主动轮齿厚</param>
        /// <param name="ste2">大端从动轮齿厚</param>
        /// <param name="b">齿宽</param>
        /// <param name="ha1">大端主动轮齿高</param>
        /// <param name="ha2">大端从动轮齿高</param>
        /// <param name="hf1">大端主动轮齿根高</param>
        /// <param name="hf2">大端从动轮齿根高</param>
        /// <param name="thtaa1">大端主动轮齿顶角（角度）</param>
        /// <param name="thtaa2">大端从动轮齿顶角（角度）</param>
        /// <param name="thtaf1">大端主动轮齿根角（角度）</param>
        /// <param name="thtaf2">大端从动轮齿根角（角度）</param>
        /// <param name="d0Ps">刀盘名义直径（任意inch值选择）（主动轮）</param>
        /// <param name="snae1">主动轮大端菲利森压力角</param>
        /// <param name="snae2">从动轮大端菲利森压力角</param>
        /// <param name="snam1">主动轮中点菲利森压力角</param>
        /// <param name="snam2">从动轮中点菲利森压力角</param>
        /// <param name="snas1">主动轮小端菲利森压力角</param>
        /// <param name="snas2">从动轮小端菲利森压力角</param>
        /// <param name="snatoole1">刀盘凹凸齿厚差（计算切刀齿形角之后）（主动轮）</param>
        /// <param name="snatoole2">刀盘凹凸齿厚差（计算切刀齿形角之后）（从动轮）</param>
        /// <param name="snatoolm1">刀盘凹凸齿厚差（计算切刀齿形角之后）（中点）（主动轮）</param>
        /// <param name="snatoolm2">刀盘凹凸齿厚差（计算切刀齿形角之后）（中点）（从动轮）</param>
        /// <param name="snatools1">刀盘凹凸齿厚差（计算切刀齿形角之后）（小端）（主动轮）</param>
        /// <param name="snatools2">刀盘凹凸齿厚差（计算切刀齿形角之后）（小端）（从动轮）</param>
        private void CalculateParameters(int iz1, int iz2, double betyd, double an, double eps, double me,
            double ste1, double ste2, double b, double ha1, double ha2, double hf1, double hf2,
            double thtaa1, double thtaa2, double thtaf1, double thtaf2, int d0Ps,
            out double snae1, out double snae2, out double snam1, out double snam2, out double snas1, out double snas2,
            out double snatoole1, out double snatoole2, out double snatoolm1, out double snatoolm2, out double snatools1, out double snatools2)
        {
            var pai = Math.PI;
            double z1 = iz1;
            double z2 = iz2;
            // eps is reassigned in radians; the caller passes the shaft angle in degrees.
            eps = eps * pai / 180;
            //大端模数计算
            var mae1 = me * z1;
            var mae2 = me * z2;
            var cone = z2 / z1;
            // This is the same pitch-cone formula as in the check methods, so these angles match
            // the ones already validated there.
            var delfa1 = Math.Atan(Math.Sin(eps) / (cone + Math.Cos(eps)));
            var delfa2 = eps - delfa1;
            //大端锥距 = 模数*齿数 / 2 / sin(分锥角)
            var Re = mae1 * 0.5 / Math.Sin(delfa1);
            //设置齿宽中点锥距、齿宽大端到小端的锥距
            var Rm = Re - 0.5 * b;
            // Re is half of me·z1 divided by sin δ1. With me = 5, z1 = 10 and δ1 ≈ 18.43°, Re ≈ 25
            // / 0.3162 ≈ 79.06. With b = 20, Rm ≈ 69.06 and Ri ≈ 59.06. If b reaches Re, Ri
            // becomes zero or negative, and the small-end values turn infinite or change sign.
            var Ri = Re - b;
            //计算齿宽中点模数
            var mm = Rm * me / Re;
            //计算齿宽中点齿厚
            var stem1 = ste1 * Rm / Re;
            // Mid-face thicknesses scale with Rm/Re, like the mid-face module mm; in the example,
            // mm = 5 × 69.06 / 79.06 ≈ 4.37.
            var stem2 = ste2 * Rm / Re;


            //齿根角齿顶角处理为弧度值
            thtaa1 = thtaa1 * pai / 180;
            thtaa2 = thtaa2 * pai / 180;
            thtaf1 = thtaf1 * pai / 180;
            thtaf2 = thtaf2 * pai / 180;
            // These differences between the pitch-cone angle and the root or tip angle drive the
            // tangent corrections that reduce addendum and dedendum toward the small end.
            var thtadelfaf1 = delfa1 - thtaf1;
            var thtadelfaf2 = delfa2 - thtaf2;
            var thtaa1delfa = thtaa1 - delfa1;
            var thtaa2delfa = thtaa2 - delfa2;
            // d0Ps selects one of ten fixed nominal cutter diameters. Indices 0 to 8 map to the
            // values listed, and any other index, including negatives, falls through to 457.2. The
            // caller casts the parameter to int first, so any fraction is truncated.
            double d0;
            #region 确定刀盘名义直径 d0
            //大轮刀盘名义直径
            if (d0Ps == 0)
            {
                d0 = 12.7;
            }
            else if (d0Ps == 1)
            {
                d0 = 27.94;
            }
            else if (d0Ps == 2)
            {
                d0 = 38.1;
            }
            else if (d0Ps == 3)
            {
                d0 = 50.8;
            }
            else if (d0Ps == 4)
            {
                d0 = 88.9;
            }
            else if (d0Ps == 5)
            {
                d0 = 152.4;
            }
            else if (d0Ps == 6)
            {
                d0 = 190.5;
            }
            else if (d0Ps == 7)
            {
                d0 = 228.6;
            }
            else if (d0Ps == 8)
            {
                d0 = 304.8;
            }
            else
            {
                d0 = 457.2;
            }
            #endregion     

            var delm = betyd * pai / 180;
            // The large-end angle uses Re and the small-end angle uses Ri. Math.Asin returns NaN
            // when its argument falls outside −1 to 1, and that NaN carries into every large-end
            // or small-end result built from the angle.
            var minalfaon = Math.Asin((Re + Rm * (d0 * Math.Sin(delm) - Rm) / Re) / d0);
            var maxalfaon = Math.Asin((Ri + Rm * (d0 * Math.Sin(delm) - Rm) / Ri) / d0);
            // The degree form is what gets passed to Algorithm.snaans; the radian form feeds the
            // cosines below.
            var minalfaon0 = minalfaon * 180 / pai;
            ///////以下为计算大端齿面参数/////////////

            //齿顶圆直径（采用的是椭圆极小值长轴处） 
            var daemin1 = mae1 / Math.Cos(delfa1);
            //从动轮齿顶圆直径（采用的是椭圆极小值长轴处） 
            var daemin2 = mae2 / Math.Cos(delfa2);
            // When the driven cone angle exceeds 90°, its cosine and therefore this diameter turn
            // negative, so the sign is dropped and only the magnitude is used.
            if (daemin2 < 0)
            {
                daemin2 = -daemin2;
            }

            //主动轮塞尺尺寸
            var sizegaugef1 = daemin1 / me;
            // The gauge ratios are computed once here and reused unchanged for the mid-face and
            // small-end calls.
            var sizegaugef2 = daemin2 / me;
            //主动轮齿顶和齿根最大圆半径
            var radiusmaxf1 = daemin1 + 2 * ha1;
            // This upper bound passed to Algorithm.snaans is the large-end diameter plus twice the
            // addendum.
            var radiusmaxf2 = daemin2 + 2 * ha2;
            //根据具体凹凸齿面半径计算具体菲利森压力角
            var radiusint = me * Math.Cos(minalfaon);
            var delfaj = Math.Tan(an * pai / 180) / Math.Cos(minalfaon);
            // saint is half the gap between the given thickness and half the circular pitch
            // (π·me/2), divided by delfaj·radiusint. A thickness of exactly π·me/2 gives zero.
            var saint1 = 0.5 * (ste1 - 0.5 * pai * me) / (delfaj * radiusint);
            var saint2 = 0.5 * (ste2 - 0.5 * pai * me) / (delfaj * radiusint);

            #region 计算具体菲利森压力角
            //内齿面主动轮
            snae1 = Algorithm.snaans(sizegaugef1, radiusint, minalfaon0, an, saint1, radiusmaxf1);
            //内齿面从动轮
            snae2 = Algorithm.snaans(sizegaugef2, radiusint, minalfaon0, an, saint2, radiusmaxf2);
            #endregion

            //求刀齿厚齿厚
            //主动轮刀盘齿厚厚度
            var Soa1 = Math.PI * me - ste1;
            // The pitch-line slot is the circular pitch minus the tooth thickness, and 2·delfaj·hf
            // narrows it to the root. For example, me = 5, ste1 = 7.85, delfaj = 0.4 and hf1 = 6
            // give 15.71 − 7.85 − 4.8 ≈ 3.06.
            snatoole1 = Soa1 - 2 * delfaj * hf1;

            //从动轮刀盘齿厚厚度
            var Soa2 = Math.PI * me - ste2;
            snatoole2 = Soa2 - 2 * delfaj * hf2;

            ///////计算齿宽中部齿面参数/////////////

            var minalfaom = delm * 180 / pai;
            // At mid-face, the spiral angle itself (delm in radians, minalfaom in degrees)
            // replaces the arcsine angles used at the two ends.
            var delfajm = Math.Tan(an * pai / 180) / Math.Cos(delm);
            var radiusminm = mm * Math.Cos(delm);

            //小齿轮齿顶圆直径（采用的是椭圆极小值长轴处） 
            var dammin1 = mm * z1 / Math.Cos(delfa1);
            //大齿轮齿顶圆直径（采用的是椭圆极小值长轴处） 
            var dammin2 = mm * z2 / Math.Cos(delfa2);
            // The sign is dropped here for the same reason as at the large end.
            if (dammin2 < 0)
            {
                dammin2 = -dammin2;
            }
            //切削夹角补偿(包括齿顶和齿根的部分) 齿顶和齿根的计算保持一致 
            var ha11 = ha1 - 0.5 * b * Math.Tan(thtaa1delfa);
            // Mid-face addendum is reduced by half the face width times the tangent of the
            // tip-angle difference, and the small end below uses the full width. A negative angle
            // difference makes the value larger instead.
            var ha12 = ha2 - 0.5 * b * Math.Tan(thtaa2delfa);
            //限制最大半径 = 齿顶圆直径/2 + 齿顶高
            var radiusmaxm1 = dammin1 + 2 * ha11;
            var radiusmaxm2 = dammin2 + 2 * ha12;

            // The dedendum gets the same half-width correction, using the root-angle difference.
            var hf11 = hf1 - 0.5 * b * Math.Tan(thtadelfaf1);
            var hf12 = hf2 - 0.5 * b * Math.Tan(thtadelfaf2);

            //齿间宽测量齿厚压力角
            var saintm1 = 0.5 * (stem1 - 0.5 * pai * mm) / (delfajm * radiusminm);
            var saintm2 = 0.5 * (stem2 - 0.5 * pai * mm) / (delfajm * radiusminm);
            #region 计算具体菲利森压力角
            // The mid-face calls reuse the large-end gauge ratios but pass mid-face radius, angle,
            // thickness term and upper bound.
            snam1 = Algorithm.snaans(sizegaugef1, radiusminm, minalfaom, an, saintm1, radiusmaxm1);
            snam2 = Algorithm.snaans(sizegaugef2, radiusminm, minalfaom, an, saintm2, radiusmaxm2);
            #endregion

            var Soam1 = Math.PI * mm - stem1;
            // The slot widths follow the large-end formula, using mm, the mid-face thicknesses and
            // the corrected dedendum.
            snatoolm1 = Soam1 - 2 * delfajm * hf11;
            var Soam2 = Math.PI * mm - stem2;
            snatoolm2 = Soam2 - 2 * delfajm * hf12;

            ///////计算齿宽小端部齿面参数/////////////

            //小端模数
            var mi1 = me * Ri / Re;
            // The small-end module mi1 = me·Ri/Re serves both gears; in the example, 5 × 59.06 /
            // 79.06 ≈ 3.74.
            var maxalfaon0 = maxalfaon * 180 / pai;
            var radiusinti = mi1 * Math.Cos(maxalfaon);
            // This uses the arcsine angle from Ri, so a NaN from the earlier Math.Asin shows up in
            // every small-end result.
            var delfajs = Math.Tan(an * pai / 180) / Math.Cos(maxalfaon);
            //齿顶圆直径（采用的是椭圆极小值长轴处）
            var daimin1 = mi1 * z1 / Math.Cos(delfa1);
            //齿顶圆直径（采用的是椭圆极小值长轴处）        
            var daimin2 = mi1 * z2 / Math.Cos(delfa2);
            if (daimin2 < 0)
            {
                daimin2 = -daimin2;
            }
            //切削夹角补偿(包括齿顶和齿根的部分) 齿顶和齿根的计算保持一致 
            var ha01 = ha1 - b * Math.Tan(thtaa1delfa);
            // The full face width times the tangent gives the small-end addendum; with a positive
            // tangent it is smaller than the mid-face value.
            var ha02 = ha2 - b * Math.Tan(thtaa2delfa);
            //限制最大半径 = 齿顶圆直径/2 + 齿顶高（在小端）         
            var radiusmaxi1 = daimin1 + 2 * ha01;
            var radiusmaxi2 = daimin2 + 2 * ha02;

            var hf01 = hf1 - b * Math.Tan(thtadelfaf1);
            var hf02 = hf2 - b * Math.Tan(thtadelfaf2);

            //小端齿厚
            var stei1 = ste1 * Ri / Re;
            // Small-end thicknesses scale by Ri/Re, just as the mid-face ones scale by Rm/Re.
            var stei2 = ste2 * Ri / Re;
            //内齿面压力角
            var saint2i1 = 0.5 * (stei1 - 0.5 * pai * mi1) / (delfajs * radiusinti);
            var saint2i2 = 0.5 * (stei2 - 0.5 * pai * mi1) / (delfajs * radiusinti);

            #region 计算具体菲利森压力角
            //内齿面主动轮
            snas1 = Algorithm.snaans(sizegaugef1, radiusinti, maxalfaon0, an, saint2i1, radiusmaxi1);
            //内齿面从动轮
            snas2 = Algorithm.snaans(sizegaugef2, radiusinti, maxalfaon0, an, saint2i2, radiusmaxi2);
            #endregion

            var Soai1 = Math.PI * mi1 - stei1;
            //刀盘齿厚
            snatools1 = Soai1 - 2 * delfajs * hf01;


            // The driven gear's small-end slot width is built like the driving gear's, from mi1,
            // stei2 and the full-width dedendum hf02.
            var Soai2 = Math.PI * mi1 - stei2;
            //刀盘齿厚
            snatools2 = Soai2 - 2 * delfajs * hf02;
        }



        #endregion Bevel Gear 3D Options
    }
}
