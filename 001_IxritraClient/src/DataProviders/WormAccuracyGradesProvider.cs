/*
 * Gives allowed worm deviation values for an accuracy grade from four tables that the static
 * constructor copies once out of Gbt10089DbContext. Unlike AccuracyGradesProvider, there is no
 * formula fallback. Each method returns the value from the first row whose ranges hold the inputs,
 * or null when no row does, so callers must handle null.
 */
using System.Collections.Generic;
using System.Linq;
using Ixritra.Client.DataProviders.DbContexts;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models.WormAccuracyModels;

namespace Ixritra.Client.DataProviders
{
    public static class WormAccuracyGradesProvider
    {
        #region Constructors

        static WormAccuracyGradesProvider()
        {
            using (var context = new Gbt10089DbContext())
            {
                Ff1s = context.Ff1s.ToList();
                FhLs = context.FhLs.ToList();
                Fpxs = context.Fpxs.ToList();
                Frs = context.Frs.ToList();
            }
        }

        #endregion

        #region Properties

        private static IEnumerable<Ff1> Ff1s { get; }

        private static IEnumerable<FhL> FhLs { get; }

        private static IEnumerable<Fpx> Fpxs { get; }

        private static IEnumerable<Fr> Frs { get; }

        #endregion

        #region Methods

        /// <summary> 根据模数获取Ff1偏差允许值 </summary>
        public static double? GetFf1(double mx, WormAccuracyGrades accuracyGrade)
        {
            // Ranges are open below and closed above. An mx equal to a row's Min_mx falls outside
            // that row, and an mx at or below the smallest Min_mx yields null.
            return Ff1s.FirstOrDefault(x => mx > x.Min_mx && mx <= x.Max_mx)?.GetQValue(accuracyGrade);
        }

        /// <summary> 根据模数获取FhL偏差允许值 </summary>
        public static double? GetFhL(double mx, WormAccuracyGrades accuracyGrade)
        {
            return FhLs.FirstOrDefault(x => mx > x.Min_mx && mx <= x.Max_mx)?.GetQValue(accuracyGrade);
        }

        /// <summary> 根据模数获取Fpx偏差允许值 </summary>
        public static double? GetFpx(double mx, WormAccuracyGrades accuracyGrade)
        {
            return Fpxs.FirstOrDefault(x => mx > x.Min_mx && mx <= x.Max_mx)?.GetQValue(accuracyGrade);
        }

        /// <summary> 根据模数 获取Fr偏差允许值 </summary>
        public static double? GetFr(double mx, double d, WormAccuracyGrades accuracyGrade)
        {
            // Both mx and d must fall within the same row's ranges. The argument order here is
            // modulus before diameter, the reverse of the cylindrical gear methods.
            return Frs.FirstOrDefault(x => mx > x.Min_mx && mx <= x.Max_mx && d > x.Min_d && d <= x.Max_d)
                ?.GetQValue(accuracyGrade);
        }

        #endregion
    }
}
