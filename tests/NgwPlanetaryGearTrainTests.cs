using System;
using System.Linq;
using System.Reflection;
using System.Text;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;
using Ixritra.Client.NgwPlanetaryGearTrain.CalculateTeethNumber;
using Ixritra.Client.NgwPlanetaryGearTrain.NgwPlanetaryGearTrainAdvanced;
using Ixritra.Client.NgwPlanetaryGearTrain.NgwPlanetaryGearTrainCheck;
using Ixritra.Client.NgwPlanetaryGearTrain.NgwPlanetaryGearTrainIntelligent;
using Ixritra.Client.ThreeD.NgwPlanetaryGearTrain3DModeling;
using Xunit;

namespace Ixritra.Tests
{
    [CollectionDefinition(nameof(NgwPlanetaryGearTrainTests), DisableParallelization = true)]
    public class NgwPlanetaryGearTrainTestsCollection
    {
    }

    /// <summary>
    /// NGW trains through the panes' models. The known train: sun z1 = 20, planets z2 = 25, ring
    /// z3 = 70, three planets, mn = 2, alphan = 20°, beta = 0, so d1 = 40, d2 = 50, d3 = 140 and both
    /// meshes have the standard centre distance 45 ((20 + 70)/3 = 30: evenly spaced at 120°). Without
    /// a licence the recommended centre distance is the standard one, a' = 45, with the minimum
    /// backlash of ISO/TR 10064-2 jn = 2/3·(0.06 + 0.0005·45 + 0.03·2)/cos 20° = 0.101097. There
    /// the sun-planet mesh takes xΣ = −45·jn/(4·45·tan 20°) = −0.069440, split (Niemann, weight
    /// lg(25/20)/lg 5 = 0.138647) into xn1 = 0.039417 and xn2 = −0.108857, and the ring takes
    /// xn3 = xn2 + 0.069440 = −0.039417. The settings file is missing (fresh user folder): the
    /// settings' defaults apply.
    /// </summary>
    [Collection(nameof(NgwPlanetaryGearTrainTests))]
    public class NgwPlanetaryGearTrainTests : UserDataTests
    {
        private const double Jn = 0.101097;
        private const double Xn1 = 0.039417;
        private const double Xn2 = -0.108857;

        private static NgwPlanetaryGearTrainParameters KnownTrain() => new NgwPlanetaryGearTrainParameters
        {
            Z1 = 20,
            Z2 = 25,
            Z3 = 70,
            Mn = 2,
            AlphaN = 20,
            Beta = 0,
            Cs = 3,
            InputSpeed = 1450,
        };

        /// <summary>
        /// The known train designed by the intelligent pane.
        /// </summary>
        private static NgwPlanetaryGearTrainParameters DesignedTrain()
        {
            var p = KnownTrain();
            new NgwPlanetaryGearTrainIntelligentPaneModel(p).Calculate();
            return p;
        }

        [Fact]
        public void IntelligentDesignGivesTheCentreDistanceShiftsSizesAndChecks()
        {
            var p = DesignedTrain();

            Assert.Equal(45, p.A, 6);
            Assert.Equal(45, p.APrime, 6);
            Assert.Equal(Jn, p.InputMinJnAc, 6);
            // Face width 0.6·d1.
            Assert.Equal(24, p.B, 6);
            Assert.Equal(Xn1, p.Xn1, 5);
            Assert.Equal(Xn2, p.Xn2, 5);
            Assert.Equal(-Xn1, p.Xn3, 5);
            // da1 = 40 + 4·(1 + xn1), df2 = 50 − 4·(1.25 − xn2), da3 = 140 − 4·(1 − xn3).
            Assert.Equal(44.157668, p.Da1, 5);
            Assert.Equal(44.564570, p.Df2, 5);
            Assert.Equal(135.842332, p.Da3, 5);
            Assert.Equal(1, p.HaStar3, 6);
            Assert.Equal(0.25, p.CnStar2, 6);
            // Both meshes have the backlash they were designed for; the carrier turns
            // jn/45 rad = 7.723233′ with the sun held (both meshes alike).
            Assert.Equal(Jn, p.JnAc, 6);
            Assert.Equal(Jn, p.JnBc, 6);
            Assert.StartsWith("7.7232", p.BacklashDetail);
            Assert.True(p.IsMountable);
            Assert.Equal("均布，夹角：120，120，120", p.MountableDetail);
            Assert.True(p.IsAdjacent);
            Assert.True(p.IsMeasurable3);
            // v = π·40·1450/60000 = 3.04 m/s: grade 8 for spur gears.
            Assert.Equal(CylindricalGearAccuracyGrades.Q8, p.Q);
            Assert.True(p.Fpt3 > p.Fpt1);
        }

        [Fact]
        public void IntelligentRecalculationKeepsTheEnteredCentreDistanceAndBacklashes()
        {
            // At a' = 46, cos alphaw = 45·cos 20°/46: alphaw = 23.181204° in both meshes and the
            // totals without backlash (z1 + z2 = z3 − z2 = 45) are 45/(2·tan 20°)·(inv alphaw −
            // inv 20°) = 0.539029; jn 0.1 takes 0.067194 off the sun-planet total, jn 0.12 adds
            // 0.080632 to the ring's: xn1 = 0.272532, xn2 = 0.199303, xn3 = 0.818964.
            var p = DesignedTrain();
            p.APrime = 46;
            p.InputMinJnAc = 0.1;
            p.InputMinJnBc = 0.12;

            new NgwPlanetaryGearTrainIntelligentPaneModel(p).Recalculate();

            Assert.Equal(46, p.APrime);
            Assert.Equal(23.181204, p.AlphaTPrimeAc, 5);
            Assert.Equal(0.539029, p.TotalXnAc, 5);
            Assert.Equal(0.539029, p.TotalXnBc, 5);
            Assert.Equal(0.272532, p.Xn1, 5);
            Assert.Equal(0.199303, p.Xn2, 5);
            Assert.Equal(0.818964, p.Xn3, 5);
            Assert.Equal(0.1, p.JnAc, 6);
            Assert.Equal(0.12, p.JnBc, 6);
        }

        [Theory]
        [InlineData(nameof(NgwPlanetaryGearTrainAdvancedPaneModel.CalculateXn1Xn2Xn3), 0)]
        [InlineData(nameof(NgwPlanetaryGearTrainAdvancedPaneModel.CalculateXn2Xn3FromXn1), 1)]
        [InlineData(nameof(NgwPlanetaryGearTrainAdvancedPaneModel.CalculateXn1Xn3FromXn2), 2)]
        [InlineData(nameof(NgwPlanetaryGearTrainAdvancedPaneModel.CalculateXn1Xn2FromXn3), 3)]
        public void AdvancedShiftsKeepTheFixedGearAndGiveTheBacklashesAskedFor(string method, int kept)
        {
            // At a' = 46 with jn 0.1 and 0.12: xn1 + xn2 = 0.539029 − 0.067194 = 0.471835 and
            // xn3 − xn2 = 0.539029 + 0.080632 = 0.619661, whichever gear is fixed.
            var p = KnownTrain();
            p.HaStar1 = 1;
            p.HfStar1 = 1.25;
            p.B = 24;
            p.APrime = 46;
            p.InputMinJnAc = 0.1;
            p.InputMinJnBc = 0.12;
            var fixedShifts = new[] { 0.0, 0.3, 0.2, 0.8 };
            p.Xn1 = 0.3;
            p.Xn2 = 0.2;
            p.Xn3 = 0.8;
            var model = new NgwPlanetaryGearTrainAdvancedPaneModel(p);

            typeof(NgwPlanetaryGearTrainAdvancedPaneModel).GetMethod(method).Invoke(model, null);

            Assert.Equal(0.471835, p.Xn1 + p.Xn2, 6);
            Assert.Equal(0.619661, p.Xn3 - p.Xn2, 6);
            if (kept > 0)
            {
                Assert.Equal(fixedShifts[kept], new[] { 0, p.Xn1, p.Xn2, p.Xn3 }[kept], 5);
            }
            else
            {
                Assert.Equal(0.272532, p.Xn1, 5);
            }
            Assert.Equal(0.1, p.JnAc, 6);
            Assert.Equal(0.12, p.JnBc, 6);
        }

        [Fact]
        public void AdvancedRecommendedGeometryIsTheSameAtEachPress()
        {
            // z 18/36/90, mn 2.5, beta 12° at a' = 71: the sun's tip is shortened to keep the rack's
            // clearance, da1 = 2·71 − df2 − 2·0.25·2.5 = 53.0981, and its as-made ha* = 0.9774 goes
            // back into the next press, which must give the same tips.
            var p = new NgwPlanetaryGearTrainParameters
            {
                Z1 = 18, Z2 = 36, Z3 = 90, Mn = 2.5, AlphaN = 20, Beta = 12, Cs = 3, B = 30, InputSpeed = 1450,
                HaStar1 = 1, HfStar1 = 1.25, APrime = 71, InputMinJnAc = 0.1, InputMinJnBc = 0.12,
            };
            var model = new NgwPlanetaryGearTrainAdvancedPaneModel(p);
            model.CalculateXn1Xn2Xn3();
            model.RecommendGeometricalParameters();
            var (da1, da2, da3) = (p.Da1, p.Da2, p.Da3);

            model.RecommendGeometricalParameters();

            Assert.Equal(53.0981, da1, 4);
            Assert.Equal(da1, p.Da1, 9);
            Assert.Equal(da2, p.Da2, 9);
            Assert.Equal(da3, p.Da3, 9);
        }

        [Fact]
        public void AdvancedDesignTakesTheTeethNumberRowAndThePins()
        {
            // Ratio 4.5 ± 5 % from z1 = 20: z3 = 66 to 73 with z2 = (z3 − 20)/2 truncated, one row
            // per planet count 2 to 6 that divides z1 + z3: 1 + 1 + 2 + 4 + 2 + 1 = 11 rows.
            var dialog = new CalculateTeethNumberDialogModel { UseAPrime = false };
            dialog.InputParameters.GearRatio = 4.5;
            dialog.InputParameters.MinZ = 20;
            dialog.InputParameters.MinMn = 2;
            dialog.Calculate();
            Assert.Equal(11, dialog.OutputParametersCollection.Count);
            var row = dialog.OutputParametersCollection.Single(x => x.Z3 == 70 && x.PlanetGearNumber == 3);
            Assert.Equal(25, row.Z2);
            Assert.Equal(4.5, row.GearRatio);

            var p = new NgwPlanetaryGearTrainParameters { B = 24, InputSpeed = 1450 };
            var model = new NgwPlanetaryGearTrainAdvancedPaneModel(p);
            model.ApplyTeethNumber(row);
            model.RecommendCenterDistance();
            Assert.Equal(45, p.APrime, 6);
            Assert.Equal(Jn, p.RecommendedMinJn, 6);
            Assert.Equal(Xn1, p.Xn1, 5);
            Assert.Equal(44.157668, p.RecommendedDa1, 5);

            // Over pins of 4 mm (DIN 3960, z even): inv alphaM = inv 20° ± (dp/(mn·z·cos 20°) −
            // π/(2z)) + 2·xn·tan 20°/z and M = db/cos alphaM ± dp, minus for the ring (between the
            // pins): M1 = 46.666388, M2 = 56.181673 (z2 odd: dM·cos(π/50) + dp), M3 = 132.388863.
            model.SetPinDiameters(4, 4, 4);
            Assert.Equal(46.666388, p.M1, 5);
            Assert.Equal(56.181673, p.M2, 5);
            Assert.Equal(132.388863, p.M3, 5);

            // A minimum module between table values takes the next one up for every ring count.
            dialog.InputParameters.MinMn = 2.1;
            dialog.Calculate();
            Assert.Equal(11, dialog.OutputParametersCollection.Count);
            Assert.All(dialog.OutputParametersCollection, x => Assert.Equal(2.25, x.Mn));
        }

        /// <summary>
        /// The designed train as made, with the strength inputs.
        /// </summary>
        private static NgwPlanetaryGearTrainParameters MadeTrain()
        {
            var p = DesignedTrain();
            p.Material1 = Materials.CaseHardenedSteel();
            p.Material2 = Materials.CaseHardenedSteel();
            p.Material3 = Materials.CaseHardenedSteel();
            p.InputPower = 10;
            p.Ka = 1.25;
            p.ServiceLife = 20000;
            p.V40 = 220;
            p.Ra1 = 0.8;
            p.Ra2 = 0.8;
            p.Ra3 = 0.8;
            p.Rf1 = 0.76;
            p.Rf2 = 0.76;
            p.Rf3 = 0.76;
            return p;
        }

        [Fact]
        public void CheckOfAMadeTrainGivesItsGeometryAndLoadCapacity()
        {
            var p = MadeTrain();
            var model = new NgwPlanetaryGearTrainCheckPaneModel(p, null);
            p.Q = CylindricalGearAccuracyGrades.Q6;

            model.CalculateGeometricParameters();

            // The shifts come back from the spans, the coefficients from da and df.
            Assert.Equal(Xn1, p.Xn1, 4);
            Assert.Equal(-Xn1, p.Xn3, 4);
            Assert.Equal(1, p.HaStar3, 4);
            Assert.Equal(Jn, p.JnBc, 4);
            // T = 9549·10/1450 = 65.8552 N·m shared by three planets: Ft = 2000·T/(3·40) =
            // 1097.586 N per planet; no largest torque given, so the static check takes KA·Ft.
            Assert.Equal(65.8552, p.T, 4);
            Assert.Equal(1097.586, p.Ft, 3);
            Assert.Equal(1.25 * p.Ft, p.FBlock, 6);
            // Ring mesh (u = 70/25 = 2.8, alphaw = 20°): sigmaH0 = ZH·ZE·Zeps·sqrt(Ft/(d2·b)·(u −
            // 1)/u) with ZH = 2.494573, ZE = 189.8117 and Zeps = sqrt((4 − epsalpha)/3), epsalpha
            // the ring mesh's; the ring (ZD = 1) has sigmaH0·sqrt(KA·Kv·KHbeta·KHalpha), each
            // factor at least 1, Kv at most 1.1 far below resonance, KHbeta at most 2 and KHalpha
            // at most epsgamma/(epsalpha·Zeps²) = 3/(4 − epsalpha) for a spur mesh.
            double zEpsilon2 = (4 - p.EpsilonAlphaBc) / 3;
            double sigmaH0 = 2.494573 * 189.8117 * Math.Sqrt(zEpsilon2) * Math.Sqrt(p.Ft / (50 * 24) * 1.8 / 2.8);
            Assert.InRange(p.SigmaH3, sigmaH0 * Math.Sqrt(1.25), sigmaH0 * Math.Sqrt(1.25 * 1.1 * 2 / zEpsilon2));
            Assert.True(p.SigmaH4 >= p.SigmaH3);
            // The concave ring flank carries less contact stress than the sun.
            Assert.True(p.SigmaH3 < p.SigmaH1);
            Assert.Equal(p.SigmaHp3, p.Sh3 * p.SigmaH3, 6);
            Assert.Equal(p.SigmaFp4 * 1.25, p.Sf4 * p.SigmaF4, 6);
            Assert.Equal(p.SigmaHst1, p.SigmaHst2);
            Assert.Equal(Regions.SubcriticalRegion, p.Region);
            // The planet is loaded on both flanks: its permissible root stress is 0.7 times the
            // sun's (same material, nearly the same cycles and notch).
            Assert.InRange(p.SigmaFp2 / p.SigmaFp1, 0.65, 0.75);
        }

        [Fact]
        public void CheckWithSpanDeviationsGivesTheBacklashRangeAndZeroingClearsIt()
        {
            // Wk1 0.05 under size thins the sun by 0.05/(2·mn·sin 20°) in xn, Wk3 0.05 over size
            // widens the ring's spaces as much: each opens its mesh's transverse backlash by
            // 0.05/cos 20° = 0.053209.
            var p = MadeTrain();
            var model = new NgwPlanetaryGearTrainCheckPaneModel(p, null);
            model.SetDeviationsToZero();
            p.Wk1Deviation.Lower = -0.05;
            p.Wk3Deviation.Upper = 0.05;

            model.CalculateGeometricParameters();

            Assert.Equal(p.JtAc + 0.053209, p.MaxJtAc, 4);
            Assert.Equal(p.JtAc, p.MinJtAc, 6);
            Assert.Equal(p.JtBc + 0.053209, p.MaxJtBc, 4);
            Assert.Equal(p.JtBc, p.MinJtBc, 6);
            Assert.True(p.M1Deviation.Lower < 0);
            // Wider ring spaces let the pins sit further out.
            Assert.True(p.M3Deviation.Upper > 0);

            model.SetDeviationsToZero();
            model.CalculateGeometricParameters();
            Assert.Equal(p.JtBc, p.MaxJtBc, 9);
            Assert.Equal(0, p.M1Deviation.Lower);
        }

        [Fact]
        public void CheckDefaultDeviationsAreTheSettings()
        {
            var p = MadeTrain();
            var model = new NgwPlanetaryGearTrainCheckPaneModel(p, null);

            model.SetDeviationsToDefault();
            model.CalculateGeometricParameters();

            var settings = ApplicationSettingsProvider.ApplicationSettings;
            Assert.Equal(settings.NgwPlanetaryGearTrainAPrimeDeviation.Upper, p.APrimeDeviation.Upper);
            Assert.Equal(settings.NgwPlanetaryGearTrainDf3Deviation.Lower, p.Df3Deviation.Lower);
            Assert.Equal(settings.NgwPlanetaryGearTrainWk2Deviation.Lower, p.Wk2Deviation.Lower);
            // Thinner sun and planet (Wk −0.05 to −0.1) open the sun-planet mesh.
            Assert.True(p.MinJtAc > p.JtAc);
            Assert.True(p.M2Deviation.Lower < p.M2Deviation.Upper);
        }

        [Fact]
        public void CheckRecommendedRootFilletIsCappedAt038Mn()
        {
            var p = MadeTrain();
            var model = new NgwPlanetaryGearTrainCheckPaneModel(p, null);

            model.CalculateRf();

            Assert.Equal(0.76, p.Rf1, 6);
            Assert.Equal(0.76, p.Rf2, 6);
            Assert.True(p.Rf3 > 0);
        }

        [Fact]
        public void AdvancedReportIsExportedAsXlsAndPdf()
        {
            var p = DesignedTrain();

            var (sheet, pdf) = Reports.Export(p, "NgwPlanetaryGearTrainParameters_Advanced");
            Assert.True(Reports.PageCount(pdf) >= 1);

            Assert.Equal(70, Reports.Value(sheet, "齿数 z3").NumericCellValue);
            Assert.Equal(Math.Round(Xn1, 4), Reports.Value(sheet, "变位系数 xn1").NumericCellValue, 4);
            Assert.Equal("8级 ISO 1328", Reports.Value(sheet, "精度等级").StringCellValue);
            Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
        }

        [Fact]
        public void CheckReportIsExportedAsXlsAndPdf()
        {
            var p = MadeTrain();
            new NgwPlanetaryGearTrainCheckPaneModel(p, null).CalculateGeometricParameters();

            var (sheet, pdf) = Reports.Export(p, "NgwPlanetaryGearTrainParameters_Check");
            Assert.True(Reports.PageCount(pdf) >= 1);

            Assert.Equal(Math.Round(p.Sh3, 4), Reports.Value(sheet, "接触安全系数 SH3 (内齿圈)").NumericCellValue, 6);
            Assert.Equal("亚临界区", Reports.Value(sheet, "区间").StringCellValue);
            Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
        }

        [Fact]
        public void Ngw3DModelIsCheckedBuiltAndExported()
        {
            var p = DesignedTrain();
            var pane = new NgwPlanetaryGearTrain3DModelingPaneModel(p, null);
            pane.CalculateRf();
            pane.CheckParameters();
            Assert.Equal(0.76, p.Rf1, 6);

            var step = ThreeDModels.Export(ThreeDModels.Build(p), "NgwPlanetGearStpout");

            // Sun, three planets and the ring: each tooth's two flanks are splines.
            Assert.Equal(2 * (20 + 3 * 25 + 70), step.Count(x => x.TrimStart().StartsWith("Spline ")));
        }

        [Fact]
        public void Ngw3DCheckRejectsMoreThanSixPlanets()
        {
            var p = DesignedTrain();
            p.Cs = 7;
            var pane = new NgwPlanetaryGearTrain3DModelingPaneModel(p, null);
            var error = Assert.Throws<ArgumentException>(() => pane.CheckParameters());
            Assert.Equal("3D模块只能构建6个以下的行星轮系3D", error.Message);
        }

        [Fact]
        public void PaneCommandsStayLockedWithoutALicenceAndTheCodeBehindThemRuns()
        {
            var intelligent = new NgwPlanetaryGearTrainIntelligentPaneViewModel(KnownTrain());
            var advanced = new NgwPlanetaryGearTrainAdvancedPaneViewModel(KnownTrain());
            var check = new NgwPlanetaryGearTrainCheckPaneViewModel(KnownTrain());
            Assert.False(intelligent.CalculateCommand.CanExecute(null));
            Assert.False(advanced.CalculateXn1Xn2Xn3Command.CanExecute(null));
            Assert.False(advanced.OpenSetPinDiameterDialogCommand.CanExecute(null));
            Assert.False(check.SetDeviationsToZeroCommand.CanExecute(null));

            typeof(NgwPlanetaryGearTrainIntelligentPaneViewModel).GetMethod("Calcualte", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(intelligent, new object[] { null });
            Assert.Equal(Xn1, intelligent.Model.Parameters.Xn1, 5);
        }

        [Fact]
        public void TrainBacklashWeighsBothMeshesByThePlanetsWorkingRadii()
        {
            // z 20/25/71 at a' = 46: the ring mesh is at its standard centre distance (46) without
            // backlash; the sun mesh (a = 45) has jt = 2·46·(inv alphaw − inv 20°) = 0.802200
            // there. On the planet rac = 46·25/45, rbc = 46·25/46 = 25, so the centre moves
            // 25·0.802200/(25.555556 + 25) = 0.396693 and the carrier 0.396693/46 rad = 29.646272′.
            Assert.Equal(29.646272, Algorithm.NGWBacklashCalculation(2, 20, 0, 0, 0, 0, 46, 20, 25, 71), 5);
        }

        [Fact]
        public void GearSizesKeepTheRackClearanceAtTheCentreDistance()
        {
            // xn1 = xn2 = 0.3 at a' = 45: df2 = 50 − 4·(1.25 − 0.3) = 46.2, so da1 is shortened from
            // 45.2 to 2·45 − 46.2 − 2·0.5 = 42.8; the ring's tip stays off the planet's root:
            // da3 = max(140 − 4·(1 − 0), 90 + 46.2 + 1) = 137.2.
            Algorithm.NgwGeometricCalculation(20, 25, 70, 20, 0, 2, 1, 1.25, 0.3, 0.3, 0, 45, out double da1, out double da2, out double da3,
                out double df1, out double df2, out double df3, out int k1, out _, out int k3, out double wk1, out _, out _);
            Assert.Equal(46.2, df2, 9);
            Assert.Equal(42.8, da1, 9);
            Assert.Equal(137.2, da3, 9);
            Assert.Equal(145, df3, 9);
            Assert.Equal(3, k1);
            // W3 = 2·cos 20°·(2.5π + 20·inv 20° + 2·0.3·tan 20°).
            Assert.Equal(2 * Math.Cos(20 * Math.PI / 180) * (2.5 * Math.PI + 20 * 0.014904384 + 0.6 * Math.Tan(20 * Math.PI / 180)), wk1, 6);
        }

        [Fact]
        public void GeometryCheckFindsUnevenSpacingAndTouchingPlanets()
        {
            // Four planets: (20 + 70)/4 = 22.5 is no whole number; the mounting angles are 88° and
            // 92° (NgwPlanetGearAngleCalculation), and planets of da2 = 64 > 2·45·sin 44° = 62.5189
            // touch.
            var p = DesignedTrain();
            p.Cs = 4;
            p.Da2 = 64;
            new NgwPlanetaryGearTrainAdvancedPaneModel(p).CalculateGeometricParameters();

            Assert.False(p.IsMountable);
            Assert.StartsWith("不均布", p.MountableDetail);
            Assert.False(p.IsAdjacent);
        }
    }
}
