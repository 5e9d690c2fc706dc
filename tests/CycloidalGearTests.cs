using System;
using System.Linq;
using System.Reflection;
using Ixritra.Client.CustomTools.OneToothDifferenceCycloidalGearProfileModification;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models;
using Ixritra.Client.OneToothDifferenceCycloidalGear.OneToothDifferenceCycloidalGearDesign;
using Ixritra.Client.OneToothDifferenceCycloidalGear.OneToothDifferenceCycloidalGearPinForceAnalysis;
using Ixritra.Client.ThreeD.OneToothDifferenceCycloidalGear3DModeling;
using Xunit;

namespace Ixritra.Tests
{
    [CollectionDefinition(nameof(CycloidalGearTests), DisableParallelization = true)]
    public class CycloidalGearTestsCollection
    {
    }

    /// <summary>
    /// The one-tooth-difference cycloidal reducer with its default inputs: zp = 26 pins on
    /// rp = 198.7 mm, sleeves rrp = 19 mm, a = 5.96 mm, bc = 24 mm, input torque 190980 N·mm.
    /// K1 = a zp / rp = 0.779869, K2 = rp sin(π/26) / rrp = 1.260560. Without a licence the
    /// parameters zero CN, JN, the modifications and DeltaW, so the disc is unmodified. The
    /// settings file is missing (fresh user folder): the settings' defaults apply (σWP 1000 MPa,
    /// DSW coefficient 0.8).
    /// </summary>
    [Collection(nameof(CycloidalGearTests))]
    public class CycloidalGearTests : UserDataTests
    {
        private const double K1 = 0.7798691494715653;

        /// <summary>
        /// Runs one of the design model's steps as its view model's command does (they are
        /// internal to the client).
        /// </summary>
        private static void Run(OneToothDifferenceCycloidalGearDesignPaneModel model, string step)
        {
            typeof(OneToothDifferenceCycloidalGearDesignPaneModel).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(model, null);
        }

        /// <summary>
        /// The design pane's calculation with torque input and A, RRP given.
        /// </summary>
        private static OneToothDifferenceCycloidalGearDesignPaneModel Design()
        {
            var model = new OneToothDifferenceCycloidalGearDesignPaneModel(new OneToothDifferenceCycloidalGearParameters()) { Option0 = 1, Option1 = 1 };
            Run(model, "CalculateParameters");
            return model;
        }

        [Fact]
        public void DesignGivesTheGeometryAndStrengthOfTheReducer()
        {
            var p = Design().Parameters;

            Assert.Equal(K1, p.K1, 10);
            Assert.Equal(1.2605599, p.K2, 6);
            Assert.Equal(2 * Math.PI * 5.96, p.Pitch, 10);
            Assert.Equal(5.96 * 26, p.RPPrime, 10);
            Assert.Equal(5.96 * 25, p.RCPrime, 10);
            Assert.Equal(198.7 + 5.96 - 19, p.RAC, 10);
            Assert.Equal(198.7 - 5.96 - 19, p.RFC, 10);
            Assert.Equal(198.7 * 25 / 26, p.RC, 10);
            // Pins 1..12 lie on the loaded half (0 < φ < π) and all of them carry load.
            Assert.Equal(12, p.K);
            Assert.Equal(12, p.EngagementTeethCount);
            Assert.Equal(190980.0 * 25, p.OutputTorque, 6);
            // K1 ≥ (zp − 2)/(2 zp − 1): |ρ0|min = rp √(27 (1 − K1²)(zp − 1)/(zp + 1)³) at
            // cos φ = ((2 zp − 1) K1² − (zp − 2)) / (K1 (zp + 1)).
            Assert.Equal(23.0323685, p.MinRho0, 5);
            Assert.Equal(70.5311804, p.PhiRho0, 6);
            Assert.Equal(0.65, p.MinK1);
            Assert.Equal(0.9, p.MaxK1);
            Assert.Equal(1.25, p.MinK2);
            Assert.Equal(2.0, p.MaxK2);
            // Unmodified disc: Fi = F li / rc' with li = rc' sin φi / √S; 0.55 T = Σ Fi li gives
            // F = 0.55·4774500·149 / Σ li² and the largest pin force F·max(li)/rc' = 2711.0823 N.
            Assert.Equal(2711.0823, p.MaxF, 3);
            Assert.Equal(0, p.CheckResultOfCn);
            Assert.Equal(0, p.CheckResultOfJn);
            Assert.True(p.MaxSigmaH > 0 && p.SigmaF > 0 && p.ThetaOfPin > 0);
        }

        [Fact]
        public void DesignSizesAndChecksTheOutputMechanism()
        {
            var p = Design().Parameters;

            // d1 = 0.9 rp = 179, Dw = rfc + d1/2 = 263.24; 12 pins: qmax = 4·0.55·T/(12·Dw/2)
            // = 6650.3951 N and dsw from qmax·1.5·bc/(0.1 dsw³) = σWP = 1000 MPa.
            Assert.Equal(12, p.RecommendedZW);
            Assert.Equal(179, p.RecommendedD1);
            Assert.Equal(263.24, p.RecommendedCapitalDW, 10);
            Assert.Equal(13.3777574, p.RecommendedDSW, 6);
            Assert.Equal(13.3777574 / 0.8, p.RecommendedDRW, 5);
            // IT5 of 263.24 mm: 7 (0.45·∛263.24 + 0.001·263.24) µm.
            Assert.Equal(0.0220307, p.RecommendedDeltaW, 6);
            // With DeltaW zeroed every pin of the loaded half carries qmax sin α:
            // Σ q Rw sin α = qmax Rw (¼ + ¾ + 1 + ¾ + ¼) = 0.55 T.
            Assert.Equal(6650.3951, p.MaxQ, 3);
            Assert.Equal(5, p.PinCountUnderForce);
            Assert.Equal(1000, p.SigmaW, 6);
            Assert.Equal((p.CapitalDW - p.D1 - p.DW) / 2, p.Delta1, 10);
            Assert.Equal(p.CapitalDW * Math.Sin(Math.PI / 12) - p.DW, p.Delta2, 10);
        }

        [Fact]
        public void OneClickRecommendationStaysInTheRecommendedRanges()
        {
            // Pin diameter dsp = 2·0.78·rrp (the settings' default), as the default design has
            // (29.6 = 2·0.78·19).
            var model = new OneToothDifferenceCycloidalGearDesignPaneModel(new OneToothDifferenceCycloidalGearParameters()) { Option0 = 0, Option1 = 0 };

            Run(model, "CalculateParametersWithOneClick");

            var p = model.Parameters;
            // T = 9549000·30/1500 = 190980 N·mm, i = 25: rp = 1.075 ∛(25 T) = 181.0 (0.1 mm),
            // bc = 0.12 rp = 21.7.
            Assert.Equal(26, p.ZP);
            Assert.Equal(181.0, p.RP, 10);
            Assert.Equal(21.7, p.BC, 10);
            // Within the ranges for 26 pins, but for the rounding of a and rrp to 0.1 mm.
            Assert.InRange(p.K1, p.MinK1 - 0.01, p.MaxK1 + 0.01);
            Assert.InRange(p.K2, p.MinK2 - 0.01, p.MaxK2 + 0.01);
            Assert.True(p.RRP < p.MinRho0);
            Assert.True(p.SigmaF <= p.SigmaFP);
            Assert.Equal(2 * 0.78 * p.RRP, p.DSP, 1);
        }

        [Fact]
        public void EnteringK1K2AndZpKeepsARrpAndZcInStep()
        {
            var model = new OneToothDifferenceCycloidalGearDesignPaneModel(new OneToothDifferenceCycloidalGearParameters());
            var p = model.Parameters;

            p.K1 = 0.8;
            p.K2 = 1.5;
            p.ZP = 30;

            Assert.Equal(Math.Round(0.8 * 198.7 / 26, 4), p.A, 10);
            Assert.Equal(Math.Round(198.7 * Math.Sin(Math.PI / 26) / 1.5, 4), p.RRP, 10);
            Assert.Equal(29, p.ZC);
        }

        [Fact]
        public void ForceAnalysisGivesTheClearanceDeformationAndForceOfEachPin()
        {
            var p = Design().Parameters;

            // The dialog's loop: pins 0 .. zp/2 under the input torque times zc.
            var pins = Enumerable.Range(0, 26 / 2 + 1).Select(i =>
            {
                Algorithm.CycloidalWheelFCalculation(i, p.InputTorque * p.ZC, p.A, p.ZP, p.ZC, p.RP, 0.3, 206000, p.RRP, p.BC, p.DSP, p.DeltaRRP, p.DeltaRP,
                    out var phi, out var deltaI, out var deltaPhi, out var fi);
                return (phi, deltaI, deltaPhi, fi);
            }).ToList();

            // Zeroed by the licence gate: the unmodified disc touches every loaded pin.
            Assert.All(pins, x => Assert.Equal(0, x.deltaPhi, 12));
            Assert.Equal(p.MaxF, pins.Max(x => x.fi), 6);
            Assert.Equal(Math.PI, pins[13].phi, 12);
            Assert.Equal(0, pins[0].fi);
            Assert.Equal(0, pins[13].fi);

            // An equidistant modification Δrrp = 0.2 leaves Δ(φ) = Δrrp (1 − sin φ / √S): none at
            // cos φ = K1 (38.8°) and more towards the ends, where the pins stop carrying (pin 1 at
            // 13.8°).
            Algorithm.CycloidalWheelFCalculation(1, p.InputTorque * p.ZC, p.A, p.ZP, p.ZC, p.RP, 0.3, 206000, p.RRP, p.BC, p.DSP, 0.2, 0,
                out var phi1, out _, out var clearance1, out var force1);
            double s = 1 + K1 * K1 - 2 * K1 * Math.Cos(phi1);
            Assert.Equal(0.2 * (1 - Math.Sin(phi1) / Math.Sqrt(s)), clearance1, 9);
            Assert.Equal(0, force1);
        }

        [Fact]
        public void PinForceAnalysisGivesTheForceOfEachOutputPin()
        {
            var p = Design().Parameters;
            var model = new OneToothDifferenceCycloidalGearPinForceAnalysisDialogModel(p);

            var rows = model.Calculate();

            // zw = 12: pins 0 .. 6 at 30° steps; without clearance q = qmax sin α.
            Assert.Equal(7, rows.Count);
            Assert.Equal(7, model.DeltaICurve.Points.Count);
            Assert.Equal(90, rows[3].Phi, 10);
            Assert.Equal(p.MaxQ, rows[3].Fi, 6);
            Assert.Equal(p.MaxQ / 2, rows[1].Fi, 6);
            Assert.Equal(0, rows[0].Fi, 9);
            Assert.Equal(rows[3].DeltaI / 2, rows[1].DeltaI, 9);
        }

        [Fact]
        public void PinForceRowsCarryTheTorqueWhenNoOutputPinSitsAt90Degrees()
        {
            var model = new OneToothDifferenceCycloidalGearDesignPaneModel(new OneToothDifferenceCycloidalGearParameters()) { Option0 = 1, Option1 = 1 };
            var p = model.Parameters;
            p.ZP = 12;
            p.RP = 60;
            p.A = 2;
            p.RRP = 5;
            p.DSP = 7.8;
            p.BC = 10;
            p.InputTorque = 220000;
            Run(model, "CalculateParameters");

            var rows = new OneToothDifferenceCycloidalGearPinForceAnalysisDialogModel(p).Calculate();

            // zw = 10: pins at 36° steps, none at 90°; one disc's share 0.55·220000·11 = 1331000 N·mm
            // = Σ Q Rw sin α.
            Assert.Equal(10, p.ZW);
            Assert.Equal(0.55 * p.OutputTorque, rows.Sum(x => x.Fi * p.CapitalDW / 2 * Math.Sin(x.Phi * Math.PI / 180)), 3);
        }

        [Fact]
        public void OneClickRecommendationForANewPinCountIgnoresThePreviousPinDiameter()
        {
            // The fresh pane holds the zp 26 sample (DSP 29.6); P 0.75 kW at 1500 r/min, i = 11
            // gives zp 12 and rp 40.3. CN and JN are zeroed by the edition gate.
            var model = new OneToothDifferenceCycloidalGearDesignPaneModel(new OneToothDifferenceCycloidalGearParameters()) { Option0 = 0, Option1 = 0 };
            var p = model.Parameters;
            p.InputPower = 0.75;
            p.Ratio = 11;
            p.CN = 0.05;
            p.JN = 3;

            Run(model, "CalculateParametersWithOneClick");

            Assert.Equal(12, p.ZP);
            Assert.Equal(40.3, p.RP, 10);
            Assert.All(new[] { p.A, p.K1, p.K2, p.RRP, p.DSP }, x => Assert.True(double.IsFinite(x) && x > 0));
            Assert.True(p.RRP < p.MinRho0);
        }

        [Fact]
        public void ProfileModificationAnalysesTheTheoreticalRecommendedAndSelfDefinedSolutions()
        {
            var model = new OneToothDifferenceCycloidalGearProfileModificationPaneModel(new OneToothDifferenceCycloidalGearParameters());
            var set = model.ProfileModificationDataSet;
            set.FirstSelfDefinedSolution.IsEnabled = true;
            set.FirstSelfDefinedSolution.DeltaRRP = 0.149;

            model.CalculateRecommendedSolutions();

            Assert.False(model.Parameters.HasError);
            // Pure equidistant modification: the backlash is Δrrp / (a zc) = 0.149/149 = 0.001 rad
            // = 3.4377′, the root clearance Δrrp; the wanted JN and CN are 0 (licence gate).
            Assert.Equal(0.001 * 180 / Math.PI * 60, set.FirstSelfDefinedSolution.JNError, 3);
            Assert.Equal(-0.149, set.FirstSelfDefinedSolution.CNError, 10);
            Assert.Equal(0, set.RecommendedSolution.DeltaRRP, 12);
            Assert.Equal(0, set.TheoreticalSolution.CNError, 12);
            // The unmodified disc touches all along the loaded half.
            Assert.Equal(0.1, set.ErrorAnalysisStartPoint, 10);
            Assert.Equal(179.9, set.ErrorAnalysisEndPoint, 10);
            Assert.Equal(100, set.FirstSelfDefinedSolution.ToothCurve.Count);
            Assert.Equal(100, ((OxyPlot.Series.LineSeries)set.ToothCurvePlotModel.Series[2]).Points.Count);
            // At φ = 0 (the root, on x) the modified tooth lies Δrrp lower.
            Assert.Equal(-0.149, set.FirstSelfDefinedSolution.ToothCurveError[0].Y, 2);
            Assert.Equal(0, set.TheoreticalSolution.ToothCurveError[0].Y, 9);
        }

        [Fact]
        public void CycloidalGearIsBuiltAndExportedAsStep()
        {
            var parameters = Design().Parameters;
            var model = ThreeDModels.Build(parameters);

            var step = ThreeDModels.Export(model, "OneToothDifferenceCycloidalGearStpout");

            // The disc (extruded profile less bore and zw holes), zw output pins and zp pins.
            Assert.Contains(step, x => x.TrimStart().StartsWith("Extrude"));
            Assert.Equal(parameters.ZW + parameters.ZP, step.Count(x => x.TrimStart().StartsWith("Cylinder")));
            // The output pins have the shaft diameter dw; the holes around them are drw.
            Assert.Equal(parameters.ZW, step.Count(x => x.TrimStart().StartsWith(FormattableString.Invariant($"Cylinder args=[{0.5 * parameters.DW:0.######}, "))));
            Assert.Equal(parameters.ZW, step.Count(x => x.TrimStart().StartsWith(FormattableString.Invariant($"Circle args=[{0.5 * parameters.DRW:0.######}]"))));
        }

        [Fact]
        public void CheckBeforeModellingRefusesAnEccentricityOutOfRange()
        {
            var parameters = new OneToothDifferenceCycloidalGearParameters { A = 0.5 };
            var model = new OneToothDifferenceCycloidalGear3DModelingPaneModel(parameters);

            var (errors, _) = model.CheckParameters();

            // K1 = 0.5·26/198.7 = 0.065 < half the smallest recommended 0.65.
            Assert.Contains("中心距过小，请重新选择适当的中心距。", errors);
            Assert.DoesNotContain(new OneToothDifferenceCycloidalGear3DModelingPaneModel(new OneToothDifferenceCycloidalGearParameters()).CheckParameters().criticalErrors,
                x => x.Contains("中心距"));
        }

        [Fact]
        public void DesignReportIsExportedToXlsAndPdf()
        {
            var p = Design().Parameters;

            var (sheet, pdf) = Reports.Export(p, "OneToothDifferenceCycloidalGearParameters_Design");

            Assert.Equal(26, Reports.Value(sheet, "针齿数 zp").NumericCellValue);
            Assert.Equal(Math.Round(K1, 4), Reports.Value(sheet, "短幅系数 K1").NumericCellValue, 10);
            Assert.Equal("GCr15", Reports.Value(sheet, "摆线轮材料").StringCellValue);
            Reports.AssertFilled(sheet);
            Assert.Equal(2, Reports.PageCount(pdf));
        }

        /// <summary>
        /// The report's recalculation keeps the pane's count of output pins under force, not the
        /// engaged pin-wheel teeth (14 for this gear).
        /// </summary>
        [Fact]
        public void DesignReportShowsTheOutputPinsUnderForceOfThePane()
        {
            var model = new OneToothDifferenceCycloidalGearDesignPaneModel(new OneToothDifferenceCycloidalGearParameters()) { Option0 = 1, Option1 = 1 };
            var p = model.Parameters;
            p.ZP = 30;
            p.RP = 90;
            p.A = 1.5;
            p.RRP = 4;
            p.BC = 12;
            p.DSP = 6.24;
            p.InputTorque = 8000;
            Run(model, "CalculateParameters");
            Assert.Equal(5, p.PinCountUnderForce);

            var (sheet, _) = Reports.Export(p, "OneToothDifferenceCycloidalGearParameters_Design");

            Assert.Equal(5, Reports.Value(sheet, "受力销轴数").NumericCellValue);
            Assert.Equal(5, p.PinCountUnderForce);
        }

        [Theory]
        [InlineData(11, 0.42, 0.55, 2.85, 3.85)]
        [InlineData(12, 0.48, 0.74, 2.0, 2.8)]
        [InlineData(36, 0.75, 0.9, 1.0, 1.6)]
        [InlineData(88, 0.8, 0.9, 0.99, 1.5)]
        public void RecommendedK1K2RangesFollowThePinCount(int zp, double k1Min, double k1Max, double k2Min, double k2Max)
        {
            Algorithm.CycloidalWheelK1K2(zp - 1, zp, out var k1MaxOut, out var k2MaxOut, out var k1MinOut, out var k2MinOut);

            Assert.Equal((k1Min, k1Max, k2Min, k2Max), (k1MinOut, k1MaxOut, k2MinOut, k2MaxOut));
        }

        [Fact]
        public void ModificationForAWantedClearanceAndBacklash()
        {
            // cn = Δrrp − Δrp = 0.15 and jn a zc = Δrrp − Δrp √(1 − K1²) with jn = 0.31′:
            // Δrp = (jn a zc − cn)/(1 − √(1 − K1²)) = −0.365088, Δrrp = −0.215088 (negative
            // equidistant and shift).
            Algorithm.CycloidalWheelShapeCalculate(198.7, 26, 25, 5.96, 19, 0.31 / 60 * Math.PI / 180, 0.15, out var deltaRrp, out var deltaRp, out var feic, out var result);

            Assert.Equal(0, result);
            Assert.Equal(-0.365088, deltaRp, 6);
            Assert.Equal(-0.215088, deltaRrp, 6);
            Assert.InRange(feic, 0, 0.31 / 60 * Math.PI / 180 + 1e-9);

            // The check gives back the root clearance.
            Algorithm.CycloidalWheelReShapeCalculate(0, 198.7, 26, 25, 5.96, 19, out var cn, deltaRrp, deltaRp, out var backlash, out _, out _, out _, out _, out _, out _, out var found);
            Assert.Equal(0, found);
            Assert.Equal(0.15, cn, 12);
            Assert.Equal(feic, backlash, 12);
        }

        [Fact]
        public void ModificationIsRefusedForACurtateRatioOfOneOrMore()
        {
            // a zp / rp = 8·26/198.7 > 1: no curtate cycloid.
            Algorithm.CycloidalWheelShapeCalculate(198.7, 26, 25, 8, 19, 0, 0.15, out _, out _, out _, out var result);
            Algorithm.CycloidalWheelReShapeCalculate(0, 198.7, 26, 25, 8, 19, out _, 0, 0, out _, out _, out _, out _, out _, out _, out _, out var found);

            Assert.Equal(-1, result);
            Assert.Equal(-1, found);
        }

        [Fact]
        public void ProfileRunsFromTheRootToTheTipCircle()
        {
            Algorithm.CycloidalWheelShapePointValue(198.7, 0, 19, 0, 5.96, 26, 0, 25, 0, out var x0, out var y0);
            Algorithm.CycloidalWheelShapePointValue(198.7, 0, 19, 0, 5.96, 26, Math.PI, 25, 0, out var x1, out var y1);

            Assert.Equal(198.7 - 5.96 - 19, x0, 10);
            Assert.Equal(0, y0, 10);
            Assert.Equal(198.7 + 5.96 - 19, Math.Sqrt(x1 * x1 + y1 * y1), 10);
        }
    }
}
