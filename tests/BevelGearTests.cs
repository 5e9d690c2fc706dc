using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Ixritra.Client.BevelGear.EqualPitchBevelGear;
using Ixritra.Client.BevelGear.GleasonSpiralBevelGear;
using Ixritra.Client.BevelGear.HelicalBevelGear;
using Ixritra.Client.BevelGear.StraightBevelGear;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Xunit;

namespace Ixritra.Tests
{
    /// <summary>
    /// The four bevel gear panes through their models and view models. The pair is the panes'
    /// default one: z1 = 13, z2 = 53, me = 2, shaft angle 90°, least normal backlash 0.3, 1000 rpm.
    /// Worked by hand: tan δ1 = 13/53, δ1 = 13.7816°; Re = √(13² + 53²) = 54.5711; the design face
    /// width 0.3 Re = 16.4; Rm = 46.3711, mm = 2 Rm / Re = 1.69947.
    /// </summary>
    public class BevelGearTests
    {
        private const double Re = 54.5711;
        private const double Rm = Re - 16.4 / 2;

        private static double Sind(double degrees) => Math.Sin(degrees * Math.PI / 180);

        /// <summary>
        /// Straight pair: x1 = 0.46 (1 - 1/u²) = 0.46 × (1 - 13²/53²) = 0.43; addenda (1 ± 0.43) × 2;
        /// equal clearance: tip cone δa1 = δ1 + atan(hf2 / Re) = 13.7816 + atan(3.26 / 54.5711) =
        /// 17.2003°.
        /// The least normal backlash falls at the inner end: jtS = 0.3 / cos 20° = 0.31925. Mean
        /// pitch line speed π × 22.09 mm × 1000 / 60000 = 1.16 m/s gives grade 9; ISO 17485 at
        /// grade 9 (factor √2⁵ = 5.65685): dT1 = 13 × 1.69947 + 2 (ham1 - (ham1 + ham2)/2) cos δ1
        /// = 23.513 (ham = ha Rm/Re), with mmn = 1.69947: fpt1 = (0.003 dT + 0.3 mmn + 5) × 5.65685
        /// = 31.57 → 32 µm, Fp1 = (0.025 dT + 0.3 mmn + 19) × 5.65685 = 113.7 → 114 µm,
        /// Fr1 = 0.8 Fp1 = 91 µm;
        /// GB/T 11365 contact pattern for grades 8~9: 40~70 % of the depth, 35~65 % of the length.
        /// </summary>
        [Fact]
        public void StraightBevelGearPairIsCalculatedRecalculatedAndGraded()
        {
            var model = new StraightBevelGearPaneModel(new StraightBevelGearParameters());
            var p = model.Parameters;

            model.Calculate();

            Assert.Equal(0, p.Beta);
            Assert.Equal(16.4, p.B, 6);
            Assert.Equal(0.43, p.X1, 6);
            Assert.Equal(2.86, p.Ha1, 6);
            Assert.Equal(1.14, p.Ha2, 6);
            Assert.Equal(Re, p.Re, 4);
            Assert.Equal(1.69947, p.MM, 5);
            Assert.Equal(13.7816, p.Theta1, 4);
            Assert.Equal(90 - 13.7816, p.Theta2, 4);
            Assert.Equal(17.2003, p.ThetaA1, 4);
            Assert.Equal(0.3 / Math.Cos(20 * Math.PI / 180), p.JtS, 5);
            Assert.Equal(p.JtS * Re / (Re - 16.4), p.JtE, 6);
            Assert.True(p.UndercutE1 > 0 && p.SnaE1 > 0 && p.EpsilonAlphaM > 1);
            Assert.Equal(BevelGearAccuracyGrades.Q9, p.Q);
            Assert.Equal(32, p.Fpt1);
            Assert.Equal(114, p.Fp1);
            Assert.Equal(91, p.Fr1);
            Assert.Equal(XaOptions.Second, p.Xa1);
            Assert.Equal(XbOptions.Second, p.Xb2);

            // Recalculating after an edit keeps the edited shift and face width: 0.05 more
            // tangential shift thickens gear 1 by 0.05 me = 0.1 mm and thins gear 2 as much.
            var stE1 = p.StE1;
            var stE2 = p.StE2;
            p.Xt1 += 0.05;
            model.Recalculate();
            Assert.Equal(stE1 + 0.1, p.StE1, 6);
            Assert.Equal(stE2 - 0.1, p.StE2, 6);
            // A narrower face moves the inner end out: ds1 = me z1 (Re - b) / Re.
            p.B = 15;
            model.Recalculate();
            Assert.Equal(15, p.B);
            Assert.Equal(2 * 13 * (Re - 15) / Re, p.DS1, 4);

            // Choosing another grade refills the tolerances: grade 6 is a factor √2⁻³ smaller.
            var fp1 = p.Fp1;
            p.Q = BevelGearAccuracyGrades.Q6;
            Assert.InRange(p.Fp1, fp1 / Math.Pow(2, 1.5) - 1, fp1 / Math.Pow(2, 1.5) + 1);
            Assert.Equal(XaOptions.Third, p.Xa1);
        }

        /// <summary>
        /// Helical pair: the design picks the outer helix angle for a face contact ratio
        /// b tan βm / (π mm) of 1 at the mean point, tan βm = π × 1.69947 / 16.4 = 0.32555,
        /// βm = 18.03°, sin βe = Rm sin βm / Re, βe = 15.26° → 15°; the straight tooth trace keeps
        /// r sin β constant, so βm = asin(Re sin 15° / Rm) = 17.73°.
        /// </summary>
        [Fact]
        public void HelicalBevelGearPairGetsItsHelixAngle()
        {
            var model = new HelicalBevelGearPaneModel(new HelicalBevelGearParameters());
            var p = model.Parameters;

            model.Calculate();

            Assert.Equal(15, p.Beta);
            Assert.Equal(Math.Asin(Re * Sind(15) / Rm) * 180 / Math.PI, p.BetaM, 3);
            Assert.Equal(Math.Asin(Re * Sind(15) / (Re - 16.4)) * 180 / Math.PI, p.BetaS, 3);
            Assert.Equal(0.43, p.X1, 6);
            Assert.Equal(BevelGearAccuracyGrades.Q9, p.Q);
            Assert.Equal("齿轮参数几何校核未发现问题点。", new HelicalBevelGearParameters().Conclusion);
        }

        /// <summary>
        /// Gleason pair (ha* 0.85, hf* 1.038, βm 35°): x1 = 0.46 × 0.85 × (1 - 13²/53²) = 0.37;
        /// the cutter nearest 2 Rm = 92.7 mm is 88.9 mm (3.5"); the arc of radius rc = 44.45 gives
        /// sin βe = (Re² - Rm² + 2 Rm rc sin 35°) / (2 Re rc) = 0.6580, βe = 41.15° (ISO 23509);
        /// whole depth (0.85 + 1.038) × 2 = 3.776.
        /// </summary>
        [Fact]
        public void GleasonSpiralBevelGearPairGetsCutterAndSpiralAngles()
        {
            var model = new GleasonSpiralBevelGearPaneModel(new GleasonSpiralBevelGearParameters());
            var p = model.Parameters;

            model.Calculate();

            Assert.Equal(35, p.Beta);
            Assert.Equal(CutterDiameterOptions.Option4, p.D0);
            Assert.Equal(0.37, p.X1, 6);
            Assert.Equal(3.776, p.H, 6);
            double rc = 88.9 / 2;
            double sinBetaE = (Re * Re - Rm * Rm + 2 * Rm * rc * Sind(35)) / (2 * Re * rc);
            Assert.Equal(Math.Asin(sinBetaE) * 180 / Math.PI, p.BetaE, 3);
            Assert.True(p.BetaS < p.Beta && p.Beta < p.BetaE);
            Assert.Equal(BevelGearAccuracyGrades.Q9, p.Q);

            // A larger cutter bends the trace less: the outer spiral angle falls.
            var betaE = p.BetaE;
            p.D0 = CutterDiameterOptions.Option6;
            model.Recalculate();
            Assert.True(p.BetaE < betaE);
        }

        /// <summary>
        /// Equal-pitch pair: the Archimedean spiral trace (tan β / R constant) spaces neighbouring
        /// teeth of the crown gear (zc = 2 Re / me = 54.5711 teeth) evenly along a generatrix,
        /// P1 = 2π Rm / (zc tan 35°) = 7.6249 mm.
        /// </summary>
        [Fact]
        public void EqualPitchBevelGearPairGetsItsPitch()
        {
            var model = new EqualPitchBevelGearPaneModel(new EqualPitchBevelGearParameters());
            var p = model.Parameters;

            model.Calculate();

            Assert.Equal(35, p.Beta);
            Assert.Equal(0.43, p.X1, 6);
            Assert.Equal(2 * Math.PI * Rm / (2 * Re / 2 * Math.Tan(35 * Math.PI / 180)), p.P1, 4);
            Assert.Equal(BevelGearAccuracyGrades.Q9, p.Q);
        }

        /// <summary>
        /// Each pane hands its own parameters to the force analysis pane and to the 3D pane. The
        /// commands stay locked while the licence server refuses; the code behind them runs.
        /// </summary>
        [Fact]
        public void EachPaneOpensForceAnalysisAnd3DModellingWithItsParameters()
        {
            var viewModels = new object[]
            {
                new StraightBevelGearPaneViewModel(new StraightBevelGearParameters()),
                new HelicalBevelGearPaneViewModel(new HelicalBevelGearParameters()),
                new GleasonSpiralBevelGearPaneViewModel(new GleasonSpiralBevelGearParameters()),
                new EqualPitchBevelGearPaneViewModel(new EqualPitchBevelGearParameters()),
            };
            var opened = new List<(string, object, IParameters)>();
            EventHandler<IParameters> on3D = (s, e) => opened.Add(("3D", s, e));
            EventHandler<IParameters> onForce = (s, e) => opened.Add(("Force", s, e));
            Events.Open3DModelingPaneEvent += on3D;
            Events.OpenBevelGearForceAnalysisPaneEvent += onForce;
            try
            {
                foreach (var vm in viewModels)
                {
                    Assert.False(Command(vm, "CalculateCommand").CanExecute(null));
                    Assert.False(Command(vm, "Open3DModelingPaneCommand").CanExecute(null));
                    Assert.False(Command(vm, "OpenBevelGearForceAnalysisPaneCommand").CanExecute(null));
                    Invoke(vm, "Open3DModelingPane");
                    Invoke(vm, "OpenBevelGearForceAnalysisPane");
                }
            }
            finally
            {
                Events.Open3DModelingPaneEvent -= on3D;
                Events.OpenBevelGearForceAnalysisPaneEvent -= onForce;
            }

            foreach (var vm in viewModels)
            {
                var parameters = (IParameters)ModelOf(vm).GetType().GetProperty("Parameters").GetValue(ModelOf(vm));
                Assert.Contains(("3D", vm, parameters), opened);
                Assert.Contains(("Force", vm, parameters), opened);
                Assert.IsAssignableFrom<IBevelGearForceAnalysis>(parameters);
            }

            // Recalculation needs no connection in the straight and helical panes only.
            Assert.True(Command(viewModels[0], "RecalculateCommand").CanExecute(null));
            Assert.True(Command(viewModels[1], "RecalculateCommand").CanExecute(null));
            Assert.False(Command(viewModels[2], "RecalculateCommand").CanExecute(null));
            Assert.False(Command(viewModels[3], "RecalculateCommand").CanExecute(null));
        }

        /// <summary>
        /// The four pairs as the 3D pane builds them from their parameters, exported as STEP: the
        /// export holds both gears, 13 + 53 tooth spaces.
        /// </summary>
        [Theory]
        [InlineData(typeof(StraightBevelGearParameters))]
        [InlineData(typeof(HelicalBevelGearParameters))]
        [InlineData(typeof(GleasonSpiralBevelGearParameters))]
        [InlineData(typeof(EqualPitchBevelGearParameters))]
        public void BevelGear3DModelIsBuiltAndExportedAsStep(Type type)
        {
            var parameters = (IParameters)Activator.CreateInstance(type);

            var model = ThreeDModels.Build(parameters);
            var step = ThreeDModels.Export(model, "BevelGearStpout");

            // Each tooth space is split out of the turned blank of its gear by a cutter bounded
            // by the two flank surfaces.
            Assert.Equal(13 + 53, step.Count(x => x.TrimStart().StartsWith("Split")));
            Assert.Equal(2 * (13 + 53), step.Count(x => x.TrimStart().StartsWith("Surface")));
        }

        /// <summary>
        /// Each pane's report, from its template, as xls and pdf; the outer cone distance lands
        /// in its cell as a number.
        /// </summary>
        [Fact]
        public void ReportsAreExportedAsXlsAndPdf()
        {
            var reports = new IReport[]
            {
                new StraightBevelGearParameters(), new HelicalBevelGearParameters(),
                new GleasonSpiralBevelGearParameters(), new EqualPitchBevelGearParameters(),
            };
            foreach (var report in reports)
            {
                var (sheet, pdf) = Reports.Export(report);

                Assert.Equal(Re, Reports.Value(sheet, "外锥距 Re (mm)").NumericCellValue, 4);
                if (report is EqualPitchBevelGearParameters equalPitch)
                {
                    // The equal-pitch pane's mean spiral angle is its Beta.
                    Assert.Equal(equalPitch.Beta, Reports.Value(sheet, "中点螺旋角 βm (°)").NumericCellValue, 4);
                }
                Reports.AssertFilled(sheet);
                Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
            }
        }

        /// <summary>
        /// No backlash gives a zero transverse backlash at every section, which the check
        /// reports; an 8-tooth pinion without profile shift is undercut
        /// (virtual gear 8 / cos δ1 teeth, margin rv sin²αt - (hf - c) &lt; 0).
        /// </summary>
        [Fact]
        public void CheckReportsMissingBacklashAndUndercut()
        {
            var p = new StraightBevelGearParameters { MinJn = 0 };
            p.CalculateReportParameters();
            Assert.Equal(0, p.JtM);
            Assert.Contains("侧隙小于等于0", p.Conclusion);

            p = new StraightBevelGearParameters { MinJn = 0.3, Z1 = 8, Z2 = 40, X1 = 0, Xt1 = 0 };
            p.CalculateReportParameters();
            Assert.True(p.UndercutE1 < 0);
            Assert.Contains("主动轮大端存在根切的可能", p.Conclusion);
        }

        /// <summary>
        /// The cutter must be one of the standard ones; another value is ignored.
        /// </summary>
        [Fact]
        public void GleasonCutterOutsideTheStandardOnesIsIgnored()
        {
            var p = new GleasonSpiralBevelGearParameters();

            p.D0 = (CutterDiameterOptions)12;

            Assert.Equal(CutterDiameterOptions.Option4, p.D0);
        }

        private static System.Windows.Input.ICommand Command(object vm, string name) =>
            (System.Windows.Input.ICommand)vm.GetType().GetProperty(name).GetValue(vm);

        private static object ModelOf(object vm) => vm.GetType().GetProperty("Model").GetValue(vm);

        private static void Invoke(object vm, string method) =>
            vm.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(vm, new object[] { null });
    }
}
