/*
 * Searches worm thread counts 1 to 10 for a given ratio U and lists the candidates whose wheel
 * profile shift lies strictly between −1 and 1. Depending on UseAPrime, each candidate either
 * derives the module from a fixed center distance (ZaWormBaseCalculation1) or derives the center
 * distance from a fixed module (ZaWormBaseCalculation2). UseAPrime is loaded from settings on
 * construction and saved on Dispose.
 */
namespace Ixritra.Client.ZaWormWithHelicalGear.CalculateTeethNumber
{
    using System;
    using System.Collections.ObjectModel;
    using System.Reflection;

    using Ixritra.Client.Global;
    using Ixritra.Client.Properties;

    /// <summary>
    /// 数据模型
    /// </summary>
    public sealed class CalculateTeethNumberDialogModel : IDisposable
    {
        #region Constructors

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public CalculateTeethNumberDialogModel()
        {
            // InputParameters is getter-only and set only here. This single instance is what the
            // view binds to and what OnLoaded copies saved values into.
            this.InputParameters = new CalculateTeethNumberDialogInputParameters();
            this.UseAPrime = Settings.Default.ZaWormWithHelicalGearCalculateTeethNumberUseAPrime;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// 输出参数
        /// </summary>
        [Obfuscation]
        public ObservableCollection<CalculateTeethNumberDialogOutputParameters> OutputParametersCollection { get; } =
            new ObservableCollection<CalculateTeethNumberDialogOutputParameters>();

        /// <summary>
        /// 输入参数
        /// </summary>
        [Obfuscation]
        public CalculateTeethNumberDialogInputParameters InputParameters { get; }

        /// <summary>
        /// 是否强制中心距
        /// </summary>
        public bool UseAPrime { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// 计算
        /// </summary>
        public void Calculate()
        {
            // Clearing first makes each run replace the previous list instead of adding to it.
            this.OutputParametersCollection.Clear();

            // 给定条件及初始值设置------------------------------------------
            var con = this.InputParameters.U;  // 齿数比

            // ///为简单起见,传动比U用整数比
            // ZA滚切蜗轮副主要几何参数
            var md = this.InputParameters.Mn;    // 法面模数
            // Only one of md and a1 acts as an input in each mode; the helper overwrites the other
            // on every iteration.
            var a1 = this.InputParameters.APrime; // 中心距
            var bety = this.InputParameters.Beta; // 螺旋角
            // bety is passed by ref, so any value a helper leaves in it carries into the next z1
            // iteration and into that row's Beta.
            bety = bety * Math.PI / 180;

            // /*------------------------开始优化计算,找出优化解---------------------------*/
            for (var z1 = 1; z1 < 11; z1++)
            {
                // The cast truncates the result. For example, U 2.5 with z1 3 gives 7.5, so z2 is
                // 7.
                var z2 = (int)(z1 * con);

                // /*--------------计算中心距或模数或齿条变位系数----------------*/
                double vs, ap, x2, d1;
                if (this.UseAPrime)
                {
                    Algorithm.ZaWormBaseCalculation1(z1, z2, a1, out md, out vs, out x2, out d1, out ap, ref bety);
                }
                else
                {
                    Algorithm.ZaWormBaseCalculation2(z1, z2, md, out a1, out vs, out x2, out d1, out ap, ref bety);
                }

                // Only shifts strictly inside (−1, 1) are kept, so the list can end up empty.
                if (x2 < 1 && x2 > -1)
                {
                    // AlphaN is fixed at 20. B holds the center distance a1, and Beta and AlphaX
                    // are converted back from radians to degrees.
                    this.OutputParametersCollection.Add(
                        new CalculateTeethNumberDialogOutputParameters
                        {
                            AlphaN = 20,
                            Mn = md,
                            Beta = Algorithm.CalculationAccuracyFunction(bety * 180 / Math.PI),
                            Z1 = z1,
                            Z2 = z2,
                            B = a1,
                            Mx = vs,
                            X2 = x2,
                            D1 = d1,
                            AlphaX = ap * 180 / Math.PI,
                        });
                }
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // 记录参数
            Settings.Default.ZaWormWithHelicalGearCalculateTeethNumberUseAPrime = this.UseAPrime;
            // Save persists the flag so the next dialog instance starts in the same mode.
            Settings.Default.Save();
        }

        #endregion Methods
    }
}
