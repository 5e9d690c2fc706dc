/*
 * Holds the parameters of a planetary train whose sun, planet and ring gears (suffixes 1, 2 and 3,
 * as the messages name them) are checked and sized here, plus the Configurations switch.
 * ConversionParameter runs first in both CalculateRf and CheckParameters. It brings Xn1–Xn3 and
 * K1–K3/Wk1–Wk3 into agreement in the direction the switch picks, so the Algorithm calls that
 * follow read synced values. CalculateRf writes Rf1–Rf3 back into Parameters. CheckParameters
 * throws an ArgumentException at the first failing rule, so the caller sees only one problem at a
 * time.
 */
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Global;
using static Ixritra.Client.Global.Algorithm;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Models;
using System;
using System.Reflection;
namespace Ixritra.Client.ThreeD.NgwPlanetaryGearTrain3DModeling
{
    public sealed class NgwPlanetaryGearTrain3DModelingPaneModel : PaneModel<NgwPlanetaryGearTrainParameters>
    {
        public NgwPlanetaryGearTrain3DModelingPaneModel(NgwPlanetaryGearTrainParameters parameters, NgwPlanetaryGearTrain3DModelingPaneConfigurations configurations) : base(parameters)
        {
            // A null configuration falls back to a fresh instance with UseModificationCoefficient
            // true, so Configurations is never null.
            Configurations = configurations ?? new NgwPlanetaryGearTrain3DModelingPaneConfigurations();
        }

        #region Configurations

        [Obfuscation]
        public NgwPlanetaryGearTrain3DModelingPaneConfigurations Configurations { get; }

        #endregion

        #region CalculateRf

        public void CalculateRf()
        {
            // This must run before Xn1–Xn3 are read: when the switch is off, the Xn values read
            // below are the ones just derived from K and Wk.
            ConversionParameter();

            var z1 = Parameters.Z1;
            var z2 = Parameters.Z2;
            var z3 = Parameters.Z3;
            var mn = Parameters.Mn;
            var alphan = Parameters.AlphaN;
            var beta = Parameters.Beta;
            var xn1 = Parameters.Xn1;
            var xn2 = Parameters.Xn2;
            var xn3 = Parameters.Xn3;
            var df1 = Parameters.Df1;
            var df2 = Parameters.Df2;
            var df3 = Parameters.Df3;

            CalculatedSnatool(z1, mn, alphan, beta, xn1, df1, out var rf1);
            // Caps the fillet at 0.38 * mn and truncates down to three decimals. With mn = 2 the
            // cap is 0.76, so rf1 = 0.8237 gives 0.76 and rf1 = 0.51279 gives 0.512. Because the
            // stored value never exceeds rf1, CheckParameters accepts it as long as the inputs are
            // unchanged.
            var rfValue1 = Math.Floor(Math.Min(0.38 * mn, rf1) * 1000) / 1000.0;
            Parameters.Rf1 = rfValue1;

            CalculatedSnatool(z2, mn, alphan, beta, xn2, df2, out var rf2);
            var rfValue2 = Math.Floor(Math.Min(0.38 * mn, rf2) * 1000) / 1000.0;
            Parameters.Rf2 = rfValue2;

            // Gear 3 takes its limit from ramax instead of CalculatedSnatool, with the same cap
            // and truncation. CheckParameters compares Rf3 against this value plus 0.005.
            var ra3 = ramax(z3, mn, alphan, beta, df3, xn3);
            var rfValue3 = Math.Floor(Math.Min(0.38 * mn, ra3) * 1000) / 1000.0;
            Parameters.Rf3 = rfValue3;
        }

        #endregion

        #region CheckParameters

        /// <exception cref="T:System.ArgumentException">用于检验参数是否符合要求</exception>
        public void CheckParameters()
        {
            // Same sync step as in CalculateRf, so the checks see converted values even if
            // CalculateRf has not run since the last edit.
            ConversionParameter();

            var z1 = Parameters.Z1;
            var z2 = Parameters.Z2;
            var z3 = Parameters.Z3;
            var mn = Parameters.Mn;
            var alphan = Parameters.AlphaN;
            var beta = Parameters.Beta;
            var xn1 = Parameters.Xn1;
            var xn2 = Parameters.Xn2;
            var xn3 = Parameters.Xn3;
            var df1 = Parameters.Df1;
            var df2 = Parameters.Df2;
            var df3 = Parameters.Df3;
            var da1 = Parameters.Da1;
            var da2 = Parameters.Da2;
            var da3 = Parameters.Da3;

            var s1 = Parameters.B1;
            var s2 = Parameters.B2;
            var s3 = Parameters.B3;
            var cs = Parameters.Cs;

            //计算齿厚(齿基准圆上/顶圆上/根圆处)
            var result = CalculatedSnatool(z1, mn, alphan, beta, xn1, df1, out var rf1);
            // Gears 1 and 2 each get a root value (result, result2, with rf1 and rf2 as fillet
            // limits) and a value at da from snaans. Gear 3 gets ramax and innersnaans, whose out
            // value rf3 is held to the 0.03 floor.
            var result1 = snaans(z1, mn, beta, alphan, xn1, da1);

            var result2 = CalculatedSnatool(z2, mn, alphan, beta, xn2, df2, out var rf2);
            var result3 = snaans(z2, mn, beta, alphan, xn2, da2);

            var ra3 = ramax(z3, mn, alphan, beta, df3, xn3);
            var result5 = innersnaans(z3, mn, beta, alphan, xn3, da3, df3, out var rf3);

            // A Cs above 6 is rejected before any per-gear rule, and Cs = 6 passes. The Algorithm
            // calls above have already run by this point.
            if (cs > 6)
            {
                throw new ArgumentException("3D模块只能构建6个以下的行星轮系3D");
            }

            #region 太阳轮参数检查
            // A value that CalculateRf stored from the same inputs never fails this rule; a larger
            // edited value does.
            if (Parameters.Rf1 > rf1)
            {
                throw new ArgumentException("太阳轮齿根圆角过大，齿根槽底宽不足");
            }

            if (df1 > da1)
            {
                throw new ArgumentException("太阳轮的齿顶圆不能小于齿根圆");
            }

            //检查齿厚
            if (result1 < 0.03)
            {
                throw new ArgumentException("太阳轮齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }

            if (result < 0.03)
            {
                throw new ArgumentException("太阳轮齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }

            // NaN compares false with 0.03, so only IsInvalid can catch a NaN result. The
            // threshold rules run first, so a small finite value gets the more specific message.
            if (result1.IsInvalid())
            {
                throw new ArgumentException("太阳轮参数错误，请重新校核参数");
            }

            if (result.IsInvalid())
            {
                throw new ArgumentException("太阳轮参数错误，请重新校核参数");
            }

            // The width rule uses <=, so exactly 0.03 fails, whereas in the thickness rules
            // exactly 0.03 passes.
            if (s1 <= 0.03)
            {
                throw new ArgumentException("太阳轮齿宽设置有误，请重新校核参数");
            }
            #endregion

            #region 行星轮参数检查
            if (Parameters.Rf2 > rf2)
            {
                throw new ArgumentException("行星轮齿根圆角过大，齿根槽底宽不足");
            }

            if (df2 > da2)
            {
                throw new ArgumentException("行星轮的齿顶圆不能小于齿根圆");
            }

            //检查齿厚
            if (result3 < 0.03)
            {
                throw new ArgumentException("行星轮齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }

            if (result2 < 0.03)
            {
                throw new ArgumentException("行星轮齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }

            if (result3.IsInvalid())
            {
                throw new ArgumentException("行星轮参数错误，请重新校核参数");
            }

            if (result2.IsInvalid())
            {
                throw new ArgumentException("行星轮参数错误，请重新校核参数");
            }

            if (s2 <= 0.03)
            {
                throw new ArgumentException("行星轮齿宽设置有误，请重新校核参数");
            }
            #endregion

            #region 内齿圈参数检查
            // The ring gets 0.005 of slack: with ra3 = 0.400, Rf3 = 0.405 passes and 0.406 throws.
            if (Parameters.Rf3 > ra3 + 0.005)
            {
                throw new ArgumentException("内齿圈齿根圆角过大，齿根槽底宽不足");
            }

            // For the ring the relation is reversed: da3 may not exceed df3.
            if (da3 > df3)
            {
                throw new ArgumentException("内齿圈的齿根圆不能小于齿顶圆");
            }

            //检查齿厚
            if (result5 < 0.03)
            {
                throw new ArgumentException("内齿圈齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }

            if (rf3 < 0.03)
            {
                throw new ArgumentException("内齿圈齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }

            if (result5.IsInvalid())
            {
                throw new ArgumentException("内齿圈参数错误，请重新校核参数");
            }

            if (rf3.IsInvalid())
            {
                throw new ArgumentException("内齿圈参数错误，请重新校核参数");
            }

            if (s3 <= 0.03)
            {
                throw new ArgumentException("内齿圈齿宽设置有误，请重新校核参数");
            }
            #endregion

            #region 螺旋角和旋向检查
            // A positive Beta together with Straight throws. A Beta that CheckIfEquals finds equal
            // to 0, combined with any other direction, also throws. Both rules read Beta in
            // degrees.
            if (Parameters.Beta > 0 & Parameters.Direction1 == Global.Enumerations.StraightLeftRight.Straight)
            {
                throw new ArgumentException("您的螺旋角不是0，但是旋向选择的是直齿，请修改！");
            }

            if (Methods.CheckIfEquals(Parameters.Beta, 0) & Parameters.Direction1 != Global.Enumerations.StraightLeftRight.Straight)
            {
                throw new ArgumentException("您的螺旋角是0，旋向请选择直齿，或者请修改螺旋角！");
            }
            #endregion
        }

        #endregion

        #region ConversionParameter

        /// <summary>
        /// 在此处逆向转换用到的参数 修改系数x与公法线跨齿数k/公法线长度W 互相逆运算
        /// 当选择使用修改系数时，通过修改系数计算其余2个参数
        /// 当不选择使用修改系数时，输入公法线跨齿数k/公法线长度W，通过逆运算将修改系数x计算出来
        /// </summary>
        private void ConversionParameter()
        {
            // The branch below decides which values are treated as input and which are
            // overwritten: Xn, or K and Wk.
            var z1 = Parameters.Z1;
            var z2 = Parameters.Z2;
            var z3 = Parameters.Z3;
            var mn = Parameters.Mn;
            var alphan = Parameters.AlphaN;
            var beta = Parameters.Beta;
            const double Pi = Math.PI;
            // Converts to radians for the trigonometry and for xtowk and wktox (20 becomes about
            // 0.349). Parameters keep their degree values.
            alphan = alphan * Pi / 180.0;
            beta = beta * Pi / 180.0;
            // With beta = 0, the cosine is 1 and alphat equals alphan.
            var alphat = Math.Atan(Math.Tan(alphan) / Math.Cos(beta));
            var invAlphat = Math.Tan(alphan) - alphan;
            // Both values are tan(x) - x, of alphan and of alphat. Their ratio scales each z into
            // a1, a2 and a3; with beta = 0 the ratio is 1, so a1 equals z1.
            var invAlphat1 = Math.Tan(alphat) - alphat;

            if (Configurations.UseModificationCoefficient)
            {
                var xn1 = Parameters.Xn1;
                var xn2 = Parameters.Xn2;
                var xn3 = Parameters.Xn3;
                //计算齿轮1跨齿数
                var a1 = z1 * invAlphat1 / invAlphat;
                // Worked case: z1 = 20, xn1 = 0, alphan = 20°, beta = 0 gives a1 = 20 and an Acos
                // term of 0.349, so absK1 = 20 * 0.349 / π + 0.5 ≈ 2.72.
                var absK1 = a1 * Math.Acos(a1 * Math.Cos(alphan) / (a1 + 2 * xn1)) / Pi + 0.5;
                // Ceiling followed by the 0.5 test rounds to the nearest whole number, with halves
                // going up. 2.72 gives 3 (difference 0.28); 3.2 gives 4, then 3 (difference 0.8);
                // 3.5 stays 4.
                var useK1 = Math.Ceiling(absK1);
                if (useK1 - absK1 > 0.5)
                {
                    //向上取整时，若与原数值的差值>0.5则向下取整
                    useK1--;
                }

                // Any count below 1 or above z1 becomes 1; for example, absK1 = 0.3 rounds to 0
                // and is then set to 1.
                if (useK1 < 1 || useK1 > z1)
                {
                    useK1 = 1;
                }

                //计算跨齿数的齿数k1的公法线长度
                var w1 = Algorithm.xtowk(xn1, alphan, beta, z1, useK1, mn);

                //齿轮2
                var a2 = z2 * invAlphat1 / invAlphat;
                // Same rounding and clamping as for gear 1, bounded by z2.
                var absK2 = a2 * Math.Acos(a2 * Math.Cos(alphan) / (a2 + 2 * xn2)) / Pi + 0.5;
                var useK2 = Math.Ceiling(absK2);
                if (useK2 - absK2 > 0.5)
                {
                    //向上取整时，若与原数值的差值>0.5则向下取整
                    useK2--;
                }

                if (useK2 < 1 || useK2 > z2)
                {
                    useK2 = 1;
                }

                //计算跨齿数的齿数k2的公法线长度
                var w2 = Algorithm.xtowk(xn2, alphan, beta, z2, useK2, mn);

                //齿轮3
                var a3 = z3 * invAlphat1 / invAlphat;
                // Same rounding and clamping again, bounded by z3.
                var absK3 = a3 * Math.Acos(a3 * Math.Cos(alphan) / (a3 + 2 * xn3)) / Pi + 0.5;
                var useK3 = Math.Ceiling(absK3);
                if (useK3 - absK3 > 0.5)
                {
                    //向上取整时，若与原数值的差值>0.5则向下取整
                    useK3--;
                }

                if (useK3 < 1 || useK3 > z3)
                {
                    useK3 = 1;
                }

                //计算跨齿数的齿数k3的公法线长度
                var w3 = Algorithm.xtowk(xn3, alphan, beta, z3, useK3, mn);

                // Only K and Wk are written in this branch; Xn1–Xn3 stay as entered.
                Parameters.K1 = (int)useK1;
                Parameters.Wk1 = w1;
                Parameters.K2 = (int)useK2;
                Parameters.Wk2 = w2;
                Parameters.K3 = (int)useK3;
                Parameters.Wk3 = w3;
            }
            else
            {
                //逆运算
                var k1 = Parameters.K1;
                var wk1 = Parameters.Wk1;
                var k2 = Parameters.K2;
                var wk2 = Parameters.Wk2;
                var k3 = Parameters.K3;
                var wk3 = Parameters.Wk3;

                // The inverse path: each Xn is recomputed from its K and Wk with the radian angles
                // and replaces the stored Xn, while K and Wk stay as entered.
                var useXn1 = Algorithm.wktox(alphan, beta, mn, wk1, z1, k1);
                var useXn2 = Algorithm.wktox(alphan, beta, mn, wk2, z2, k2);
                var useXn3 = Algorithm.wktox(alphan, beta, mn, wk3, z3, k3);
                Parameters.Xn1 = useXn1;
                Parameters.Xn2 = useXn2;
                Parameters.Xn3 = useXn3;
            }
        }
        #endregion
    }
}
