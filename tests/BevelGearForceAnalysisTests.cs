using System;
using Ixritra.Client.CommonTools.BevelGearForceAnalysis;
using Ixritra.Client.CommonTools.Models;
using Ixritra.Client.Global.Enumerations;
using Xunit;

namespace Ixritra.Tests
{
    /// <summary>
    /// Bevel gear force analysis through its pane model. The pair is the bevel gears' default one:
    /// z1 = 13, z2 = 53, me = 2, alphan = 20°, b = 16.4, shaft angle 90°, with T = 10 N·m on the
    /// driving gear: delta1 = atan(13/53) = 13.781597°, Re = sqrt(13² + 53²) = 54.571055,
    /// dm1 = 26 − 16.4·sin delta1 = 22.093167, Ft = 2000·10/dm1 = 905.2573 N.
    /// </summary>
    public class BevelGearForceAnalysisTests
    {
        /// <summary>
        /// The inputs as the pane's view model takes them from a bevel gear's parameters (category
        /// first, then hand and rotation, the pair's data and the mean spiral angle).
        /// </summary>
        private static BevelGearForceAnalysisParameters Pair(BevelGearCategories category, double betym, LeftRight hand, ClockwiseAnticlockwise rotation) => new BevelGearForceAnalysisParameters
        {
            GearCategory = category,
            DirectionOfRotation1 = hand,
            RotationDirection1 = rotation,
            Z1 = 13,
            Z2 = 53,
            Me = 2,
            An = 20,
            Betym = betym,
            B = 16.4,
            Eps = 90,
            T = 10
        };

        [Fact]
        public void ForcesOfAStraightBevelGearPair()
        {
            // Pinion: Fa1 = Ft·tan 20°·sin delta1 = 78.4908 N, Fr1 = Ft·tan 20°·cos delta1
            // = 320.0011 N; the wheel takes them crosswise (shaft angle 90°).
            var p = Pair(BevelGearCategories.StraightBevelGear, 0, LeftRight.Left, ClockwiseAnticlockwise.Clockwise);
            var model = new BevelGearForceAnalysisPaneModel(p);

            model.Calculate();

            Assert.Equal(78.4908, p.Fx1, 4);
            Assert.Equal(320.0011, p.Fr1, 4);
            Assert.Equal(320.0011, p.Fx2, 4);
            Assert.Equal(78.4908, p.Fr2, 4);
        }

        [Theory]
        [InlineData(LeftRight.Left, ClockwiseAnticlockwise.Clockwise, 711.4390, 239.6482)]
        [InlineData(LeftRight.Right, ClockwiseAnticlockwise.Anticlockwise, 711.4390, 239.6482)]
        [InlineData(LeftRight.Left, ClockwiseAnticlockwise.Anticlockwise, -519.7998, 541.6502)]
        public void SpiralHandAndRotationSetTheSignOfTheSpiralTerm(LeftRight hand, ClockwiseAnticlockwise rotation, double fx1, double fr1)
        {
            // betam = 35°, Ft/cos betam = 1105.1151 N. A left-hand pinion turning clockwise (or a
            // right-hand one anticlockwise) is pushed away from the apex:
            // Fa1 = 1105.1151·(tan 20°·sin delta1 ± sin 35°·cos delta1),
            // Fr1 = 1105.1151·(tan 20°·cos delta1 ∓ sin 35°·sin delta1); the wheel's axial force is
            // the pinion's radial one and its radial force the pinion's axial one.
            var p = Pair(BevelGearCategories.SpiralBevelGear, 35, hand, rotation);
            var model = new BevelGearForceAnalysisPaneModel(p);

            model.Calculate();

            Assert.Equal(fx1, p.Fx1, 4);
            Assert.Equal(fr1, p.Fr1, 4);
            Assert.Equal(fr1, p.Fx2, 4);
            Assert.Equal(fx1, p.Fr2, 4);
        }

        [Fact]
        public void AFaceWidthReachingTheConeApexIsRefused()
        {
            var p = Pair(BevelGearCategories.StraightBevelGear, 0, LeftRight.Left, ClockwiseAnticlockwise.Clockwise);
            p.B = 60;
            double fx1 = p.Fx1;
            var model = new BevelGearForceAnalysisPaneModel(p);

            Assert.Throws<ArgumentException>(() => model.Calculate());
            Assert.Equal(fx1, p.Fx1);
        }
    }
}
