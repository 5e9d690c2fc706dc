using Ixritra.Client.CommonTools.BaseTangentLengthConversion;
using Ixritra.Client.CommonTools.CalculateGearParametersByModificationCoefficients;
using Ixritra.Client.CommonTools.ConvertBaseTangentLengthToMeasurementsWithPins;
using Ixritra.Client.CommonTools.ConvertMeasurementsWithPinsToBaseTangentLength;
using Ixritra.Client.CommonTools.CylindricalGearParametersConverter;
using Ixritra.Client.CommonTools.MeasurementsWithPinsConversion;
using Ixritra.Client.CommonTools.Models;
using Ixritra.Client.Global.Enumerations;
using Xunit;

namespace Ixritra.Tests
{
    /// <summary>
    /// The cylindrical gear conversion panes of the common tools, through their models. The known
    /// gear (ISO 21771) is external, z = 30, mn = 2, alphan = 20°, beta = 0, ha* = 1, hf* = 1.25,
    /// xn = 0.2: d = 60, db = 60·cos 20° = 56.381557, da = 60 + 2·2·1.2 = 64.8,
    /// df = 60 − 2·2·1.05 = 55.8, sn = π + 2·0.2·tan 20°·2 = 3.432769; inv 20° = 0.014904384.
    /// Wk = mn·cos alphan·((k − 0.5)·π + z·inv alphan) + 2·xn·mn·sin alphan: W3 = 15.874606,
    /// W4 = 21.778869, W5 = 27.683131. Over pins (z even): inv alphaM = inv alphan + dp/(mn·z·cos alphan)
    /// − π/(2z) + 2·xn·tan alphan/z and M = db/cos alphaM + dp: dp 3.5 gives alphaM = 24.867222° and
    /// M = 65.643178; dp 4 gives alphaM = 27.012369° and M = 67.285464.
    /// </summary>
    public class CommonToolsTests
    {
        private const double W3 = 15.874606;
        private const double W4 = 21.778869;
        private const double W5 = 27.683131;
        private const double MOver35 = 65.643178;
        private const double MOver4 = 67.285464;

        /// <summary>
        /// The known gear with only Xn set; every other size keeps the parameters' default sample
        /// (Sn 3.14, K1 3 / Wk1 15.29, Dp1 3.5 / M1 41.48, ...), which belongs to another gear.
        /// </summary>
        private static CommonToolsConversionParameters KnownGear() => new CommonToolsConversionParameters
        {
            Z = 30,
            Mn = 2,
            An = 20,
            Bety = 0,
            Hax = 1,
            Hfx = 1.25,
            Xn = 0.2,
        };

        private static void AssertKnownGearSizes(CommonToolsConversionParameters p, double tolerance = 1e-4)
        {
            Assert.Equal(0.2, p.Xn, tolerance);
            Assert.Equal(60, p.D, tolerance);
            Assert.Equal(64.8, p.Da, tolerance);
            Assert.Equal(55.8, p.Df, tolerance);
            Assert.Equal(3.4328, p.Sn, tolerance);
            Assert.Equal(3.4328, p.St, tolerance);
        }

        private static CylindricalGearParametersConverterPaneModel Converter(CommonToolsConversionParameters p)
        {
            return new CylindricalGearParametersConverterPaneModel(p) { Option0 = 0, Option1 = 0, Option2 = 0, Option3 = 0, Option4 = 0, Option5 = 0 };
        }

        [Theory]
        [InlineData(0, 2.0, 0.0, 0.0)]
        [InlineData(1, 0.0, 2.070552, 0.0)]
        [InlineData(2, 0.0, 0.0, 62.116571)]
        public void ConverterModuleGroupSolvesTheOtherTwoFromTheKnownOne(int option0, double mn, double mt, double d)
        {
            // beta = 15°: mt = 2/cos 15° = 2.070552, d = 30·mt = 62.116571.
            var p = KnownGear();
            p.Bety = 15;
            p.Mn = mn;
            p.Mt = mt;
            p.D = d;
            var model = Converter(p);
            model.Option0 = option0;

            model.Calculate();

            Assert.Equal(2, p.Mn, 1e-4);
            Assert.Equal(2.0706, p.Mt, 1e-4);
            Assert.Equal(62.1166, p.D, 1e-4);
        }

        [Theory]
        [InlineData(0, 20.0, 0.0)]
        [InlineData(1, 0.0, 20.646896)]
        public void ConverterPressureAngleGroupSolvesTheOtherFromTheKnownOne(int option1, double an, double alphaT)
        {
            // beta = 15°: alphat = atan(tan 20° / cos 15°) = 20.646896°.
            var p = KnownGear();
            p.Bety = 15;
            p.An = an;
            p.AlphaT = alphaT;
            var model = Converter(p);
            model.Option1 = option1;

            model.Calculate();

            Assert.Equal(20, p.An, 1e-4);
            Assert.Equal(20.6469, p.AlphaT, 1e-4);
        }

        [Theory]
        [InlineData(0, 1.0, 0.0, 0.0, 1.25, 0.0, 0.0)]
        [InlineData(1, 0.0, 2.4, 0.0, 0.0, 2.1, 0.0)]
        [InlineData(2, 0.0, 0.0, 64.8, 0.0, 0.0, 55.8)]
        public void ConverterTipAndRootGroupsSolveTheOtherTwoFromTheKnownOne(int option, double hax, double ha, double da, double hfx, double hf, double df)
        {
            // ha = (1 + 0.2)·2 = 2.4, hf = (1.25 − 0.2)·2 = 2.1.
            var p = KnownGear();
            p.Hax = hax;
            p.Ha = ha;
            p.Da = da;
            p.Hfx = hfx;
            p.Hf = hf;
            p.Df = df;
            var model = Converter(p);
            model.Option2 = option;
            model.Option3 = option;

            model.Calculate();

            Assert.Equal(1, p.Hax, 1e-4);
            Assert.Equal(2.4, p.Ha, 1e-4);
            Assert.Equal(64.8, p.Da, 1e-4);
            Assert.Equal(1.25, p.Hfx, 1e-4);
            Assert.Equal(2.1, p.Hf, 1e-4);
            Assert.Equal(55.8, p.Df, 1e-4);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        public void ConverterSolvesTheToothThicknessFromEachKnownInput(int option4)
        {
            var p = KnownGear();
            p.Xn = 0;
            switch (option4)
            {
                case 0:
                    p.Xn = 0.2;
                    break;
                case 1:
                    p.Sn = 3.432769;
                    break;
                case 2:
                    p.St = 3.432769;
                    break;
                case 3:
                    p.K1 = 4;
                    p.Wk1 = W4;
                    break;
                default:
                    p.Dp1 = 3.5;
                    p.M1 = MOver35;
                    break;
            }
            var model = Converter(p);
            model.Option4 = option4;

            model.Calculate();

            // The St branch solves xn from Sn rounded to 4 decimals (3.4328): xn = 0.200021 and
            // da = 64.800085, stored as 64.8001.
            AssertKnownGearSizes(p, option4 == 2 ? 2e-4 : 1e-4);
            Assert.Equal(4, p.K1);
            Assert.Equal(W4, p.Wk1, 1e-4);
            Assert.Equal(56.3816, p.Db, 1e-4);
            // sa = da·(sn/d + inv 20° − inv alphaa), alphaa = acos(db/da) = 29.5314°: 1.363453.
            Assert.Equal(1.3635, p.Sa, 1e-4);
            Assert.Equal(3.8188, p.Cutans, 1e-4);
        }

        [Fact]
        public void ConverterSecondMeasurementCopiesTheFirstOrUsesTheKnownK2OrDp2()
        {
            var p = KnownGear();
            var model = Converter(p);
            model.Option5 = 0;
            model.Calculate();
            Assert.Equal(4, p.K2);
            Assert.Equal(W4, p.Wk2, 1e-4);
            // The automatic pin of GearParametersFromKnownModificationCoefficient.
            Assert.Equal(3.5264, p.Dp2, 1e-4);
            Assert.Equal(65.7321, p.M2, 1e-4);

            p.K2 = 5;
            model.Option5 = 1;
            model.Calculate();
            Assert.Equal(5, p.K2);
            Assert.Equal(W5, p.Wk2, 1e-4);
            Assert.Equal(3.5264, p.Dp2, 1e-4);

            p.Dp2 = 4;
            model.Option5 = 2;
            model.Calculate();
            Assert.Equal(4, p.K2);
            Assert.Equal(W4, p.Wk2, 1e-4);
            Assert.Equal(MOver4, p.M2, 1e-4);
        }

        [Fact]
        public void GearParametersFromKnownModificationCoefficient()
        {
            var p = KnownGear();
            var model = new CalculateGearParametersByModificationCoefficientsPaneModel(p);

            model.Calculate();

            AssertKnownGearSizes(p);
            Assert.Equal(4, p.K1);
            Assert.Equal(W4, p.Wk1, 1e-5);
            Assert.Equal(1.363453, p.Sa, 1e-5);
            // The automatic pin touches the flanks on d + 2·xn·mn = 60.8, alphay = 21.977905°; its
            // centre angle is alphaM = tan alphay − inv 20° + π/(2z) − 2·xn·tan 20°/z = 24.991289°,
            // so dp = db·(tan alphaM − tan alphay) = 3.526376 and M = db/cos alphaM + dp = 65.732132.
            Assert.Equal(3.526376, p.Dp1, 1e-5);
            Assert.Equal(65.732132, p.M1, 1e-5);
            // Undercut margin: the basic rack's straight flank ends (d − df)/2 − 0.38·mn·(1 − sin 20°)
            // = 1.599935 below d, the interference point (d/2)·sin² 20° = 3.509333: 2·(3.509333 −
            // 1.599935) = 3.818796.
            Assert.Equal(3.818796, p.Cutans, 1e-5);
        }

        [Fact]
        public void GearParametersOfAnInternalGearMirrorTheAddendumAndThickness()
        {
            // Internal: da = 60 − 2·2·(1 − 0.2) = 56.8, df = 60 + 2·2·(1.25 + 0.2) = 65.8,
            // sn = 2π − 3.432769 = 2.850416, Cutans = da − db = 0.418443. The space at da is the
            // external tooth there, 56.8·(sn/d + inv 20° − inv alphaa) = 4.062132 with
            // alphaa = acos(db/56.8) = 6.9590°, so sa = π·56.8/30 − 4.062132 = 1.885950.
            var p = KnownGear();
            p.GearType = CylindricalGearCategories.InternalGear;
            var model = new CalculateGearParametersByModificationCoefficientsPaneModel(p);

            model.Calculate();

            Assert.Equal(56.8, p.Da, 1e-4);
            Assert.Equal(65.8, p.Df, 1e-4);
            Assert.Equal(2.8504, p.Sn, 1e-4);
            Assert.Equal(0.418443, p.Cutans, 1e-5);
            Assert.Equal(1.885950, p.Sa, 1e-5);
        }

        [Fact]
        public void BaseTangentLengthBetweenSpanCounts()
        {
            var p = KnownGear();
            p.Xn = 0;
            p.K1 = 4;
            p.Wk1 = W4;
            p.K2 = 3;
            var model = new BaseTangentLengthConversionPaneModel(p);

            model.Calculate();

            AssertKnownGearSizes(p);
            Assert.Equal(W3, p.Wk2, 1e-5);
        }

        [Fact]
        public void BaseTangentLengthToMeasurementOverPins()
        {
            var p = KnownGear();
            p.Xn = 0;
            p.K1 = 4;
            p.Wk1 = W4;
            p.Dp1 = 3.5;
            var model = new ConvertBaseTangentLengthToMeasurementsWithPinsPaneModel(p);

            model.Calculate();

            AssertKnownGearSizes(p);
            Assert.Equal(MOver35, p.M1, 1e-5);
        }

        [Fact]
        public void MeasurementOverPinsBetweenPinDiameters()
        {
            var p = KnownGear();
            p.Xn = 0;
            p.Dp1 = 3.5;
            p.M1 = MOver35;
            p.Dp2 = 4;
            var model = new MeasurementsWithPinsConversionPaneModel(p);

            model.Calculate();

            AssertKnownGearSizes(p);
            Assert.Equal(MOver4, p.M2, 1e-5);
        }

        [Fact]
        public void MeasurementOverPinsToBaseTangentLength()
        {
            // The span estimate is z'·acos(z'·cos alphan/(z' + 2xn))/π + 0.5 = 4.163 with z' = 30,
            // rounded half down to k2 = 4.
            var p = KnownGear();
            p.Xn = 0;
            p.Dp1 = 3.5;
            p.M1 = MOver35;
            p.K1 = 5;
            var model = new ConvertMeasurementsWithPinsToBaseTangentLengthPaneModel(p);

            model.Calculate();

            AssertKnownGearSizes(p);
            Assert.Equal(W5, p.Wk1, 1e-5);
            Assert.Equal(4, p.K2);
            Assert.Equal(W4, p.Wk2, 1e-5);
        }

        [Fact]
        public void HobPresetsTakeTheDedendumFromTheModule()
        {
            var p = KnownGear();
            p.Mn = 0.8;
            p.An = 14.5;
            var model = new MeasurementsWithPinsConversionPaneModel(p);

            model.SetAsRoofCuttingHob();
            Assert.Equal(1.35, p.Hfx);
            Assert.Equal(1.0, p.Hax);
            Assert.Equal(20, p.An);

            p.Mn = 2;
            model.SetAsStandardHob();
            Assert.Equal(1.25, p.Hfx);
            Assert.Equal(1.25, p.Hax);
        }

        [Fact]
        public void ConverterIgnoresANegativeOptionAndKeepsTheLastChoice()
        {
            // Option4 3 solves xn from k1/Wk1; the rejected −1 leaves it there, so Xn (0 here)
            // is not read as the known input.
            var p = KnownGear();
            p.Xn = 0;
            p.K1 = 4;
            p.Wk1 = W4;
            var model = Converter(p);
            model.Option4 = 3;
            model.Option4 = -1;

            model.Calculate();

            Assert.Equal(3, model.Option4);
            Assert.Equal(0.2, p.Xn, 1e-4);
        }

        [Fact]
        public void AnUndefinedGearTypeIsIgnoredAndTheGearStaysExternal()
        {
            var p = KnownGear();
            p.GearType = (CylindricalGearCategories)5;
            var model = new CalculateGearParametersByModificationCoefficientsPaneModel(p);

            model.Calculate();

            Assert.Equal(CylindricalGearCategories.ExternalGear, p.GearType);
            Assert.Equal(64.8, p.Da, 1e-4);
        }
    }
}
