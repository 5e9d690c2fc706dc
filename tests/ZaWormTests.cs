using System;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;
using Ixritra.Client.ThreeD.ThreeDView;
using Ixritra.Client.ThreeD.ZaWormWithHelicalGear3DModeling;
using Ixritra.Client.ZaWormWithHelicalGear.CalculateHelicalBevelGearByZaWorm;
using Ixritra.Client.ZaWormWithHelicalGear.CalculateTeethNumber;
using Ixritra.Client.ZaWormWithHelicalGear.ZaWormWithHelicalGearCheck;
using Ixritra.Client.ZaWormWithHelicalGear.ZaWormWithHelicalGearDesign;
using Xunit;

namespace Ixritra.Tests
{
    /// <summary>
    /// The ZA worm with helical gear panes through their models, worked by hand for the sample pair
    /// of the parameters class: z1 = 1, z2 = 27, a' = 16.6, beta = 9.97°, n1 = 5000 rpm. The worm
    /// lead angle is the gear helix angle, mx = mn/cos(beta), tan(alphax) = tan(20°)/cos(beta), and
    /// the worm is a rack rolling on the gear reference circle. Results are rounded to four
    /// decimals, so the tests run in the calculation accuracy collection.
    /// </summary>
    [Collection(CalculationAccuracyCollection.Name)]
    public class ZaWormTests
    {
        /// <summary>
        /// q = 1/tan 9.97° = 5.6892, mx = 33.2/(5.6892 + 27) = 1.01565, mn = mx·cos beta = 1.0003
        /// → standard 1; d1 = 1/sin 9.97° = 5.7759 (beta stays 9.97°), d2 = 27/cos beta = 27.4140,
        /// x2 = (16.6 − (5.7759 + 27.4140)/2)/1 = 0.00505; jn = 2(0.06 + 0.0005·16.6 + 0.03)/3 =
        /// 0.0655, taken from the worm: sx1 = π·mx/2 = 1.59488 less jn/(cos 20°·cos beta) = 0.07077,
        /// which is the backlash jt. Tips and roots from ha* 1, hf* 1.25 leave 0.25 clearance. In the
        /// middle plane r2 = 13.707, rb2 = r2·cos 20.2818°: εα = (√(ra2² − rb2²) − r2·sin αt +
        /// ha1'/sin αt)/(π·mt·cos αt) = 1.7614, interference margin r2·sin² αt − ha1' = 0.6521.
        /// vs = π·5.7759·5000/(60000·cos beta) = 1.5353 m/s, fv = 0.04 − 0.0353·0.01 = 0.03965:
        /// η1 = tan γ/tan(γ + ρ) = 0.8103, η2 = tan(γ − ρ)/tan γ = 0.7691. b1 = 2√(r2² − (a −
        /// ra1)²) + π·mn = 13.3955, b2 = 2√(ra1² − (a − ra2)²) = 6.7976; dp1 = π·mx/(2 cos αx) =
        /// 1.7003, M1 = d1 − (π·mx − sx1)/tan αx + dp1(1 + 1/sin αx) = 7.8741. The gear turns at
        /// 185 rpm, 0.27 m/s: grade 9.
        /// </summary>
        [Fact]
        public void DesignFromCentreDistanceGivesTheWormPairGeometry()
        {
            var model = new ZaWormWithHelicalGearDesignPaneModel(new ZaWormWithHelicalGearParameters());

            model.Calculate();

            var p = model.Parameters;
            Assert.Equal(1, p.Mn);
            Assert.Equal(9.97, p.Beta);
            Assert.Equal(0.0655, p.JnStar);
            Assert.Equal(5.7759, p.D1, 4);
            Assert.Equal(1.01533, p.Mx, 5);
            Assert.Equal(27.4140, p.D2, 4);
            Assert.Equal(0.00505, p.X2, 5);
            Assert.Equal(7.7759, p.Da1, 4);
            Assert.Equal(3.2759, p.Df1, 4);
            Assert.Equal(29.4241, p.Da2, 4);
            Assert.Equal(24.9241, p.Df2, 4);
            Assert.Equal(1.5241, p.Sx1Real, 4);
            Assert.Equal(0.0708, p.Jt, 4);
            Assert.Equal(0.25, p.Cn1, 6);
            Assert.Equal(0.25, p.Cn2, 6);
            Assert.Equal(1.7614, p.EpsilonA, 4);
            Assert.Equal(0.6521, p.Interference, 4);
            Assert.Equal(1.5353, p.Vs, 4);
            Assert.Equal(0.8103, p.DrivingEfficiency, 4);
            Assert.Equal(0.7691, p.DrivenEfficiency, 4);
            Assert.Equal(13.3955, p.B1, 4);
            Assert.Equal(6.7976, p.B2, 4);
            Assert.Equal(1.7003, p.Dp1, 4);
            Assert.Equal(7.8741, p.M1, 4);
            Assert.False(p.SelfLocking);
            Assert.Equal(CylindricalGearAccuracyGrades.Q9, p.QualityGrade2);
            Assert.Equal(WormAccuracyGrades.Q9, p.QualityGrade1);
            // GB/T 10089 rows for mx 1 to 3.5 and d1 up to 10, grade 9.
            Assert.Equal(32.0, p.Ff1);
            Assert.Equal(20.0, p.Fpx1);
            Assert.Equal(28.0, p.Fr1);
        }

        /// <summary>
        /// Without a centre distance each z1 from 1 to 10 gets z2 = 27·z1 and no profile shift; for
        /// z1 = 1 the centre distance is (5.7759 + 27.4140)/2 = 16.5949. With a' = 16.6 the module
        /// is found (1 for z1 = 1, x2 0.00505) and only shifts inside (−1, 1) are offered.
        /// </summary>
        [Fact]
        public void TeethNumberDialogListsTheWormPairsForTheRatio()
        {
            var model = new CalculateTeethNumberDialogModel { UseAPrime = false };
            model.InputParameters.U = 27;
            model.InputParameters.Mn = 1;
            model.InputParameters.Beta = 9.97;
            model.InputParameters.APrime = 16.6;

            model.Calculate();

            Assert.Equal(10, model.OutputParametersCollection.Count);
            var first = model.OutputParametersCollection[0];
            Assert.Equal(1, first.Z1);
            Assert.Equal(27, first.Z2);
            Assert.Equal(16.5949, first.B, 4);
            Assert.Equal(0, first.X2);
            Assert.Equal(9.97, first.Beta);
            Assert.Equal(20.2818, first.AlphaX, 4);

            model.UseAPrime = true;
            model.Calculate();

            first = model.OutputParametersCollection[0];
            Assert.Equal(1, first.Mn);
            Assert.Equal(0.00505, first.X2, 5);
            Assert.All(model.OutputParametersCollection, x => Assert.InRange(x.X2, -1, 1));
        }

        /// <summary>
        /// z1 = 2, z2 = 30, beta = 15°: q = 2/tan 15° = 7.4641; a' = 20 asks for mn =
        /// 40/(q + 30)·cos 15° = 1.031, the nearest standard module is 1; a' = 23.27 asks for 1.2 and
        /// gets 1.25: d1 = 2·1.25/sin 15° = 9.6593, mx = 1.29409, tan αx = tan 20°/cos 15°
        /// (20.6469°), x2 = (23.27 − (9.6593 + 30·1.29409)/2)/1.25 = −0.7769.
        /// </summary>
        [Fact]
        public void BaseCalculationTakesTheNearestStandardModule()
        {
            var beta = 15 * Math.PI / 180;
            Algorithm.ZaWormBaseCalculation1(2, 30, 20, out var mn, out _, out _, out _, out _, ref beta);
            Assert.Equal(1, mn);

            beta = 15 * Math.PI / 180;
            Algorithm.ZaWormBaseCalculation1(2, 30, 23.27, out mn, out var mx, out var x2,
                out var d1, out var ax, ref beta);
            Assert.Equal(1.25, mn);
            Assert.Equal(9.6593, d1, 4);
            Assert.Equal(1.29409, mx, 5);
            Assert.Equal(20.6469, ax * 180 / Math.PI, 4);
            Assert.Equal(-0.7769, x2, 4);
        }

        /// <summary>
        /// The sample pair with worm shift x1 = 0.1: sx1 = π·1.015/2 + 2·0.1·tan 20.28° = 1.6683,
        /// q = 5.788/1.015 = 5.7025, d2 = 27/cos 9.97° = 27.4140, d1' = 33.2 − d2 = 5.7860, sa1 = sx1
        /// − 2·tan αx = 0.9293, sc1 = π·mx − sx1 − 2.5·tan αx = 0.5966; gear tip 29.414 and root
        /// 24.914 leave 0.249. The thicker worm jams: jt = π·mt − (sx1 − (d1' − d1)·tan αt) −
        /// π·mt/2 = −0.0742.
        /// </summary>
        [Fact]
        public void CheckOfAThickenedWormShowsNegativeBacklash()
        {
            var parameters = new ZaWormWithHelicalGearParameters { X1 = 0.1 };
            var model = new ZaWormWithHelicalGearCheckPaneModel(parameters)
            {
                Option0 = 0, Option1 = 0, Option2 = 0, Option3 = 0, Option4 = 0, Option5 = 0
            };

            model.Check();

            Assert.Equal(1.6683, parameters.Sx1Real);
            Assert.Equal(5.7025, parameters.Q1, 4);
            Assert.Equal(27.4140, parameters.D2, 4);
            Assert.Equal(5.7860, parameters.D1Prime, 4);
            Assert.Equal(0.9293, parameters.Sa1, 4);
            Assert.Equal(0.5966, parameters.Sc1, 4);
            Assert.Equal(0.249, parameters.Cn1, 6);
            Assert.Equal(0.249, parameters.Cn2, 6);
            Assert.Equal(-0.0742, parameters.Jt, 4);
        }

        [Fact]
        public void CheckRejectsAnUnknownInputOption()
        {
            var model = new ZaWormWithHelicalGearCheckPaneModel(new ZaWormWithHelicalGearParameters())
            {
                Option0 = 3, Option1 = 0, Option2 = 0, Option3 = 0, Option4 = 0, Option5 = 0
            };

            Assert.Throws<ArgumentOutOfRangeException>(() => model.Check());
        }

        /// <summary>
        /// The sample gear (x2 = 0, jn = 0.07) without a centre distance: d1 = 5.7759, a' = (d1 +
        /// d2)/2 = 16.5949, the worm fills the gear space less jn/(cos 20°·cos beta) = 0.07563, and
        /// tip and root keep 0.25 to the gear (ha1 1, hf1 1.25). At a' = 17 the worm works on
        /// d1' = 34 − 27.4140, its thread thickens by (d1' − d1)·tan αt to sx1 = 1.8186 and its tip
        /// grows to 8.586; clearance and backlash stay.
        /// </summary>
        [Fact]
        public void WormIsWorkedOutForAKnownHelicalGear()
        {
            var model = new CalculateHelicalBevelGearByZaWormPaneModel(new ZaWormWithHelicalGearParameters())
            {
                Option0 = 0, Option1 = 0, Option2 = 0, UseAPrime = false
            };

            model.Calculate();

            var p = model.Parameters;
            Assert.Equal(16.5949, p.APrime, 4);
            Assert.Equal(5.7759, p.D1, 4);
            Assert.Equal(1, p.Ha1, 4);
            Assert.Equal(1.25, p.Hf1, 4);
            Assert.Equal(1, p.HaStar1);
            Assert.Equal(0.0756, p.Jt, 4);
            Assert.Equal(0.25, p.Cn1, 6);
            Assert.Equal(0.25, p.Cn2, 6);

            model.UseAPrime = true;
            p.APrime = 17;
            model.Calculate();

            Assert.Equal(17, p.APrime);
            Assert.Equal(1.8186, p.Sx1Real, 4);
            Assert.Equal(8.586, p.Da1, 4);
            Assert.Equal(0.0756, p.Jt, 4);
            Assert.Equal(0.25, p.Cn1, 6);
            Assert.Equal(0.25, p.Cn2, 6);
        }

        /// <summary>
        /// The 3D modelling pane's check of the sample pair: the gear root space is wide enough, so
        /// the root fillet is the basic rack's 0.38·mn; a root above the tip is refused.
        /// </summary>
        [Fact]
        public void ModelingPaneChecksTheGeometryBeforeBuilding()
        {
            var model = new ZaWormWithHelicalGear3DModelingPaneModel(new ZaWormWithHelicalGearParameters())
            {
                Option0 = 0, Option1 = 0, Option3 = 0, Option4 = 0, Option5 = 0
            };

            model.CheckParameters();
            Assert.Equal(0.38, model.Parameters.Rf2);

            model.Option1 = 2;
            model.Parameters.Df1 = 9;
            Assert.Throws<ArgumentException>(() => model.CheckParameters());
        }

        /// <summary>
        /// The sample pair built in the 3D pane and written as STEP: the worm (core cylinder and one
        /// swept thread for z1 = 1) and the gear in one compound.
        /// </summary>
        [Fact]
        public void WormPairIsBuiltAndExportedAsStep()
        {
            var model = ThreeDModels.Build(new ZaWormWithHelicalGearParameters());

            var step = ThreeDModels.Export(model, nameof(ThreeDPaneModel.ZaWormWithHelicalGearStepOut));

            Assert.StartsWith("Compound", step[1]);
            Assert.Contains(step, x => x.TrimStart().StartsWith("Sweep"));
            Assert.Contains(step, x => x.TrimStart().StartsWith("Cylinder"));
        }

        /// <summary>
        /// The templates the panes name: every placeholder is filled, as .xls and as .pdf.
        /// </summary>
        [Theory]
        [InlineData("ZaWormWithHelicalGearParameters_Design")]
        [InlineData("ZaWormWithHelicalGearParameters")]
        public void ReportIsExportedFromTheShippedTemplate(string template)
        {
            var (sheet, pdf) = Reports.Export(new ZaWormWithHelicalGearParameters(), template);

            Reports.AssertFilled(sheet);
            Assert.Equal(27, Reports.Value(sheet, "齿轮齿数 z2").NumericCellValue);
            if (template == "ZaWormWithHelicalGearParameters")
            {
                // The check pane does not set h2.
                Assert.DoesNotContain("齿轮齿高 h2", Reports.Labels(sheet));
            }
            Assert.True(pdf.Length > 0);
        }

        /// <summary>
        /// Pitch line speed π·d·n/60000 of a spur gear z = 20, mn = 2: 1.88 m/s at 900 rpm is grade
        /// 9, 8.38 at 4000 grade 7, 16.8 at 8000 grade 5; helical, 16.8 is grade 6. Ra for mn ≤ 6 at
        /// grade 9 is 3.2 µm, for mn 8 at grade 7 1.6 µm.
        /// </summary>
        [Fact]
        public void RecommendedAccuracyFollowsThePitchLineSpeed()
        {
            Assert.Equal(9, Algorithm.RecommendedGearAccuracy(20, 0, 2, 900, out var ra1, out var ra2));
            Assert.Equal(3.2, ra1);
            Assert.Equal(3.2, ra2);
            Assert.Equal(7, Algorithm.RecommendedGearAccuracy(20, 0, 2, 4000, out _, out _));
            Assert.Equal(5, Algorithm.RecommendedGearAccuracy(20, 0, 2, 8000, out _, out _));
            Assert.Equal(6, Algorithm.RecommendedGearAccuracy(20, 10, 2 * Math.Cos(10 * Math.PI / 180), 8000,
                out _, out _));
            Assert.Equal(7, Algorithm.RecommendedGearAccuracy(20, 0, 8, 800, out ra1, out _));
            Assert.Equal(1.6, ra1);
        }

        /// <summary>
        /// Lead angle 2°, d1 = 20, 100 rpm: vs = 0.1048 m/s, fv = 0.08 − 0.0048/0.15·0.015 =
        /// 0.07952, ρ = 4.547° > γ: the worm drives at 0.3043 and the gear cannot drive it back.
        /// </summary>
        [Fact]
        public void SelfLockingWormHasNoBackDrivingEfficiency()
        {
            Algorithm.ZawormEfficiencyCalculation(100, 20, 20, 2 * Math.PI / 180, out var vs, out var vsp,
                out var eta1, out var eta2);

            Assert.Equal(0.1048, vs, 4);
            Assert.Equal(vs, vsp, 10);
            Assert.Equal(0.3043, eta1, 4);
            Assert.Equal(0, eta2);
        }

        /// <summary>
        /// The commands stay behind the licence check: the module is not available while the
        /// licence server refuses.
        /// </summary>
        [Fact]
        public void CommandsAreLockedWithoutTheModule()
        {
            var design = new ZaWormWithHelicalGearDesignPaneViewModel(new ZaWormWithHelicalGearParameters());
            var check = new ZaWormWithHelicalGearCheckPaneViewModel(new ZaWormWithHelicalGearParameters());
            var byGear = new CalculateHelicalBevelGearByZaWormPaneViewModel(new ZaWormWithHelicalGearParameters());

            Assert.False(design.CalculateCommand.CanExecute(null));
            Assert.False(design.RecalculateCommand.CanExecute(null));
            Assert.False(check.CheckCommand.CanExecute(null));
            Assert.False(byGear.CalculateCommand.CanExecute(null));
            Assert.False(byGear.Open3DModelingPaneCommand.CanExecute(null));
        }
    }
}
