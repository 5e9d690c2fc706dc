/*
 * Holds a worm/helical-gear parameter set and recomputes its dependent fields in place. Six option
 * indices pick which quantity in each group is the input. The options are read from application
 * settings when the model is built, and they are written back and saved when it is disposed with
 * disposing true. Calculate runs in a fixed order: lead angle and diameter coefficient, modules
 * and pitch, pressure angles, reference diameter, tip, root and thickness, then the measurement
 * and base values. Each stage reads results from the stages before it, and each derived value
 * passes through Algorithm.CalculationAccuracyFunction before being stored.
 */
using System;

using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.CommonTools.ZiWormParametersConverter
{
    public class ZiWormParametersConverterPaneModel:PaneModel<ZiWormWithHelicalGearParameters>
    {
        #region Fields
        /// <summary>
        /// Each field starts at 0, and 0 selects the first input choice in every branch of
        /// Calculate.
        /// </summary>
        private int _option0;
        private int _option1;
        private int _option2;
        private int _option3;
        private int _option4;
        private int _option5;
        #endregion

        #region Public Method
        public ZiWormParametersConverterPaneModel(ZiWormWithHelicalGearParameters parameters):base(parameters)
        {
            // Stored settings go through the setters, so a negative stored value is ignored and
            // the option stays 0.
            Option0= Properties.Settings.Default.ZiWormParametersConverterPaneOption0;
            Option1= Properties.Settings.Default.ZiWormParametersConverterPaneOption1;
            Option2= Properties.Settings.Default.ZiWormParametersConverterPaneOption2;
            Option3= Properties.Settings.Default.ZiWormParametersConverterPaneOption3;
            Option4= Properties.Settings.Default.ZiWormParametersConverterPaneOption4;
            Option5= Properties.Settings.Default.ZiWormParametersConverterPaneOption5;
        }

        /// <summary>
        /// A negative assignment is dropped and the old value kept. A value above the handled
        /// choices is accepted and falls to the else or default branch, so Option0 = 5 behaves like
        /// 2.
        /// </summary>
        public int Option0 { get => _option0; set { if (value >= 0) { _option0 = value; } } }

        public int Option1 { get => _option1; set { if (value >= 0) { _option1 = value; } } }

        public int Option2 { get => _option2; set { if (value >= 0) { _option2 = value; } } }

        public int Option3 { get => _option3; set { if (value >= 0) { _option3 = value; } } }

        public int Option4 { get => _option4; set { if (value >= 0) { _option4 = value; } } }

        public int Option5 { get => _option5; set { if (value >= 0) { _option5 = value; } } }

        /// <summary>
        /// Reads the chosen inputs from Parameters and overwrites the other fields of the same
        /// object. Later steps reuse locals and do not re-read Parameters. Some locals, such as
        /// Ha1, are rounded before reuse, while Gama, L, Mx and D1 keep the precision they were
        /// computed with.
        /// </summary>
        public void Calculate()
        {
            // Z1 蜗杆(蜗轮蜗杆)齿数,蜗轮(螺旋齿轮)齿数为Z2
            double Z1 = this.Parameters.Z1;
            // 分度圆柱导程角Gama用角度方式表达和计算
            double Gama;
            // 直径系数
            double L;
            // Option2 0表示角度已知 从导程角Gama开始计算 1表示直径系数已知 从直径系数开始计算
            if (Option2 == 0)
            {
                Gama = this.Parameters.Gama;// 角度单位
                // Diameter coefficient L = Z1 / tan(Gama): Z1 = 2 and Gama = 11.31° give tan ≈
                // 0.2, so L ≈ 10. With Gama = 0 the double division gives infinity instead of
                // throwing.
                L = Z1 / Math.Tan(Gama * Math.PI / 180);

                this.Parameters.Q1 = Algorithm.CalculationAccuracyFunction(L);// 精度变换
            }
            else
            {
                L = this.Parameters.Q1;
                // Any nonzero Option2 takes this inverse path, Gama = atan(Z1 / L) in degrees: Z1
                // = 2 and L = 10 give ≈ 11.31°.
                Gama = Math.Atan(Z1 / L) * 180 / Math.PI;// 角度单位

                this.Parameters.Gama = Algorithm.CalculationAccuracyFunction(Gama);// 精度变换
            }

            // Option0 0表示法向模数已知 从法向模数Mn1开始计算 1表示轴向模数已知 从轴向模数Mx开始计算 2表示Px已知 从Px开始计算
            double Mn1;
            double Mx;
            double Pn1;
            double Px;
            // Mx = Mn1 / cos(Gama) and axial pitch Px = π·Z1·Mx. Any Option0 other than 0 or 1
            // treats Px as the input. For example, Mn1 = 2 and Gama = 60° give Mx = 4, and with Z1
            // = 1 this gives Px ≈ 12.566.
            switch (Option0)
            {
                case 0:
                    Mn1 = this.Parameters.Mn1;
                    Mx = Mn1 / Math.Cos(Gama * Math.PI / 180);
                    this.Parameters.Mx = Algorithm.CalculationAccuracyFunction(Mx);// 精度变换
                    Px = Z1 * Math.PI * Mx;
                    this.Parameters.Px = Algorithm.CalculationAccuracyFunction(Px);// 精度变换
                    break;
                case 1:
                    Mx = this.Parameters.Mx;
                    Mn1 = Mx * Math.Cos(Gama * Math.PI / 180);
                    this.Parameters.Mn1 = Algorithm.CalculationAccuracyFunction(Mn1);// 精度变换
                    Px = Z1 * Math.PI * Mx;
                    this.Parameters.Px = Algorithm.CalculationAccuracyFunction(Px);// 精度变换
                    break;
                default:
                    Px = this.Parameters.Px;
                    Mx = Px / (Z1 * Math.PI);
                    this.Parameters.Mx = Algorithm.CalculationAccuracyFunction(Mx);// 精度变换
                    Mn1 = Mx * Math.Cos(Gama * Math.PI / 180);
                    this.Parameters.Mn1 = Algorithm.CalculationAccuracyFunction(Mn1);// 精度变换
                    break;
            }
            // 圆柱角度方式
            double AlphaN1;
            double AlphaX;
            // Option1 0表示法向压力角已知 从法向压力角AlphaN1开始计算 1表示轴向压力角已知 从轴向压力角AlphaX开始计算
            if (Option1 == 0)
            {
                AlphaN1 = this.Parameters.AlphaN1;
                AlphaX = Math.Atan(Math.Tan(AlphaN1 * Math.PI / 180) / Math.Cos(Gama * Math.PI / 180)) * 180 / Math.PI;
                this.Parameters.AlphaX = Algorithm.CalculationAccuracyFunction(AlphaX);// 精度变换
            }
            else
            {
                AlphaX = this.Parameters.AlphaX;
                AlphaN1 = Math.Atan(Math.Tan(AlphaX * Math.PI / 180) * Math.Cos(Gama * Math.PI / 180)) * 180 / Math.PI;
                this.Parameters.AlphaN1 = Algorithm.CalculationAccuracyFunction(AlphaN1);// 精度变换
            }

            // 圆柱分度圆直径
            double D1 = L * Mx;
            this.Parameters.D1 = Algorithm.CalculationAccuracyFunction(D1);// 精度变换
            // 圆柱分度方式
            {
                // Option3 0表示齿顶圆直径Da1为已知 从齿顶圆直径开始计算 1表示齿顶高度Ha1为已知 从齿顶高度开始计算 2表示齿顶高系数HaStar1为已知 从齿顶高系数开始计算
                double Da1;
                double Ha1;
                double HaStar1;
                // Ha1 = (Da1 − D1)/2 and HaStar1 = Ha1/Mx, solved from whichever quantity Option3
                // marks as known. D1 = 20, Da1 = 24 and Mx = 2 give Ha1 = 2 and HaStar1 = 1. Ha1
                // is rounded before HaStar1 is derived from it.
                switch (Option3)
                {
                    case 0:
                        Da1 = this.Parameters.Da1;
                        Ha1 = 0.5 * (Da1 - D1);
                        Ha1 = Algorithm.CalculationAccuracyFunction(Ha1);
                        this.Parameters.Ha1 = Ha1;
                        HaStar1 = Ha1 / Mx;
                        HaStar1 = Algorithm.CalculationAccuracyFunction(HaStar1);
                        this.Parameters.HaStar1 = HaStar1;
                        break;
                    case 1:
                        Ha1 = this.Parameters.Ha1;
                        Da1 = D1 + 2 * Ha1;
                        Da1 = Algorithm.CalculationAccuracyFunction(Da1);
                        this.Parameters.Da1 = Da1;
                        HaStar1 = Ha1 / Mx;
                        HaStar1 = Algorithm.CalculationAccuracyFunction(HaStar1);
                        this.Parameters.HaStar1 = HaStar1;
                        break;
                    default:
                        HaStar1 = this.Parameters.HaStar1;
                        Ha1 = HaStar1 * Mx;
                        Ha1 = Algorithm.CalculationAccuracyFunction(Ha1);
                        this.Parameters.Ha1 = Ha1;
                        Da1 = D1 + 2 * Ha1;
                        Da1 = Algorithm.CalculationAccuracyFunction(Da1);
                        this.Parameters.Da1 = Da1;
                        break;
                }

                // Option4 0表示齿根圆直径Df1为已知 从齿根圆直径开始计算 1表示齿根高度Hf1为已知 从齿根高度开始计算 2表示齿根高系数HfStar1为已知 从齿根高系数开始计算
                double Df1;
                double Hf1;
                double HfStar1;
                // Mirrors the tip group with the sign reversed, Hf1 = (D1 − Df1)/2: D1 = 20, Df1 =
                // 15.2 and Mx = 2 give Hf1 = 2.4 and HfStar1 = 1.2.
                switch (Option4)
                {
                    case 0:
                        Df1 = this.Parameters.Df1;
                        Hf1 = 0.5 * (D1 - Df1);
                        Hf1 = Algorithm.CalculationAccuracyFunction(Hf1);
                        this.Parameters.Hf1 = Hf1;
                        HfStar1 = Hf1 / Mx;
                        HfStar1 = Algorithm.CalculationAccuracyFunction(HfStar1);
                        this.Parameters.HfStar1 = HfStar1;
                        break;
                    case 1:
                        Hf1 = this.Parameters.Hf1;
                        Df1 = D1 - 2 * Hf1;
                        Df1 = Algorithm.CalculationAccuracyFunction(Df1);
                        this.Parameters.Df1 = Df1;
                        HfStar1 = Hf1 / Mx;
                        HfStar1 = Algorithm.CalculationAccuracyFunction(HfStar1);
                        this.Parameters.HfStar1 = HfStar1;
                        break;
                    default:
                        HfStar1 = this.Parameters.HfStar1;
                        Hf1 = HfStar1 * Mx;
                        Hf1 = Algorithm.CalculationAccuracyFunction(Hf1);
                        this.Parameters.Hf1 = Hf1;
                        Df1 = D1 - 2 * Hf1;
                        Df1 = Algorithm.CalculationAccuracyFunction(Df1);
                        this.Parameters.Df1 = Df1;
                        break;
                }

                // Option5 0表示实际轴向齿厚Sx1Real为已知 从实际轴向齿厚Sx1Real开始计算 1表示法向齿厚Sn1为已知 从法向齿厚开始计算 2表示测量柱直径Dp1和测量值M1为已知 从测量柱直径和测量值开始计算
                double Sx1Real;
                double Sn1;
                double Dp11;
                // Sn1 = Sx1Real·cos(Gama) links the two thicknesses. The first two choices then
                // derive the pin diameter and the over-pin value, while the last choice solves
                // Sx1Real back from Dp1 and M1 using the same measurement formula.
                switch (Option5)
                {
                    case 0:
                        //Dp1为用于测量的测量柱的直径
                        Sx1Real = this.Parameters.Sx1Real;
                        Sn1 = Sx1Real * Math.Cos(Gama * Math.PI / 180);
                        Sn1 = Algorithm.CalculationAccuracyFunction(Sn1);
                        this.Parameters.Sn1 = Sn1;

                        // The pin diameter is solved so that M = D1 − (π·Mx − Sx1Real)/tan(AlphaX)
                        // + Dp·(1/sin(AlphaN1) + 1) equals the tip diameter plus 0.15·Mx, before
                        // rounding.
                        double Da11 = Da1 + 0.15 * Mx;
                        Dp11 = (Da11 - D1 + (Math.PI * Mx - Sx1Real) / Math.Tan(AlphaX * Math.PI / 180)) / (1 / Math.Sin(AlphaN1 * Math.PI / 180) + 1);
                        // Rounds up to the next 0.1, so 3.412 becomes 3.5. M11 is then computed
                        // from the rounded pin, and for 0 < AlphaN1 < 180° it comes out at or
                        // above Da11.
                        Dp11 = Math.Ceiling(Dp11 * 10) / 10;
                        double M11 = D1 - (Math.PI * Mx - Sx1Real) / Math.Tan(AlphaX * Math.PI / 180) + Dp11 * (1 / Math.Sin(AlphaN1 * Math.PI / 180) + 1);
                        M11 = Algorithm.CalculationAccuracyFunction(M11);
                        this.Parameters.Dp1 = Dp11;
                        this.Parameters.M1 = M11;
                        break;
                    case 1:
                        Sn1 = this.Parameters.Sn1;
                        Sx1Real = Sn1 / Math.Cos(Gama * Math.PI / 180);
                        Sx1Real = Algorithm.CalculationAccuracyFunction(Sx1Real);
                        this.Parameters.Sx1Real = Sx1Real;

                        Da11 = Da1 + 0.15 * Mx;
                        Dp11 = (Da11 - D1 + (Math.PI * Mx - Sx1Real) / Math.Tan(AlphaX * Math.PI / 180)) / (1 / Math.Sin(AlphaN1 * Math.PI / 180) + 1);
                        Dp11 = Math.Ceiling(Dp11 * 10) / 10;
                        M11 = D1 - (Math.PI * Mx - Sx1Real) / Math.Tan(AlphaX * Math.PI / 180) + Dp11 * (1 / Math.Sin(AlphaN1 * Math.PI / 180) + 1);
                        M11 = Algorithm.CalculationAccuracyFunction(M11);
                        this.Parameters.Dp1 = Dp11;
                        this.Parameters.M1 = M11;
                        break;
                    default:
                        Dp11 = this.Parameters.Dp1;
                        M11 = this.Parameters.M1;
                        // Inverts the measurement formula to get Sx1Real. In this branch Dp1 and
                        // M1 are inputs and are not rewritten.
                        Sx1Real = Math.PI * Mx - (D1 - M11 + Dp11 * (1 / Math.Sin(AlphaN1 * Math.PI / 180) + 1)) * Math.Tan(AlphaX * Math.PI / 180);
                        Sx1Real = Algorithm.CalculationAccuracyFunction(Sx1Real);
                        this.Parameters.Sx1Real = Sx1Real;

                        Sn1 = Sx1Real * Math.Cos(Gama * Math.PI / 180);
                        Sn1 = Algorithm.CalculationAccuracyFunction(Sn1);
                        this.Parameters.Sn1 = Sn1;
                        break;
                }

                // 圆柱啮合计算
                // 以下为参照ISO/TR 10828-1997追加的项目和计算式
                double Dp2 = this.Parameters.Dp2;
                // A Dp2 below 1E-12, including 0 or a negative value, counts as not entered. It is
                // replaced by the pin diameter from the thickness step and written back at the
                // end.
                if (Dp2 < 1E-12)
                {
                    Dp2 = Dp11;
                }
                // Same measurement formula as M11, but with Dp2, which is not rounded up to 0.1.
                double M22 = D1 - (Math.PI * Mx - Sx1Real) / Math.Tan(AlphaX * Math.PI / 180) + Dp2 * (1 / Math.Sin(AlphaN1 * Math.PI / 180) + 1);
                M22 = Algorithm.CalculationAccuracyFunction(M22);

                // The lead π·Mx·Z1, the base helix angle acos(cos(AlphaN1)·cos(Gama)) in radians,
                // and the base diameter D1·tan(Gama)/tan(GamaBase1) are passed to
                // Algorithm.ZiwormPoint at the reference, tip and root diameters.
                double dbDepth1 = Math.PI * Mx * Z1;// 蜗杆导程
                double GamaBase1 = Math.Acos(Math.Cos(AlphaN1 * Math.PI / 180) * Math.Cos(Gama * Math.PI / 180));// 齿轮基圆螺旋角
                double DBase1 = D1 * Math.Tan(Gama * Math.PI / 180) / Math.Tan(GamaBase1);// 基圆直径
                double Db1 = Algorithm.ZiwormPoint(D1, dbDepth1, DBase1);// 分度圆上的值
                double Da2 = Algorithm.ZiwormPoint(Da1, dbDepth1, DBase1);// 齿顶圆上的值
                double Df2 = Algorithm.ZiwormPoint(Df1, dbDepth1, DBase1);// 齿根圆上的值

                // Sa1 subtracts twice the tip-minus-reference ZiwormPoint difference from Sx1Real.
                // Sc1 is π·Mx minus Sx1Real and twice the reference-minus-root difference.
                double Sa1 = Sx1Real - (Da2 - Db1) * 2;
                double Sc1 = Math.PI * Mx - (Sx1Real + (Db1 - Df2) * 2);

                double PBase1 = Math.PI * Mx * Math.Cos(GamaBase1);

                Sa1 = Algorithm.CalculationAccuracyFunction(Sa1);
                Sc1 = Algorithm.CalculationAccuracyFunction(Sc1);
                // The base helix angle is converted to degrees, held in Pn1 and stored as
                // GamaBase1. DBase1 is rounded only after its unrounded value has been passed to
                // ZiwormPoint.
                Pn1 = Algorithm.CalculationAccuracyFunction(GamaBase1 * 180 / Math.PI);
                DBase1 = Algorithm.CalculationAccuracyFunction(DBase1);
                PBase1 = Algorithm.CalculationAccuracyFunction(PBase1);

                this.Parameters.Sa1 = Sa1;
                this.Parameters.Sc1 = Sc1;
                this.Parameters.GamaBase1 = Pn1;
                this.Parameters.DBase1 = DBase1;
                this.Parameters.PBase1 = PBase1;

                this.Parameters.Dp2 = Dp2;
                this.Parameters.M2 = M22;
            }
        }
        #endregion

        /// <summary>
        /// The options are copied to settings and saved only when disposing is true. The base class
        /// is disposed in either case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Properties.Settings.Default.ZiWormParametersConverterPaneOption0 = Option0;
                Properties.Settings.Default.ZiWormParametersConverterPaneOption1 = Option1;
                Properties.Settings.Default.ZiWormParametersConverterPaneOption2 = Option2;
                Properties.Settings.Default.ZiWormParametersConverterPaneOption3 = Option3;
                Properties.Settings.Default.ZiWormParametersConverterPaneOption4 = Option4;
                Properties.Settings.Default.ZiWormParametersConverterPaneOption5 = Option5;
                Properties.Settings.Default.Save();
            }

            base.Dispose(disposing);
        }
    }
}
