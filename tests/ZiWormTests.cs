using System;
using Ixritra.Client.CommonTools.ZiWormParametersConverter;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;
using Ixritra.Client.ThreeD.ThreeDView;
using Ixritra.Client.ThreeD.ZiWormWithHelicalGear3DModeling;
using Ixritra.Client.ZiWormWithHelicalGear.CalculateHelicalBevelGearByZiWorm;
using Ixritra.Client.ZiWormWithHelicalGear.CalculateTeethNumber;
using Ixritra.Client.ZiWormWithHelicalGear.CalculateZiWormByHelicalBevelGear;
using Xunit;

namespace Ixritra.Tests
{
    /// <summary>
    /// The ZI worm with helical gear panes through their models, worked by hand for the sample pair
    /// of the parameters class: the gear z2 = 27, mn = 1, αn = 20°, beta = 9.97°, x2 = 0, ha2* 1,
    /// hf2* 1.25, a single-start worm, jn = 0.07, n1 = 5000 rpm. The worm lead angle is the gear
    /// helix angle: d1 = 1/sin 9.97° = 5.7759, mx = 1/cos 9.97° = 1.015333, d2 = 27·mx = 27.4140,
    /// tan αx = tan 20°/cos γ (20.2818°). The ZI thread is an involute helicoid: cos γb = cos 20°·
    /// cos γ gives γb = 22.2559°, db1 = d1·tan γ/tan γb = 2.4811, pbn = π·cos 20° = 2.9521, and the
    /// flank lies at pz/(2π)·inv(α), cos α = db1/d, in the axial section. Results are rounded to
    /// four decimals, so the tests run in the calculation accuracy collection.
    /// </summary>
    [Collection(CalculationAccuracyCollection.Name)]
    public class ZiWormTests
    {
        /// <summary>
        /// a' = (d1 + d2)/2 = 16.5949; the thread fills the gear space on d1, sx1 = π·mx/2 =
        /// 1.5949, less jn/(cos 20°·cos γ) = 0.0756: sx1 = 1.5192, which is the backlash jt. Tips and
        /// roots keep 0.25 to the gear. Along the involute helicoid the thread is 0.7590 thick on
        /// the tip 7.7759 and leaves 0.8331 on the root 3.2759 (a straight ZA flank: 0.7802 and
        /// 0.7468). sn1 = sx1·cos γ = 1.4963, x1 = (sn1 − π/2)/(2·tan 20°) = −0.1023; three wires:
        /// dp1 = 1.8, M1 = d1 − (π·mx − sx1)/tan αx + dp1(1 + 1/sin 20°) = 8.3184.
        /// </summary>
        [Fact]
        public void WormIsWorkedOutForAKnownHelicalGear()
        {
            var model = new CalculateHelicalBevelGearByZiWormPaneModel(new ZiWormWithHelicalGearParameters())
            {
                Option0 = 0, Option1 = 0, Option2 = 0
            };

            model.Calculate();

            var p = model.Parameters;
            Assert.Equal(16.5949, p.APrime, 4);
            Assert.Equal(5.7759, p.D1, 4);
            Assert.Equal(1.0153, p.Mx);
            Assert.Equal(20.2818, p.AlphaX);
            Assert.Equal(1, p.Mn1);
            Assert.Equal(20, p.AlphaN1);
            Assert.Equal(9.97, p.Gama);
            Assert.Equal(80.03, p.Beta1, 6);
            Assert.Equal(7.7759, p.Da1, 4);
            Assert.Equal(3.2759, p.Df1, 4);
            Assert.Equal(1.5949, p.Sx1, 4);
            Assert.Equal(1.5192, p.Sx1Real, 4);
            Assert.Equal(0.7590, p.Sa1, 4);
            Assert.Equal(0.8331, p.Sc1, 4);
            Assert.Equal(-0.1023, p.X1);
            Assert.Equal(1.8, p.Dp1);
            Assert.Equal(8.3184, p.M1);
            Assert.Equal(22.2559, p.GamaBase1);
            Assert.Equal(2.4811, p.DBase1);
            Assert.Equal(2.9521, p.PBase1);
            Assert.Equal(0.0756, p.Jt, 4);
            Assert.Equal(0.25, p.Cn1, 6);
            Assert.Equal(0.25, p.Cn2, 6);
            Assert.False(p.SelfLocking);
            Assert.Equal(CylindricalGearAccuracyGrades.Q9, p.QualityGrade2);
            // The worm's fr1 is GB/T 10089's, for d1 up to 10 at the worm's grade 9.
            Assert.Equal(28, p.Fr1);
        }

        /// <summary>
        /// The sample gear given by each of its measurements in turn (k2/Wk2, dp2/M2, sn2, st2 as
        /// the x2 option works them out) comes back as x2 = 0.
        /// </summary>
        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        public void GearMeasurementsGiveBackTheProfileShift(int option2)
        {
            var model = new CalculateHelicalBevelGearByZiWormPaneModel(new ZiWormWithHelicalGearParameters())
            {
                Option0 = 0, Option1 = 0, Option2 = 0
            };
            model.Calculate();
            model.Parameters.X2 = 0.5;

            model.Option2 = option2;
            model.Calculate();

            Assert.Equal(0, model.Parameters.X2, 3);
            Assert.Equal(16.5949, model.Parameters.APrime, 4);
        }

        /// <summary>
        /// da2 = 29.6 gives ha2* = (29.6 − 27.4140)/2 = 1.093; df2 = 24.5 gives hf2* = 1.457 and
        /// c* = 0.364; c* = 0.3 with ha2* 1.093 gives hf2* 1.393, df2 = 27.4140 − 2·1.393 = 24.628.
        /// The worm keeps 0.25 to both.
        /// </summary>
        [Fact]
        public void GearTipAndRootAreTakenFromTheChosenInputs()
        {
            var parameters = new ZiWormWithHelicalGearParameters { Da2 = 29.6, Df2 = 24.5 };
            var model = new CalculateHelicalBevelGearByZiWormPaneModel(parameters)
            {
                Option0 = 1, Option1 = 2, Option2 = 0
            };

            model.Calculate();

            Assert.Equal(1.093, parameters.HaStar2);
            Assert.Equal(1.457, parameters.HfStar2);
            Assert.Equal(0.364, parameters.CnStar2, 6);
            Assert.Equal(0.25, parameters.Cn1, 6);
            Assert.Equal(0.25, parameters.Cn2, 6);

            parameters.CnStar2 = 0.3;
            model.Option1 = 1;
            model.Calculate();

            Assert.Equal(1.393, parameters.HfStar2, 6);
            Assert.Equal(24.628, parameters.Df2, 3);
        }

        [Fact]
        public void UnknownGearInputOptionIsRejected()
        {
            var model = new CalculateHelicalBevelGearByZiWormPaneModel(new ZiWormWithHelicalGearParameters())
            {
                Option0 = 0, Option1 = 0, Option2 = 5
            };

            Assert.Throws<ArgumentOutOfRangeException>(() => model.Calculate());
        }

        /// <summary>
        /// u = 27, mn = 1, beta = 9.97°: without a centre distance z1 = 1 gives a' = (5.7759 +
        /// 27.4140)/2 = 16.5949 and x2 = 0. With a' = 16.6 the module stays 1 and x2 =
        /// (16.6 − 16.5949)/1 = 0.00505; the pane takes that row and works the pair out at 16.6.
        /// </summary>
        [Fact]
        public void TeethNumberDialogRowIsTakenByThePane()
        {
            var dialog = new CalculateTeethNumberDialogModel { UseAPrime = false };
            dialog.InputParameters.U = 27;
            dialog.InputParameters.Mn = 1;
            dialog.InputParameters.Beta = 9.97;
            dialog.InputParameters.APrime = 16.6;

            dialog.Calculate();

            Assert.Equal(10, dialog.OutputParametersCollection.Count);
            var first = dialog.OutputParametersCollection[0];
            Assert.Equal(27, first.Z2);
            Assert.Equal(16.5949, first.B, 4);
            Assert.Equal(0, first.X2);
            Assert.Equal(20.2818, first.AlphaX, 4);

            dialog.UseAPrime = true;
            dialog.Calculate();
            first = dialog.OutputParametersCollection[0];
            Assert.Equal(1, first.Mn);
            Assert.Equal(0.00505, first.X2, 5);

            var model = new CalculateHelicalBevelGearByZiWormPaneModel(new ZiWormWithHelicalGearParameters())
            {
                Option0 = 0, Option1 = 0, Option2 = 0
            };
            model.UseTeethNumber(first);
            model.Calculate();

            Assert.Equal(1, model.Parameters.Z1);
            Assert.Equal(27, model.Parameters.Z2);
            Assert.Equal(16.6, model.Parameters.APrime, 4);
        }

        /// <summary>
        /// The sample worm (γ = 9.97°, mn1 = 1, αn1 = 20°, da1 7.7759, df1 3.2759, sx1 = 1.5192)
        /// with z2 = 27 gives back the sample gear: the gear rolls on d1 = 1/sin γ = 5.77591,
        /// a' = 16.5950, st2 =
        /// π·mx − sx1 − 0.0756 = π·mx/2, so x2 = 0, da2 = 2(a' − 0.25) − df1 = 29.414 and df2 =
        /// 24.914. A worm 0.2·mn thicker in the normal section (sn1 = π/2 + 0.4·tan 20° = 1.7164,
        /// sx1 = 1.7427) takes x2 = ((π·mx − 1.7427 − 0.0756)/mx − π/2)/(2·tan 20°) = −0.3023.
        /// </summary>
        [Fact]
        public void GearIsWorkedOutForAKnownZiWorm()
        {
            var parameters = new ZiWormWithHelicalGearParameters { Sx1Real = 1.5192 };
            var model = new CalculateZiWormByHelicalBevelGearPaneModel(parameters)
            {
                Option0 = 0, Option1 = 0, Option2 = 0, Option3 = 0, Option4 = 0, Option5 = 0
            };

            model.Calculate();

            Assert.Equal(5.6887, parameters.Q1, 4);
            Assert.Equal(1.0153, parameters.Mx);
            Assert.Equal(1.4963, parameters.Sn1);
            Assert.Equal(16.5950, parameters.APrime, 4);
            Assert.Equal(27.4140, parameters.D2, 4);
            Assert.Equal(0, parameters.X2, 3);
            Assert.Equal(29.414, parameters.Da2, 3);
            Assert.Equal(24.914, parameters.Df2, 3);
            Assert.Equal(1, parameters.HaStar2, 3);
            Assert.Equal(1.25, parameters.HfStar2, 3);
            Assert.Equal(4, parameters.K2);
            Assert.Equal(0.7590, parameters.Sa1, 4);
            Assert.Equal(22.2558, parameters.GamaBase1);
            Assert.Equal(0.0756, parameters.Jt, 4);
            Assert.Equal(0.25, parameters.Cn1, 6);
            Assert.Equal(0.25, parameters.Cn2, 6);
            Assert.Equal(28, parameters.Fr1);

            parameters.Sn1 = 1.7164;
            model.Option5 = 1;
            model.Calculate();

            Assert.Equal(1.7427, parameters.Sx1Real);
            Assert.Equal(-0.3023, parameters.X2, 4);
            Assert.Equal(0.0756, parameters.Jt, 4);
        }

        /// <summary>
        /// The standard thread is half the axial pitch, π·mn1/(2·cos γ) = 1.5949, and π·mn1/2 = 1.5708
        /// normal to the thread.
        /// </summary>
        [Fact]
        public void StandardThreadIsHalfTheAxialPitch()
        {
            var model = new CalculateZiWormByHelicalBevelGearPaneModel(new ZiWormWithHelicalGearParameters());

            model.UseStandardSn1();

            Assert.Equal(1.5949, model.Parameters.Sx1Real);
            Assert.Equal(1.5708, model.Parameters.Sn1);
        }

        /// <summary>
        /// The converter from γ = 9.97°, mn1 = 1, αn1 = 20°, ha1* 1, hf1* 1.2 and sx1 = 1.5949:
        /// q1 = 5.6887, mx = 1.0153, pz = π·mx = 3.1898, αx = 20.2818°, d1 = 5.7759, ha1 = mx,
        /// da1 = d1 + 2·ha1 = 7.8065, hf1 = 1.2184, df1 = 3.3391, sn1 = 1.5708; the base cylinder as
        /// above, with γ = 9.97° exactly: γb = 22.2558°.
        /// Each other input of each group gives back the same worm.
        /// </summary>
        [Fact]
        public void ConverterTurnsEachGivenWormValueIntoTheOthers()
        {
            var parameters = new ZiWormWithHelicalGearParameters { HaStar1 = 1, HfStar1 = 1.2, Sx1Real = 1.5949 };
            var model = new ZiWormParametersConverterPaneModel(parameters)
            {
                Option0 = 0, Option1 = 0, Option2 = 0, Option3 = 2, Option4 = 2, Option5 = 0
            };

            model.Calculate();

            Assert.Equal(5.6887, parameters.Q1);
            Assert.Equal(1.0153, parameters.Mx);
            Assert.Equal(3.1898, parameters.Px);
            Assert.Equal(20.2818, parameters.AlphaX);
            Assert.Equal(5.7759, parameters.D1);
            Assert.Equal(1.0153, parameters.Ha1);
            Assert.Equal(7.8065, parameters.Da1);
            Assert.Equal(1.2184, parameters.Hf1);
            Assert.Equal(3.3391, parameters.Df1);
            Assert.Equal(1.5708, parameters.Sn1);
            Assert.Equal(22.2558, parameters.GamaBase1);
            Assert.Equal(2.4811, parameters.DBase1);
            Assert.Equal(2.9521, parameters.PBase1);
            var worm = new[] { parameters.Gama, parameters.Mn1, parameters.AlphaN1, parameters.D1, parameters.Da1, parameters.Df1, parameters.Sx1Real };

            foreach (var (group, option) in new[] { (2, 1), (0, 1), (0, 2), (1, 1), (3, 0), (3, 1), (4, 0), (4, 1), (5, 1), (5, 2) })
            {
                var again = new ZiWormParametersConverterPaneModel(parameters)
                {
                    Option0 = 0, Option1 = 0, Option2 = 0, Option3 = 2, Option4 = 2, Option5 = 0
                };
                switch (group)
                {
                    case 0: again.Option0 = option; break;
                    case 1: again.Option1 = option; break;
                    case 2: again.Option2 = option; break;
                    case 3: again.Option3 = option; break;
                    case 4: again.Option4 = option; break;
                    default: again.Option5 = option; break;
                }

                again.Calculate();

                var result = new[] { parameters.Gama, parameters.Mn1, parameters.AlphaN1, parameters.D1, parameters.Da1, parameters.Df1, parameters.Sx1Real };
                for (int i = 0; i < worm.Length; i++)
                {
                    Assert.True(Math.Abs(worm[i] - result[i]) < 2e-3, $"group {group} option {option}: {worm[i]} became {result[i]}");
                }
            }
        }

        /// <summary>
        /// The flank of an involute helicoid with lead 2π and base diameter 10 on the diameter 20:
        /// α = 60°, inv α = tan 60° − π/3 = 0.684853; inside the base cylinder it has not begun.
        /// On d1 its axial slope is tan αx (per diameter, half of it): the sample worm's 20.2818°.
        /// </summary>
        [Fact]
        public void ZiFlankFollowsTheInvoluteHelicoid()
        {
            Assert.Equal(0.684853, Algorithm.ZiwormPoint(20, 2 * Math.PI, 10), 6);
            Assert.Equal(0, Algorithm.ZiwormPoint(9, 2 * Math.PI, 10));

            double gama = 9.97 * Math.PI / 180;
            double d1 = 1 / Math.Sin(gama);
            double mx = 1 / Math.Cos(gama);
            double gamab = Math.Acos(Math.Cos(20 * Math.PI / 180) * Math.Cos(gama));
            double db1 = d1 * Math.Tan(gama) / Math.Tan(gamab);
            double slope = (Algorithm.ZiwormPoint(d1 + 1e-4, Math.PI * mx, db1)
                            - Algorithm.ZiwormPoint(d1 - 1e-4, Math.PI * mx, db1)) / 2e-4;
            Assert.Equal(20.2818, Math.Atan(2 * slope) * 180 / Math.PI, 4);
        }

        /// <summary>
        /// The 3D modelling pane's check of the sample pair: root fillet 0.38·mn; a worm root above
        /// its tip is refused.
        /// </summary>
        [Fact]
        public void ModelingPaneChecksTheGeometryBeforeBuilding()
        {
            var model = new ZiWormWithHelicalGear3DModelingPaneModel(new ZiWormWithHelicalGearParameters())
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
            var model = ThreeDModels.Build(new ZiWormWithHelicalGearParameters());

            var step = ThreeDModels.Export(model, nameof(ThreeDPaneModel.ZaWormWithHelicalGearStepOut));

            Assert.StartsWith("Compound", step[1]);
            Assert.Contains(step, x => x.TrimStart().StartsWith("Sweep"));
            Assert.Contains(step, x => x.TrimStart().StartsWith("Cylinder"));
        }

        /// <summary>
        /// The templates the panes name: every placeholder is filled, as .xls and as .pdf.
        /// </summary>
        [Theory]
        [InlineData("ZiWormWithHelicalGearParameters")]
        [InlineData("ZiWormWithHelicalGearParameters_Design")]
        public void ReportIsExportedFromTheShippedTemplate(string template)
        {
            var (sheet, pdf) = Reports.Export(new ZiWormWithHelicalGearParameters(), template);

            Reports.AssertFilled(sheet);
            Assert.Equal(2.4811, Reports.Value(sheet, "基圆直径 db1").NumericCellValue);
            Assert.Equal(0.0756, Reports.Value(sheet, "圆周侧隙 jt").NumericCellValue, 4);
            if (template == "ZiWormWithHelicalGearParameters")
            {
                // Neither pane that exports with it sets ρf2.
                Assert.DoesNotContain("齿轮齿根圆角半径 ρf2", Reports.Labels(sheet));
            }
            Assert.True(pdf.Length > 0);
        }
    }
}
