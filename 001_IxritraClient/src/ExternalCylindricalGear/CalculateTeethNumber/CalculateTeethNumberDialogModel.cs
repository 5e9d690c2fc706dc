/*
 * Computes candidate tooth-number combinations from InputParameters and fills
 * OutputParametersCollection with them. Calculate works in passes: each pass fixes Z1, sweeps Z2
 * across the ratio tolerance band, snaps each module to the nearest entry of the fixed list and
 * derives B. Passes continue until at least ten rows exist. UseAPrime selects whether the module
 * comes from APrime or MinMn and is loaded from and saved to application settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;

namespace Ixritra.Client.ExternalCylindricalGear.CalculateTeethNumber
{
    public sealed class CalculateTeethNumberDialogModel : IDisposable
    {
        #region Constructors

        public CalculateTeethNumberDialogModel()
        {
            InputParameters = new CalculateTeethNumberDialogInputParameters();
            UseAPrime = Properties.Settings.Default.ExternalCylindricalGearCalculateTeethNumberUseAPrime;
        }

        #endregion

        #region Properties

        [Obfuscation]
        public CalculateTeethNumberDialogInputParameters InputParameters { get; }

        [Obfuscation]
        public ObservableCollection<CalculateTeethNumberDialogOutputParameters> OutputParametersCollection { get; } = new ObservableCollection<CalculateTeethNumberDialogOutputParameters>();

        public bool UseAPrime { get; set; }

        #endregion

        #region Methods

        public void Calculate()
        {
            // Cleared first so each run replaces the previous rows instead of appending to them.
            OutputParametersCollection.Clear();

            // Below, deltaU is 0.05 for an error grade whose integer value is 0 and 0.10 for 1; x1
            // stays 1, so x1 * zMin is just zMin.
            int x1 = 1;

            // 输入参数

            // 齿数比误差
            double deltaU = 0.05 + 0.05 * (int)InputParameters.GearRatioErrorGrade;

            // 齿数比
            double u = InputParameters.GearRatio;

            // 最小模数
            double minMn = InputParameters.MinMn;

            // 中心距，mm
            double aPrime = InputParameters.APrime;

            // 螺旋角，°
            double beta = InputParameters.Beta;

            double mn1, mn2, b;
            double gearRatio;

            int z2;
            int zMin = InputParameters.MinZ;

            // count is tested only before each pass, and each pass adds at least one row, so at
            // most ten passes run and the total can exceed ten. Example: MinZ 17, ratio 3, deltaU
            // 0.05 gives Z2 48 to 53 (six rows), then Z1 18 gives 51 to 56, ending with twelve
            // rows.
            int count = 0;
            int outerLoopCount = 0;
            while (count < 10 && outerLoopCount < 100)
            {
                outerLoopCount++;
                // Truncation rounds the band's lower edge down: 17 × 3 × 0.95 = 48.45 gives 48, so
                // the first Z2 can lie just under the band.
                z2 = (int)(zMin * u * (1 - deltaU));

                double betaInRadian = beta * Math.PI / 180;
                // With a center distance, the transverse module is 2a/(z1+z2). Without one, it is
                // MinMn/cos β, which snaps back to MinMn itself, or to the next standard value above
                // a MinMn that is none.
                if (UseAPrime)
                {
                    // Example with APrime 100, Z1 17, Z2 48 and Beta 0: 200 / 65 ≈ 3.077, which
                    // snaps to 3, and B before CalculationAccuracyFunction is 0.5 × 65 × 3 = 97.5.
                    mn1 = 2 * aPrime / (z2 + zMin * x1);
                }
                else
                {
                    mn1 = minMn / Math.Cos(betaInRadian);
                }
                double a1 = Math.Cos(betaInRadian);
                mn2 = mn1 * a1;
                mn2 = GetTheNearestModules(mn2);
                if (!UseAPrime && mn2 < minMn)
                    mn2 = _standardModules.Where(m => m >= minMn).DefaultIfEmpty(mn2).First();
                mn1 = mn2 / Math.Cos(beta * Math.PI / 180);

                b = 0.5 * (x1 * zMin + z2) * mn1;
                b = Algorithm.CalculationAccuracyFunction(b);

                // Casting first avoids integer division: 48 / 17 would give 2, the double gives
                // about 2.82.
                gearRatio = (double)z2 / zMin;
                gearRatio = Algorithm.CalculationAccuracyFunction(gearRatio);

                count++;
                OutputParametersCollection.Add(new CalculateTeethNumberDialogOutputParameters
                {
                    GearRatio = gearRatio,
                    Mn = mn2,
                    Beta = beta,
                    Z1 = zMin,
                    Z2 = z2,
                    B = b
                });

                z2++;

                // Sweeps the rest of the band up to an exclusive upper edge: 17 × 3 × 1.05 =
                // 53.55, so Z2 runs 49 to 53.
                while (z2 < zMin * u * (1 + deltaU))
                {
                    if (UseAPrime)
                    {
                        mn1 = 2 * aPrime / (z2 + zMin * x1);
                    }
                    else
                    {
                        mn1 = minMn / Math.Cos(betaInRadian);
                    }
                    mn2 = mn1 * Math.Cos(beta * Math.PI / 180);
                    mn2 = GetTheNearestModules(mn2);
                    if (!UseAPrime && mn2 < minMn)
                        mn2 = _standardModules.Where(m => m >= minMn).DefaultIfEmpty(mn2).First();
                    mn1 = mn2 / Math.Cos(beta * Math.PI / 180);

                    b = 0.5 * (x1 * zMin + z2) * mn1;
                    b = Algorithm.CalculationAccuracyFunction(b);

                    gearRatio = (double)z2 / zMin;
                    gearRatio = Algorithm.CalculationAccuracyFunction(gearRatio);

                    count++;
                    OutputParametersCollection.Add(new CalculateTeethNumberDialogOutputParameters
                    {
                        GearRatio = gearRatio,
                        Mn = mn2,
                        Beta = beta,
                        Z1 = zMin,
                        Z2 = z2,
                        B = b
                    });

                    z2++;
                }

                zMin++;
                if (count == 0)
                {
                    ModalMessageBox.Show("没有找到满足要求的方案.", MessageLevels.Error);
                    count = 100;
                }
            }
        }

        /// <summary>
        /// Saves UseAPrime to user settings so the next dialog starts with the same choice.
        /// </summary>
        public void Dispose()
        {
            Properties.Settings.Default.ExternalCylindricalGearCalculateTeethNumberUseAPrime = UseAPrime;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Linear scan for the closest listed value; the strict comparison keeps the earlier entry
        /// on a tie, so 1.125 gives 1, and values below 0.1 or above 50 clamp to the ends.
        /// </summary>
        private double GetTheNearestModules(double value)
        {
            int index = 0;
            for (int i = 0; i < _standardModules.Count; ++i)
            {
                if (Math.Abs(_standardModules[i] - value) < Math.Abs(_standardModules[index] - value))
                {
                    index = i;
                }
            }

            return _standardModules[index];
        }

        #endregion

        #region Private Fields

        private readonly List<double> _standardModules = new List<double>
        {
            0.1, 0.12, 0.15,
            0.2, 0.25, 0.3, 0.35, 0.4, 0.5, 0.6, 0.7, 0.8, 0.9, 1, 1.25, 1.5, 1.75, 2, 2.25, 2.5, 2.75, 3, 3.5, 4, 4.5, 5, 5.5, 6, 6.5, 7, 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 25, 28, 32, 36, 40, 45, 50
        };

        #endregion
    }
}
