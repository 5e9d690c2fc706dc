/*
 * Tests the involute spline design, check and conversion pane models by running them on an
 * InvoluteSplineParameters object and reading back the fields they fill in. Each option string
 * chooses which member of a group is the input; the model then solves the others. The tests give
 * that input and zero the rest, so only the solve can restore them. Expected numbers come from the
 * pair worked out in the class summary. The last regions call the native Algorithm functions
 * directly, then build and export the 3D model and the design and check reports from the same
 * parameters.
 */
using System;
using System.IO;
using System.Linq;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;
using Ixritra.Client.InvoluteSpline.ExternalSplineToInternalSpline;
using Ixritra.Client.InvoluteSpline.InternalSplineToExternalSpline;
using Ixritra.Client.InvoluteSpline.InvoluteSplineCheck;
using Ixritra.Client.InvoluteSpline.InvoluteSplineDesign;
using Ixritra.Client.ThreeD.InvoluteSpline3DModeling;
using Xunit;

namespace Ixritra.Tests
{
    /// <summary>
    /// The involute spline panes through their models. The known pair (ISO 4156, 30° flat root):
    /// z = 24, mn = 2, αn = 30°, β = 0, so d = 48, db = 48·cos 30° = 41.569219, tan 30° = 0.577350.
    /// Its basic profile: ha* = 0.5, hf* = 0.75, ρf* = 0.2, giving da1 = 50, df1 = 45, da2 = 46,
    /// df2 = 51 and both clearances (0.75 − 0.5)·2 = 0.5. A backlash jt takes the shifts
    /// x2 = −x1 = jt/(4·mn·tan 30°); the default jt = 0.04 + 0.02·2 = 0.08 gives ±0.017321.
    /// The checked pair has x1 = −0.05, x2 = 0.05: da1 = 48 + 2·2·0.45 = 49.8, df1 = 48 − 2·2·0.8 = 44.8,
    /// da2 = 48 − 2·2·0.45 = 46.2, df2 = 48 + 2·2·0.8 = 51.2, sn = π·2/2 − 2·0.05·tan 30°·2 = 3.026123
    /// for both; k = 24·acos(24·cos 30°/(24 ± 0.1))/π + 0.5 rounds to 4 and 5, and
    /// Wk = 2·cos 30°·((k − 0.5)·π + 24·inv 30° ± 0.1·tan 30°) = 21.179301 and 26.820699.
    /// </summary>
    public class InvoluteSplineTests
    {
        /// <summary>
        /// A new object on each call, so every test can change fields freely. d1 = z1·mn = 24·2 =
        /// 48, and mt = mn because β = 0.
        /// </summary>
        private static InvoluteSplineParameters CheckedPair() => new InvoluteSplineParameters
        {
            z1 = 24, mn = 2, mt = 2, d1 = 48, Alphan = 30, Alphat = 30, Beta = 0, b1 = 30,
            haStar1 = 0.5, haStar2 = 0.5, hfStar1 = 0.75, hfStar2 = 0.75, xn1 = -0.05, xn2 = 0.05,
            RhofStar1 = 0.2, RhofStar2 = 0.2,
        };

        #region Design

        /// <summary>
        /// AutoAdapt and the c1 or c2 targets use the default jt 0.08, and only jtExpectation takes
        /// the asked 0.1. The c1 target puts df2 at da1 + 2·0.3 = 50.6, and the c2 target puts df1
        /// at da2 − 2·0.4 = 45.2. Otherwise the roots stay at 51 and 45.
        /// </summary>
        [Theory]
        [InlineData("AutoAdapt", 0.08, 51, 45)]
        [InlineData("jtExpectation", 0.1, 51, 45)]
        [InlineData("c1Expectation", 0.08, 50.6, 45)]
        [InlineData("c2Expectation", 0.08, 51, 45.2)]
        public void DesignGivesThePairForEachTarget(string option, double jt, double df2, double df1)
        {
            // Asked: jt 0.1, c1 0.3 (internal root at da1 + 0.6), c2 0.4 (external root at da2 - 0.8).
            var p = new InvoluteSplineParameters
            {
                AutoAdapt_jtExpectation_c1Expectation_c2Expectation_Option = option,
                jtExpectation = 0.1, c1Expectation = 0.3, c2Expectation = 0.4,
            };

            // Calculate writes its results back into p.
            new InvoluteSplineDesignPaneModel(p).Calculate();

            // Tip diameters stay at the basic-profile 50 and 46 for every target; only the roots
            // move with the clearance targets.
            Assert.Equal(50, p.da1, 4);
            Assert.Equal(46, p.da2, 4);
            Assert.Equal(df1, p.df1, 4);
            Assert.Equal(df2, p.df2, 4);
            // ρf1 = ρf*·mn = 0.2·2 = 0.4.
            Assert.Equal(0.4, p.Rhof1, 4);
            // For jt 0.1 this is −0.1/(8·0.577350) = −0.021651, checked to 3 decimals.
            Assert.Equal(-jt / (4 * 2 * Math.Tan(Math.PI / 6)), p.xn1, 3);
            // With no deviations the limits meet the targets.
            Assert.Equal(jt, p.jtMin, 3);
            Assert.Equal(jt, p.jtMax, 3);
            // c1Min = (df2 − da1)/2: df2 = 51 gives 0.5, and df2 = 50.6 gives the asked 0.3.
            Assert.Equal(0.5 * (df2 - 50), p.c1Min, 4);
            // c2Max = (da2 − df1)/2: df1 = 45 gives 0.5, and df1 = 45.2 gives the asked 0.4.
            Assert.Equal(0.5 * (46 - df1), p.c2Max, 4);
            // hwMin = (da1 − da2)/2 = (50 − 46)/2 = 2.
            Assert.Equal(2, p.hwMin, 4);
            // Except under the jtExpectation target, the model overwrites the entered 0.1 with the
            // default 0.08.
            Assert.Equal(jt, p.jtExpectation, 3);
        }

        [Fact]
        public void DesignChecksInterferenceAndRootCutOfThePair()
        {
            // The rack's straight flank ends 1.5 - 0.4·(1 - sin 30°) = 1.3 from the reference circle
            // on both splines: form circles 2·√(20.784610² + (12 ∓ 1.3/0.5)²) = 45.622801 and 50.8.
            var p = new InvoluteSplineParameters();

            // Default parameters give the known pair from the class summary.
            new InvoluteSplineDesignPaneModel(p).Calculate();

            // Interference1 = (46 − 45.622801)/2 = 0.188600, the internal tip set against the
            // external form circle. Interference2 = (50.8 − 50)/2 = 0.4.
            Assert.Equal(0.5 * (46 - 45.622801), p.Interference1, 5);
            Assert.Equal(0.5 * (50.8 - 50), p.Interference2, 5);
            // 48·sin² 30° - 2·1.3.
            Assert.Equal(9.4, p.Cutting1, 5);
        }

        [Fact]
        public void DesignRecalculateKeepsEditedCoefficientsAndFinallyCalculateKeepsEditedSizes()
        {
            var p = new InvoluteSplineParameters();
            var model = new InvoluteSplineDesignPaneModel(p);
            // The first Calculate fills in the default pair that the edits below start from.
            model.Calculate();

            p.xn1 = -0.05;
            // Recalculate keeps the edited xn1 and derives Wk1 from it. With x1 = −0.05 that gives
            // the summary's 21.179301.
            model.Recalculate();
            Assert.Equal(-0.05, p.xn1, 4);
            Assert.Equal(21.1793, p.Wk1, 4);

            p.da1 = 49.6;
            // FinallyCalculate keeps the edited da1. hwMax = (49.6 − 46)/2 = 1.8 shows that da2
            // stayed at 46.
            model.FinallyCalculate();
            Assert.Equal(49.6, p.da1, 4);
            Assert.Equal(1.8, p.hwMax, 4);

            // A new tooth count gives the mating spline the tolerances of the new diameter too.
            p.z1 = 60;
            model.Calculate();
            Assert.Equal(p.Fp1, p.Fp2);
        }

        #endregion

        #region Check

        /// <summary>
        /// One of mn, mt and d is given and the other two are zero. With β = 0, mn = mt and d =
        /// z·mt = 24·2 = 48.
        /// </summary>
        [Theory]
        [InlineData("mn", 2, 0, 0)]
        [InlineData("mt", 0, 2, 0)]
        [InlineData("d", 0, 0, 48)]
        public void CheckSolvesTheModuleGroupFromTheGivenValue(string option, double mn, double mt, double d)
        {
            var p = CheckedPair();
            p.mn_mt_d_Option = option;
            p.mn = mn;
            p.mt = mt;
            p.d1 = d;

            new InvoluteSplineCheckPaneModel(p).Calculate();

            Assert.Equal(2, p.mn, 4);
            Assert.Equal(2, p.mt, 4);
            Assert.Equal(48, p.d1, 4);
            Assert.Equal(48, p.d2, 4);
            // da1 = 49.8 shows the rest of the check runs on the solved module.
            Assert.Equal(49.8, p.da1, 4);
        }

        [Theory]
        [InlineData("Alphan", 30, 0)]
        [InlineData("Alphat", 0, 30.8675)]
        public void CheckSolvesThePressureAngleFromTheGivenOne(string option, double alphan, double alphat)
        {
            // β = 15°: tan αt = tan 30°/cos 15°, αt = 30.867549°.
            var p = CheckedPair();
            p.Beta = 15;
            p.Alphan_Alphat_Option = option;
            p.Alphan = alphan;
            p.Alphat = alphat;

            new InvoluteSplineCheckPaneModel(p).Calculate();

            // αn is solved back from an αt given to 4 decimals, so it matches only to 3.
            Assert.Equal(30, p.Alphan, 3);
            Assert.Equal(30.8675, p.Alphat, 4);
        }

        [Theory]
        [InlineData("haStar", "hfStar")]
        [InlineData("ha", "hf")]
        [InlineData("da", "df")]
        public void CheckSolvesTheHeightGroupsFromTheGivenValue(string tip, string root)
        {
            var p = CheckedPair();
            p.haStar_ha_da_Option = tip;
            p.hfStar_hf_df_Option = root;
            // All factors are zeroed, so only the group chosen below carries input.
            p.haStar1 = p.haStar2 = p.hfStar1 = p.hfStar2 = 0;
            switch (tip)
            {
                case "haStar":
                    p.haStar1 = p.haStar2 = 0.5;
                    p.hfStar1 = p.hfStar2 = 0.75;
                    break;
                case "ha":
                    // ha1 = (49.8 − 48)/2 = 0.9, hf1 = (48 − 44.8)/2 = 1.6, ha2 = (48 − 46.2)/2 =
                    // 0.9 and hf2 = (51.2 − 48)/2 = 1.6.
                    p.ha1 = p.ha2 = 0.9;
                    p.hf1 = p.hf2 = 1.6;
                    break;
                default:
                    p.da1 = 49.8;
                    p.da2 = 46.2;
                    p.df1 = 44.8;
                    p.df2 = 51.2;
                    break;
            }

            new InvoluteSplineCheckPaneModel(p).Calculate();

            // The factors come back as 0.5 even though 0.9/2 = 0.45, because the shifts −0.05 and
            // +0.05 are taken out. Values are rounded, since a sequence comparison takes no
            // precision.
            Assert.Equal(new[] { 0.5, 0.5, 0.9, 0.9, 49.8, 46.2 }, new[] { p.haStar1, p.haStar2, p.ha1, p.ha2, p.da1, p.da2 }.Select(x => Math.Round(x, 4)));
            Assert.Equal(new[] { 0.75, 0.75, 1.6, 1.6, 44.8, 51.2 }, new[] { p.hfStar1, p.hfStar2, p.hf1, p.hf2, p.df1, p.df2 }.Select(x => Math.Round(x, 4)));
        }

        [Theory]
        [InlineData("x")]
        [InlineData("sn")]
        [InlineData("st")]
        [InlineData("kWk")]
        [InlineData("dpM")]
        public void CheckSolvesTheThicknessGroupFromTheGivenValue(string option)
        {
            // This run solves from x and supplies the dp and M values that the dpM case needs as
            // input.
            var reference = CheckedPair();
            new InvoluteSplineCheckPaneModel(reference).Calculate();
            var p = CheckedPair();
            p.x_sn_st_kWk_dpM_Option = option;
            // For every option but x the shifts are zeroed, so they must be solved back from the
            // chosen thickness value.
            if (option != "x")
            {
                p.xn1 = p.xn2 = 0;
            }

            // With β = 0, sn = st, and both splines share 3.026123.
            p.sn1 = p.sn2 = p.st1 = p.st2 = 3.026123;
            // k and Wk are the summary's values for x1 = −0.05 and x2 = 0.05.
            p.k1 = 4;
            p.k2 = 5;
            p.Wk1 = 21.179301;
            p.Wk2 = 26.820699;
            p.dp1 = reference.dp1;
            p.dp2 = reference.dp2;
            p.M1 = reference.M1;
            p.M2 = reference.M2;

            new InvoluteSplineCheckPaneModel(p).Calculate();

            Assert.Equal(-0.05, p.xn1, 4);
            Assert.Equal(0.05, p.xn2, 4);
            Assert.Equal(3.0261, p.sn1, 4);
            Assert.Equal(3.0261, p.st2, 4);
            Assert.Equal(new[] { 4.0, 5.0 }, new[] { p.k1, p.k2 });
            Assert.Equal(21.1793, p.Wk1, 4);
            Assert.Equal(26.8207, p.Wk2, 4);
            Assert.Equal(reference.M1, p.M1, 4);
        }

        /// <summary>
        /// ρf = ρf*·mn, so 0.2 and 0.4 describe the same fillet either way.
        /// </summary>
        [Theory]
        [InlineData("RhofStar", 0.2, 0)]
        [InlineData("Rhof", 0, 0.4)]
        public void CheckSolvesTheRootFilletFromTheGivenValue(string option, double rhofStar, double rhof)
        {
            var p = CheckedPair();
            p.RhofStar_Rhof_Option = option;
            p.RhofStar1 = p.RhofStar2 = rhofStar;
            p.Rhof1 = p.Rhof2 = rhof;

            new InvoluteSplineCheckPaneModel(p).Calculate();

            Assert.Equal(0.2, p.RhofStar2, 4);
            Assert.Equal(0.4, p.Rhof1, 4);
        }

        [Fact]
        public void CheckTurnsSpanDeviationsIntoPinDeviationsAndBack()
        {
            // Wk1 -0.05/-0.1 moves x1 by δWk/(2·mn·sin 30°) = -0.025/-0.05, so sn1 by -0.057735/
            // -0.115470; the backlash 2·0.1·tan 30°·2 = 0.230940 grows to 0.288675 and 0.346410.
            var p = CheckedPair();
            p.Wk1UpperDeviation = -0.05;
            p.Wk1LowerDeviation = -0.1;
            new InvoluteSplineCheckPaneModel(p).Calculate();

            Assert.Equal(0.2887, p.jnMin, 4);
            Assert.Equal(0.3464, p.jnMax, 4);
            // Both span deviations are negative, so both pin deviations are negative too, with the
            // lower one below the upper.
            Assert.True(p.M1LowerDeviation < p.M1UpperDeviation && p.M1UpperDeviation < 0);

            var back = CheckedPair();
            // With MDeviation chosen, the pin deviations are the input and the span deviations are
            // solved back, to 3 decimals.
            back.WkDeviation_MDeviation_Option = "MDeviation";
            back.M1UpperDeviation = p.M1UpperDeviation;
            back.M1LowerDeviation = p.M1LowerDeviation;
            new InvoluteSplineCheckPaneModel(back).Calculate();

            Assert.Equal(-0.05, back.Wk1UpperDeviation, 3);
            Assert.Equal(-0.1, back.Wk1LowerDeviation, 3);
        }

        [Fact]
        public void CheckRatesTheLoadCapacity()
        {
            // T = 100 N·m on D = 48: Ft = 4166.667 N, w = Ft/(24·30·cos 30°) = 6.682295 N/mm,
            // hw = (49.8 - 46.2)/2 = 1.8, σH = w/hw = 3.712386. K = 1·1.1·1.2 (Q7)·1.2 (mn <= 2,
            // (49.8 + 44.8)/2 = 47.3 <= 50, b/d = 0.63 <= 1) = 1.584 with the 40Cr default:
            // SH = 785/(σH·K). Root chord (ISO 6336-3, hfP = 1.5, ρ = 0.4): θ = 50.1935°,
            // sFn = 4.235962, σF = 6·hw·w·cos 30°/sFn² = 3.483180. Shear on df1 = 44.8:
            // τ = 16000·100/(π·44.8³) = 5.664167, αtn = 1 + 0.17·4.5·(1 + 3.94/4.6) = 2.420239.
            var p = CheckedPair();
            p.T = 100;

            new InvoluteSplineCheckPaneModel(p).Calculate();

            // Table values are compared exactly, with no precision.
            Assert.Equal(1.2, p.k3Coefficient);
            Assert.Equal(1.2, p.k4Coefficient);
            Assert.Equal(4166.667, p.Ft, 3);
            Assert.Equal(3.712386, p.sigmaH, 5);
            // 785/(1.25·1.584) = 785/1.98 = 396.4646.
            Assert.Equal(785 / (1.25 * 1.584), p.sigmaHp, 5);
            // 785/(3.712386·1.584) = 785/5.880419 = 133.494.
            Assert.Equal(133.4939, p.SH, 3);
            Assert.Equal(3.483180, p.sigmaF, 5);
            Assert.Equal(142.2782, p.SF, 3);
            // τ·αtn = 5.664167·2.420239 = 13.70864.
            Assert.Equal(13.70864, p.tauFMax, 4);
            Assert.Equal(18.07549, p.Stau, 4);
            Assert.Equal(22.957546, p.SH1, 5);
            Assert.Equal(2.040671, p.SH2, 5);
            Assert.Equal(9.8106254, p.sigmaV, 6);
            Assert.Equal(50.51470, p.SV, 4);
        }

        /// <summary>
        /// Grade Q7 gives 1.2 in the test above; these rows cover the other grades.
        /// </summary>
        [Theory]
        [InlineData(CylindricalGearAccuracyGrades.Q5, 1.1)]
        [InlineData(CylindricalGearAccuracyGrades.Q8, 1.3)]
        [InlineData(CylindricalGearAccuracyGrades.Q9, 1.5)]
        [InlineData(CylindricalGearAccuracyGrades.Q10, 1.6)]
        public void CheckTakesTheLoadSharingFactorFromTheAccuracyGrade(CylindricalGearAccuracyGrades grade, double k3)
        {
            var p = CheckedPair();
            p.AccuracyGrade = grade;

            new InvoluteSplineCheckPaneModel(p).Calculate();

            Assert.Equal(k3, p.k3Coefficient);
        }

        [Fact]
        public void CheckTakesTheLengthwiseFactorFromTheTable()
        {
            // mn = 3: da1 = 72 + 2·3·0.45 = 74.7, df1 = 72 - 2·3·0.8 = 67.2, (da1 + df1)/2 = 70.95 in
            // (50, 80], b/d = 120/70.95 > 1.5: 2.7.
            var p = CheckedPair();
            p.mn = 3;
            p.b1 = 120;

            new InvoluteSplineCheckPaneModel(p).Calculate();

            // Confirms the mean diameter 70.95 that picks the table row.
            Assert.Equal(70.95, 0.5 * (p.da1 + p.df1), 4);
            Assert.Equal(2.7, p.k4Coefficient);
        }

        [Fact]
        public void CheckSelectedMaterialSetsTheStrengthLimits()
        {
            var p = CheckedPair();
            var material = new Material { SigmaS = 500, Sigmab = 700, SigmaHp1 = 95, SigmaHp2 = 10 };

            // Setting Material1 copies the four limits into the parameters at once, with no
            // Calculate call.
            p.Material1 = material;

            Assert.Equal(new[] { 500.0, 700, 95, 10 }, new[] { p.sigmas, p.sigmab, p.sigmaHp1, p.sigmaHp2 });
        }

        [Fact]
        public void CheckSetsDeviationsToZero()
        {
            var p = CheckedPair();
            p.da1UpperDeviation = -0.1;
            p.Wk2LowerDeviation = 0.2;
            p.M1UpperDeviation = -0.3;

            // One deviation from each of the tip, span and pin groups shows that every group is
            // cleared.
            new InvoluteSplineCheckPaneModel(p).SetDeviationsToZero();

            Assert.Equal(new[] { 0.0, 0, 0 }, new[] { p.da1UpperDeviation, p.Wk2LowerDeviation, p.M1UpperDeviation });
        }

        [Fact]
        public void CheckPaneOpensTheK1TableAndTheInterferenceArticle()
        {
            // The pane's links open these shipped files (Methods.OpenFile): a PNG and a PDF.
            var table = File.ReadAllBytes(ConstantValues.InvoluteSplineK1CoefficientFilePath);
            var article = File.ReadAllBytes(ConstantValues.HowToEliminateInterferenceInInvoluteSplineFilePath);

            // A PNG file starts with 0x89 followed by "PNG", and a PDF file starts with "%PDF-".
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, table.Take(4));
            Assert.StartsWith("%PDF-", System.Text.Encoding.ASCII.GetString(article, 0, 5));
        }

        #endregion

        #region Conversions

        [Fact]
        public void ExternalSplineKnownGivesTheMatingInternalSpline()
        {
            // jt = 0.08 and c1 = c2 = 0.15·2 + 0.04/tan 30° = 0.369282 are filled in. The internal
            // space is st1 + jt = 3.106123, so x2 = (3.106123 - π)/(2·2·tan 30°) = -0.015359; its
            // tip is df1 + 2·c2 and its root da1 + 2·c1.
            var p = CheckedPair();

            // The external spline is taken as given, and the internal spline, jt and the
            // clearances are derived.
            new ExternalSplineToInternalSplinePaneModel(p).Calculate();

            Assert.Equal(0.08, p.jtExpectation, 4);
            Assert.Equal(0.3693, p.c1Expectation, 4);
            // z2 is copied from z1.
            Assert.Equal(24, p.z2);
            Assert.Equal(-0.0154, p.xn2, 4);
            // da2 = 44.8 + 2·0.369282 = 45.538564.
            Assert.Equal(44.8 + 2 * 0.3693, p.da2, 4);
            Assert.Equal(49.8 + 2 * 0.3693, p.df2, 4);
            // ρf2 = 0.2·2 = 0.4.
            Assert.Equal(0.4, p.Rhof2, 4);
            // With no deviations, each minimum equals its filled-in target.
            Assert.Equal(0.08, p.jtMin, 3);
            Assert.Equal(0.3693, p.c1Min, 4);
            Assert.Equal(0.3693, p.c2Min, 4);
        }

        [Fact]
        public void InternalSplineKnownGivesTheMatingExternalSpline()
        {
            // The mirror: the external tooth is the internal space 3.257063 less jt, so
            // x1 = (3.177063 - π)/(2·2·tan 30°) = 0.015359; da1 = df2 - 2·c1, df1 = da2 - 2·c2.
            var p = CheckedPair();
            // CheckedPair sets only spline 1's sizes, so the internal spline's own tooth count,
            // diameter and width are given here.
            p.z2 = 24;
            p.d2 = 48;
            p.b2 = 30;

            new InternalSplineToExternalSplinePaneModel(p).Calculate();

            // The internal spline is kept as given, with x2 = 0.05.
            Assert.Equal(46.2, p.da2, 4);
            Assert.Equal(51.2, p.df2, 4);
            Assert.Equal(0.0154, p.xn1, 4);
            // da1 = 51.2 − 0.738564 = 50.461436.
            Assert.Equal(51.2 - 2 * 0.3693, p.da1, 4);
            Assert.Equal(46.2 - 2 * 0.3693, p.df1, 4);
            Assert.Equal(0.08, p.jtMin, 3);
        }

        [Fact]
        public void ConversionKeepsTheEnteredBacklashAndTheEnteredMatingSpline()
        {
            var p = CheckedPair();
            // With auto-calculation off, the entered jt 0.1 is kept, and jtMin = 0.1 shows it is
            // used.
            p.AutoCalculate_jtExpectation = false;
            p.jtExpectation = 0.1;
            var model = new ExternalSplineToInternalSplinePaneModel(p);

            model.Calculate();
            Assert.Equal(0.1, p.jtMin, 3);

            // Recalculate takes the internal spline as entered (x2 = 0.05: da2 = 46.2).
            p.xn2 = 0.05;
            p.haStar2 = 0.5;
            p.hfStar2 = 0.75;
            model.Recalculate();
            Assert.Equal(46.2, p.da2, 4);
            Assert.Equal(51.2, p.df2, 4);
        }

        #endregion

        #region Native functions

        [Fact]
        public void ToolTipAndFilletLimitsOfExternalAndInternalTeeth()
        {
            // x = 0, root 3 mm beyond d on either side: tip land π - 3·tan 30° = 1.409542, full
            // rounding 1.409542·(1 + sin 30°)/(2·cos 30°) = 1.220699.
            Assert.Equal(1.409542, Algorithm.CalculatedSnatool(24, 2, 30, 0, 0, 45, out var rmax), 6);
            Assert.Equal(1.220699, rmax, 6);
            // The internal root 51 lies 3 mm beyond d, like the external root 45, and gives the
            // same full-rounding radius 1.220699.
            Assert.Equal(1.220699, Algorithm.ramax(24, 2, 30, 0, 51, 0), 6);
            // Internal x = 0: space on dy is dy·(π/48 + inv 30° - inv αy), cos αy = db/dy.
            Assert.Equal(1.979810, Algorithm.innersnaans(24, 2, 0, 30, 0, 46, 51, out var snf), 6);
            Assert.Equal(1.343625, snf, 6);
        }

        [Fact]
        public void BasicProfilesFollowThePressureAngle()
        {
            // 37.5°: ha* 0.45, hf* 0.7, ρf* 0.3; 45°: 0.4, 0.6, 0.25. Automatic: no clearance asked.
            Algorithm.InvoluteSplineCoefficientCalculation(24, 2, 37.5, 0, 3, 0, 0, 0, out var x1, out _, out var ha1, out _, out var hf1, out _, out var rho1, out _);
            // The function returns factors that already include the shift. Adding x1 to ha and
            // subtracting it from hf recovers the basic profile, and rounding to 10 decimals
            // removes floating-point noise.
            Assert.Equal(new[] { 0.45, 0.7, 0.3 }, new[] { ha1 + x1, hf1 - x1, rho1 }.Select(x => Math.Round(x, 10)));
            Algorithm.InvoluteSplineCoefficientCalculation(24, 2, 45, 0, 3, 0, 0, 0, out x1, out _, out ha1, out _, out hf1, out _, out rho1, out _);
            Assert.Equal(new[] { 0.4, 0.6, 0.25 }, new[] { ha1 + x1, hf1 - x1, rho1 }.Select(x => Math.Round(x, 10)));
        }

        #endregion

        #region 3D model and reports

        [Fact]
        public void SplineModelIsBuiltAndExportedAsStep()
        {
            var p = new InvoluteSplineParameters();
            new InvoluteSplineDesignPaneModel(p).Calculate();
            // CheckParameters returns a list of error messages, which is empty for the default
            // design.
            var (errors, _) = new InvoluteSpline3DModelingPaneModel(p).CheckParameters();
            Assert.Empty(errors);

            // Build makes the model and Export returns its description as text lines, which the
            // asserts count.
            var step = ThreeDModels.Export(ThreeDModels.Build(p), "InvoluteSplineStpOut");

            // The shaft and the hub (a ring less the toothed outline), each an end face of 2·24
            // flanks and 2·24 root and tip arcs extruded over b = 30.
            Assert.StartsWith("Compound", step[1]);
            // The shaft and the hub are each extruded over b = 30.
            Assert.Equal(2, step.Count(x => x.StartsWith("  Extrude args=[30]")));
            Assert.Single(step, x => x.TrimStart().StartsWith("Cut"));
            // Flanks: 2 per tooth × 24 teeth × 2 bodies = 96, the same count as the root and tip
            // arcs below.
            Assert.Equal(4 * 24, step.Count(x => x.TrimStart().StartsWith("Spline ")));
            Assert.Equal(4 * 24, step.Count(x => x.TrimStart().StartsWith("Arc ")));
        }

        [Fact]
        public void SplineModelCheckRejectsAHandWithoutHelix()
        {
            // A left hand with the default β = 0 is a contradiction that CheckParameters must
            // reject.
            var p = new InvoluteSplineParameters { Direction1 = StraightLeftRight.Left };
            new InvoluteSplineDesignPaneModel(p).Calculate();

            var (errors, _) = new InvoluteSpline3DModelingPaneModel(p).CheckParameters();

            // Exactly one message, asking for straight teeth or a nonzero helix angle.
            Assert.Equal(new[] { "您的螺旋角是0，旋向请选择直齿，或者请修改螺旋角！" }, errors);
        }

        [Theory]
        [InlineData("InvoluteSplineDesign")]
        [InlineData("InvoluteSplineCheck")]
        public void ReportIsExportedAsXlsAndPdf(string template)
        {
            var p = CheckedPair();
            // da1 lower deviation −0.1: minimum tip 49.8 − 0.1 = 49.7.
            p.da1LowerDeviation = -0.1;
            new InvoluteSplineCheckPaneModel(p).Calculate();

            var (sheet, pdf) = Reports.Export(p, template);

            var tipMinimum = Reports.Row(sheet, "齿顶圆直径最小值");
            // Column 1 holds the external spline and column 2 the internal one. 46.2 has no
            // deviation applied.
            Assert.Equal(49.7, tipMinimum.GetCell(1).NumericCellValue, 4);
            Assert.Equal(46.2, tipMinimum.GetCell(2).NumericCellValue, 4);
            if (template == "InvoluteSplineDesign")
            {
                // The conversion panes that export with it set no maximum working depth.
                Assert.DoesNotContain("工作齿高最大值 hwmax", Reports.Labels(sheet));
            }
            // AssertFilled checks the whole sheet, beyond the one row read above.
            Reports.AssertFilled(sheet);
            Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(pdf, 0, 4));
        }

        #endregion
    }
}
