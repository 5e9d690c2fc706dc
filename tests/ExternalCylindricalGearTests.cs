using System;
using System.Linq;
using System.Text;
using Ixritra.Client.CustomTools.CalculateExternalCylindricalGearCenterDistance;
using Ixritra.Client.ExternalCylindricalGear.CalculateTeethNumber;
using Ixritra.Client.ExternalCylindricalGear.ExternalCylindricalGearAdvanced;
using Ixritra.Client.ExternalCylindricalGear.ExternalCylindricalGearCheck;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;
using Ixritra.Client.ThreeD.ExternalCylindricalGear3DModeling;
using Ixritra.Client.ThreeD.SingleCylindricalGear3DModeling;
using Xunit;

namespace Ixritra.Tests
{
    /// <summary>
    /// External cylindrical gear pairs through the panes' models. The known pair (ISO 21771):
    /// z1 = 20, z2 = 40, mn = 2, alphan = 20°, beta = 0, ha* = 1, hf* = 1.25, b = 20, so d1 = 40,
    /// d2 = 80 and the standard centre distance a = 60; inv 20° = 0.014904384. At a' = 61 the working
    /// pressure angle is acos(60·cos 20°/61) = 22.438791°; a transverse backlash jt = 0.1 there
    /// leaves xΣ = (z1 + z2)/(2·tan 20°)·(inv alphaw − inv 20° − jt/(2a')) = 0.462210, which splits
    /// (Niemann, weight lg u/lg(z1·z2/100) = lg 2/lg 8 = 1/3) into xn1 = xΣ/3 + 1/6 = 0.320737 and
    /// xn2 = 0.141473. Then da1 = 40 + 4·(1 + xn1) = 45.282946, df2 = 80 − 4·(1.25 − xn2) = 75.565893,
    /// k1 = 3, k2 = 5 and W3 = 2·cos 20°·(2.5π + 20·inv 20° + 2·xn1·tan 20°) = 15.759673.
    /// </summary>
    public class ExternalCylindricalGearTests
    {
        private const double XSum = 0.462210;
        private const double Xn1 = 0.320737;
        private const double Xn2 = 0.141473;

        private static ExternalCylindricalGearParameters KnownPair() => new ExternalCylindricalGearParameters
        {
            Z1 = 20,
            Z2 = 40,
            Mn = 2,
            AlphaN = 20,
            Beta = 0,
            B = 20,
            HaStar1 = 1,
            HaStar2 = 1,
            HfStar1 = 1.25,
            HfStar2 = 1.25,
            InputSpeed = 1450,
        };

        /// <summary>
        /// The known pair designed for a' = 61 and jn = 0.1 by the advanced pane.
        /// </summary>
        private static ExternalCylindricalGearParameters DesignedPair()
        {
            var p = KnownPair();
            p.APrime = 61;
            p.MinJans = 0.1;
            new ExternalCylindricalGearAdvancedPaneModel(p).RecommendModificationCoefficient();
            return p;
        }

        [Fact]
        public void AdvancedDesignGivesTheShiftsSizesAndBacklashAskedFor()
        {
            var p = DesignedPair();

            Assert.Equal(60, p.A, 6);
            Assert.Equal(22.438791, p.AlphaTPrime, 5);
            Assert.Equal(XSum, p.TotalXn, 5);
            Assert.Equal(45.282946, p.Da1, 5);
            Assert.Equal(45.282946, p.RecommendedDa1, 5);
            Assert.Equal(75.565893, p.Df2, 5);
            Assert.Equal(3, p.K1);
            Assert.Equal(5, p.K2);
            Assert.Equal(15.759673, p.Wk1, 5);
            // The check reads the shifts back from Wk and the coefficients from da and df, and the
            // made pair has exactly the backlash it was designed for.
            Assert.Equal(Xn1, p.Xn1, 5);
            Assert.Equal(Xn2, p.Xn2, 5);
            Assert.Equal(1, p.HaStar1, 6);
            Assert.Equal(0.25, p.CnStar2, 6);
            Assert.Equal(2, p.U, 6);
            Assert.Equal(0.1, p.Jt, 6);
            Assert.Equal(0.1, p.Jn, 6);
            // v = π·40·1450/60000 = 3.04 m/s: a spur pair up to 6 m/s is grade 8, Ra 2.0 µm.
            Assert.Equal(CylindricalGearAccuracyGrades.Q8, p.Q);
            Assert.Equal(2.0, p.Ra1);
            Assert.True(p.Fpt1 > 0);
        }

        [Fact]
        public void AdvancedDrivenGearShiftKeepsThePinionShift()
        {
            var p = KnownPair();
            p.APrime = 61;
            p.MinJans = 0.1;
            p.Xn1 = 0.2;

            new ExternalCylindricalGearAdvancedPaneModel(p).CalculateDrivenGearModificationCoefficient();

            Assert.Equal(0.2, p.Xn1, 5);
            Assert.Equal(XSum - 0.2, p.Xn2, 5);
            Assert.Equal(0.1, p.Jn, 6);
        }

        [Fact]
        public void TeethNumberDialogRowAndPinDiameterDialogPinsAreTakenIntoTheDesign()
        {
            // Ratio 2 ± 5 % from z1 = 20: z2 = 38 to 41, then z1 = 21 with z2 = 39 to 44, ten rows;
            // the centre distance of a row is the standard one, (z1 + z2)·mn/2.
            var dialog = new CalculateTeethNumberDialogModel { UseAPrime = false };
            dialog.InputParameters.GearRatio = 2;
            dialog.InputParameters.MinZ = 20;
            dialog.InputParameters.MinMn = 2;
            dialog.Calculate();
            Assert.Equal(10, dialog.OutputParametersCollection.Count);
            var row = dialog.OutputParametersCollection.Single(x => x.Z1 == 20 && x.Z2 == 40);
            Assert.Equal(60, row.B);

            var p = new ExternalCylindricalGearParameters { B = 20, APrime = 61, MinJans = 0.1, InputSpeed = 1450 };
            var model = new ExternalCylindricalGearAdvancedPaneModel(p);
            model.ApplyTeethNumber(row);
            Assert.Equal(40, p.Z2);
            Assert.Equal(20, p.AlphaN);
            Assert.Equal(1.25, p.HfStar2);
            model.RecommendModificationCoefficient();
            Assert.Equal(Xn1, p.Xn1, 5);

            // Over pins of 4 mm (z even): inv alphaM = inv 20° + dp/(mn·z·cos 20°) − π/(2z) +
            // 2·xn·tan 20°/z and M = db/cos alphaM + dp: M1 = 47.455423, M2 = 87.201714.
            model.SetPinDiameters(4, 4);
            Assert.Equal(4, p.Dp1);
            Assert.Equal(47.455423, p.M1, 5);
            Assert.Equal(87.201714, p.M2, 5);
        }

        [Fact]
        public void RecommendedCentreDistanceAndItsShiftsLeaveTheRecommendedBacklash()
        {
            // z2 = 41: a = 61. The minimum backlash of ISO/TR 10064-2, jbn = 2/3·(0.06 + 0.0005·61 +
            // 0.03·2) = 0.100333 along the line of action, is jn = jbn/cos 20° = 0.106773; at a' = a
            // this needs xΣ = −61/(2·tan 20°)·jn/(2·61) = −0.073339, split with the weight lg(41/20)/lg 8.2 = 0.341157
            // into xn1 = 0.146419 and xn2 = −0.219758.
            var p = KnownPair();
            p.Z2 = 41;
            var dialog = new RecommendCenterDistanceDialogModel(p);
            dialog.Calculate();
            Assert.Equal(61, dialog.A, 6);
            Assert.Equal(61, dialog.APrime, 6);
            Assert.Equal(0.106773, dialog.RecommendedMinJn, 6);
            Assert.Equal(0.146419, dialog.Xn1, 6);
            Assert.Equal(-0.219758, dialog.Xn2, 6);

            // Aiming at alphawt = 22°: 61·cos 20°/cos 22° = 61.823, rounded up to 62.
            dialog.UseAlphaTPrime = true;
            dialog.AlphaTPrime = 22;
            dialog.Calculate();
            Assert.Equal(62, dialog.APrime, 6);

            // There alphawt = acos(61·cos 20°/62) and jn = 2/3·(0.06 + 0.031 + 0.06)/cos alphawt =
            // 0.108883. An edited centre distance keeps that backlash; the advanced pane takes the
            // values over and the made pair has it.
            Assert.Equal(0.108883, dialog.RecommendedMinJn, 6);
            dialog.APrime = 63;
            dialog.CalculateModificationCoefficients();
            var model = new ExternalCylindricalGearAdvancedPaneModel(p);
            model.ApplyCenterDistance(dialog.A, dialog.APrime, dialog.Xn1, dialog.Xn2, dialog.RecommendedMinJn);
            Assert.Equal(63, p.APrime);
            Assert.Equal(dialog.RecommendedMinJn, p.MinJans);
            Assert.Equal(dialog.RecommendedMinJn, p.Jn, 6);
        }

        /// <summary>
        /// The known pair unshifted at a = 60 with x = 0: da 44/84, df 35/75, W3 and W5 of xn = 0.
        /// </summary>
        private static ExternalCylindricalGearParameters MadePair()
        {
            var p = KnownPair();
            p.APrime = 60;
            p.Da1 = 44;
            p.Da2 = 84;
            p.Df1 = 35;
            p.Df2 = 75;
            p.K1 = 3;
            p.K2 = 5;
            p.Wk1 = Algorithm.xtowk(0, 20 * Math.PI / 180, 0, 20, 3, 2);
            p.Wk2 = Algorithm.xtowk(0, 20 * Math.PI / 180, 0, 40, 5, 2);
            p.Material1 = Materials.CaseHardenedSteel();
            p.Material2 = Materials.CaseHardenedSteel();
            p.InputPower = 10;
            p.Ka = 1.25;
            p.ServiceLife = 20000;
            p.V40 = 220;
            p.Ra1 = 0.8;
            p.Ra2 = 0.8;
            p.Rf1 = 0.76;
            p.Rf2 = 0.76;
            return p;
        }

        [Fact]
        public void CheckOfAMadePairGivesItsGeometryAndLoadCapacity()
        {
            var p = MadePair();
            var model = new ExternalCylindricalGearCheckPaneModel(p);
            p.Q = CylindricalGearAccuracyGrades.Q6;

            model.CalculateGeometricParameters();

            // epsalpha = (sqrt(22² − 18.794²) + sqrt(42² − 37.588²) − 60·sin 20°)/(π·2·cos 20°)
            // = 1.635186; an unshifted pair at a has no backlash.
            Assert.Equal(1.635186, p.EpsilonAlpha, 5);
            Assert.Equal(0, p.Jt, 6);
            Assert.Equal(0, p.Xn1, 6);
            Assert.Equal(1, p.HaStar2, 6);
            Assert.True(p.Undercut1 > 0);

            // T = 9549·10/1450 = 65.8552 N·m, Ft = 2000·T/40 = 3292.76 N; no largest torque given,
            // so the static check takes KA·T.
            Assert.Equal(65.8552, p.T, 4);
            Assert.Equal(3292.76, p.Ft, 2);
            Assert.Equal(1.25 * 3292.76, p.FBlock, 2);
            // sigmaH0 = ZH·ZE·Zeps·sqrt(Ft/(d1·b)·(u + 1)/u) with ZH = 2.494573, ZE = 189.8117,
            // Zeps = sqrt((4 − 1.635186)/3) = 0.887846: 1044.5706; sigmaH is that times
            // ZB·sqrt(KA·Kv·KHbeta·KHalpha), all of them at least 1.
            Assert.InRange(p.SigmaH1, 1044.5706 * Math.Sqrt(1.25), 1044.5706 * Math.Sqrt(1.25 * 2));
            Assert.Equal(p.SigmaHp1, p.Sh1 * p.SigmaH1, 6);
            Assert.Equal(p.SigmaFp2 * 1.25, p.Sf2 * p.SigmaF2, 6);
            // The larger wheel is stressed less at its root.
            Assert.True(p.SigmaF2 < p.SigmaF1);
            Assert.Equal(Regions.SubcriticalRegion, p.Region);

            var (sheet, pdf) = Reports.Export(p, "ExternalCylindricalGearParameters_Check");
            Assert.True(Reports.PageCount(pdf) >= 1);
            Assert.Equal(Math.Round(p.Sh1, 4), Reports.Value(sheet, "接触安全系数 SH (主动轮)").NumericCellValue, 6);
            Assert.Equal("亚临界区", Reports.Value(sheet, "区间").StringCellValue);
        }

        [Fact]
        public void CheckWithSizeDeviationsGivesTheBacklashRange()
        {
            // Wk1 0.05 under size thins the pinion by 0.05/(2·mn·sin 20°) in xn, which opens the
            // transverse backlash by 0.05/cos 20° = 0.053209; no upper deviations keep the least at 0.
            var p = MadePair();
            var model = new ExternalCylindricalGearCheckPaneModel(p);
            model.SetDeviationsToZero();
            p.Wk1Deviation.Lower = -0.05;

            model.CalculateGeometricParameters();

            Assert.Equal(0.053209, p.MaxJt, 6);
            Assert.Equal(0, p.MinJt, 6);
            Assert.Equal(p.EpsilonAlpha, p.MaxEpsilonAlpha, 9);
        }

        [Fact]
        public void CheckWithoutAMaterialStopsAfterTheGeometry()
        {
            var p = MadePair();
            p.Material2 = null;
            var model = new ExternalCylindricalGearCheckPaneModel(p) { UseInputPower = false };
            p.T = 100;

            var error = Assert.Throws<ArgumentException>(() => model.CalculateGeometricParameters());

            Assert.Equal("请选择材料!", error.Message);
            Assert.Equal(1.635186, p.EpsilonAlpha, 5);
            // The torque was the input: P = 100·1450/9549 = 15.1848 kW.
            Assert.Equal(15.1848, p.InputPower, 4);
            Assert.Equal(0, p.SigmaH1);
        }

        [Fact]
        public void CheckRootFilletIsTheRackTipRoundCappedAt038Mn()
        {
            // xn = 0, df = 35: the rack's tip land is 2·π/2 − 2·2.5·tan 20° = 1.321741 wide,
            // its full round 0.660871·cos 20°/(1 − sin 20°) = 0.943829, so the cap 0.76 holds; a
            // deeper root df = 34 leaves π − 6·tan 20° = 0.957773 and 0.683920.
            var p = MadePair();
            var model = new ExternalCylindricalGearCheckPaneModel(p);
            model.CalculateRf();
            Assert.Equal(0.76, p.Rf1, 6);

            p.Df1 = 34;
            model.CalculateRf();
            Assert.Equal(0.683920, p.Rf1, 6);
        }

        /// <summary>
        /// The known pair at a' = 61 with the shifts designed for it.
        /// </summary>
        private static ExternalCylindricalGearParameters ShiftedPair()
        {
            var p = KnownPair();
            p.APrime = 61;
            p.Xn1 = Xn1;
            p.Xn2 = Xn2;
            return p;
        }

        private static CalculateExternalCylindricalGearCenterDistancePaneModel CenterDistance(ExternalCylindricalGearParameters p, int option3)
        {
            return new CalculateExternalCylindricalGearCenterDistancePaneModel(p) { Option0 = 0, Option1 = 1, Option2 = 1, Option3 = option3, Option4 = 0 };
        }

        [Fact]
        public void CentreDistanceToolSolvesTheBacklashOrTheCentreDistance()
        {
            // Option0 0: the shifts of the designed pair at a' = 61 give jn = 0.1 (beta = 0, so
            // jn = jt); da and df follow from ha* and hf* (Option1 1, Option2 1).
            var p = ShiftedPair();
            var model = CenterDistance(p, 0);
            model.CalculateGeometricParameters();
            Assert.Equal(0.1, p.MinJans, 5);
            Assert.Equal(45.2829, p.Da1, 4);
            Assert.Equal(75.5659, p.Df2, 4);
            Assert.Equal(15.759673, p.Wk1, 5);

            // Option0 1: the backlash gives the centre distance back; a helical pair keeps jn as
            // jt·cos beta.
            p.APrime = 0;
            model.Option0 = 1;
            model.CalculateGeometricParameters();
            Assert.Equal(61, p.APrime, 5);

            p.Beta = 15;
            model.Option0 = 0;
            model.CalculateGeometricParameters();
            double jn = p.MinJans;
            p.APrime = 0;
            model.Option0 = 1;
            model.CalculateGeometricParameters();
            Assert.Equal(61, p.APrime, 5);
            Assert.Equal(p.Jn, jn, 5);
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        public void CentreDistanceToolSolvesTheShiftFromEachThicknessInput(int option3)
        {
            var p = ShiftedPair();
            CenterDistance(p, 0).CalculateGeometricParameters();
            p.Xn1 = 0;
            p.Xn2 = 0;

            CenterDistance(p, option3).CalculateGeometricParameters();

            // sn and st are kept to 4 decimals, and the shift from them too.
            Assert.Equal(Xn1, p.Xn1, option3 >= 3 ? 4 : 5);
            Assert.Equal(Xn2, p.Xn2, option3 >= 3 ? 4 : 5);
        }

        [Fact]
        public void CentreDistanceToolTipRootAndLoadOptions()
        {
            var p = ShiftedPair();
            p.Da1 = 45.5;
            p.Df1 = 36;
            p.CnStar1 = 0.35;
            p.InputPower = 10;
            var model = CenterDistance(p, 0);

            // Option1 0: ha* = (45.5 − 40)/4 − 0.320737 = 1.054263; Option2 0: hf* = (40 − 36)/4 +
            // 0.320737 = 1.320737 (kept to 4 decimals).
            model.Option1 = 0;
            model.Option2 = 0;
            model.CalculateGeometricParameters();
            Assert.Equal(1.0543, Math.Round(p.HaStar1, 4), 6);
            Assert.Equal(0.2665, p.CnStar1, 4);

            // Option2 2: hf* = ha* + c* = 1.0543 + 0.35 and df = 40 − 4·(1.4043 − xn1) = 35.6657.
            p.CnStar1 = 0.35;
            model.Option2 = 2;
            model.CalculateGeometricParameters();
            Assert.Equal(35.6657, p.Df1, 4);

            // Option4: T from P (65.8552 N·m) or P from T.
            Assert.Equal(65.8552, p.T, 4);
            p.T = 100;
            model.Option4 = 1;
            model.CalculateGeometricParameters();
            Assert.Equal(15.1848, p.InputPower, 4);
        }

        [Fact]
        public void CentreDistanceToolRejectsAnUnknownThicknessInput()
        {
            var p = KnownPair();
            var model = CenterDistance(p, 5);
            Assert.Throws<ArgumentOutOfRangeException>(() => model.CalculateGeometricParameters());
        }

        [Fact]
        public void CentreDistanceReportIsExported()
        {
            var p = ShiftedPair();
            CenterDistance(p, 0).CalculateGeometricParameters();

            var (sheet, pdf) = Reports.Export(p, "ExternalCylindricalGearParameters_Check");
            Assert.True(Reports.PageCount(pdf) >= 1);

            Assert.Equal(61, Reports.Value(sheet, "中心距 a'").NumericCellValue);
            Assert.Equal(0.1, Reports.Value(sheet, "最小法向侧隙 jn").NumericCellValue, 4);
        }

        [Fact]
        public void AdvancedReportIsExportedAsXlsAndPdf()
        {
            var p = DesignedPair();
            p.Direction1 = StraightLeftRight.Straight;

            var (sheet, pdf) = Reports.Export(p, "ExternalCylindricalGearParameters_Advanced");
            Assert.True(Reports.PageCount(pdf) >= 1);

            Assert.Equal(20, Reports.Value(sheet, "齿数 z1").NumericCellValue);
            Assert.Equal(0.1, Reports.Value(sheet, "端面侧隙 jt").NumericCellValue, 4);
            Assert.Equal(0.3207, Reports.Value(sheet, "变位系数 xn (主动轮)").NumericCellValue, 4);
            Assert.Equal("直齿", Reports.Value(sheet, "旋向 (主动轮)").StringCellValue);
            Assert.Equal("8级 ISO 1328", Reports.Value(sheet, "精度等级").StringCellValue);
            Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
        }

        [Fact]
        public void SingleGear3DModelIsCheckedBuiltAndExported()
        {
            // The default gear, z = 17, mn = 2, beta = 10°, df 29.52: the rack's tip round could be
            // 0.94, so the fillet is the cap 0.38·mn.
            var p = new SingleCylindricalGearParameters { Rf = 0 };
            var pane = new SingleCylindricalGear3DModelingPaneModel(p, null);
            pane.CalculateRf();
            pane.CheckParameters();
            Assert.Equal(0.76, p.Rf, 6);

            var step = ThreeDModels.Export(ThreeDModels.Build(p), "SingleCylindricalGearStpout");

            Assert.Equal(2 * 17 + 1, step.Count(x => x.TrimStart().StartsWith("Spline ")));
        }

        [Fact]
        public void ExternalPair3DModelIsCheckedBuiltAndExported()
        {
            var p = DesignedPair();
            var pane = new ExternalCylindricalGear3DModelingPaneModel(p, null);
            pane.CalculateRf();
            pane.CheckParameters();
            Assert.Equal(0.76, p.Rf1, 6);

            var step = ThreeDModels.Export(ThreeDModels.Build(p), "ExternalCylindricalGearStpout");

            // Both gears: each tooth's two flanks are splines; spur teeth need no helix.
            Assert.Equal(2 * (20 + 40), step.Count(x => x.TrimStart().StartsWith("Spline ")));
        }

        /// <summary>
        /// From span measurement, W3 = 16.2 reads back xn1 = (16.2/(2·cos 20°) − 2.5π − 20·inv 20°)/
        /// (2·tan 20°) = 0.642595; on the same root circle the thicker tooth leaves a root gap under
        /// the 0.76 cap, so the fillet follows the new shift, not the designed 0.320737.
        /// </summary>
        [Fact]
        public void ExternalPair3DFilletFromSpanMeasurementUsesItsShift()
        {
            var p = DesignedPair();
            p.Wk1 = 16.2;
            var pane = new ExternalCylindricalGear3DModelingPaneModel(
                p, new ExternalCylindricalGear3DModelingPaneConfigurations { UseModificationCoefficient = false });

            pane.CalculateRf();

            Assert.Equal(0.642595, p.Xn1, 6);
            Assert.Equal(0.609, p.Rf1, 6);
            Assert.Equal(0.76, p.Rf2, 6);
        }

        [Fact]
        public void ExternalPair3DCheckRejectsAHelixAngleWithStraightTeeth()
        {
            var p = DesignedPair();
            p.Beta = 10;
            var pane = new ExternalCylindricalGear3DModelingPaneModel(p, null);
            var error = Assert.Throws<ArgumentException>(() => pane.CheckParameters());
            Assert.Equal("您的螺旋角不是0，但是旋向选择的是直齿，请修改！", error.Message);
        }
    }
}
