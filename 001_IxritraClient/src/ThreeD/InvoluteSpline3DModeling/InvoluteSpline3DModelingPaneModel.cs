/*
 * Checks the parameters of an external spline (suffix 1) and an internal spline (suffix 2), as its
 * messages name them, before a 3D build, and never throws for a failed rule. CheckParameters reads
 * the current Parameters and derives xn1 and xn2 from Wk and k through Algorithm.wktox. It feeds
 * those values into the other Algorithm helpers and compares the results with fixed limits. Every
 * failing rule appends its own message, so one call can report several problems at once.
 */
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Models;
using System.Collections.Generic;

namespace Ixritra.Client.ThreeD.InvoluteSpline3DModeling
{
    public sealed class InvoluteSpline3DModelingPaneModel : PaneModel<InvoluteSplineParameters>
    {
        public InvoluteSpline3DModelingPaneModel(InvoluteSplineParameters parameters) : base(parameters)
        {
        }

        public (IEnumerable<string> errors, IEnumerable<string> warnings) CheckParameters()
        {
            var errors = new List<string>();
            var warnings = new List<string>();

            const double pi = 3.1415926;
            var z1 = Parameters.z1;
            var z2 = Parameters.z2;
            var mn = Parameters.mn;
            var alphan = Parameters.Alphan;
            var beta = Parameters.Beta;
            var df1 = Parameters.df1;
            var df2 = Parameters.df2;
            var da1 = Parameters.da1;
            var da2 = Parameters.da2;

            var s1 = Parameters.b1;
            var s2 = Parameters.b2;
            var k1 = Parameters.k1;
            var wk1 = Parameters.Wk1;
            var k2 = Parameters.k2;
            var wk2 = Parameters.Wk2;

            //计算齿厚(齿基准圆上/顶圆上/根圆处)
            var alphan1 = alphan * pi / 180.0;
            // Only wktox receives these radian values (20 degrees becomes about 0.349).
            // CalculatedSnatool, snaans, ramax and innersnaans below get alphan and beta still in
            // degrees.
            var beta1 = beta * pi / 180.0;

            var xn1 = Algorithm.wktox(alphan1, beta1, mn, wk1, z1, k1);
            var xn2 = Algorithm.wktox(alphan1, beta1, mn, wk2, z2, k2);

            // result and rf1 come from the same call, and rf1 is the upper bound that Rhof1 is
            // checked against.
            var result = Algorithm.CalculatedSnatool(z1, mn, alphan, beta, xn1, df1, out var rf1);
            var result1 = Algorithm.snaans(z1, mn, beta, alphan, xn1, da1);

            // For the suffix-2 set, result2 from ramax bounds Rhof2. innersnaans returns result3
            // and, through rf2, a second value that is held to the same 0.03 floor.
            var result2 = Algorithm.ramax(z2, mn, alphan, beta, df2, xn2);
            var result3 = Algorithm.innersnaans(z2, mn, beta, alphan, xn2, da2, df2, out var rf2);

            if (Parameters.Rhof1 > rf1)
            {
                errors.Add(@"外花键齿根圆角过大，齿根槽底宽不足");
            }

            if (df1 > da1)
            {
                errors.Add(@"外花键的齿顶圆不能小于齿根圆");
            }

            //检查齿厚
            if (result1 < 0.03)
            {
                errors.Add(@"外花键齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }

            if (result < 0.03)
            {
                errors.Add(@"外花键齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }

            // NaN compares false with 0.03, so a NaN result passes the threshold rules above and
            // is left to IsInvalid. result1 and result share one message, which can then appear
            // twice in errors.
            if (result1.IsInvalid())
            {
                errors.Add(@"外花键参数错误，请重新校核参数");
            }

            if (result.IsInvalid())
            {
                errors.Add(@"外花键参数错误，请重新校核参数");
            }

            if (s1 <= 0.03)
            {
                errors.Add(@"外花键齿宽设置有误，请重新校核参数");
            }

            // This rule allows 0.005 of slack: with result2 = 0.300, Rhof2 = 0.305 passes and
            // 0.306 adds an error.
            if (Parameters.Rhof2 > result2 + 0.005)
            {
                errors.Add(@"内花键齿根圆角过大，齿根槽底宽不足");
            }

            if (da2 > df2)
            {
                errors.Add(@"内花键的齿根圆不能小于齿顶圆");
            }

            //检查齿厚
            if (result3 < 0.03)
            {
                errors.Add(@"内花键齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            }

            if (rf2 < 0.03)
            {
                errors.Add(@"内花键齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            }

            if (result3.IsInvalid())
            {
                errors.Add(@"内花键参数错误，请重新校核参数");
            }

            if (rf2.IsInvalid())
            {
                errors.Add(@"内花键参数错误，请重新校核参数");
            }

            if (s2 <= 0.03)
            {
                errors.Add(@"内齿圈齿宽设置有误，请重新校核参数");
            }

            // The helix rules read Parameters.Beta in degrees, not beta1, and are the only rules
            // that involve Direction1.
            if (Parameters.Beta > 0 & Parameters.Direction1 == Global.Enumerations.StraightLeftRight.Straight)
            {
                errors.Add(@"您的螺旋角不是0，但是旋向选择的是直齿，请修改！");
            }

            if (Methods.CheckIfEquals(Parameters.Beta, 0) & Parameters.Direction1 != Global.Enumerations.StraightLeftRight.Straight)
            {
                errors.Add(@"您的螺旋角是0，旋向请选择直齿，或者请修改螺旋角！");
            }

            return (errors, warnings);
        }
    }
}
