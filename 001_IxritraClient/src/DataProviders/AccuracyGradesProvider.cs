/*
 * Gives allowed values for a cylindrical gear accuracy grade, either from six in-memory tables
 * that the static constructor copies out of Iso13281995DbContext, or from a closed-form formula.
 * Each public Get method takes the first row whose ranges hold the inputs and asks that row for
 * the grade's value. If no row matches, the method evaluates its own formula scaled by GetY.
 * GetFr's fallback goes through GetFp, so the Fp table can still supply the base value. The tables
 * are read once per process and never refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixritra.Client.DataProviders.DbContexts;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models.AccuracyModels;

namespace Ixritra.Client.DataProviders
{
    public static class AccuracyGradesProvider
    {
        #region Constructors

        /// <summary>
        /// Runs once, before the first member of the class is used. ToList materialises every list,
        /// so the context can be disposed at the end of the block. If the database cannot be read,
        /// the type initializer fails and every later call on this class throws
        /// TypeInitializationException.
        /// </summary>
        static AccuracyGradesProvider()
        {
            using (var context = new Iso13281995DbContext())
            {
                Fas = context.Fas.ToList();
                Fbs = context.Fbs.ToList();
                Fpts = context.Fpts.ToList();
                Fps = context.Fps.ToList();
                Ffas = context.Ffas.ToList();
                Frs = context.Frs.ToList();
            }
        }

        #endregion

        #region Properties

        private static IEnumerable<Fa> Fas { get; }

        private static IEnumerable<Fb> Fbs { get; }

        private static IEnumerable<Ffa> Ffas { get; }

        private static IEnumerable<Fp> Fps { get; }

        private static IEnumerable<Fpt> Fpts { get; }

        private static IEnumerable<Fr> Frs { get; }

        #endregion

        #region Methods

        /// <summary> 根据参考圆直径和法向模数获取Fa允许值 </summary>
        public static double GetFa(double d, double mn, CylindricalGearAccuracyGrades accuracyGrade)
        {
            // Ranges are open below and closed above, so a d equal to a row's Min_d is not in that
            // row. Inputs below every range, or NaN, match nothing and reach the formula. For
            // example, with no matching row, d=100, mn=4 and an enum value of 5: 3.2*2 + 0.22*10 +
            // 0.7 = 9.3.
            var query = Fas.FirstOrDefault(x => d > x.Min_d && d <= x.Max_d && mn > x.Min_mn && mn <= x.Max_mn);
            return query?.GetQValue(accuracyGrade)
                   ?? (3.2 * Math.Sqrt(mn) + 0.22 * Math.Sqrt(d) + 0.7) * GetY(accuracyGrade);
        }

        /// <summary> 根据参考圆直径和螺旋角获取Fb允许值 </summary>
        public static double GetFb(double d, double b, CylindricalGearAccuracyGrades accuracyGrade)
        {
            var query = Fbs.FirstOrDefault(x => d > x.Min_d && d <= x.Max_d && b > x.Min_b && b <= x.Max_b);
            return query?.GetQValue(accuracyGrade)
                   ?? (0.1 * Math.Sqrt(d) + 0.63 * Math.Sqrt(b) + 4.2) * GetY(accuracyGrade);
        }

        /// <summary> 根据参考圆直径和法向模数获取Ffa允许值 </summary>
        public static double GetFfa(double d, double mn, CylindricalGearAccuracyGrades accuracyGrade)
        {
            var query = Ffas.FirstOrDefault(x => d > x.Min_d && d <= x.Max_d && mn > x.Min_mn && mn <= x.Max_mn);
            return query?.GetQValue(accuracyGrade)
                   ?? (2.5 * Math.Sqrt(mn) + 0.17 * Math.Sqrt(d) + 0.5) * GetY(accuracyGrade);
        }

        /// <summary> 根据参考圆直径和法向模数获取Fp允许值 </summary>
        public static double GetFp(double d, double mn, CylindricalGearAccuracyGrades accuracyGrade)
        {
            var query = Fps.FirstOrDefault(x => d > x.Min_d && d <= x.Max_d && mn > x.Min_mn && mn <= x.Max_mn);
            return query?.GetQValue(accuracyGrade)
                   ?? (0.3 * mn + 1.25 * Math.Sqrt(d) + 7) * GetY(accuracyGrade);
        }

        /// <summary> 根据参考圆直径和法向模数获取Fpt允许值 </summary>
        public static double GetFpt(double d, double mn, CylindricalGearAccuracyGrades accuracyGrade)
        {
            var query = Fpts.FirstOrDefault(x => d > x.Min_d && d <= x.Max_d && mn > x.Min_mn && mn <= x.Max_mn);
            // Example: d=100, mn=2, grade 5 gives 0.3*(2+0.4*10)+4 = 5.8.
            return query?.GetQValue(accuracyGrade)
                   ?? (0.3 * (mn + 0.4 * Math.Sqrt(d)) + 4) * GetY(accuracyGrade);
        }

        /// <summary> 根据参考圆直径和法向模数获取Fr允许值 </summary>
        public static double GetFr(double d, double mn, CylindricalGearAccuracyGrades accuracyGrade)
        {
            var query = Frs.FirstOrDefault(x => d > x.Min_d && d <= x.Max_d && mn > x.Min_mn && mn <= x.Max_mn);
            // The fallback calls GetFp with the same inputs, so it is 0.8 times either the Fp
            // table value or the Fp formula. For example, the formula Fp for d=100, mn=2 and enum
            // value 5 is 0.6+12.5+7 = 20.1, which gives 16.08.
            return query?.GetQValue(accuracyGrade)
                   ?? 0.8 * GetFp(d, mn, accuracyGrade);
        }

        #region 计算公式

        private static double GetY(CylindricalGearAccuracyGrades accuracyGrade)
        {
            // Scales each formula by the square root of 2 per step away from the enum's integer
            // value 5: value 7 gives 2, and value 3 gives 0.5.
            return Math.Pow(2, 0.5 * ((int) accuracyGrade - 5));
        }

        #endregion

        #endregion
    }
}
