/*
 * Holds the parameters of an external cylindrical gear pair for 3D modeling and keeps derived
 * values consistent before they are used. Both public methods first run ConversionParameter.
 * Depending on Configurations.UseModificationCoefficient, it either computes K and Wk from Xn or
 * computes Xn back from K and Wk. CalculateRf then sets the root fillet radii Rf1 (driving gear,
 * Z1) and Rf2 (driven gear, Z2). CheckParameters throws an ArgumentException carrying a
 * user-facing message for the first rule the pair breaks.
 */
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Models;
using System;
using System.ComponentModel;
using System.Reflection;

namespace Ixritra.Client.ThreeD.ExternalCylindricalGear3DModeling
{
    public sealed class ExternalCylindricalGear3DModelingPaneModel : PaneModel<ExternalCylindricalGearParameters>
    {
        public ExternalCylindricalGear3DModelingPaneModel(
            ExternalCylindricalGearParameters parameters, 
            ExternalCylindricalGear3DModelingPaneConfigurations configurations) : base(parameters)
        {
            // A null configuration falls back to a default instance, so Configurations is never
            // null for ConversionParameter.
            Configurations = configurations ?? new ExternalCylindricalGear3DModelingPaneConfigurations();
        }

        [Obfuscation]
        public ExternalCylindricalGear3DModelingPaneConfigurations Configurations { get; }

        public void CalculateRf()
        {
            ConversionParameter();
            var z1 = Parameters.Z1;
            var z2 = Parameters.Z2;
            var mn = Parameters.Mn;
            var alphaDegree = Parameters.AlphaN;
            var betaDegree = Parameters.Beta;
            var cn1 = Parameters.Xn1;
            var cn2 = Parameters.Xn2;
            var df1 = Parameters.Df1;
            var df2 = Parameters.Df2;

            // Only the out value w1 is used here; the returned value is ignored.
            var actau = Algorithm.CalculatedSnatool(z1, mn, alphaDegree, betaDegree, cn1, df1, out var w1);
            // Rf1 is capped at 0.38·Mn and at w1, then truncated rather than rounded to three
            // decimals. For example, Mn = 3 and w1 = 0.98765 give min(1.14, 0.98765) = 0.98765,
            // floor(987.65) = 987, so Rf1 = 0.987.
            var rf1 = Math.Min(0.38 * mn, w1);
            rf1 = Math.Floor(rf1 * 1000);
            rf1 /= 1000;
            Parameters.Rf1 = rf1;

            // The driven gear follows the same rule. Because truncation only lowers the value, Rf2
            // never exceeds w2, so the Rf2 > w2 check passes right after CalculateRf.
            var ac1 = Algorithm.CalculatedSnatool(z2, mn, alphaDegree, betaDegree, cn2, df2, out var w2);
            var rf2 = Math.Min(0.38 * mn, w2);
            rf2 = Math.Floor(rf2 * 1000);
            rf2 /= 1000;
            Parameters.Rf2 = rf2;
        }
        public void CheckParameters()
        {
            ConversionParameter();
            var z1 = Parameters.Z1;
            var z2 = Parameters.Z2;
            var mn = Parameters.Mn;
            var alphaDegree = Parameters.AlphaN;
            var betaDegree = Parameters.Beta;
            var cn1 = Parameters.Xn1;
            var cn2 = Parameters.Xn2;
            var df1 = Parameters.Df1;
            var df2 = Parameters.Df2;
            var da1 = Parameters.Da1;
            var da2 = Parameters.Da2;
            var c1 = Parameters.B1;
            var c2 = Parameters.B2;

            var actau = Algorithm.CalculatedSnatool(z1, mn, alphaDegree, betaDegree, cn1, df1, out var w1);
            var atatd = Algorithm.snaans(z1, mn, betaDegree, alphaDegree, cn1, da1);
            var ac1tau = Algorithm.CalculatedSnatool(z2, mn, alphaDegree, betaDegree, cn2, df2, out var w2);
            var at1atd = Algorithm.snaans(z2, mn, betaDegree, alphaDegree, cn2, da2);

            // Checks run driving gear first, then driven gear, then helix direction, and only the
            // first failure is reported. Comparisons with NaN are false, so NaN values pass the
            // 0.03 thresholds and reach the IsInvalid checks.
            if (Parameters.Rf1 > w1) throw new ArgumentException("主动轮齿根圆角过大，齿根槽底宽不足");
            if (df1 > da1) throw new ArgumentException("外啮合主动轮的齿顶圆不能小于齿根圆");
            if (atatd < 0.03) throw new ArgumentException("主动轮齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            if (actau < 0.03) throw new ArgumentException("主动轮齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            if (atatd.IsInvalid()) throw new ArgumentException("主动轮参数错误，请重新校核参数");
            if (actau.IsInvalid()) throw new ArgumentException("主动轮参数错误，请重新校核参数");
            if (c1 <= 0.03) throw new ArgumentException("主动轮齿宽设置有误，请重新校核参数");
            if (Parameters.Rf2 > w2) throw new ArgumentException("被动轮齿根圆角过大，齿根槽底宽不足");
            if (df2 > da2) throw new ArgumentException("外啮合被动轮的齿顶圆不能小于齿根圆");
            if (at1atd < 0.03) throw new ArgumentException("被动轮齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            if (ac1tau < 0.03) throw new ArgumentException("被动轮齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            if (at1atd.IsInvalid()) throw new ArgumentException("被动轮参数错误，请重新校核参数");
            if (ac1tau.IsInvalid()) throw new ArgumentException("被动轮参数错误，请重新校核参数");
            if (c2 <= 0.03) throw new ArgumentException("被动轮齿宽设置有误，请重新校核参数");
            // A positive Beta requires a helical direction, and a Beta equal to 0 (via
            // Methods.CheckIfEquals) requires Straight.
            if (Parameters.Beta > 0 & Parameters.Direction1 == StraightLeftRight.Straight) throw new ArgumentException("您的螺旋角不是0，但是旋向选择的是直齿，请修改！");
            if (Methods.CheckIfEquals(Parameters.Beta, 0) & Parameters.Direction1 != StraightLeftRight.Straight) throw new ArgumentException("您的螺旋角是0，旋向请选择直齿，或者请修改螺旋角！");
        }
        private void ConversionParameter()
        {
            var z1 = Parameters.Z1;
            var z2 = Parameters.Z2;
            var mn = Parameters.Mn;
            var alphaDegree = Parameters.AlphaN;
            var betaDegree = Parameters.Beta;
            var pi = Math.PI;
            alphaDegree = alphaDegree * pi / 180;
            betaDegree = betaDegree * pi / 180;
            // Angles are converted to radians in locals only, so Parameters keep their degree
            // values. alphat is the transverse pressure angle, tan αt = tan αn / cos β, and invat1
            // and invat2 are the involute functions of the normal and transverse angles.
            var alphat = Math.Atan(Math.Tan(alphaDegree) / Math.Cos(betaDegree));
            var invat1 = Math.Tan(alphaDegree) - alphaDegree;
            var invat2 = Math.Tan(alphat) - alphat;

            if (Configurations.UseModificationCoefficient)
            {
                var cn1 = Parameters.Xn1;
                var cn2 = Parameters.Xn2;
                var ka1 = ((z1 * invat2) / invat1);
                var k1 = (ka1 * Math.Acos(ka1 * Math.Cos(alphaDegree) / (ka1 + 2 * cn1))) / pi + 0.5;
                // Ceiling followed by a decrement when the gap exceeds 0.5 rounds k to the nearest
                // integer, with halves going up. For example, 3.2 becomes 3, 3.7 becomes 4 and 3.5
                // becomes 4. A result below 1 or above z1 is replaced by 1.
                var ak1 = (int)Math.Ceiling(k1);
                if (ak1 - k1 > 0.5) ak1--;
                if ((ak1 < 1) || (ak1 > z1)) ak1 = 1;
                var wk1 = Algorithm.xtowk(cn1, alphaDegree, betaDegree, z1, ak1, mn);
                var ka2 = ((z2 * invat2) / invat1);
                var k2 = (ka2 * Math.Acos(ka2 * Math.Cos(alphaDegree) / (ka2 + 2 * cn2))) / pi + 0.5;
                var ak2 = (int)Math.Ceiling(k2);
                if (ak2 - k2 > 0.5) ak2--;
                if (ak2 < 1 || ak2 > z2) ak2 = 1;
                var wk2 = Algorithm.xtowk(cn2, alphaDegree, betaDegree, z2, ak2, mn);
                Parameters.K1 = ak1;
                Parameters.Wk1 = wk1;
                Parameters.K2 = ak2;
                Parameters.Wk2 = wk2;
                return;
            }
            // In the other mode, the stored K and Wk are the inputs and Xn1 and Xn2 are
            // overwritten from them.
            var k11 = Parameters.K1;
            var wk11 = Parameters.Wk1;
            var k21 = Parameters.K2;
            var wk22 = Parameters.Wk2;
            var cn11 = Algorithm.wktox(alphaDegree, betaDegree, mn, wk11, z1, k11);
            var cn22 = Algorithm.wktox(alphaDegree, betaDegree, mn, wk22, z2, k21);
            Parameters.Xn1 = cn11;
            Parameters.Xn2 = cn22;
        }
        protected override void OnParametersPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }
}
