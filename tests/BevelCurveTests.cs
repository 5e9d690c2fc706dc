using System;
using Ixritra.Client.Global;
using Xunit;

namespace Ixritra.Tests
{
    /// <summary>
    /// Flank points of the bevel gear 3D models, worked by hand for a straight bevel gear z = 20,
    /// m = 3, alpha = 20°, delta = 45°: outer cone distance Re = 60 / (2 sin 45°) = 42.4264,
    /// tooth thickness s = pi m / 2 = 4.7124; equivalent spur gear zv = z / cos 45° = 28.2843,
    /// rv = 42.4264, rbv = rv cos 20° = 39.8678; base cone sin(db) = sin 45° cos 20°, db = 41.6411°.
    /// Angles in radians, lengths in mm.
    /// </summary>
    public class BevelCurveTests
    {
        private const double Delta = Math.PI / 4;
        private const double Alpha = 20 * Math.PI / 180;
        private const double Re = 42.42640687119285;
        private const double S = 4.71238898038469;
        private const double Eps = Math.PI / 2;

        private static double BackCone(double dx, double ri, int gearsty, double rm, double beta, int xuanxiang,
            int side)
        {
            // hf = 1.2 m = 3.6, fillet radius 1.14 (0.38 m).
            return Algorithm.BevelgearTrajectoryspot(Delta, ri, dx, 3.0, 3.6, Alpha, gearsty, rm, beta, 0.0,
                S * rm / Re, 1.14, xuanxiang, side, Eps);
        }

        private static double Sphere(double dx, int gearsty, double rm, double beta, double d0, int xuanxiang,
            out double angle2)
        {
            // Root cone at hf = 3.6: df = 2 Re sin(45° - atan(3.6 / Re)) = 54.7122.
            double df = 54.71222044642621;
            double drf = Algorithm.BevelgearSphericalInvoluteTangentSpot(1.14, Re, Delta, df, Re, gearsty, Eps, rm,
                beta, d0, xuanxiang, Alpha, S * rm / Re);
            return Algorithm.BevelgearSphericalInvoluteTrajectoryspot(gearsty, Eps, rm, dx, Re, Delta, Alpha,
                S * rm / Re, beta, d0, xuanxiang, out angle2, 1.14, df, Re, drf);
        }

        [Fact]
        public void BackConePointAtPitchCircleIsHalfToothThicknessAngle()
        {
            // s / d = 4.7124 / 60 = pi / 40 on both flanks.
            Assert.Equal(Math.PI / 40, BackCone(60.0, Re, 0, Re, 0.0, 1, 1), 12);
            Assert.Equal(Math.PI / 40, BackCone(60.0, Re, 0, Re, 0.0, 1, -1), 12);
        }

        [Fact]
        public void BackConePointFollowsTheEquivalentSpurGear()
        {
            // Virtual radius 41 (dx = 2 * 41 cos 45° = 57.9828): ay = acos(39.8678 / 41) = 13.4963°,
            // psiv = pi / (2 zv) + inv 20° - inv ay = 0.055536 + 0.014904 - 0.004456 = 0.065985,
            // and the back cone turns it into 0.065985 / cos 45° = 0.093317 about the gear axis.
            Assert.Equal(0.0933166158, BackCone(57.98275605729690, Re, 0, Re, 0.0, 1, 1), 9);
        }

        [Fact]
        public void BackConeRootPointLiesUnderTheFilletCentre()
        {
            // Root radius 42.4264 - 3.6 = 38.8264, fillet centre at rc = 39.9664; on the involute
            // normal l = sqrt(rc^2 - rbv^2) - 1.14 = 1.6660, tangent point sqrt(rbv^2 + l^2) = 39.9026
            // at psi 0.070416; centre at 0.070416 + atan(2.8060 / 39.8678) - atan(1.6660 / 39.8678)
            // = 0.098919, on the gear 0.098919 / cos 45° = 0.139893.
            Assert.Equal(0.1398926811, BackCone(54.90883117545685, Re, 0, Re, 0.0, 1, 1), 9);
        }

        [Fact]
        public void EqualPitchToothTraceTurnsTheFlanksByTheArchimedeanSpiral()
        {
            // rm = Re - 5 = 37.4264, beta 35° at rm: at Re the trace is turned by
            // (Re - rm) tan 35° / rm / sin 45° = 5 * 0.70021 / 37.4264 / 0.70711 = 0.132292. Left hand
            // (xuanxiang 1) turns the outer half counterclockwise seen from the apex, to smaller angles.
            double rm = Re - 5.0;
            double beta = 35 * Math.PI / 180;
            double right = BackCone(60.0, Re, 3, rm, beta, 1, 1);
            double left = -BackCone(60.0, Re, 3, rm, beta, 1, -1);
            Assert.Equal(-0.13229202, 0.5 * (right + left), 8);
        }

        [Fact]
        public void SphericalInvolutePointAtPitchConeIsHalfToothThicknessAngle()
        {
            double angle = Sphere(60.0, 0, Re, 0.0, 0.0, -1, out double angle2);
            Assert.Equal(Math.PI / 40, angle, 12);
            Assert.Equal(-Math.PI / 40, angle2, 12);
        }

        [Fact]
        public void SphericalInvolutePointFollowsTheBaseCone()
        {
            // Polar angle 46° (dx = 2 Re sin 46° = 61.0380): cos t = cos 46° / cos db, azimuth
            // t / sin db - atan(tan t / sin db) = 0.030138 (0.020598 at 45°), so the half angle is
            // pi / 40 + 0.020598 - 0.030138 = 0.069000.
            double angle = Sphere(61.03800609562048, 0, Re, 0.0, 0.0, -1, out double angle2);
            Assert.Equal(0.0690003106, angle, 9);
            Assert.Equal(-0.0690003106, angle2, 9);
        }

        [Fact]
        public void SpiralToothTraceIsTheCutterArc()
        {
            // Cutter d0 = 152.4, beta 35° at rm = 37.4264: cutter centre at
            // q = sqrt(rm^2 + 76.2^2 - 2 rm 76.2 sin 35°) = 62.7345 from the apex; the arc reaches Re
            // at acos((Re^2 + q^2 - 76.2^2) / (2 Re q)) = 1.584101 from the centre direction against
            // 1.671071 at rm, so the tooth turns by 0.086970 / sin 45° = 0.122994 (right hand,
            // xuanxiang 1, clockwise seen from the apex).
            double rm = Re - 5.0;
            double angle = Sphere(60.0, 2, rm, 35 * Math.PI / 180, 152.4, 1, out double angle2);
            Assert.Equal(0.1229937541, 0.5 * (angle + angle2), 9);
        }

        [Theory]
        // Fillet centre above the base cone, so the fillet meets the involute: theta f = 40.1499°,
        // fillet arc 1.14 / Re = 0.026870, centre at 41.6895°; t = acos(cos 41.6895° / cos db) -
        // 0.026870 = 0.011862, tangent point at acos(cos db cos t) = 41.6457°, dx = 2 Re sin = 56.3866.
        [InlineData(54.71222044642621, 56.38657454557)]
        // Deeper root (hf 6, theta f = 36.9505°): the centre at 38.4901° is below the base cone, so
        // the fillet meets the meridian at acos(cos 38.4901° / cos 0.026870) = 38.4640°, dx = 52.7804.
        [InlineData(51.00717207443240, 52.78043739169)]
        public void TangentSpotIsWhereTheRootFilletMeetsTheFlank(double df, double expected)
        {
            double drf = Algorithm.BevelgearSphericalInvoluteTangentSpot(1.14, Re, Delta, df, Re, 0, Eps, Re, 0.0, 0.0,
                -1, Alpha, S);
            Assert.Equal(expected, drf, 9);
        }
    }
}
