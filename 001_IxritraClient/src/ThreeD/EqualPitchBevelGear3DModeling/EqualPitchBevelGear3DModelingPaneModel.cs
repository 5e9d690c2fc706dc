/*
 * Validates equal-pitch bevel gear parameters before a 3D model is built. Both check methods read
 * the same values from Parameters and reject unsupported cone angles and face widths. They then
 * call CalculateParameters for the tooth thickness at the tip and the slot width at the root, at
 * the outer (E), middle (M) and inner (S) sections of each gear. The outer and inner results are
 * corrected by the Cc and E allowances, and every result is range-checked. The first failing rule
 * throws an ArgumentException whose message the view model shows to the user. The two check
 * methods match rule for rule except for the upper module bound, 25 versus 50.
 */
using System;

using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;

#pragma warning disable 1591

namespace Ixritra.Client.ThreeD.EqualPitchBevelGear3DModeling
{
    /// <summary>
    /// Holds the parameters through the PaneModel base; the checks only read Parameters and keep
    /// every derived value in locals, so a failed check leaves the parameters untouched.
    /// </summary>
    public sealed class EqualPitchBevelGear3DModelingPaneModel : PaneModel<EqualPitchBevelGearParameters>
    {
        public EqualPitchBevelGear3DModelingPaneModel(EqualPitchBevelGearParameters parameters)
            : base(parameters)
        {
        }



        /// <summary>
        /// 检查参数
        /// </summary>
        public void CheckParameters()
        {
            #region 变量命名
            // Copies every parameter into a local; the Cc and E values are not passed to
            // CalculateParameters and serve only for the allowance corrections after it.
            int _Z1 = Parameters.Z1;
            int _Z2 = Parameters.Z2;
            double _Beta = Parameters.Beta;
            double _AlphaN = Parameters.AlphaN;
            double _ShaftAngle = Parameters.ShaftAngle;
            double _Me = Parameters.Me;
            double _Ste1 = Parameters.StE1;
            double _Ste2 = Parameters.StE2;
            double _B = Parameters.B;
            double _Ha1 = Parameters.Ha1;
            double _Ha2 = Parameters.Ha2;
            double _Hf1 = Parameters.Hf1;
            double _Hf2 = Parameters.Hf2;
            double _ThetaA1 = Parameters.ThetaA1;
            double _ThetaA2 = Parameters.ThetaA2;
            double _ThetaF1 = Parameters.ThetaF1;
            double _ThetaF2 = Parameters.ThetaF2;
            double _CcE1 = Parameters.CcE1;
            double _CcE2 = Parameters.CcE2;
            double _CcS1 = Parameters.CcS1;
            double _Ccs2 = Parameters.Ccs2;
            double _E1 = Parameters.E1;
            double _E2 = Parameters.E2;
            #endregion
            double _EpsR = _ShaftAngle * System.Math.PI / 180;
            // The cast to double avoids integer division; with Z2 = 40 and Z1 = 15 this gives
            // 2.667 rather than 2.
            double u = _Z2 / (double)_Z1;
            // Pitch cone angles from shaft angle and ratio: tan δ1 = sin ε / (u + cos ε) and δ2 =
            // ε − δ1. Example: ε = 90°, Z1 = 20, Z2 = 40 gives u = 2, δ1 = atan(0.5) ≈ 26.57° and
            // δ2 ≈ 63.43°.
            double _Delta1 = System.Math.Atan(System.Math.Sin(_EpsR) / (u + System.Math.Cos(_EpsR)));
            double _Delta2 = _EpsR - _Delta1;
            if (_Delta1 >= System.Math.PI / 2)
            {
                throw new ArgumentException("本3D模块不支持主动轮分锥角大于90度的锥齿轮造型。");
            }
            // Example of a rejection: ε = 120° and u = 3 give δ1 = atan(0.866 / 2.5) ≈ 19.1° and
            // δ2 ≈ 100.9°.
            if (_Delta2 >= System.Math.PI / 2)
            {
                throw new ArgumentException("本3D模块不支持被动轮分锥角大于90度的锥齿轮造型。");
            }
            // The face width must exceed 0.03. These cheap rules run before the calculation, so
            // their messages take precedence over any width error.
            if (_B <= 0.03)
            {
                throw new ArgumentException("齿宽设置有误，请重新校核参数");
            }

            // Produces twelve raw widths: the tip thicknesses Sna and the root slot widths SnaTool
            // for gear 1 (driving) and gear 2 (driven), each at E, M and S.
            CalculateParameters(_Z1, _Z2, _Beta, _AlphaN, _ShaftAngle, _Me, _Ste1, _Ste2, _B, _Ha1, _Ha2, _Hf1,
                _Hf2, _ThetaA1, _ThetaA2, _ThetaF1, _ThetaF2,
                out var _SnaE1, out var _SnaE2, out var _SnaM1, out var _SnaM2, out var _SnaS1, out var _SnaS2,
                out var _SnaToolE1, out var _SnaToolE2, out var _SnaToolM1, out var _SnaToolM2, out var _SnaToolS1,
                out var _SnaToolS2);

            // Allowances: Cc is subtracted from the tip thickness and added to the root slot of
            // the same section, while E is only subtracted from the tip. Example: SnaE1 = 1.20,
            // CcE1 = 0.10 and E1 = 0.05 leave 1.05, and a slot of 2.79 becomes 2.89. The mid-face
            // M values are checked as calculated, without these corrections.
            _SnaE1 -= _CcE1 + _E1;
            _SnaE2 -= _CcE2 + _E2;
            _SnaS1 -= _CcS1 + _E1;
            _SnaS2 -= _Ccs2 + _E2;
            _SnaToolE1 += _CcE1;
            _SnaToolE2 += _CcE2;
            _SnaToolS1 += _CcS1;
            _SnaToolS2 += _Ccs2;
            // The module bounds are tested only after CalculateParameters has run; the accepted
            // range here is 0.5 to 25 inclusive.
            if (_Me < 0.5)
            {
                throw new ArgumentException("本软件无法构建模数小于0.5的齿轮3D");
            }

            if (_Me > 25)
            {
                throw new ArgumentException("本软件无法构建模数大于25的齿轮3D");
            }

            // The thickness floor is 0.03 for both gears. The slot floor is 0.05 for the driving
            // gear but 0.03 for the driven gear. The same pattern repeats at the M and S sections.
            if (_SnaE1 < 0.03)
            {
                throw new ArgumentException("主动轮大端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (_SnaToolE1 < 0.05)
            {
                throw new ArgumentException("主动轮大端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            // Any comparison with NaN is false, so a NaN width slips past the floor check above
            // and reaches this IsInvalid test.
            if (_SnaE1.IsInvalid())
            {
                throw new ArgumentException("主动轮大端参数错误，请重新校核参数");

            }
            if (_SnaToolE1.IsInvalid())
            {
                throw new ArgumentException("主动轮大端参数错误，请重新校核参数");
            }
            if (_SnaE2 < 0.03)
            {
                throw new ArgumentException("被动轮大端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (_SnaToolE2 < 0.03)
            {
                throw new ArgumentException("被动轮大端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");

            }

            if (_SnaE2.IsInvalid())
            {
                throw new ArgumentException("被动轮大端参数错误，请重新校核参数");
            }
            if (_SnaToolE2.IsInvalid())
            {
                throw new ArgumentException("被动轮大端参数错误，请重新校核参数");
            }

            // The mid-face checks use the same floors as the outer end: 0.03 for thickness, 0.05
            // for the driving gear's slot and 0.03 for the driven gear's slot.
            if (_SnaM1 < 0.03)
            {
                throw new ArgumentException("主动轮中点齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }

            if (_SnaToolM1 < 0.05)
            {
                throw new ArgumentException("主动轮中点齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");

            }

            if (_SnaM1.IsInvalid())
            {
                throw new ArgumentException("主动轮中点参数错误，请重新校核参数");
            }
            if (_SnaToolM1.IsInvalid())
            {
                throw new ArgumentException("主动轮中点参数错误，请重新校核参数");
            }

            if (_SnaM2 < 0.03)
            {
                throw new ArgumentException("被动轮中点齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }

            if (_SnaToolM2 < 0.03)
            {

                throw new ArgumentException("被动轮中点齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }

            if (_SnaM2.IsInvalid())
            {
                throw new ArgumentException("被动轮中点参数错误，请重新校核参数");
            }
            if (_SnaToolM2.IsInvalid())
            {
                throw new ArgumentException("被动轮中点参数错误，请重新校核参数");
            }

            if (_SnaS1 < 0.03)
            {
                throw new ArgumentException("主动轮小端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }

            if (_SnaToolS1 < 0.05)
            {
                throw new ArgumentException("主动轮小端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");

            }

            if (_SnaS1.IsInvalid())
            {
                throw new ArgumentException("主动轮小端参数错误，请重新校核参数");
            }
            if (_SnaToolS1.IsInvalid())
            {
                throw new ArgumentException("主动轮小端参数错误，请重新校核参数");
            }

            if (_SnaS2 < 0.03)
            {

                throw new ArgumentException("被动轮小端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }

            if (_SnaToolS2 < 0.03)
            {
                throw new ArgumentException("被动轮小端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");


            }

            if (_SnaS2.IsInvalid())
            {

                throw new ArgumentException("被动轮小端参数错误，请重新校核参数");
            }
            if (_SnaToolS2.IsInvalid())
            {
                throw new ArgumentException("被动轮小端参数错误，请重新校核参数");
            }

            // Tip cone angles are compared in degrees as entered, unlike the radian cone angles
            // above; they are checked last, so any width error is reported first.
            if (_ThetaA1 > 90)
            {
                throw new ArgumentException("主动轮顶锥角大于90度，软件无法生成3D");
            }
            if (_ThetaA2 > 90)
            {
                throw new ArgumentException("被动轮顶锥角大于90度，软件无法生成3D");
            }
        }
        /// <summary>
        /// 检查参数球面渐开线
        /// </summary>
        public void CheckParametersBySphericalInvolute()
        {
            #region 变量命名
            int _Z1 = Parameters.Z1;
            int _Z2 = Parameters.Z2;
            double _Beta = Parameters.Beta;
            double _AlphaN = Parameters.AlphaN;
            double _ShaftAngle = Parameters.ShaftAngle;
            double _Me = Parameters.Me;
            double _Ste1 = Parameters.StE1;
            double _Ste2 = Parameters.StE2;
            double _B = Parameters.B;
            double _Ha1 = Parameters.Ha1;
            double _Ha2 = Parameters.Ha2;
            double _Hf1 = Parameters.Hf1;
            double _Hf2 = Parameters.Hf2;
            double _ThetaA1 = Parameters.ThetaA1;
            double _ThetaA2 = Parameters.ThetaA2;
            double _ThetaF1 = Parameters.ThetaF1;
            double _ThetaF2 = Parameters.ThetaF2;
            double _CcE1 = Parameters.CcE1;
            double _CcE2 = Parameters.CcE2;
            double _CcS1 = Parameters.CcS1;
            double _Ccs2 = Parameters.Ccs2;
            double _E1 = Parameters.E1;
            double _E2 = Parameters.E2;
            #endregion
            // This follows the same flow as CheckParameters: the same locals, the same cone-angle
            // and face-width checks, and the same calculation and allowance corrections.
            double _EpsR = _ShaftAngle * System.Math.PI / 180;
            double u = _Z2 / (double)_Z1;
            double _Delta1 = System.Math.Atan(System.Math.Sin(_EpsR) / (u + System.Math.Cos(_EpsR)));
            double _Delta2 = _EpsR - _Delta1;
            if (_Delta1 >= System.Math.PI / 2)
            {
                throw new ArgumentException("本3D模块不支持主动轮分锥角大于90度的锥齿轮造型。");
            }
            if (_Delta2 >= System.Math.PI / 2)
            {
                throw new ArgumentException("本3D模块不支持被动轮分锥角大于90度的锥齿轮造型。");
            }
            if (_B <= 0.03)
            {
                throw new ArgumentException("齿宽设置有误，请重新校核参数");
            }
            CalculateParameters(_Z1, _Z2, _Beta, _AlphaN, _ShaftAngle, _Me, _Ste1, _Ste2, _B, _Ha1, _Ha2, _Hf1,
                _Hf2, _ThetaA1, _ThetaA2, _ThetaF1, _ThetaF2,
                out var _SnaE1, out var _SnaE2, out var _SnaM1, out var _SnaM2, out var _SnaS1, out var _SnaS2,
                out var _SnaToolE1, out var _SnaToolE2, out var _SnaToolM1, out var _SnaToolM2, out var _SnaToolS1,
                out var _SnaToolS2);

            _SnaE1 -= _CcE1 + _E1;
            _SnaE2 -= _CcE2 + _E2;
            _SnaS1 -= _CcS1 + _E1;
            _SnaS2 -= _Ccs2 + _E2;
            _SnaToolE1 += _CcE1;
            _SnaToolE2 += _CcE2;
            _SnaToolS1 += _CcS1;
            _SnaToolS2 += _Ccs2;
            if (_Me < 0.5)
            {
                throw new ArgumentException("本软件无法构建模数小于0.5的齿轮3D");
            }

            // The upper module bound here is 50, not the 25 used in CheckParameters; every other
            // rule and floor matches that method.
            if (_Me > 50)
            {
                throw new ArgumentException("本软件无法构建模数大于25的齿轮3D");
            }

            if (_SnaE1 < 0.03)
            {
                throw new ArgumentException("主动轮大端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (_SnaToolE1 < 0.05)
            {
                throw new ArgumentException("主动轮大端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }
            if (_SnaE1.IsInvalid())
            {
                throw new ArgumentException("主动轮大端参数错误，请重新校核参数");

            }
            if (_SnaToolE1.IsInvalid())
            {
                throw new ArgumentException("主动轮大端参数错误，请重新校核参数");
            }
            if (_SnaE2 < 0.03)
            {
                throw new ArgumentException("被动轮大端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }
            if (_SnaToolE2 < 0.03)
            {
                throw new ArgumentException("被动轮大端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");

            }

            if (_SnaE2.IsInvalid())
            {
                throw new ArgumentException("被动轮大端参数错误，请重新校核参数");
            }
            if (_SnaToolE2.IsInvalid())
            {
                throw new ArgumentException("被动轮大端参数错误，请重新校核参数");
            }

            if (_SnaM1 < 0.03)
            {
                throw new ArgumentException("主动轮中点齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }

            if (_SnaToolM1 < 0.05)
            {
                throw new ArgumentException("主动轮中点齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");

            }

            if (_SnaM1.IsInvalid())
            {
                throw new ArgumentException("主动轮中点参数错误，请重新校核参数");
            }
            if (_SnaToolM1.IsInvalid())
            {
                throw new ArgumentException("主动轮中点参数错误，请重新校核参数");
            }

            if (_SnaM2 < 0.03)
            {
                throw new ArgumentException("被动轮中点齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }

            if (_SnaToolM2 < 0.03)
            {

                throw new ArgumentException("被动轮中点齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }

            if (_SnaM2.IsInvalid())
            {
                throw new ArgumentException("被动轮中点参数错误，请重新校核参数");
            }
            if (_SnaToolM2.IsInvalid())
            {
                throw new ArgumentException("被动轮中点参数错误，请重新校核参数");
            }

            if (_SnaS1 < 0.03)
            {
                throw new ArgumentException("主动轮小端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }

            if (_SnaToolS1 < 0.05)
            {
                throw new ArgumentException("主动轮小端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");

            }

            if (_SnaS1.IsInvalid())
            {
                throw new ArgumentException("主动轮小端参数错误，请重新校核参数");
            }
            if (_SnaToolS1.IsInvalid())
            {
                throw new ArgumentException("主动轮小端参数错误，请重新校核参数");
            }

            if (_SnaS2 < 0.03)
            {

                throw new ArgumentException("被动轮小端齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }

            if (_SnaToolS2 < 0.03)
            {
                throw new ArgumentException("被动轮小端齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");


            }

            if (_SnaS2.IsInvalid())
            {

                throw new ArgumentException("被动轮小端参数错误，请重新校核参数");
            }
            if (_SnaToolS2.IsInvalid())
            {
                throw new ArgumentException("被动轮小端参数错误，请重新校核参数");
            }

            if (_ThetaA1 > 90)
            {
                throw new ArgumentException("主动轮顶锥角大于90度，软件无法生成3D");
            }
            if (_ThetaA2 > 90)
            {
                throw new ArgumentException("被动轮顶锥角大于90度，软件无法生成3D");
            }
        }





        /// <summary>
        /// 根据锥齿轮齿面定义1999，默认齿根齿顶等高，计算关键参数
        /// </summary>
        /// <param name="iz1">主动轮齿数</param>
        /// <param name="iz2">被动轮齿数</param>
        /// <param name="betyd">大端螺旋角，单位角度</param>
        /// <param name="an">标准齿形角，单位角度</param>
        /// <param name="eps">轴交角，单位角度</param>
        /// <param name="me">大端模数</param>
        /// <param name="ste1">主动轮大端齿厚，弧长</param>
        /// <param name="ste2">被动轮大端齿厚，弧长</param>
        /// <param name="b">齿宽</param>
        /// <param name="ha1">大端齿顶高</param>
        /// <param name="ha2">被动轮大端齿顶高</param>
        /// <param name="hf1">大端齿根高，主动轮</param>
        /// <param name="hf2">大端齿根高，被动轮</param>
        /// <param name="thtaa1">主动轮齿顶角，单位角度</param>
        /// <param name="thtaa2">被动轮齿顶角，单位角度</param>
        /// <param name="thtaf1">主动轮齿根角，单位角度</param>
        /// <param name="thtaf2">被动轮齿根角，单位角度</param>
        /// <param name="snae1">主动轮大端齿顶圆处齿厚，弧长</param>
        /// <param name="snae2">被动轮大端齿顶圆处齿厚，弧长</param>
        /// <param name="snam1">主动轮中点齿顶圆处齿厚，弧长</param>
        /// <param name="snam2">被动轮中点齿顶圆处齿厚，弧长</param>
        /// <param name="snas1">主动轮小端齿顶圆处齿厚，弧长</param>
        /// <param name="snas2">被动轮小端齿顶圆处齿厚，弧长</param>
        /// <param name="snatoole1">主动轮大端齿根圆处齿槽宽，弧长</param>
        /// <param name="snatoole2">被动轮大端齿根圆处齿槽宽，弧长</param>
        /// <param name="snatoolm1">主动轮中点齿根圆处齿槽宽，弧长</param>
        /// <param name="snatoolm2">被动轮中点齿根圆处齿槽宽，弧长</param>
        /// <param name="snatools1">主动轮小端齿根圆处齿槽宽，弧长</param>
        /// <param name="snatools2">被动轮小端齿根圆处齿槽宽，弧长</param>
        private void CalculateParameters(int iz1, int iz2,
            double betyd, double an, double eps,
            double me, double ste1, double ste2,
            double b, double ha1, double ha2, double hf1, double hf2,
            double thtaa1, double thtaa2,
            double thtaf1, double thtaf2,
            out double snae1, out double snae2,
            out double snam1, out double snam2,
            out double snas1, out double snas2,
            out double snatoole1, out double snatoole2,
            out double snatoolm1, out double snatoolm2,
            out double snatools1, out double snatools2)
        {
            // Works in radians internally. eps and the four cone-angle arguments are converted in
            // place, and because they are value parameters the callers' copies keep their degrees.
            var pi = System.Math.PI;
            double z1 = iz1;
            double z2 = iz2;
            eps = eps * pi / 180;
            // jt and jm are the outer pitch diameters me·z, and re is the outer cone distance jt /
            // (2 sin δ1). Example: me = 4, z1 = 20, z2 = 40 and ε = 90° give jt = 80, δ1 ≈ 26.57°
            // and re ≈ 89.44.
            double jt = me * z1;
            double jm = me * z2;
            var u = z2 / z1;
            double del1 = System.Math.Atan(System.Math.Sin(eps) / (u + System.Math.Cos(eps)));
            double del2 = eps - del1;
            double re = jt * 0.5 / System.Math.Sin(del1);
            // The middle and inner sections lie b/2 and b in from the outer end; with b = 20, rm ≈
            // 79.44 and rs ≈ 69.44. Lengths at those sections are outer lengths scaled by rm/re or
            // rs/re, so for example mn ≈ 4 · 79.44 / 89.44 ≈ 3.553.
            double rm = re - 0.5 * b;
            double rs = re - b;
            double mn = rm * me / re;
            double stn1 = ste1 * rm / re;
            double stn2 = ste2 * rm / re;

            thtaa1 = thtaa1 * pi / 180;
            thtaa2 = thtaa2 * pi / 180;
            thtaf1 = thtaf1 * pi / 180;
            thtaf2 = thtaf2 * pi / 180;
            // alf and gam are differences between the pitch cone angle and the entered root and
            // tip angles. Further down, tan(alf) and tan(gam) times a distance along the face
            // reduce the dedendum and addendum.
            double alf1 = del1 - thtaf1;
            double alf2 = del2 - thtaf2;
            double gam1 = thtaa1 - del1;
            double gam2 = thtaa2 - del2;
            double btad = betyd * pi / 180;
            // Spiral angles at other sections scale tan β by a cone-distance ratio: btam uses
            // re/rm and bts uses rs/rm. tbtam is btam in degrees, the unit snaans receives.
            double btam = System.Math.Atan(System.Math.Tan(btad) * re / rm);
            double bts = System.Math.Atan(System.Math.Tan(btad) * rs / rm);
            double tbtam = btam * 180 / pi;
            // Virtual diameters on the back cone, d / cos δ. ntt = dvel / me reduces to z / cos δ
            // and does not depend on the module, which is why ntt1 and ntt2 are reused at the
            // middle and inner sections. Example: ntt1 = 20 / 0.894 ≈ 22.36 and ntt2 = 40 / 0.447
            // ≈ 89.44.
            double dvel1 = jt / System.Math.Cos(del1);
            double dvel2 = jm / System.Math.Cos(del2);
            if (dvel2 < 0)
            {
                dvel2 = -dvel2;
            }
            double ntt1 = dvel1 / me;
            double ntt2 = dvel2 / me;
            // Virtual tip diameters are the virtual pitch diameter plus two addenda.
            double ddea1 = dvel1 + 2 * ha1;
            double ddea2 = dvel2 + 2 * ha2;
            double dbm1 = me * System.Math.Cos(btam);
            double dbeta = System.Math.Tan(an * pi / 180) / System.Math.Cos(btam);
            // Since dbeta·dbm1 = me·tan(an), vn1 = (ste1 − π·me/2) / (2·me·tan an), which does not
            // depend on the spiral angle. Example: me = 4, an = 20° and ste1 = 7.0 give (7.0 −
            // 6.283) / 2.912 ≈ 0.246. A thickness of exactly half the pitch gives 0.
            double vn1 = 0.5 * (ste1 - 0.5 * pi * me) / (dbeta * dbm1);
            double vn2 = 0.5 * (ste2 - 0.5 * pi * me) / (dbeta * dbm1);
            // The tip thickness is computed by Algorithm.snaans. The spiral angle is passed in
            // degrees, and the pressure angle an is never converted, so it stays in degrees
            // throughout.
            snae1 = Client.Global.Algorithm.snaans(ntt1, dbm1, tbtam, an, vn1, ddea1);
            snae2 = Client.Global.Algorithm.snaans(ntt2, dbm1, tbtam, an, vn2, ddea2);

            // The root slot is the space width on the pitch line, π·me − ste, narrowed by
            // 2·hf·tan(an) / cos(btam). Example: ste1 = 6.283, hf1 = 4.8, an = 20° and btam = 0
            // give 6.283 − 3.494 ≈ 2.79.
            double ggap1 = pi * me - ste1;
            snatoole1 = ggap1 - 2 * dbeta * hf1;
            double ggap2 = pi * me - ste2;
            snatoole2 = ggap2 - 2 * dbeta * hf2;
            double tbtad = btad * 180 / pi;

            // The middle section uses the outer spiral angle btad for the base-module cosine, for
            // dbeta and for the degree value tbtad passed to snaans.
            double dbmicheng = mn * System.Math.Cos(btad);
            dbeta = System.Math.Tan(an * pi / 180) / System.Math.Cos(btad);
            double dvemicheng1 = mn * z1;
            double dvemicheng2 = mn * z2;
            double dvemicheng11 = dvemicheng1 / System.Math.Cos(del1);
            double dvemicheng22 = dvemicheng2 / System.Math.Cos(del2);
            if (dvemicheng22 < 0)
            {
                dvemicheng22 = -dvemicheng22;
            }

            // At mid-face, the addendum and dedendum shrink by half the face width times tan(gam)
            // or tan(alf). Example: ha1 = 4, b = 20 and gam1 = 2° give 4 − 10 · 0.0349 ≈ 3.65.
            double hatheta1 = ha1 - 0.5 * b * System.Math.Tan(gam1);
            double hatheta2 = ha2 - 0.5 * b * System.Math.Tan(gam2);
            double ddaheta1 = dvemicheng11 + 2 * hatheta1;
            double ddaheta2 = dvemicheng22 + 2 * hatheta2;
            double hftheta1 = hf1 - 0.5 * b * System.Math.Tan(alf1);
            double hftheta2 = hf2 - 0.5 * b * System.Math.Tan(alf2);


            // stn1/mn equals ste1/me, so vnmicheng1 comes out equal to vn1; only the module and
            // the tip diameter change the mid-face thickness.
            double vnmicheng1 = 0.5 * (stn1 - 0.5 * pi * mn) / (dbeta * dbmicheng);
            double vnmicheng2 = 0.5 * (stn2 - 0.5 * pi * mn) / (dbeta * dbmicheng);
            snam1 = Client.Global.Algorithm.snaans(ntt1, dbmicheng, tbtad, an, vnmicheng1, ddaheta1);
            snam2 = Client.Global.Algorithm.snaans(ntt2, dbmicheng, tbtad, an, vnmicheng2, ddaheta2);
            ggap1 = pi * mn - stn1;
            snatoolm1 = ggap1 - 2 * dbeta * hftheta1;
            ggap2 = pi * mn - stn2;
            snatoolm2 = ggap2 - 2 * dbeta * hftheta2;

            // The inner section repeats the middle steps with the scale rs/re, giving jms =
            // me·rs/re (≈ 3.106 in the running example), and uses the spiral angle bts.
            double jms = me * rs / re;
            double dezhuishuai = bts * 180 / pi;
            double dbeiaheiconfuhao = jms * System.Math.Cos(bts);
            // dbeta is reassigned once per section, and each section's slot width reads the latest
            // value: snatoolm uses the btad-based value and snatools this bts-based one.
            // Reordering these steps would mix sections.
            dbeta = System.Math.Tan(an * pi / 180) / System.Math.Cos(bts);
            double dvexiao11 = jms * z1;
            double dvexiao22 = jms * z2;
            double dvezhui1 = dvexiao11 / System.Math.Cos(del1);
            double dvezhui2 = dvexiao22 / System.Math.Cos(del2);
            if (dvezhui2 < 0)
            {
                dvezhui2 = -dvezhui2;
            }
            // The full face width b is used here, so the inner addendum is ha − b·tan(gam).
            double hatheta11 = ha1 - b * System.Math.Tan(gam1);
            double hatheta22 = ha2 - b * System.Math.Tan(gam2);
            double ddaheta11 = dvezhui1 + 2 * hatheta11;
            double ddaheta22 = dvezhui2 + 2 * hatheta22;
            double hftheta11 = hf1 - b * System.Math.Tan(alf1);
            double hftheta22 = hf2 - b * System.Math.Tan(alf2);

            // The thickness is scaled to the inner end just as stn is at mid-face, so vnxiao1
            // again equals vn1.
            double sts1 = ste1 * rs / re;
            double sts2 = ste2 * rs / re;
            double vnxiao1 = 0.5 * (sts1 - 0.5 * pi * jms) / (dbeta * dbeiaheiconfuhao);
            double vnxiao2 = 0.5 * (sts2 - 0.5 * pi * jms) / (dbeta * dbeiaheiconfuhao);
            snas1 = Client.Global.Algorithm.snaans(ntt1, dbeiaheiconfuhao, dezhuishuai, an, vnxiao1, ddaheta11);
            snas2 = Client.Global.Algorithm.snaans(ntt2, dbeiaheiconfuhao, dezhuishuai, an, vnxiao2, ddaheta22);
            ggap1 = pi * jms - sts1;
            snatools1 = ggap1 - 2 * dbeta * hftheta11;
            ggap2 = pi * jms - sts2;
            snatools2 = ggap2 - 2 * dbeta * hftheta22;
        }
    }
}
