using System;
using Ixritra.Client.Global;
using Xunit;

namespace Ixritra.Tests
{
    /// <summary>
    /// Tooth thickness measurements of the native core (ISO 21771, DIN 3960). The reference gear is
    /// external, z = 30, mn = 2, alphan = 20°, beta = 0, xn = 0.2: d = 60, db = 60·cos 20° =
    /// 56.381557, inv 20° = 0.014904384, da = 64.8 (ha* = 1).
    /// </summary>
    public class ConversionsTests
    {
        private static readonly double AlphaN = 20 * Math.PI / 180;

        [Fact]
        public void BaseTangentLengthOverFourTeethAndBackToTheShift()
        {
            // W4 = 2·cos 20°·(3.5·π + 30·0.014904384 + 2·0.2·tan 20°) = 1.879385·11.588066
            // = 21.778869.
            double wk = Algorithm.xtowk(0.2, AlphaN, 0, 30, 4, 2);

            Assert.Equal(21.778869, wk, 6);
            Assert.Equal(0.2, Algorithm.wktox(AlphaN, 0, 2, wk, 30, 4), 9);
        }

        [Fact]
        public void MeasurementOverPinsOfAnEvenToothCountAndBackToTheShift()
        {
            // inv alphaM = 0.014904384 + 3.5/(2·30·cos 20°) − π/60 + 2·0.2·tan 20°/30 = 0.029474,
            // alphaM = 24.867222°, M = 56.381557/cos alphaM + 3.5 = 65.643178.
            double m = Algorithm.xtom(0, AlphaN, 2, 30, 0.2, 1, 3.5);

            Assert.Equal(65.643178, m, 6);
            Assert.Equal(0.2, Algorithm.mtox(m, 3.5, 30, 1, 2, AlphaN, 0), 9);
        }

        [Fact]
        public void MeasurementOverPinsOfAnOddToothCountUsesTheCentresInOnePlane()
        {
            // z = 31: db = 58.260942, alphaM = 24.741141°, M = db/cos alphaM·cos(90°/31) + 3.5
            // = 64.149346·0.998717 + 3.5 = 67.567011.
            double m = Algorithm.xtom(0, AlphaN, 2, 31, 0.2, 1, 3.5);

            Assert.Equal(67.567011, m, 6);
            Assert.Equal(0.2, Algorithm.mtox(m, 3.5, 31, 1, 2, AlphaN, 0), 9);
        }

        [Fact]
        public void MeasurementBetweenPinsOfAnInternalGear()
        {
            // z = 60, xn = 0.1, sign −1: the pin sits in a space shaped like an external tooth of
            // thickness 2·(π/2 + 2·0.1·tan 20°): inv alphaM = inv 20° − 3.3/(120·cos 20°) + π/120
            // + 0.2·tan 20°/60 = 0.013033, alphaM = 19.152171°, M = 112.763114/cos alphaM − 3.3
            // = 116.070186.
            double m = Algorithm.xtom(0, AlphaN, 2, 60, 0.1, -1, 3.3);

            Assert.Equal(116.070186, m, 6);
            Assert.Equal(0.1, Algorithm.mtox(m, 3.3, 60, -1, 2, AlphaN, 0), 9);
        }

        [Fact]
        public void AutomaticPinTouchesTheFlanksOnTheShiftedReferenceCircle()
        {
            // Contact on d + 2·xn·mn = 60.8: alphay = acos(56.381557/60.8) = 21.977905°,
            // tan alphay = 0.403578; alphaM = tan alphay − inv 20° + π/60 − 0.4·tan 20°/30
            // = 24.991289°, dp = db·(tan alphaM − tan alphay) = 56.381557·0.062545 = 3.526376.
            // Its M = 65.732 passes da = 64.8, so it stays.
            double dp = Algorithm.dpauto(30, AlphaN, 1, 0.2, 2, 64.8, 0);

            Assert.Equal(3.526376, dp, 6);
        }

        [Fact]
        public void AutomaticPinGrowsUntilItReachesTheTipCircle()
        {
            // xn = 0, ha* = 1.25, da = 65: the pin touching on d = 60 (3.411343) only reaches
            // M = 64.662, so the pin grows to the one whose M (z even: its outer points) is da.
            double dp = Algorithm.dpauto(30, AlphaN, 1, 0, 2, 65, 0);

            Assert.Equal(3.507035, dp, 6);
            Assert.Equal(65, Algorithm.xtom(0, AlphaN, 2, 30, 0, 1, dp), 6);
        }

        [Fact]
        public void AutomaticBallOfAnInternalGearTouchesOnTheShiftedReferenceCircle()
        {
            // z = 60, xn = 0.1: contact on 120.4, alphay = 20.516595°; for the internal gear
            // alphaM = tan alphay − inv 20° − π/120 − 0.2·tan 20°/60 = 19.017459° and
            // dp = db·(tan alphay − tan alphaM) = 3.331737; M = 115.941 stays inside da = 116.4.
            double dp = Algorithm.dpauto(60, AlphaN, -1, 0.1, 2, 116.4, 0);

            Assert.Equal(3.331737, dp, 6);
        }

        [Fact]
        public void AutomaticBallOfAHelicalGear()
        {
            // beta = 15°: alphat = 20.646896°, d = 62.116571, db = 58.126901, betab = 14.076095°,
            // contact on 62.916571 at alphayt = 22.501027°. The ball's centre and contact lie on
            // one flank normal, tan alphaMt = tan alphayt + dp·cos betab/db, and with xtom's
            // inv alphaMt: alphaMt = A − (tan alphaMt − tan alphayt)·tan² betab, A = tan alphayt −
            // inv alphat + π/60 − 0.4·tan 20°/30; alphaMt = 25.302352°, dp = 3.506496.
            double dp = Algorithm.dpauto(30, AlphaN, 1, 0.2, 2, 66.916571, 15 * Math.PI / 180);

            Assert.Equal(3.506496, dp, 6);
        }

        [Fact]
        public void MeasurementOverPinsToBaseTangentLengthWithItsSpanCount()
        {
            // Angles in degrees here. M 65.643178 over 3.5 gives xn = 0.2; the span count
            // 30·acos(30·cos 20°/30.4)/π + 0.5 = 4.163 rounds to 4, and W4 = 21.778869.
            double wk = Algorithm.MToWk(30, 1, 3.5, 65.643178, 20, 0, 2, 64.8, out double k);

            Assert.Equal(4, k);
            Assert.Equal(21.778869, wk, 5);
        }

        [Fact]
        public void TipToothThicknessInTheNormalSection()
        {
            // Spur: 64.8·(3.432769/60 + inv 20° − inv 29.531393°) = 1.363453. The sample gear of the
            // conversion tools, z = 18, beta = 10°, xn = 0, da = 40.56: sat = 1.398937, on da the
            // helix angle is atan(tan 10°·40.56/36.555358) = 11.069730°, so san = 1.372909.
            Assert.Equal(1.363453, Algorithm.snaans(30, 2, 0, 20, 0.2, 64.8), 6);
            Assert.Equal(1.372909, Algorithm.snaans(18, 2, 10, 20, 0, 40.56), 6);
        }

        [Fact]
        public void UndercutMarginOfTheBasicRack()
        {
            // z = 18, beta = 10°, hf* = 1.25 (df = d − 5): d·sin² alphat = 36.555358·sin² 20.283559°
            // = 4.393138, and the rack's straight flank ends 2.5 − 0.76·(1 − sin 20°) = 1.999935
            // deep: 4.393138 − 3.999871 = 0.393267 (no undercut). z = 17 spur undercuts slightly.
            double d = 36 / Math.Cos(10 * Math.PI / 180);

            Assert.Equal(0.393267, Algorithm.rootcutans(18, 2, 10, 20, d - 5), 6);
            Assert.Equal(-0.022626, Algorithm.rootcutans(17, 2, 0, 20, 29), 6);
        }
    }
}
