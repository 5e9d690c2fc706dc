/*
 * Searches tooth-number schemes for an NGW planetary train and fills an observable list with
 * candidate rows. Calculate walks sun counts upward from MinZ. For each one it tries every third
 * tooth count within the ratio tolerance band and derives the second count, a standard normal
 * module and a center-distance value. It adds one row for each planet number from 2 to 6 that
 * divides the sun count plus the third count. UseAPrime is loaded from user settings in the
 * constructor and written back in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Properties;

namespace Ixritra.Client.NgwPlanetaryGearTrain.CalculateTeethNumber
{
    public class CalculateTeethNumberDialogModel : IDisposable
    {
        /// <summary>
        ///     GB/T 1357-2008 4.1优先数和模数
        /// </summary>
        private readonly List<double> _standardModules = new List<double>
        {
            0.10, 0.12, 0.15,
            0.20, 0.25, 0.30, 0.35, 0.40, 0.50, 0.60, 0.70, 0.80, 0.90,
            1.0, 1.25, 1.50, 1.75, 2.0, 2.25, 2.50, 2.75, 3.0,
            3.5, 4.0, 4.5, 5.0, 5.5, 6.0, 6.5, 7.0, 8.0, 9.0,
            10.0, 11.0, 12.0, 14.0, 16.0, 18.0, 20.0, 22.0, 25.0, 28.0,
            32.0, 36.0, 40.0, 45.0, 50.0
        };

        /// <summary>
        /// Cleared at the start of each Calculate; because it is observable, a bound grid sees each
        /// row as it is added.
        /// </summary>
        [Obfuscation]
        public ObservableCollection<CalculateTeethNumberDialogOutputParameters> OutputParametersCollection { get; } =
            new ObservableCollection<CalculateTeethNumberDialogOutputParameters>();

        public CalculateTeethNumberDialogModel()
        {
            InputParameters = new CalculateTeethNumberDialogInputParameters();
            UseAPrime = Settings.Default.NgwPlanetaryGearTrainCalculateTeethNumberUseAPrime;
        }

        /// <summary>
        /// True derives the module from APrime, false derives it from MinMn.
        /// </summary>
        public bool UseAPrime { get; set; }

        [Obfuscation]
        public CalculateTeethNumberDialogInputParameters InputParameters { get; }

        public void Calculate()
        {
            OutputParametersCollection.Clear();
            // Tolerance from the grade: an underlying value of 0 gives 0.05 and 1 gives 0.10.
            var gearRatioE = 0.05 + 0.05 * (int)InputParameters.GearRatioErrorGrade;
            var gearRatio = InputParameters.GearRatio;
            var z1 = InputParameters.MinZ;
            var mnMin = InputParameters.MinMn;
            var aPrime = InputParameters.APrime;
            var beta = InputParameters.Beta;
            // Transverse pressure angle from a 20° normal angle: tan αt = tan 20° / cos β, so with
            // β = 0 it stays 20°.
            var alphaT = Math.Atan(Math.Tan(20 / 180.0 * Math.PI) / Math.Cos(beta * Math.PI / 180.0));
            var schemeCount = 0;
            var k = 0;
            var tmpZ = z1;
            // The same conversion applied to 24°; its cosine divides the center-distance value
            // below.
            var alpha = Math.Atan(Math.Tan(24 / 180.0 * Math.PI) / Math.Cos(beta * Math.PI / 180.0));
            // Stops once at least 10 schemes exist or 100 sun tooth counts have been tried.
            // schemeCount is checked only between sun counts, so it can end above 10.
            while (schemeCount < 10 && k < 100)
            {
                k++;
                // Lowest third count in the band, truncated: ratio 5, sun 18 and tolerance 0.05
                // give (int)(18 × 4 × 0.95) = (int)68.4 = 68.
                var z3 = (int)(tmpZ * (gearRatio - 1) * (1 - gearRatioE));
                // The second count is half the difference, truncated: (68 − 18) / 2 = 25. An odd
                // difference drops the half tooth.
                var z2 = (int)(0.5 * (z3 - tmpZ));
                double mn;
                // With a given center distance the transverse module is 2a/(z1 + z2). Otherwise
                // the rounded normal module is the standard value nearest MinMn, raised to the
                // next standard value when the nearest one lies below MinMn.
                if (UseAPrime)
                    mn = 2 * aPrime / (z2 + tmpZ);
                else
                    mn = mnMin / Math.Cos(beta * Math.PI / 180.0);
                // Example without APrime: β = 0 and MinMn 2.1. The nearest standard value is 2.0,
                // which is below the minimum, so the first standard value not below it, 2.25, is
                // used. If MinMn exceeds every standard value, the nearest one is kept.
                var tmpMnt = mn * Math.Cos(beta * Math.PI / 180.0);
                tmpMnt = GetTheNearestModules(tmpMnt);
                if (!UseAPrime && tmpMnt < mnMin)
                    tmpMnt = _standardModules.Where(m => m >= mnMin).DefaultIfEmpty(tmpMnt).First();
                mn = tmpMnt / Math.Cos(beta * Math.PI / 180.0);
                // Center distance 0.5 × (z1 + z2) × transverse module, scaled by cos αt / cos α.
                // With 18, 25, 2.25 and β = 0 this is 48.375 × cos 20° / cos 24° ≈ 49.76.
                var tmpB = 0.5 * (tmpZ + z2) * mn;
                tmpB = tmpB * Math.Cos(alphaT) / Math.Cos(alpha);
                tmpB = Algorithm.CalculationAccuracyFunction(tmpB);
                tmpMnt = Algorithm.CalculationAccuracyFunction(tmpMnt);
                // Achieved ratio 1 + z3 / z1, for example 1 + 68/18 ≈ 4.78.
                var tmpGearRatio = z3 / (double)tmpZ + 1;
                tmpGearRatio = Algorithm.CalculationAccuracyFunction(tmpGearRatio);
                // The remainder is an integer, so the tolerance test is an exact divisibility
                // check. A sum z1 + z3 of 90 yields rows for 2, 3, 5 and 6 planets; a sum of 86
                // yields a row only for 2.
                for (var p = 2; p < 7; p++)
                    if (Math.Abs((tmpZ + z3) % p) < 1e-7)
                    {
                        schemeCount++;
                        OutputParametersCollection.Add(new CalculateTeethNumberDialogOutputParameters
                        {
                            GearRatio = tmpGearRatio,
                            Mn = tmpMnt,
                            Beta = beta,
                            Z1 = tmpZ,
                            PlanetGearNumber = p,
                            Z2 = z2,
                            Z3 = z3,
                            B = tmpB
                        });
                    }

                // Covers the remaining third counts in the band, up to but not including the upper
                // end. In the example that is 69 to 75, since 18 × 4 × 1.05 = 75.6.
                z3 = z3 + 1;
                for (; z3 < tmpZ * (gearRatio - 1) * (1 + gearRatioE); z3++)
                {
                    z2 = (int)(0.5 * (z3 - tmpZ));
                    if (UseAPrime)
                        mn = 2 * aPrime / (z2 + tmpZ);
                    else
                        mn = mnMin / Math.Cos(beta * Math.PI / 180.0);
                    tmpMnt = mn * Math.Cos(beta * Math.PI / 180.0);
                    tmpMnt = GetTheNearestModules(tmpMnt);
                    if (!UseAPrime && tmpMnt < mnMin)
                        tmpMnt = _standardModules.Where(m => m >= mnMin).DefaultIfEmpty(tmpMnt).First();
                    // Rows here need a module of at least MinMn. With APrime, a small center
                    // distance can produce a smaller module, and then that count is skipped.
                    if (tmpMnt >= mnMin)
                    {
                        mn = tmpMnt / Math.Cos(beta * Math.PI / 180.0);
                        tmpB = 0.5 * (tmpZ + z2) * mn;
                        tmpB = tmpB * Math.Cos(alphaT) / Math.Cos(alpha);
                        tmpB = Algorithm.CalculationAccuracyFunction(tmpB);
                        tmpMnt = Algorithm.CalculationAccuracyFunction(tmpMnt);
                        tmpGearRatio = z3 / (double)tmpZ + 1;
                        tmpGearRatio = Algorithm.CalculationAccuracyFunction(tmpGearRatio);
                        for (var p = 2; p < 7; p++)
                            if (Math.Abs((tmpZ + z3) % p) < 1e-7)
                            {
                                schemeCount++;
                                OutputParametersCollection.Add(new CalculateTeethNumberDialogOutputParameters
                                {
                                    GearRatio = tmpGearRatio,
                                    Mn = tmpMnt,
                                    Beta = beta,
                                    Z1 = tmpZ,
                                    PlanetGearNumber = p,
                                    Z2 = z2,
                                    Z3 = z3,
                                    B = tmpB
                                });
                            }
                    }
                }

                tmpZ = tmpZ + 1;
                // Setting schemeCount past the limit ends the search. The message appears once and
                // no larger sun count is tried.
                if (schemeCount == 0)
                {
                    ModalMessageBox.Show("没有找到满足要求的方案.", MessageLevels.Error);
                    schemeCount = 100;
                }
            }
        }

        /// <summary>
        /// Linear scan with a strict comparison, so a tie keeps the smaller standard value: 2.125
        /// gives 2.0. Inputs outside the table map to 0.10 or 50.0.
        /// </summary>
        private double GetTheNearestModules(double value)
        {
            var modulesIndex = 0;
            for (var i = 0; i < _standardModules.Count(); i++)
                if (Math.Abs(_standardModules[i] - value) < Math.Abs(_standardModules[modulesIndex] - value))
                    modulesIndex = i;
            return _standardModules[modulesIndex];
        }

        /// <summary>
        /// Stores UseAPrime in user settings and saves them, so the next dialog instance starts
        /// with the same choice.
        /// </summary>
        public void Dispose()
        {
            Settings.Default.NgwPlanetaryGearTrainCalculateTeethNumberUseAPrime = UseAPrime;
            Settings.Default.Save();
        }
    }
}
