/*
 * Lists worm and wheel tooth-number pairs for worm thread counts 1 to 10. For each count, the
 * wheel tooth count comes from the ratio U. The base geometry is computed either from the given
 * centre distance (UseAPrime) or from the given module. Only rows with a profile shift strictly
 * between −1 and 1 are kept.
 */
namespace Ixritra.Client.ZiWormWithHelicalGear.CalculateTeethNumber
{
    #region 命名空间

    using System;
    using System.Collections.ObjectModel;
    using System.Reflection;
    using Ixritra.Client.Global;
    using Ixritra.Client.Global.Models;
    using Ixritra.Client.Properties;
    using Global;

    #endregion

    /// <summary>
    /// 计算涡轮齿数对话框模型
    /// </summary>
    public sealed class CalculateTeethNumberDialogModel : IDisposable
    {
        #region 属性

        [Obfuscation]
        public ObservableCollection<CalculateTeethNumberDialogOutputParameters> OutputParametersCollection { get; } = new ObservableCollection<CalculateTeethNumberDialogOutputParameters>();

        #endregion

        #region 构造方法

        public CalculateTeethNumberDialogModel()
        {
            InputParameters = new CalculateTeethNumberDialogInputParameters();
            UseAPrime = Settings.Default.ZiWormWithHelicalGearCalculateTeethNumberUseAPrime;
        }

        #endregion

        #region 公有方法

        [Obfuscation]
        public CalculateTeethNumberDialogInputParameters InputParameters { get; }

        public bool UseAPrime { get; set; }

        /// <summary>
        /// 计算
        /// </summary>
        public void Calculate()
        {
            // Earlier results are cleared, so the list always reflects only the latest run.
            OutputParametersCollection.Clear();
            var u = InputParameters.U;
            var mn = InputParameters.Mn;
            var aPrime = InputParameters.APrime;
            var beta = InputParameters.Beta;
            const double PI = Math.PI;
            beta = beta * PI / 180;
            for (int i = 1; i < 11; i++)
            {
                // The cast truncates: U = 12.7 with i = 3 gives 38.1, so z2 is 38.
                var z2 = (int)(i * u);
                double mx, x2, d1, alphax;
                if (UseAPrime)
                {
                    // beta, and in this branch aPrime, are passed by ref and are not reset inside
                    // the loop. Whatever a call leaves in them becomes the input for the next i.
                    Algorithm.ZiWormBaseCalculation1(i, z2, ref aPrime, out mn, out mx, out x2, out d1, out alphax, ref beta);
                }
                else
                {
                    Algorithm.ZiWormBaseCalculation2(i, z2, mn, out aPrime, out mx, out x2, out d1, out alphax, ref beta);
                }

                // A row with x2 of exactly 1 or −1 is dropped too.
                if (x2 < 1 && x2 > -1)
                {
                    OutputParametersCollection.Add(new CalculateTeethNumberDialogOutputParameters
                    {
                        AlphaN = 20.0,
                        Mn = mn,
                        Beta = (beta * 180 / PI).CalculationAccuracyFunction(),
                        Z1 = i,
                        Z2 = z2,
                        B = aPrime,
                        Mx = mx,
                        X2 = x2,
                        D1 = d1,
                        AlphaX = alphax * 180 / PI
                    });
                }
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // Only UseAPrime is stored here; the input values are saved by the view model.
            Settings.Default.ZiWormWithHelicalGearCalculateTeethNumberUseAPrime = UseAPrime;
            Settings.Default.Save();
        }

        #endregion
    }
}
