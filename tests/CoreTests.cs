/*
 * Tests the native core's rounding and rotation helpers. The accuracy tests change a process-wide
 * setting, so they sit in a collection that never runs in parallel, and each restores four
 * decimals in a finally block. The other tests hold no shared state. Rounding is checked for fixed
 * decimals, display multipliers and exact halves going toward positive infinity. Rotation is
 * checked for quarter turns, a worm helix point, and an unknown axis code giving NaN.
 */
using System;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Xunit;

namespace Ixritra.Tests
{
    /// <summary>
    /// SetCalculationAccuracy changes process-wide native state, so tests that set it run in this
    /// collection, never in parallel with any other test.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class CalculationAccuracyCollection
    {
        /// <summary>
        /// The definition and the Collection attribute both use this constant, so renaming it keeps
        /// the two matched.
        /// </summary>
        public const string Name = "Native calculation accuracy";
    }

    [Collection(CalculationAccuracyCollection.Name)]
    public class CalculationAccuracyTests
    {
        [Fact]
        public void CalculationAccuracyFunctionRoundsToTheSetDecimals()
        {
            // The finally sets four decimals again even when an assertion fails, so later tests
            // never inherit three or one decimal.
            try
            {
                Algorithm.SetCalculationAccuracy((int)CalculationAccuracy._3);
                // At three decimals the fourth digit 5 carries 1.234 up to 1.235.
                Assert.Equal(1.235, Algorithm.CalculationAccuracyFunction(1.23456));

                Algorithm.SetCalculationAccuracy((int)CalculationAccuracy._4);
                Assert.Equal(1.2346, Algorithm.CalculationAccuracyFunction(1.23456));
            }
            finally
            {
                Algorithm.SetCalculationAccuracy((int)CalculationAccuracy._4);
            }
        }

        [Fact]
        public void CalculationAccuracyFunctionRoundsHalvesUp()
        {
            try
            {
                Algorithm.SetCalculationAccuracy((int)CalculationAccuracy._1);
                // 2.5 tenths goes up to 3, -2.5 tenths goes up to -2.
                Assert.Equal(0.3, Algorithm.CalculationAccuracyFunction(0.25));
                Assert.Equal(-0.2, Algorithm.CalculationAccuracyFunction(-0.25));
                // Only exact halves go toward positive infinity; -1.26 is past the half and goes
                // to -1.3, away from zero.
                Assert.Equal(-1.3, Algorithm.CalculationAccuracyFunction(-1.26));
            }
            finally
            {
                Algorithm.SetCalculationAccuracy((int)CalculationAccuracy._4);
            }
        }
    }

    public class CoreTests
    {
        [Fact]
        public void ReservedSignificantDigitsKeepsTheGivenDecimals()
        {
            Assert.Equal(3.14, Algorithm.ReservedSignificantDigits(3.14159, 2));
            Assert.Equal(3, Algorithm.ReservedSignificantDigits(3.14159, 0));
            Assert.Equal(-0.12, Algorithm.ReservedSignificantDigits(-0.125, 2));
        }

        [Fact]
        public void ValueDisplayAccuracyRoundsToTheMultiplier()
        {
            // BC = 0.12·RP with RP 60 is 7.2 before rounding.
            Assert.Equal(7, Algorithm.ValueDisplayAccuracy(0.12 * 60, (int)OTDCG_BC_CalculationAccuracy.One));
            // At Tenth the 7.2 is kept; at One it drops to 7.
            Assert.Equal(7.2, Algorithm.ValueDisplayAccuracy(0.12 * 60, (int)OTDCG_BC_CalculationAccuracy.Tenth));
            Assert.Equal(7.26, Algorithm.ValueDisplayAccuracy(7.256, (int)OTDCG_DSP_CalculationAccuracy.Hundredth));
            Assert.Equal(7.3, Algorithm.ValueDisplayAccuracy(7.25, (int)OTDCG_DSP_CalculationAccuracy.Tenth));
        }

        /// <summary>
        /// Each row turns a unit vector by π/2. Axis 1 takes y to z, axis 2 takes z to x, and axis
        /// 3 takes x to y.
        /// </summary>
        [Theory]
        [InlineData(1, 0, 1, 0, 0, 0, 1)]
        [InlineData(2, 0, 0, 1, 1, 0, 0)]
        [InlineData(3, 1, 0, 0, 0, 1, 0)]
        public void MatrixrotationTurnsAQuarterCounterclockwiseAboutTheAxis(int xyz, double x, double y, double z, double expectedX, double expectedY, double expectedZ)
        {
            Algorithm.Matrixrotation(x, y, z, xyz, Math.PI / 2, out double x1, out double y1, out double z1);

            // Twelve digits absorb cos(π/2), which is about 6e-17 in double rather than zero.
            Assert.Equal(expectedX, x1, 12);
            Assert.Equal(expectedY, y1, 12);
            Assert.Equal(expectedZ, z1, 12);
        }

        [Fact]
        public void MatrixrotationFollowsTheWormHelix()
        {
            // WormZa3D turns the axial-section point (0, r, dz) by -phi about z and expects the
            // pitch helix point (r·sin phi, r·cos phi): r 10, phi 30° gives (5, 8.6603).
            Algorithm.Matrixrotation(0, 10, 2, 3, -Math.PI / 6, out double x1, out double y1, out double z1);

            // A turn of -30° about z gives x = 10·sin 30° = 5 and y = 10·cos 30°, and the z value
            // 2 passes through.
            Assert.Equal(5, x1, 12);
            Assert.Equal(8.660254037844386, y1, 12);
            Assert.Equal(2, z1, 12);
        }

        [Fact]
        public void MatrixrotationGivesNaNForAnUnknownAxis()
        {
            // Axis code 4 is outside 1 to 3, so no rotation applies and all three outputs are NaN.
            Algorithm.Matrixrotation(1, 2, 3, 4, 1, out double x1, out double y1, out double z1);

            Assert.True(double.IsNaN(x1) && double.IsNaN(y1) && double.IsNaN(z1));
        }
    }
}
