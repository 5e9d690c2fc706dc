/*
 * Validates one-tooth-difference cycloidal gear parameters before a 3D build and returns two
 * message lists: critical errors, which the view model treats as blocking, and warnings, which the
 * user may accept. Every check runs and appends its message, so the user sees all problems at
 * once; nothing here throws on bad values. CycloidalWheelReShapeCalculate supplies swt and alpha,
 * which drive the two warnings.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;

namespace Ixritra.Client.ThreeD.OneToothDifferenceCycloidalGear3DModeling
{
    public sealed class OneToothDifferenceCycloidalGear3DModelingPaneModel : PaneModel<OneToothDifferenceCycloidalGearParameters>
    {
        public OneToothDifferenceCycloidalGear3DModelingPaneModel(OneToothDifferenceCycloidalGearParameters parameters) : base(parameters)
        {
        }

        public (IEnumerable<string> criticalErrors, IEnumerable<string> warnings) CheckParameters()
        {
            // 本函数返回两个集合，
            // 第一个表示检测到的可能导致生成失败的错误信息，
            // 第二个表示检测到的可能导致生成出的3D模型有错的警告信息，
            // 其他异常，由控制器类OneToothDifferenceCycloidalGear3DModelingPaneViewModel处理。
            var criticalErrors = new List<string>();
            var warnings = new List<string>();
            // 1.首先进行边界检查,即检查迭代半径是否会导致切齿干涉现象,不存在则可以作为参数,否则不行
            var a = Parameters.A;
            var rp = Parameters.RP;
            int zp = Parameters.ZP;
            int zc = Parameters.ZC;
            var r_r_p = Parameters.RRP;
            var dw = Parameters.CapitalDW;
            var d1 = Parameters.D1;
            var dw1 = Parameters.DW;
            var d_r_w = Parameters.DRW;
            int zw = Parameters.ZW;
            var dr_rp = Parameters.DeltaRRP;
            var dr_p = Parameters.DeltaRP;
            double rc = rp - a - r_r_p - dr_rp + dr_p;
            double vc;
            double A_star = a * zp / rp;
            double c_alpha = rp * Math.Sin(Math.PI / zp) / r_r_p;
            double ξn1, ξn2, ξr1, ξr2;
            Algorithm.CycloidalWheelK1K2(zc, zp, out ξn1, out ξn2, out ξr1, out ξr2);
            double theta_05 = (zp - 2.0) / (2.0 * zp - 1.0);

            // theta_05 picks the formula for vc. For example, ZP=12 gives theta_05=10/23≈0.435;
            // with A=1 and RP=30, A_star=0.4 takes the else branch, so
            // vc=30·1.4²/(12·0.4+1)≈10.14, and any RRP above that is reported.
            if (A_star > theta_05)
            {
                vc = rp * Math.Sqrt(27.0 * (1.0 - A_star * A_star) * (zp - 1)
                                    / Math.Pow(zp + 1, 3));
            }
            else
            {
                vc = rp * (1 + A_star) * (1 + A_star) / (zp * A_star + 1);
            }

            if (r_r_p > vc)
            {
                criticalErrors.Add("出现切齿干涉现象。");
            }

            double r = 0.5 * dw;
            double r1 = 0.5 * d1;
            double k = r - r1 - 0.5 * dw1;
            // This is the chord between neighbouring holes on a circle of radius r, minus one DW.
            // For example, r=40, ZW=6 and DW=20 leave 40−20=20.
            double temp_r_r_w = 2.0 * r * Math.Sin(Math.PI / zw) - dw1;

            if (k < 0.01)
            {
                criticalErrors.Add("轴承孔与摆线轮销孔距离太近，无法构建摆线轮。");
            }

            if (temp_r_r_w < 0.01)
            {
                criticalErrors.Add("摆线轮销孔之间距离太近，无法构建摆线轮。");
            }

            if (rc * 2 - dw - dw1 < 0.01)
            {
                criticalErrors.Add("摆线轮销孔与摆线轮齿根圆之间距离太近，无法构建摆线轮。");
            }

            double Theta = 2.0 * Math.PI / zp;
            // rmax equals 2·RP·sin(π/(2·ZP)). With RP=30 and ZP=12 it is about 7.83, so any RRP
            // above about 7.78 is rejected.
            double rmax = 2.0 * rp * Math.Sin(Theta * 0.25);
            if (r_r_p > (rmax - 0.05))
            {
                criticalErrors.Add("针齿套半径过大，针轮间间隙不足。");
            }

            const double deltafi = 0.004363323129985824;
            double swt, alpha, beta, m, a1, a2, x, y;
            int flag;
            Algorithm.CycloidalWheelReShapeCalculate(deltafi, rp, zp, zc, a, r_r_p, out swt, dr_rp, dr_p, out alpha, out beta, out m, out a1, out a2, out x, out y, out flag);
            // A flag of -1 adds a critical error, so the view model stops before the swt and alpha
            // warnings below are shown.
            if (flag == -1)
            {
                criticalErrors.Add("修形量不合理，无法找到近似摆线，请重新填写修形量数值。");
            }

            // 检查中心距是否有区间问题
            if (A_star > (ξn1 * 2.0))
            {
                criticalErrors.Add("中心距过大，请重新选择适当的中心距。");
            }

            if (A_star < (ξr1 * 0.5))
            {
                criticalErrors.Add("中心距过小，请重新选择适当的中心距。");
            }

            // 检查针齿套半径是否有区间问题
            if (c_alpha > (ξn2 * 2))
            {
                criticalErrors.Add("针齿套半径过小，请重新选择适当的针齿套半径。");
            }

            if (c_alpha < (ξr2 * 0.5))
            {
                criticalErrors.Add("针齿套半径过大，请重新选择适当的针齿套半径。");
            }

            // 检查销套大小是否有区间
            if (dw1 - 2.0 * a - d_r_w < 0)
            {
                criticalErrors.Add($"摆线轮销孔与销套间隙为{dw1 - 2.0 * a - d_r_w}mm"
                    + ",已经小于0，会无法装配，请更改摆线轮销孔直径或者销柱套直径后重试。");
            }

            if (swt < 0)
            {
                warnings.Add($"检测到顶隙为{swt}mm，已经为负数，请确认是否继续。");
            }
            // alpha is in radians and is shown in arc minutes; for example, −0.001 rad becomes
            // about −3.44 before CalculationAccuracyFunction is applied.
            if (alpha < 0)
            {
                warnings.Add(
                    $"检测到侧隙为{Algorithm.CalculationAccuracyFunction(alpha * 180 / Math.PI * 60)}弧分，已经为负数，请确认是否继续。");
            }
            return (criticalErrors, warnings);
        }
    }
}
