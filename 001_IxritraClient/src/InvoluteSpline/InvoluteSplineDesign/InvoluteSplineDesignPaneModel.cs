/*
 * Drives the involute spline design calculation on one shared InvoluteSplineParameters object,
 * where each step reads fields that an earlier step wrote. Setp2Calculate derives modification
 * coefficients and height factors from the chosen expectation values. Setp3Calculate turns those
 * into diameters, span tooth counts and span widths. CalculateAccuracyParameters looks up
 * tolerances, and CalculateResult works back from diameters and span widths to the final geometry,
 * clearances and expectations. Calculate runs all four steps, Recalculate skips the first,
 * FinallyCalculate runs only the last, and an AccuracyGrade change reruns only the tolerance
 * lookup.
 */
using System;
using System.ComponentModel;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;

namespace Ixritra.Client.InvoluteSpline.InvoluteSplineDesign
{
    /// <summary>
    /// Parameters comes from the base class, and every method here reads and writes through it;
    /// none keeps its own state between calls.
    /// </summary>
    public class InvoluteSplineDesignPaneModel : PaneModel<InvoluteSplineParameters>
    {
        public InvoluteSplineDesignPaneModel(InvoluteSplineParameters parameters)
            : base(parameters)
        {
        }

        /// <summary>
        /// The first step turns the selected expectation mode and the expected backlash and
        /// clearances into coefficients xn1/xn2, addendum/dedendum factors and root radius factors
        /// through Algorithm.
        /// </summary>
        private void Setp2Calculate()
        {
            var z = Parameters.z1;
            var m = Parameters.mn;
            var alpha = Parameters.Alphan;
            var beta = Parameters.Beta;
            int optionInt;
            // The option string maps to 0 for "jtExpectation", 1 for "c1Expectation" and 2 for
            // "c2Expectation". Any other value, including null or an empty string, falls through
            // to 3.
            if (Parameters.AutoAdapt_jtExpectation_c1Expectation_c2Expectation_Option == "jtExpectation")
                optionInt = 0;
            else if (Parameters.AutoAdapt_jtExpectation_c1Expectation_c2Expectation_Option == "c1Expectation")
                optionInt = 1;
            else if (Parameters.AutoAdapt_jtExpectation_c1Expectation_c2Expectation_Option == "c2Expectation")
                optionInt = 2;
            else
                optionInt = 3;

            var jtExpectation = Parameters.jtExpectation;
            var c1Expectation = Parameters.c1Expectation;
            var c2Expectation = Parameters.c2Expectation;

            Algorithm.InvoluteSplineCoefficientCalculation(
                z,
                m,
                alpha,
                beta,
                optionInt,
                jtExpectation,
                c1Expectation,
                c2Expectation,
                out var newXn1,
                out var newXn2,
                out var newHaStar1,
                out var newHaStar2,
                out var newHfStar1,
                out var newHfStar2,
                out var newRhofStar1,
                out var newRhofStar2);

            // These writes overwrite whatever the user entered for the coefficients, which is why
            // Recalculate skips this step to keep edited values.
            Parameters.xn1 = newXn1;
            Parameters.xn2 = newXn2;
            Parameters.haStar1 = newHaStar1;
            Parameters.hfStar1 = newHfStar1;
            Parameters.haStar2 = newHaStar2;
            Parameters.hfStar2 = newHfStar2;
            Parameters.RhofStar1 = newRhofStar1;
            Parameters.RhofStar2 = newRhofStar2;
        }

        /// <summary>
        /// The second step builds the nominal diameters and span measurement from the coefficients
        /// written by Setp2Calculate or by a previous CalculateResult.
        /// </summary>
        private void Setp3Calculate()
        {
            int z = Parameters.z1;
            double m = Parameters.mn;
            var alpha = Parameters.Alphan;
            var xn1 = Parameters.xn1;
            var xn2 = Parameters.xn2;
            var haStar1 = Parameters.haStar1;
            var haStar2 = Parameters.haStar2;
            var hfStar1 = Parameters.hfStar1;
            var hfStar2 = Parameters.hfStar2;
            var beta = Parameters.Beta;

            // Angles are stored in degrees and converted here, because Math trigonometry takes
            // radians.
            var alphar = alpha * Math.PI / 180.0;
            var bar = beta * Math.PI / 180.0;
            // This is the reference diameter from the transverse module. Example: m = 2, beta = 0,
            // z = 20 gives d = 40.
            var d = m / Math.Cos(bar) * z;
            // Member 1 adds xn1 to its addendum factor and member 2 subtracts xn2, so the
            // coefficient moves both members' profiles in the same radial sense.
            var ha1Amount = (haStar1 + xn1) * m;
            var ha2Amount = (haStar2 - xn2) * m;
            var hf1Amount = (hfStar1 - xn1) * m;
            var hf2Amount = (hfStar2 + xn2) * m;
            // The signs are mirrored: member 1's tips lie outside d and its roots inside, while
            // member 2's tips lie inside and its roots outside. Example: d = 40, haStar1 = 0.5,
            // xn1 = 0, m = 2 gives ha1Amount = 1 and da1 = 42.
            var da1 = d + 2.0 * ha1Amount;
            var da2 = d - 2.0 * ha2Amount;
            var df1 = d - 2.0 * hf1Amount;
            var df2 = d + 2.0 * hf2Amount;

            // The first value is the transverse pressure angle atan(tan α / cos β). The next two
            // are the involute function tan x − x of the normal and transverse angles.
            var invAt = Math.Atan(Math.Tan(alphar) / Math.Cos(bar));
            var invAlpha = Math.Tan(alphar) - alphar;
            var invAlphat = Math.Tan(invAt) - invAt;
            // This scales z by the ratio of transverse to normal involute functions, which gives
            // the tooth count that the span count formula below uses.
            var inva = z * invAlphat / invAlpha;

            // Ceiling followed by a decrement when the gap exceeds 0.5 rounds half up. Example:
            // 3.2 becomes 3, 3.5 becomes 4 and 3.7 becomes 4.
            var k1Decimal = inva * Math.Acos(inva * Math.Cos(alphar) / (inva + 2 * xn1)) / Math.PI + 0.5;
            var k1Int = (int) Math.Ceiling(k1Decimal);
            if (k1Int - k1Decimal > 0.5)
                --k1Int;
            // A span count below 1 or above the tooth count is not measurable, so it falls back to
            // 1.
            if (k1Int < 1 || k1Int > z)
                k1Int = 1;
            // Algorithm.xtowk turns the coefficient into the span width over k1Int teeth.
            // Algorithm.wktox in CalculateResult inverts this.
            var wk1 = Algorithm.xtowk(xn1, alphar, bar, z, k1Int, m);

            var k2Decimal = inva * Math.Acos(inva * Math.Cos(alphar) / (inva + 2 * xn2)) / Math.PI + 0.5;
            var k2Int = (int) Math.Ceiling(k2Decimal);
            if (k2Int - k2Decimal > 0.5)
                --k2Int;
            if (k2Int < 1 || k2Int > z)
                k2Int = 1;
            var wk2 = Algorithm.xtowk(xn2, alphar, bar, z, k2Int, m);

            // The root radii are stored as factors of the module, so multiplying by m gives
            // millimetre values.
            var rhof1 = Parameters.RhofStar1 * m;
            var rhof2 = Parameters.RhofStar2 * m;

            // Outputs are passed through CalculationAccuracyFunction before they are stored, so
            // later steps read these processed values instead of the raw doubles.
            Parameters.da1 = Algorithm.CalculationAccuracyFunction(da1);
            Parameters.da2 = Algorithm.CalculationAccuracyFunction(da2);
            Parameters.df1 = Algorithm.CalculationAccuracyFunction(df1);
            Parameters.df2 = Algorithm.CalculationAccuracyFunction(df2);
            Parameters.k1 = k1Int;
            Parameters.k2 = k2Int;
            Parameters.Wk1 = Algorithm.CalculationAccuracyFunction(wk1);
            Parameters.Wk2 = Algorithm.CalculationAccuracyFunction(wk2);
            Parameters.Rhof1 = Algorithm.CalculationAccuracyFunction(rhof1);
            Parameters.Rhof2 = Algorithm.CalculationAccuracyFunction(rhof2);
        }

        /// <summary>
        /// Fills six tolerance values for each member from AccuracyGradesProvider, keyed by
        /// reference diameter, module or face width b1, and Parameters.AccuracyGrade.
        /// </summary>
        private void CalculateAccuracyParameters()
        {
            int z1 = Parameters.z1;
            int z2 = Parameters.z1;
            var beta = Parameters.Beta;
            var mn = Parameters.mn;
            var b1 = Parameters.b1;

            var betaR = beta * Math.PI / 180;
            // The transverse module is mn / cos β. Example: mn = 2, β = 0 gives mt = 2 and, with
            // z1 = 20, d1 = 40.
            var mt = mn / Math.Cos(betaR);
            var d1 = mt * z1;
            var d2 = mt * z2;

            var accuracyGrade = Parameters.AccuracyGrade;

            Parameters.FAlpha1 = AccuracyGradesProvider.GetFa(d1, mn, accuracyGrade);
            Parameters.FBeta1 = AccuracyGradesProvider.GetFb(d1, b1, accuracyGrade);
            Parameters.fpt1 = AccuracyGradesProvider.GetFpt(d1, mn, accuracyGrade);
            Parameters.Fp1 = AccuracyGradesProvider.GetFp(d1, mn, accuracyGrade);
            Parameters.ffAlpha1 = AccuracyGradesProvider.GetFfa(d1, mn, accuracyGrade);
            Parameters.Fr1 = AccuracyGradesProvider.GetFr(d1, mn, accuracyGrade);

            Parameters.FAlpha2 = AccuracyGradesProvider.GetFa(d2, mn, accuracyGrade);
            Parameters.FBeta2 = AccuracyGradesProvider.GetFb(d2, b1, accuracyGrade);
            Parameters.fpt2 = AccuracyGradesProvider.GetFpt(d2, mn, accuracyGrade);
            Parameters.Fp2 = AccuracyGradesProvider.GetFp(d2, mn, accuracyGrade);
            Parameters.ffAlpha2 = AccuracyGradesProvider.GetFfa(d2, mn, accuracyGrade);
            Parameters.Fr2 = AccuracyGradesProvider.GetFr(d2, mn, accuracyGrade);
        }

        /// <summary>
        /// The final step takes the nominal diameters, span widths and their deviations as given,
        /// and derives coefficients, heights, thicknesses, measurement over pins, clearances and
        /// backlash from them.
        /// </summary>
        private void CalculateResult()
        {
            var z = Parameters.z1;
            var beta = Parameters.Beta;
            var m = Parameters.mn;
            var alpha = Parameters.Alphan;
            // The second member is forced to the first member's tooth count and width before
            // anything else reads them.
            Parameters.z2 = Parameters.z1;
            Parameters.b2 = Parameters.b1;
            var da1 = Parameters.da1;
            var da2 = Parameters.da2;
            var da1UpperDeviation = Parameters.da1UpperDeviation;
            var da1LowerDeviation = Parameters.da1LowerDeviation;
            var da2UpperDeviation = Parameters.da2UpperDeviation;
            var da2LowerDeviation = Parameters.da2LowerDeviation;
            var df1 = Parameters.df1;
            var df2 = Parameters.df2;
            var df1UpperDeviation = Parameters.df1UpperDeviation;
            var df1LowerDeviation = Parameters.df1LowerDeviation;
            var df2UpperDeviation = Parameters.df2UpperDeviation;
            var df2LowerDeviation = Parameters.df2LowerDeviation;
            var k1 = Parameters.k1;
            var k2 = Parameters.k2;
            var wk1 = Parameters.Wk1;
            var wk2 = Parameters.Wk2;
            // Deviations are stored relative to nominal, so each is added to its nominal value
            // here to form an absolute limit. Example: Wk1 = 15.00 with an upper deviation of
            // −0.02 gives 14.98.
            var wk1UpperDeviation = wk1 + Parameters.Wk1UpperDeviation;
            var wk1LowerDeviation = wk1 + Parameters.Wk1LowerDeviation;
            var wk2UpperDeviation = wk2 + Parameters.Wk2UpperDeviation;
            var wk2LowerDeviation = wk2 + Parameters.Wk2LowerDeviation;
            var rhof1 = Parameters.Rhof1;
            var rhof2 = Parameters.Rhof2;

            var alphar = alpha * Math.PI / 180;

            var br = beta * Math.PI / 180;
            var da1Upper = da1 + da1UpperDeviation;
            var da1Lower = da1 + da1LowerDeviation;
            var da2Upper = da2 + da2UpperDeviation;
            var da2Lower = da2 + da2LowerDeviation;
            var df1Upper = df1 + df1UpperDeviation;
            var df1Lower = df1 + df1LowerDeviation;
            var df2Upper = df2 + df2UpperDeviation;
            var df2Lower = df2 + df2LowerDeviation;
            // Algorithm.wktox recovers the coefficient from a span width and span count. Six calls
            // give the nominal, upper and lower values for both members.
            var teta11 = Algorithm.wktox(alphar, br, m, wk1, z, k1);
            var teta22 = Algorithm.wktox(alphar, br, m, wk2, z, k2);
            var teta11Upper = Algorithm.wktox(alphar, br, m, wk1UpperDeviation, z, k1);
            var teta22Upper = Algorithm.wktox(alphar, br, m, wk2UpperDeviation, z, k2);
            var teta11Lower = Algorithm.wktox(alphar, br, m, wk1LowerDeviation, z, k1);
            var teta22Lower = Algorithm.wktox(alphar, br, m, wk2LowerDeviation, z, k2);

            var dt = m / Math.Cos(br);
            var d = dt * z;
            // These are the inverse of Setp3Calculate's diameter formulas. Example: d = 40 and da1
            // = 42 give ha1Amount = 1.
            var ha1Amount = (da1 - d) / 2.0;
            var ha2Amount = (d - da2) / 2.0;
            var hf1Amount = (d - df1) / 2.0;
            var hf2Amount = (df2 - d) / 2.0;
            // The coefficient is removed from each height factor with the same signs
            // Setp3Calculate used to add it. Example: ha1Amount = 1, m = 2 and teta11 = 0 give
            // ha1Star = 0.5.
            var ha1Star = ha1Amount / m - teta11;
            var ha2Star = ha2Amount / m + teta22;
            var hf1Star = hf1Amount / m + teta11;
            var hf2Star = hf2Amount / m - teta22;
            var rhof1Star = rhof1 / m;
            var rhof2Star = rhof2 / m;
            // The normal tooth thickness is πm/2 plus 2·x·tan α·m for member 1, and minus that
            // term for member 2. Dividing by cos β gives the transverse value.
            var s0 = 2 * Math.PI * m / 4 + 2 * teta11 * Math.Tan(alphar) * m;
            var st1 = s0 / Math.Cos(br);
            var s0Star = 2 * Math.PI * m / 4 - 2 * teta22 * Math.Tan(alphar) * m;
            var st2 = s0Star / Math.Cos(br);
            var alphat1 = Math.Atan(Math.Tan(alphar) / Math.Cos(br));
            var alphat1Decimal = alphat1 * 180.0 / Math.PI;

            // Each member's total depth is its addendum plus its dedendum. dbt1 is the base
            // diameter d·cos αt and is used for both members.
            var ha = ha1Amount + hf1Amount;
            var hf = ha2Amount + hf2Amount;
            var dbt1 = d * Math.Cos(alphat1);

            // The sign argument is +1 for member 1 and −1 for member 2, matching the mirrored
            // geometry. The pin diameter from dpauto is then held fixed for the nominal and both
            // limit measurements.
            var dp11 = Algorithm.dpauto(z, alphar, 1, teta11, m, da1, br);
            var dp22 = Algorithm.dpauto(z, alphar, -1, teta22, m, da2, br);
            var m11 = Algorithm.xtom(br, alphar, m, z, teta11, 1.0, dp11);
            var m22 = Algorithm.xtom(br, alphar, m, z, teta22, -1.0, dp22);
            var m11Upper = Algorithm.xtom(br, alphar, m, z, teta11Upper, 1.0, dp11);
            var m22Upper = Algorithm.xtom(br, alphar, m, z, teta22Upper, -1.0, dp22);
            var m11Lower = Algorithm.xtom(br, alphar, m, z, teta11Lower, 1.0, dp11);
            var m22Lower = Algorithm.xtom(br, alphar, m, z, teta22Lower, -1.0, dp22);
            // Measurement-over-pins deviations are stored as limit minus nominal, the same
            // relative form as the input deviations.
            var deltaM11 = m11Upper - m11;
            var deltaM11Lower = m11Lower - m11;
            var deltaM22 = m22Upper - m22;
            var deltaM22Lower = m22Lower - m22;

            var interference1 = 0.0;
            var interference2 = 0.0;
            // Both values are initialised only because they are passed as out arguments; the call
            // overwrites them.
            Algorithm.InvoluteSplineInvoluteInterference(z, m, beta, alpha, da1, df1, da2, df2, rhof1, rhof2,
                out interference1, out interference2);

            var cutting1 = Algorithm.rootcutans2019(z, m, beta, alpha, df1, rhof1);

            var sa1 = Algorithm.snaans(z, m, beta, alpha, teta11, da1);
            var ra2 = Algorithm.snaans(z, m, beta, alpha, teta22, da2);
            var sa2 = Math.PI * da2 / z - ra2;
            var sc2 = Algorithm.snaans(z, m, beta, alpha, teta22, df2);

            // hwMin pairs member 1's lower tip limit with member 2's upper limit, and hwMax does
            // the reverse, so the pair brackets every tolerance combination.
            var hwMin = 0.5 * (da1Lower - da2Upper);
            var hwMax = 0.5 * (da1Upper - da2Lower);

            var s0Upper = 2 * Math.PI * m / 4 + 2 * teta11Upper * Math.Tan(alphar) * m;
            var s0Lower = 2 * Math.PI * m / 4 + 2 * teta11Lower * Math.Tan(alphar) * m;
            var s0LUpper = 2 * Math.PI * m / 4 + 2 * teta22Upper * Math.Tan(alphar) * m;
            // Backlash limits compare member 2's thickness term at one limit with member 1's
            // thickness at the opposite limit. The transverse values divide by cos β.
            var jnMin = 2 * Math.PI * m / 4 + 2 * teta22Lower * Math.Tan(alphar) * m - s0Upper;
            var jnMax = s0LUpper - s0Lower;
            var jtMax = jnMax / Math.Cos(br);
            var jtMin = jnMin / Math.Cos(br);

            // Each radial clearance is half the gap between one member's root and the other's tip,
            // taken at opposing limits for the maximum and minimum.
            var c1Max = 0.5 * (df2Upper - da1Lower);
            var c1Min = 0.5 * (df2Lower - da1Upper);
            var c2Max = 0.5 * (da2Upper - df1Lower);
            var c2Min = 0.5 * (da2Lower - df1Upper);

            // The recovered coefficients and factors replace the Setp2Calculate values. A later
            // Recalculate therefore starts from them.
            Parameters.xn1 = Algorithm.CalculationAccuracyFunction(teta11);
            Parameters.xn2 = Algorithm.CalculationAccuracyFunction(teta22);
            Parameters.haStar1 = Algorithm.CalculationAccuracyFunction(ha1Star);
            Parameters.haStar2 = Algorithm.CalculationAccuracyFunction(ha2Star);
            Parameters.hfStar1 = Algorithm.CalculationAccuracyFunction(hf1Star);
            Parameters.hfStar2 = Algorithm.CalculationAccuracyFunction(hf2Star);
            Parameters.RhofStar1 = Algorithm.CalculationAccuracyFunction(rhof1Star);
            Parameters.RhofStar2 = Algorithm.CalculationAccuracyFunction(rhof2Star);
            Parameters.ha1 = Algorithm.CalculationAccuracyFunction(ha1Amount);
            Parameters.ha2 = Algorithm.CalculationAccuracyFunction(ha2Amount);
            Parameters.hf1 = Algorithm.CalculationAccuracyFunction(hf1Amount);
            Parameters.hf2 = Algorithm.CalculationAccuracyFunction(hf2Amount);
            Parameters.sn1 = Algorithm.CalculationAccuracyFunction(s0);
            Parameters.sn2 = Algorithm.CalculationAccuracyFunction(s0Star);
            Parameters.st1 = Algorithm.CalculationAccuracyFunction(st1);
            Parameters.st2 = Algorithm.CalculationAccuracyFunction(st2);
            Parameters.mt = Algorithm.CalculationAccuracyFunction(dt);
            Parameters.Alphat = Algorithm.CalculationAccuracyFunction(alphat1Decimal);
            Parameters.H1 = Algorithm.CalculationAccuracyFunction(ha);
            Parameters.H2 = Algorithm.CalculationAccuracyFunction(hf);
            Parameters.d1 = Algorithm.CalculationAccuracyFunction(d);
            Parameters.d2 = Algorithm.CalculationAccuracyFunction(d);
            Parameters.db1 = Algorithm.CalculationAccuracyFunction(dbt1);
            Parameters.db2 = Algorithm.CalculationAccuracyFunction(dbt1);
            // The pin diameters, measurements over pins, interference, cutting and tip/root
            // thickness results are stored without CalculationAccuracyFunction, unlike the values
            // around them.
            Parameters.dp1 = dp11;
            Parameters.dp2 = dp22;
            Parameters.M1 = m11;
            Parameters.M2 = m22;
            Parameters.M1UpperDeviation = Algorithm.CalculationAccuracyFunction(deltaM11);
            Parameters.M1LowerDeviation = Algorithm.CalculationAccuracyFunction(deltaM11Lower);
            Parameters.M2UpperDeviation = Algorithm.CalculationAccuracyFunction(deltaM22);
            Parameters.M2LowerDeviation = Algorithm.CalculationAccuracyFunction(deltaM22Lower);
            Parameters.Interference1 = interference1;
            Parameters.Interference2 = interference2;
            Parameters.daMeasuring2 = Algorithm.CalculationAccuracyFunction(da2 - dbt1);
            Parameters.Cutting1 = cutting1;
            Parameters.sa1 = sa1;
            Parameters.sa2 = Algorithm.CalculationAccuracyFunction(sa2);
            Parameters.sc2 = sc2;
            Parameters.hwMax = Algorithm.CalculationAccuracyFunction(hwMax);
            Parameters.hwMin = Algorithm.CalculationAccuracyFunction(hwMin);
            Parameters.jnMax = Algorithm.CalculationAccuracyFunction(jnMax);
            Parameters.jnMin = Algorithm.CalculationAccuracyFunction(jnMin);
            Parameters.jtMax = Algorithm.CalculationAccuracyFunction(jtMax);
            Parameters.jtMin = Algorithm.CalculationAccuracyFunction(jtMin);
            Parameters.c1Max = Algorithm.CalculationAccuracyFunction(c1Max);
            Parameters.c1Min = Algorithm.CalculationAccuracyFunction(c1Min);
            Parameters.c2Max = Algorithm.CalculationAccuracyFunction(c2Max);
            Parameters.c2Min = Algorithm.CalculationAccuracyFunction(c2Min);

            // The selected expectation is kept as the user entered it, and the others are
            // refreshed. Clearances come from the nominal diameters, and the backlash becomes 0.04
            // + 0.02·m.
            if (Parameters.AutoAdapt_jtExpectation_c1Expectation_c2Expectation_Option == "jtExpectation")
            {
                Parameters.c1Expectation = Algorithm.CalculationAccuracyFunction(0.5 * (df2 - da1));
                Parameters.c2Expectation = Algorithm.CalculationAccuracyFunction(0.5 * (da2 - df1));
            }
            else if (Parameters.AutoAdapt_jtExpectation_c1Expectation_c2Expectation_Option == "c1Expectation")
            {
                // Example: m = 2 gives 0.04 + 0.04 = 0.08.
                var newJtExpectation = 0.04 + 0.02 * m;
                Parameters.jtExpectation = Algorithm.CalculationAccuracyFunction(newJtExpectation);
                Parameters.c2Expectation = Algorithm.CalculationAccuracyFunction(0.5 * (da2 - df1));
            }
            else if (Parameters.AutoAdapt_jtExpectation_c1Expectation_c2Expectation_Option == "c2Expectation")
            {
                var newJtExpectation = 0.04 + 0.02 * m;
                Parameters.jtExpectation = Algorithm.CalculationAccuracyFunction(newJtExpectation);
                Parameters.c1Expectation = Algorithm.CalculationAccuracyFunction(0.5 * (df2 - da1));
            }
            else
            {
                // For the catch-all mode (option 3 in Setp2Calculate) all three expectations are
                // recomputed.
                var newJtExpectation = 0.04 + 0.02 * m;
                Parameters.jtExpectation = Algorithm.CalculationAccuracyFunction(newJtExpectation);
                Parameters.c1Expectation = Algorithm.CalculationAccuracyFunction(0.5 * (df2 - da1));
                Parameters.c2Expectation = Algorithm.CalculationAccuracyFunction(0.5 * (da2 - df1));
            }
        }

        #region 公开方法

        /// <summary>
        /// Runs the full chain in order. Each step needs the fields the previous step wrote, so
        /// reordering makes later steps use stale values. The accuracy grade is reset to Q7 first.
        /// </summary>
        public void Calculate()
        {
            Parameters.AccuracyGrade = CylindricalGearAccuracyGrades.Q7;
            
            Setp2Calculate();
            Setp3Calculate();
            CalculateAccuracyParameters();
            CalculateResult();
        }

        /// <summary>
        /// Skips Setp2Calculate, so coefficients and height factors that the user edited, or that
        /// the last CalculateResult wrote, drive the new diameters and span widths.
        /// </summary>
        public void Recalculate()
        {
            Parameters.AccuracyGrade = CylindricalGearAccuracyGrades.Q7;

            Setp3Calculate();
            CalculateAccuracyParameters();
            CalculateResult();
        }

        /// <summary>
        /// Recomputes only the results, keeping the current diameters, span widths, span counts and
        /// deviations exactly as they stand.
        /// </summary>
        public void FinallyCalculate()
        {
            CalculateResult();
        }

        /// <summary>
        /// Clears every deviation, including the measurement-over-pins deviations that
        /// CalculateResult recomputes and overwrites.
        /// </summary>
        public void SetDeviationsToZero()
        {
            Parameters.da1UpperDeviation = 0;
            Parameters.da1LowerDeviation = 0;
            Parameters.da2UpperDeviation = 0;
            Parameters.da2LowerDeviation = 0;
            Parameters.df1UpperDeviation = 0;
            Parameters.df1LowerDeviation = 0;
            Parameters.df2UpperDeviation = 0;
            Parameters.df2LowerDeviation = 0;
            Parameters.Wk1UpperDeviation = 0;
            Parameters.Wk1LowerDeviation = 0;
            Parameters.Wk2UpperDeviation = 0;
            Parameters.Wk2LowerDeviation = 0;
            Parameters.M1UpperDeviation = 0;
            Parameters.M1LowerDeviation = 0;
            Parameters.M2UpperDeviation = 0;
            Parameters.M2LowerDeviation = 0;
        }

        /// <summary>
        /// Copies each deviation from the application settings fields with the IS_ prefix, one pair
        /// per measured quantity.
        /// </summary>
        public void SetDeviationsToDefault()
        {
            var t = ApplicationSettingsProvider.ApplicationSettings;

            Parameters.da1UpperDeviation = t.IS_da1UpperDeviation;
            Parameters.da1LowerDeviation = t.IS_da1LowerDeviation;

            Parameters.da2UpperDeviation = t.IS_da2UpperDeviation;
            Parameters.da2LowerDeviation = t.IS_da2LowerDeviation;

            Parameters.df1UpperDeviation = t.IS_df1UpperDeviation;
            Parameters.df1LowerDeviation = t.IS_df1LowerDeviation;

            Parameters.df2UpperDeviation = t.IS_df2UpperDeviation;
            Parameters.df2LowerDeviation = t.IS_df2LowerDeviation;

            Parameters.Wk1UpperDeviation = t.IS_Wk1UpperDeviation;
            Parameters.Wk1LowerDeviation = t.IS_Wk1LowerDeviation;

            Parameters.Wk2UpperDeviation = t.IS_Wk2UpperDeviation;
            Parameters.Wk2LowerDeviation = t.IS_Wk2LowerDeviation;

            Parameters.M1UpperDeviation = t.IS_M1UpperDeviation;
            Parameters.M1LowerDeviation = t.IS_M1LowerDeviation;

            Parameters.M2UpperDeviation = t.IS_M2UpperDeviation;
            Parameters.M2LowerDeviation = t.IS_M2LowerDeviation;
        }

        #endregion

        /// <summary>
        /// Only AccuracyGrade changes trigger work, and only the tolerance lookup runs. Every other
        /// property change is ignored.
        /// </summary>
        protected override void OnParametersPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "AccuracyGrade":
                    CalculateAccuracyParameters();
                    break;
            }
        }
    }
}
