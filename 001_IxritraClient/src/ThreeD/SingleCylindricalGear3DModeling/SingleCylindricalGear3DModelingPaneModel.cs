/*
 * Keeps the alternative inputs of a single cylindrical gear consistent, then validates them.
 * ConversionParameter reads three options in Configurations to decide which value is authoritative
 * for the tip circle, the root circle and the modification coefficient. It recomputes the
 * dependent values and writes them back into the shared Parameters object. CalculateRf and
 * CheckParameters both run it first, so they work on converted values. The three switches run in
 * order, and later ones can overwrite the Hax, Hfx and Cnx written by earlier ones.
 */
using System;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;

namespace Ixritra.Client.ThreeD.SingleCylindricalGear3DModeling
{
    public sealed class SingleCylindricalGear3DModelingPaneModel : PaneModel<SingleCylindricalGearParameters>
    {
        public SingleCylindricalGear3DModelingPaneModel(SingleCylindricalGearParameters parameters,
            SingleCylindricalGear3DModelingPaneConfigurations configurations) : base(parameters)
        {
            // A null configuration is replaced by a default instance, so ConversionParameter can
            // read the option properties directly.
            Configurations = configurations ?? new SingleCylindricalGear3DModelingPaneConfigurations();
        }

        /// <summary>
        /// 保存单个齿轮3D建模界面的配置信息的对象
        /// </summary>
        [System.Reflection.Obfuscation]
        public SingleCylindricalGear3DModelingPaneConfigurations Configurations { get; }

        /// <summary>
        /// 计算齿根圆角半径
        /// </summary>
        public void CalculateRf()
        {
            // Converting first means a freshly edited input, such as a new Da, is reflected in Df
            // and the other values passed to CalculatedSnatool.
            ConversionParameter();
            // 根据参数计算无根切时的最大圆角半径,按照RF的百分位进行取整成一个新的值
            var _z = Parameters.Z;
            var _mn = Parameters.Mn;
            var _an = Parameters.An;
            var _befa = Parameters.Bety;
            var _xn = Parameters.X;
            var _rf = Parameters.Df;
            double _smin;
            Algorithm.CalculatedSnatool(_z, _mn, _an, _befa, _xn, _rf, out _smin);
            // The radius is the smaller of 0.38·Mn and the out value of CalculatedSnatool; for
            // example, Mn=2 caps it at 0.76 even when the out value is 0.9.
            double _min = Math.Min(0.38 * _mn, _smin);
            // Rounds down to hundredths so the result never exceeds the maximum: 1.234 gives
            // 1.23; 1.236 also gives 1.23.
            var a = Math.Floor(_min * 100.0);
            a /= 100.0;
            Parameters.Rf = a;
        }

        /// <summary>
        /// 调用Generator前进行参数校验
        /// </summary>
        public void CheckParameters()
        {
            this.ConversionParameter();
            var _z = Parameters.Z;
            var _mn = Parameters.Mn;
            var _an = Parameters.An;
            var _befa = Parameters.Bety;
            var _xn = Parameters.X;
            var _rf = Parameters.Df;
            var _da = Parameters.Da;
            var _b = Parameters.B;
            double _min, _rfMax;
            // The checks below treat the return value as the space width at the root, the out
            // value as the limit Rf must not exceed, and _st as the tooth thickness at the tip.
            _min = Algorithm.CalculatedSnatool(_z, _mn, _an, _befa, _xn, _rf, out _rfMax);
            var _st = Algorithm.snaans(_z, _mn, _befa, _an, _xn, _da);
            // Checks run in order and the first failure throws, so only one message reaches the
            // user even when several limits are broken.
            if (Parameters.Rf > _rfMax)
                throw new ArgumentException("齿根圆角过大，齿根槽底宽不足");
            if (_rf > _da)
                throw new ArgumentException("外啮合的齿顶圆不能小于齿根圆");
            if (_st < 0.03)
                throw new ArgumentException("齿顶圆处齿厚太小或为负数无法生成齿形，请重新校核参数");
            if (_min < 0.03)
                throw new ArgumentException("齿根圆处齿槽宽太小或为负数无法生成齿形，请重新校核参数");
            // Comparisons with NaN are false, so a NaN value passes the 0.03 tests above and only
            // these IsInvalid tests remain to reject it.
            if (_st.IsInvalid())
                throw new ArgumentException("齿轮参数错误，请重新校核参数");
            if (_min.IsInvalid())
                throw new ArgumentException("齿轮参数错误，请重新校核参数");
            if (_b <= 0.03)
                throw new ArgumentException("齿宽设置有误，请重新校核参数");
        }

        private void ConversionParameter()
        {
            // 从被修改的量出发推算参数
            // 计算逻辑从前向后遍历
            // backup外部参数
            var Z = Parameters.Z;
            var mn = Parameters.Mn;
            var an = Parameters.An;
            var befa = Parameters.Bety;
            var X = Parameters.X;
            var Hax = Parameters.Hax;
            var Hfx = Parameters.Hfx;
            var Da = Parameters.Da;
            var Df = Parameters.Df;
            const double pai = Math.PI;
            //角度转弧度
            an = an * pai / 180;
            befa = befa * pai / 180;
            var mt = mn / Math.Cos(befa);
            const double C1 = 0.0;
            // With C1 at zero, Pn is (Hax+X)·Mn, which is half the difference between Da and mt·Z.
            var Pn = (Hax + X - C1) * mn;
            var at = Math.Atan(Math.Tan(an) / Math.Cos(befa));
            var invbefa = Math.Tan(an) - an;
            var invbefat = Math.Tan(at) - at;

            //设定优先级、同时切换输入项和参数项正确，发现冲突参数对其进行重算
            switch (Configurations.TipCircleInputOption)
            {
                    // Da is authoritative, so Hax is solved from Da = mt·Z + 2·(Hax+X)·Mn. For
                    // example, Mn=2, Z=20, Bety=0, X=0 and Da=44 give Hax=(44−40)·0.5/2=1.
                    case TipCircleInputOptions.Da:
                        Hax = (Da - mt * Z) * 0.5 / mn - X;
                        Hax = Algorithm.CalculationAccuracyFunction(Hax);
                        Parameters.Hax = Hax;
                        break;
                    // Da is rebuilt from Hax with the same formula. Any other option value leaves
                    // both unchanged because there is no default.
                    case TipCircleInputOptions.HaStar:
                        Da = mt * Z + 2.0 * Pn;
                        Da = Algorithm.CalculationAccuracyFunction(Da);
                        Parameters.Da = Da;
                        break;

            }
            switch (Configurations.RootCircleInputOption)
            {
                case RootCircleInputOptions.Df:
                    // Hfx is solved from Df = mt·Z − 2·(Hfx−X)·Mn; for example, Z=20, Mn=2,
                    // Bety=0, X=0 and Df=35 give Hfx=1.25. Cnx reads Parameters.Hax, so it picks
                    // up any Hax written by the tip switch.
                    Hfx = (mt * Z - Df) * 0.5 / mn + X;
                    Hfx = Algorithm.CalculationAccuracyFunction(Hfx);
                    Parameters.Hfx = Hfx;
                    Parameters.Cnx = Hfx - Parameters.Hax;
                    break;
                    case RootCircleInputOptions.HfStar:
                        // Df follows from the stored Hfx, and Cnx again uses the Hax left by the
                        // tip switch.
                        double Tempc1 = (Hfx - X) * mn;
                        Df = mt * Z - 2.0 * Tempc1;
                        Df = Algorithm.CalculationAccuracyFunction(Df);
                        Parameters.Df = Df;
                        Parameters.Cnx = Parameters.Hfx - Parameters.Hax;
                        break;
                    case RootCircleInputOptions.CnStar:
                        // Hfx is rebuilt as Hax+Cnx and Df is computed from it before rounding, so
                        // Df uses the unrounded Hfx.
                        Hfx = Parameters.Hax + Parameters.Cnx;
                        double Tempc2 = (Hfx - X) * mn;
                        Df = mt * Z - 2.0 * Tempc2;
                        Hfx = Algorithm.CalculationAccuracyFunction(Hfx);
                        Df = Algorithm.CalculationAccuracyFunction(Df);
                        Parameters.Df = Df;
                        Parameters.Hfx = Hfx;
                        break;
            }

            switch (Configurations.ModificationCoefficientInputOption)
            {
                case ModificationCoefficientInputOptions.Xn:
                    // K comes from X. Ceiling followed by a step down when the ceiling is more
                    // than 0.5 above rounds to the nearest integer with halves going up: 3.4 gives
                    // 3, 3.5 gives 4 and 3.6 gives 4.
                    double inv_temp = Z * invbefat / invbefa;
                    double temp = inv_temp * Math.Acos(inv_temp *
                                                       Math.Cos(an) / (inv_temp + 2.0 * X)) / pai + 0.5;
                    double temp1 = Math.Ceiling(temp);
                    if (temp1 - temp > 0.5) temp1--;
                    double Pk = Algorithm.xtowk(X, an, befa, Z, temp1, mn);
                    // X is not changed in this branch, so the Hax, Hfx and Cnx from the earlier
                    // switches stay as written.
                    double Sn = 0.5 * pai * mn + 2.0 * X * Math.Tan(an) * mn;
                    double St = Sn / Math.Cos(befa);
                    // alpha_t is fixed at 1.0 in every branch that calls dpauto, xtom or mtox.
                    double alpha_t = 1.0;
                    double Dp;
                    Dp = Algorithm.dpauto(Z, an, alpha_t, X, mn, Da, befa);
                    double M = Algorithm.xtom(befa, an, mn, Z, X, alpha_t, Dp);
                    Sn = Algorithm.CalculationAccuracyFunction(Sn);
                    St = Algorithm.CalculationAccuracyFunction(St);
                    Parameters.K = (int)temp1;
                    Parameters.Wk = Pk;
                    Parameters.Dp = Dp;
                    Parameters.M = M;
                    Parameters.Sn = Sn;
                    Parameters.St = St;
                    break;
                case ModificationCoefficientInputOptions.K:
                    double K = Parameters.K;
                    double wk = Parameters.Wk;
                    // X is solved from K and Wk. Because X changes, Hax, Hfx and Cnx are
                    // recomputed from Da and Df with the new X, overwriting what the tip and root
                    // switches wrote; K and Wk are not written back.
                    X = Algorithm.wktox(an, befa, mn, wk, Z, K);
                    Sn = 0.5 * pai * mn + 2.0 * X * Math.Tan(an) * mn;
                    St = Sn / Math.Cos(befa);
                    double Alpha_t = 1.0;
                    Dp = Algorithm.dpauto(Z, an, Alpha_t, X, mn, Da, befa);
                    M = Algorithm.xtom(befa, an, mn, Z, X, Alpha_t, Dp);
                    Sn = Algorithm.CalculationAccuracyFunction(Sn);
                    St = Algorithm.CalculationAccuracyFunction(St);
                    double c1temp = (Da - mt * Z) * 0.5 / mn - X;
                    c1temp = Algorithm.CalculationAccuracyFunction(c1temp);
                    Parameters.Hax = c1temp;
                    double tempc2 = (mt * Z - Df) * 0.5 / mn + X;
                    tempc2 = Algorithm.CalculationAccuracyFunction(tempc2);
                    Parameters.Hfx = tempc2;
                    Parameters.Cnx = tempc2 - Parameters.Hax;
                    Parameters.X = X; // 发生了修改X才需要回传，其他都只用到backup的参数
                    Parameters.Dp = Dp;
                    Parameters.M = M;
                    Parameters.Sn = Sn;
                    Parameters.St = St;
                    break;
                case ModificationCoefficientInputOptions.Dp:
                    double dpTemp = Parameters.Dp;
                    double Mcoe = Parameters.M;
                    double Alpha_t1 = 1.0;
                    // X is solved from Dp and M, then K, Wk, Sn and St are derived as in the Xn
                    // branch. Hax, Hfx and Cnx are recomputed with the new X; Dp and M stay as
                    // entered.
                    X = Algorithm.mtox(Mcoe, dpTemp, Z, Alpha_t1, mn, an, befa);
                    double inv_temp1 = Z * invbefat / invbefa;
                    double temp2 = inv_temp1 * Math.Acos(inv_temp1 *
                                                         Math.Cos(an) / (inv_temp1 + 2.0 * X)) / pai + 0.5;
                    double temp3 = Math.Ceiling(temp2);
                    if (temp3 - temp2 > 0.5) temp3--;
                    double Pk1 = Algorithm.xtowk(X, an, befa, Z, temp3, mn);
                    double Sn1 = 0.5 * pai * mn + 2.0 * X * Math.Tan(an) * mn;
                    double St1 = Sn1 / Math.Cos(befa);
                    Sn1 = Algorithm.CalculationAccuracyFunction(Sn1);
                    St1 = Algorithm.CalculationAccuracyFunction(St1);
                    double c1temp1 = (Da - mt * Z) * 0.5 / mn - X;
                    c1temp1 = Algorithm.CalculationAccuracyFunction(c1temp1);
                    Parameters.Hax = c1temp1;
                    double tempc11 = (mt * Z - Df) * 0.5 / mn + X;
                    tempc11 = Algorithm.CalculationAccuracyFunction(tempc11);
                    Parameters.Hfx = tempc11;
                    Parameters.Cnx = tempc11 - Parameters.Hax;
                    Parameters.K = (int)temp3;
                    Parameters.Wk = Pk1;
                    Parameters.X = X;
                    Parameters.Sn = Sn1;
                    Parameters.St = St1;
                    break;
                case ModificationCoefficientInputOptions.Sn:
                    //输出的Sn与St都为齿厚测量比较好Sn有一定的精度要求，St取整理应不考虑
                    double Sn2 = Parameters.Sn;
                    // This inverts Sn = π·Mn/2 + 2·X·tan(an)·Mn; for example, Sn=π·Mn/2 gives X=0.
                    // Sn itself is neither rounded nor written back.
                    X = (Sn2 - 0.5 * pai * mn) * 0.5 / (Math.Tan(an) * mn);
                    double inv_temp2 = Z * invbefat / invbefa;
                    double temp_2 = inv_temp2 * Math.Acos(inv_temp2 *
                                                          Math.Cos(an) / (inv_temp2 + 2.0 * X)) / pai + 0.5;
                    double temp_1 = Math.Ceiling(temp_2);
                    if (temp_1 - temp_2 > 0.5) temp_1--;
                    double Pk_1 = Algorithm.xtowk(X, an, befa, Z, temp_1, mn);
                    double St_1 = Sn2 / Math.Cos(befa);
                    St_1 = Algorithm.CalculationAccuracyFunction(St_1);
                    double alpha_t1 = 1.0;
                    double Dp_;
                    Dp_ = Algorithm.dpauto(Z, an, alpha_t1, X, mn, Da, befa);
                    double M_ = Algorithm.xtom(befa, an, mn, Z, X, alpha_t1, Dp_);
                    double c1temp_1 = (Da - mt * Z) * 0.5 / mn - X;
                    c1temp_1 = Algorithm.CalculationAccuracyFunction(c1temp_1);
                    Parameters.Hax = c1temp_1;
                    double tempc_1 = (mt * Z - Df) * 0.5 / mn + X;
                    tempc_1 = Algorithm.CalculationAccuracyFunction(tempc_1);
                    Parameters.Hfx = tempc_1;
                    Parameters.Cnx = tempc_1 - Parameters.Hax;
                    Parameters.K = (int)temp_1;
                    Parameters.Wk = Pk_1;
                    Parameters.Dp = Dp_;
                    Parameters.M = M_;
                    Parameters.X = X;
                    Parameters.St = St_1;
                    break;
                case ModificationCoefficientInputOptions.St:
                    // St is turned into a normal thickness through cos(Bety) and then inverted the
                    // same way. The rounded normal value is stored as Sn, while St stays as typed.
                    double St2 = Parameters.St * Math.Cos(befa);
                    X = (St2 - 0.5 * pai * mn) * 0.5 / (Math.Tan(an) * mn);
                    double inv_temp_2 = Z * invbefat / invbefa;
                    double temp_2_ = inv_temp_2 * Math.Acos(inv_temp_2 *
                                                            Math.Cos(an) / (inv_temp_2 + 2.0 * X)) / pai + 0.5;
                    double temp_1_ = Math.Ceiling(temp_2_);
                    if (temp_1_ - temp_2_ > 0.5) temp_1_--;
                    double Pk_1_ = Algorithm.xtowk(X, an, befa, Z, temp_1_, mn);
                    double alpha_t1_ = 1.0;
                    double Dp_1;
                    Dp_1 = Algorithm.dpauto(Z, an, alpha_t1_, X, mn, Da, befa);
                    double M_1 = Algorithm.xtom(befa, an, mn, Z, X, alpha_t1_, Dp_1);
                    St2 = Algorithm.CalculationAccuracyFunction(St2);
                    double c1temp_1_ = (Da - mt * Z) * 0.5 / mn - X;
                    c1temp_1_ = Algorithm.CalculationAccuracyFunction(c1temp_1_);
                    Parameters.Hax = c1temp_1_;
                    double tempc_1_ = (mt * Z - Df) * 0.5 / mn + X;
                    tempc_1_ = Algorithm.CalculationAccuracyFunction(tempc_1_);
                    Parameters.Hfx = tempc_1_;
                    Parameters.Cnx = tempc_1_ - Parameters.Hax;
                    Parameters.K = (int)temp_1_;
                    Parameters.Wk = Pk_1_;
                    Parameters.Dp = Dp_1;
                    Parameters.M = M_1;
                    Parameters.X = X;
                    Parameters.Sn = St2;
                    break;
                default:
                    // ArgumentOutOfRangeException derives from ArgumentException, so Build3D
                    // reports it to the user; the CalculateRf command does not catch it.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
