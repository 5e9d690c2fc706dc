using System;
using Ixritra.Client.Global;
using Xunit;

namespace Ixritra.Tests
{
    /// <summary>
    /// Involute profile, tip rounding, fillet radius, mounting and backlash functions of the native
    /// core that the 3D view and the DXF export of cylindrical gears call. The reference gear is
    /// z = 20, mn = 2, alphan = 20°, so d = 40 and db = 40·cos 20° = 37.5877 for a spur gear.
    /// </summary>
    public class CylindricalCurveTests
    {
        private static readonly double AlphaN = 20 * Math.PI / 180;

        [Fact]
        public void TrajectoryspotIsZeroAtTheReferenceDiameter()
        {
            // The flank angle is measured from the flank's point on the reference circle.
            Assert.Equal(0, Algorithm.Trajectoryspot(20, 2, AlphaN, 35, 40, 0.76, 0), 12);
        }

        [Fact]
        public void TrajectoryspotOnTheInvoluteIsInvAlphatMinusInvAlphay()
        {
            // Helical, beta = 15°: alphat = atan(tan 20° / cos 15°) = 20.64690°, d = 41.41105,
            // db = 38.75127; at da = d + 4 = 45.41105, alphay = acos(db / da) = 31.42268°, and
            // inv(alphat) - inv(alphay) = -0.04606345 rad (the tip lies towards the tooth centre).
            double beta = 15 * Math.PI / 180;
            double d = 40 / Math.Cos(beta);
            Assert.Equal(-0.04606345, Algorithm.Trajectoryspot(20, 2, AlphaN, d - 5, d + 4, 0.76, beta), 6);
        }

        [Fact]
        public void TrajectoryspotAtTheRootDiameterIsWhereTheRackTipRoundTouchesTheRootCircle()
        {
            // df = 35: the rack tip lies h = 2.5 below the pitch line; the tip round rf = 0.76 is
            // centred 1.74 deep and (0.76 + 1.74·sin 20°) / cos 20° = 1.442083 beside the flank's
            // pitch point, so its lowest point cuts the root at 1.442083 / r = 1.442083 / 20.
            Assert.Equal(0.0721042, Algorithm.Trajectoryspot(20, 2, AlphaN, 35, 35, 0.76, 0), 6);
        }

        [Fact]
        public void RatodxIsWhereTheTipRoundingTouchesTheInvolute()
        {
            // da = 44, ra = 0.5: centre at 21.5; rolled length L = 0.5 + sqrt(21.5² - 18.79385²)
            // = 10.94228, so dx = 2·sqrt(18.79385² + L²) = 43.49447.
            Assert.Equal(43.49447, Algorithm.Ratodx(20, 2, 20, 0, 0.5, 44), 5);
        }

        [Fact]
        public void ArcmiddlepointIsTheOuterPointOfTheTipRounding()
        {
            // Centre at 21.5, ra = 0.5, 0.01 rad off the centre's ray:
            // 2·(21.5·cos 0.01 + sqrt(0.25 - (21.5·sin 0.01)²)) = 43.90068.
            Assert.Equal(43.90068, Algorithm.Arcmiddlepoint(0.01, 0.5, 44, 43.5), 5);
        }

        [Fact]
        public void CalculateRfIsTheFullRoundOfTheRackTip()
        {
            // st = pi leaves the space e = pi·2 - pi; df = 35 gives hf = 2.5, so the rack tip half
            // width is pi/2 - 2.5·tan 20° = 0.660871 and the full round 0.660871·cos 20° / (1 -
            // sin 20°) = 0.943821 (0.472·m, the ISO 53 full-radius rack).
            Assert.Equal(0.943821, Algorithm.CalculateRf(20, 2, 0, 20, Math.PI, 35, 0), 6);
        }

        [Fact]
        public void RotationangleansCorrectsHalfTurnByTheWorkingPressureAngle()
        {
            // z1 = 20, z2 = 40: a = 60, so ap = 60 meshes at a half turn. At ap = 61,
            // alphawt = acos(60·cos 20° / 61) = 22.4388°, and 180 + 60/40·(inv 20° - inv alphawt)
            // in degrees = 179.44761.
            Assert.Equal(180, Algorithm.Rotationangleans(20, 40, 2, 20, 0, 60), 9);
            Assert.Equal(179.44761, Algorithm.Rotationangleans(20, 40, 2, 20, 0, 61), 5);
        }

        [Fact]
        public void Jt2ansFollowsTheInternalCentreDistance()
        {
            // Planet 20 in ring 60: a = 40. Equal shifts at a leave no backlash; at ap = 40.5,
            // alphawt = acos(40·cos 20° / 40.5) = 21.8608° and jt = -2·40.5·(inv alphawt - inv 20°)
            // = -0.385194 (the planet moves deeper into the ring).
            Assert.Equal(0, Algorithm.jt2ans(20, 60, 40, 2, 0, 0.3, 0.3, 20), 9);
            Assert.Equal(-0.385194, Algorithm.jt2ans(20, 60, 40.5, 2, 0, 0, 0, 20), 6);
        }

        [Fact]
        public void NgwPlanetGearAngleCalculationSpacesEvenlyWhenThePlanetCountDividesTheTeethSum()
        {
            // Sun 20 + ring 70 = 90 is divisible by 3 planets.
            Algorithm.NgwPlanetGearAngleCalculation(20, 70, 3, out int cs1, out double angle1, out double _);
            Assert.Equal(3, cs1);
            Assert.Equal(120, angle1, 9);
        }

        [Fact]
        public void NgwPlanetGearAngleCalculationSplitsIntoTwoMountableAngles()
        {
            // 90 / 4 = 22.5 steps of 4°: two planets 22 steps (88°) apart, two 23 steps (92°).
            Algorithm.NgwPlanetGearAngleCalculation(20, 70, 4, out int cs1, out double angle1, out double angle2);
            Assert.Equal(2, cs1);
            Assert.Equal(88, angle1, 9);
            Assert.Equal(92, angle2, 9);
        }
    }
}
