/*
 * Drives the advanced design pane for an external cylindrical gear pair. Its public commands copy
 * dialog results into the shared parameters object and then run a fixed chain of private steps
 * that call the Algorithm helpers. Each step reads its inputs from Parameters and writes its
 * results back there. The usual chain is estimate, geometry, check, then accuracy grade, so each
 * step sees what the step before it wrote. Pin diameters and measurements over pins are recomputed
 * inside the geometry and check steps, and again whenever pins are set directly. Change
 * notifications for Q and APrime start the tolerance lookup and the total-modification update.
 */
using System;
using System.ComponentModel;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.ExternalCylindricalGear.ExternalCylindricalGearAdvanced
{
    /// <summary>
    /// All working state lives in the parameters object handed to the base class, and this class
    /// declares no fields of its own. The order of calls is therefore the only thing that links one
    /// step's output to the next step's input.
    /// </summary>
    public sealed class ExternalCylindricalGearAdvancedPaneModel : Client.Gui.Mvvm.PaneModel<ExternalCylindricalGearParameters>
    {
        /// <summary>
        /// Keeps the current Xn1 and derives Xn2 from it, then reruns the rest of the chain on the
        /// new pair.
        /// </summary>
        public void CalculateDrivenGearModificationCoefficient()
        {
            RecommendedModificationCoefficient2();
            // The estimate writes EpsilonAlpha, EpsilonBeta, Eta1 and Eta2. The check step later
            // in this same sequence writes those four properties again.
            InterfaceResultEstimate();
            CalculateGeometricalParameters();
            CheckGeometricalParameters();
            // The grade runs last so that Q is recommended from the final Z1, Beta and Mn after
            // all geometry has been settled.
            CalculateAccuracyGrade();
        }

        /// <summary>
        /// Runs only the check step on the values now in Parameters. Da, Df, K and Wk are checked
        /// as they stand and are not recomputed first, and the accuracy grade is not re-derived.
        /// </summary>
        public void CalculateGeometricParameters()
        {
            CheckGeometricalParameters();
        }

        public void RecommendCenterDistance()
        {
            // When ShowDialog returns false, nothing is applied and every parameter keeps its
            // value.
            if (new ExternalCylindricalGearAdvanced.RecommendCenterDistanceDialog(Parameters).
                ShowDialog(out double a, out double aPrime, out double xn1, out double xn2, out double recommendedMinJn))
            {
                ApplyCenterDistance(a, aPrime, xn1, xn2, recommendedMinJn);
            }
        }

        /// <summary>
        /// Takes the confirmed values of the recommend-centre-distance dialog and runs the design
        /// steps after them.
        /// </summary>
        public void ApplyCenterDistance(double a, double aPrime, double xn1, double xn2, double recommendedMinJn)
        {
            // The modification coefficients come straight from the dialog, so
            // CalculateModificationCoefficient is not run in this path.
            Parameters.A = a;
            Parameters.APrime = aPrime;
            Parameters.Xn1 = xn1;
            Parameters.Xn2 = xn2;
            Parameters.RecommendedMinJn = recommendedMinJn;
            // MinJans is set to the recommended value. This matters because the steps that derive
            // coefficients, CalculateModificationCoefficient and
            // RecommendedModificationCoefficient2, read MinJans.
            Parameters.MinJans = recommendedMinJn;
            InterfaceResultEstimate();
            // Geometry must come before the check, because the check reads the Da, Df, K and Wk
            // values that the geometry step writes.
            CalculateGeometricalParameters();
            CheckGeometricalParameters();
            CalculateAccuracyGrade();
        }

        /// <summary>
        /// Takes a row of the tooth-number dialog. Only these nine values are taken from the
        /// chosen row; all other parameters keep their current values.
        /// </summary>
        public void ApplyTeethNumber(CalculateTeethNumber.CalculateTeethNumberDialogOutputParameters row)
        {
            // Nothing is recalculated here. Derived values stay as they were until a calculation
            // command runs on the new module, angles and tooth counts.
            Parameters.Mn = row.Mn;
            Parameters.Beta = row.Beta;
            Parameters.Z1 = row.Z1;
            Parameters.Z2 = row.Z2;
            Parameters.AlphaN = row.An;
            // The row's single Hax and Hfx values are applied to both gears alike.
            Parameters.HaStar1 = row.Hax;
            Parameters.HaStar2 = row.Hax;
            Parameters.HfStar1 = row.Hfx;
            Parameters.HfStar2 = row.Hfx;
        }

        /// <summary>
        /// Takes the pins of the pin-diameter dialog and measures over them.
        /// </summary>
        public void SetPinDiameters(double dp1, double dp2)
        {
            // The pins are stored first because AdjustPinDiameter reads them from Parameters
            // rather than taking them as arguments.
            Parameters.Dp1 = dp1;
            Parameters.Dp2 = dp2;
            AdjustPinDiameter();
        }

        public void RecommendGeometricalParameters()
        {
            // Recomputes geometry from the current Xn1 and Xn2 without changing them, then checks
            // the result and regrades it.
            CalculateGeometricalParameters();
            CheckGeometricalParameters();
            CalculateAccuracyGrade();
        }

        public void RecommendModificationCoefficient()
        {
            // Unlike CalculateDrivenGearModificationCoefficient, this derives both coefficients
            // and also overwrites A and TotalXn before the rest of the chain runs.
            CalculateModificationCoefficient();
            InterfaceResultEstimate();
            CalculateGeometricalParameters();
            CheckGeometricalParameters();
            CalculateAccuracyGrade();
        }

        public void SetDeviationsToDefault()
        {
            // Copies the seven deviation pairs, for APrime and for Da, Df and Wk of each gear,
            // from the application settings. Nothing is recalculated here, so results pick these
            // up only at the next step that reads deviations.
            Global.Models.ApplicationSettings applicationSettings = DataProviders.ApplicationSettingsProvider.ApplicationSettings;
            Parameters.APrimeDeviation.Upper = applicationSettings.ExternalCylindricalGearAPrimeDeviation.Upper;
            Parameters.APrimeDeviation.Lower = applicationSettings.ExternalCylindricalGearAPrimeDeviation.Lower;
            Parameters.Da1Deviation.Upper = applicationSettings.ExternalCylindricalGearDa1Deviation.Upper;
            Parameters.Da1Deviation.Lower = applicationSettings.ExternalCylindricalGearDa1Deviation.Lower;
            Parameters.Da2Deviation.Upper = applicationSettings.ExternalCylindricalGearDa2Deviation.Upper;
            Parameters.Da2Deviation.Lower = applicationSettings.ExternalCylindricalGearDa2Deviation.Lower;
            Parameters.Df1Deviation.Upper = applicationSettings.ExternalCylindricalGearDf1Deviation.Upper;
            Parameters.Df1Deviation.Lower = applicationSettings.ExternalCylindricalGearDf1Deviation.Lower;
            Parameters.Df2Deviation.Upper = applicationSettings.ExternalCylindricalGearDf2Deviation.Upper;
            Parameters.Df2Deviation.Lower = applicationSettings.ExternalCylindricalGearDf2Deviation.Lower;
            Parameters.Wk1Deviation.Upper = applicationSettings.ExternalCylindricalGearWk1Deviation.Upper;
            Parameters.Wk1Deviation.Lower = applicationSettings.ExternalCylindricalGearWk1Deviation.Lower;
            Parameters.Wk2Deviation.Upper = applicationSettings.ExternalCylindricalGearWk2Deviation.Upper;
            Parameters.Wk2Deviation.Lower = applicationSettings.ExternalCylindricalGearWk2Deviation.Lower;
        }

        public void SetDeviationsToZero()
        {
            // With zero deviations, the upper and lower Wk limits equal the nominal Wk. The limit
            // measurements in the geometry and pin steps are then computed from the same Wk as the
            // nominal one.
            Parameters.APrimeDeviation.Upper = 0;
            Parameters.APrimeDeviation.Lower = 0;
            Parameters.Da1Deviation.Upper = 0;
            Parameters.Da1Deviation.Lower = 0;
            Parameters.Da2Deviation.Upper = 0;
            Parameters.Da2Deviation.Lower = 0;
            Parameters.Df1Deviation.Upper = 0;
            Parameters.Df1Deviation.Lower = 0;
            Parameters.Df2Deviation.Upper = 0;
            Parameters.Df2Deviation.Lower = 0;
            Parameters.Wk1Deviation.Upper = 0;
            Parameters.Wk1Deviation.Lower = 0;
            Parameters.Wk2Deviation.Upper = 0;
            Parameters.Wk2Deviation.Lower = 0;
        }

        /// <summary>
        /// Recomputes the measurement over pins for the pins now stored in Dp1 and Dp2. Each Wk
        /// value, nominal and both limits, is turned into a coefficient with wktox and then into a
        /// measurement with xtom. The M deviations are the limit measurements minus the nominal
        /// one.
        /// </summary>
        private void AdjustPinDiameter()
        {
            int z1 = Parameters.Z1;
            int z2 = Parameters.Z2;
            double alphaN = Parameters.AlphaN;
            double beta = Parameters.Beta;
            double mn = Parameters.Mn;
            double dp1 = Parameters.Dp1;
            double dp2 = Parameters.Dp2;
            int k1 = Parameters.K1;
            int k2 = Parameters.K2;
            double wk1 = Parameters.Wk1;
            double wk2 = Parameters.Wk2;
            double wk1DeviationUpper = Parameters.Wk1Deviation.Upper;
            double wk1DeviationLower = Parameters.Wk1Deviation.Lower;
            double wk2DeviationUpper = Parameters.Wk2Deviation.Upper;
            double wk2DeviationLower = Parameters.Wk2Deviation.Lower;
            // Limits are the nominal value plus a signed deviation. For example, Wk1 = 30 with
            // deviations -0.05 and -0.10 gives limits of 29.95 and 29.90.
            double wk1Upper = wk1 + wk1DeviationUpper;
            double wk1Lower = wk1 + wk1DeviationLower;
            double wk2Upper = wk2 + wk2DeviationUpper;
            double wk2Lower = wk2 + wk2DeviationLower;
            double space = 1;
            double pi = Math.PI;
            // Angles are kept in degrees in Parameters and converted to radians here, so 20
            // degrees becomes about 0.349.
            double alpha = alphaN * pi / 180;
            double belta = beta * pi / 180;

            // Here the nominal coefficient is also taken from Wk. CalculateGeometricalParameters
            // instead uses Xn directly for the nominal measurement.
            double xk1 = Algorithm.wktox(alpha, belta, mn, wk1, z1, k1);
            double xk2 = Algorithm.wktox(alpha, belta, mn, wk2, z2, k2);
            double xk1Upper = Algorithm.wktox(alpha, belta, mn, wk1Upper, z1, k1);
            double xk2Upper = Algorithm.wktox(alpha, belta, mn, wk2Upper, z2, k2);
            double xk1Lower = Algorithm.wktox(alpha, belta, mn, wk1Lower, z1, k1);
            double xk2Lower = Algorithm.wktox(alpha, belta, mn, wk2Lower, z2, k2);

            double m1 = Algorithm.xtom(belta, alpha, mn, z1, xk1, space, dp1);
            double m2 = Algorithm.xtom(belta, alpha, mn, z2, xk2, space, dp2);
            double m1Upper = Algorithm.xtom(belta, alpha, mn, z1, xk1Upper, space, dp1);
            double m2Upper = Algorithm.xtom(belta, alpha, mn, z2, xk2Upper, space, dp2);
            double m1Lower = Algorithm.xtom(belta, alpha, mn, z1, xk1Lower, space, dp1);
            double m2Lower = Algorithm.xtom(belta, alpha, mn, z2, xk2Lower, space, dp2);

            Parameters.M1 = m1;
            Parameters.M2 = m2;
            // Each deviation is stored as a difference from the nominal M after
            // CalculationAccuracyFunction, not as an absolute limit.
            Parameters.M1Deviation.Upper = Algorithm.CalculationAccuracyFunction(m1Upper - m1);
            Parameters.M1Deviation.Lower = Algorithm.CalculationAccuracyFunction(m1Lower - m1);
            Parameters.M2Deviation.Upper = Algorithm.CalculationAccuracyFunction(m2Upper - m2);
            Parameters.M2Deviation.Lower = Algorithm.CalculationAccuracyFunction(m2Lower - m2);
        }

        /// <summary>
        /// Recommends a grade from Z1, Beta, Mn and InputSpeed. The integer result is cast to the
        /// grade enumeration, and roughness values for both gears come back as out values.
        /// </summary>
        private void CalculateAccuracyGrade()
        {
            int z1 = Parameters.Z1;
            double beta = Parameters.Beta;
            double mn = Parameters.Mn;
            double speed = Parameters.InputSpeed;
            CylindricalGearAccuracyGrades q = (CylindricalGearAccuracyGrades)Algorithm.RecommendedGearAccuracy(z1, beta, mn, speed, 
                out double ra1, out double ra2);
            // Setting Q can start CalculateAccuracyParameters through OnParametersPropertyChanged,
            // if the parameters object reports the change.
            Parameters.Q = q;
            Parameters.Ra1 = ra1;
            Parameters.Ra2 = ra2;
        }

        /// <summary>
        /// Looks up tolerance values for both gears from AccuracyGradesProvider at the current Q.
        /// Gear size enters through the reference diameter; Mn, B and the grade are shared by both
        /// gears.
        /// </summary>
        private void CalculateAccuracyParameters()
        {
            int z1 = Parameters.Z1;
            int z2 = Parameters.Z2;
            double mn = Parameters.Mn;
            double beta = Parameters.Beta;
            double b = Parameters.B;
            double pi = Math.PI;
            double betaAngleInRadians = beta * pi / 180;
            // Dividing Mn by cos(beta) gives the transverse module, so dyy is the reference
            // diameter. For example, mn = 2 and beta = 15 degrees give about 2.0706, and with z1 =
            // 20 that makes dyy1 about 41.41.
            double mnEqual = mn / Math.Cos(betaAngleInRadians);
            double dyy1 = mnEqual * z1;
            double dyy2 = mnEqual * z2;
            CylindricalGearAccuracyGrades q = Parameters.Q;
            Parameters.FAlpha1 = AccuracyGradesProvider.GetFa(dyy1, mn, q);
            Parameters.FBeta1 = AccuracyGradesProvider.GetFb(dyy1, b, q);
            Parameters.Fpt1 = AccuracyGradesProvider.GetFpt(dyy1, mn, q);
            Parameters.Fp1 = AccuracyGradesProvider.GetFp(dyy1, mn, q);
            Parameters.FfAlpha1 = AccuracyGradesProvider.GetFfa(dyy1, mn, q);
            Parameters.Fr1 = AccuracyGradesProvider.GetFr(dyy1, mn, q);
            Parameters.FAlpha2 = AccuracyGradesProvider.GetFa(dyy2, mn, q);
            Parameters.FBeta2 = AccuracyGradesProvider.GetFb(dyy2, b, q);
            Parameters.Fpt2 = AccuracyGradesProvider.GetFpt(dyy2, mn, q);
            Parameters.Fp2 = AccuracyGradesProvider.GetFp(dyy2, mn, q);
            Parameters.FfAlpha2 = AccuracyGradesProvider.GetFfa(dyy2, mn, q);
            Parameters.Fr2 = AccuracyGradesProvider.GetFr(dyy2, mn, q);
        }

        /// <summary>
        /// Computes Da, Df, K and Wk for both gears from the current Xn1 and Xn2. It then picks
        /// pins automatically and computes the measurements over pins and their deviations from
        /// those results.
        /// </summary>
        private void CalculateGeometricalParameters()
        {
            int z1 = Parameters.Z1;
            int z2 = Parameters.Z2;
            double alphaN = Parameters.AlphaN;
            double beta = Parameters.Beta;
            double mn = Parameters.Mn;
            double xn1 = Parameters.Xn1;
            double xn2 = Parameters.Xn2;
            // Only gear 1's HaStar and HfStar are passed, so gear 2's own factors do not enter
            // this calculation.
            double haStar1 = Parameters.HaStar1;
            double hfStar1 = Parameters.HfStar1;
            // CnStar is HfStar minus HaStar; for example, 1.25 - 1.0 gives 0.25.
            Parameters.CnStar1 = Parameters.HfStar1 - Parameters.HaStar1;
            Parameters.CnStar2 = Parameters.HfStar2 - Parameters.HaStar2;
            Parameters.B1 = Parameters.B;
            Parameters.B2 = Parameters.B;
            Algorithm.GeometricCalculation(
                z1, 
                z2, 
                alphaN, 
                beta, 
                mn, 
                haStar1, 
                hfStar1, 
                xn1, 
                xn2, 
                out double da1, 
                out double da2, 
                out double df1, 
                out double df2, 
                out int k1,
                out int k2,
                out double wk1,
                out double wk2);
            // Each result is written twice, to the working value and to its Recommended copy.
            // Later steps in this class read only the working values.
            Parameters.Da1 = da1;
            Parameters.Da2 = da2;
            Parameters.Df1 = df1;
            Parameters.Df2 = df2;
            Parameters.K1 = k1;
            Parameters.K2 = k2;
            Parameters.Wk1 = wk1;
            Parameters.Wk2 = wk2;
            Parameters.RecommendedDa1 = da1;
            Parameters.RecommendedDa2 = da2;
            Parameters.RecommendedDf1 = df1;
            Parameters.RecommendedDf2 = df2;
            Parameters.RecommendedK1 = k1;
            Parameters.RecommendedK2 = k2;
            Parameters.RecommendedWk1 = wk1;
            Parameters.RecommendedWk2 = wk2;

            double pi = Math.PI;
            double space = 1;
            // The M limits are set by the Wk deviations held in Parameters at this moment.
            // SetDeviationsToDefault or SetDeviationsToZero must run before this step for its
            // results to reflect them.
            double wk1DeviationUpper = Parameters.Wk1Deviation.Upper;
            double wk1DeviationLower = Parameters.Wk1Deviation.Lower;
            double wk2DeviationUpper = Parameters.Wk2Deviation.Upper;
            double wk2DeviationLower = Parameters.Wk2Deviation.Lower;
            double wk1Upper = wk1 + wk1DeviationUpper;
            double wk1Lower = wk1 + wk1DeviationLower;
            double wk2Upper = wk2 + wk2DeviationUpper;
            double wk2Lower = wk2 + wk2DeviationLower;
            double alpha = alphaN * pi / 180;
            double belta = beta * pi / 180;

            double xk1Upper = Algorithm.wktox(alpha, belta, mn, wk1Upper, z1, k1);
            double xk2Upper = Algorithm.wktox(alpha, belta, mn, wk2Upper, z2, k2);
            double xk1Lower = Algorithm.wktox(alpha, belta, mn, wk1Lower, z1, k1);
            double xk2Lower = Algorithm.wktox(alpha, belta, mn, wk2Lower, z2, k2);
            // Pins are chosen from the computed Da values and replace any Dp set earlier through
            // SetPinDiameters.
            double dp1 = Algorithm.dpauto(z1, alpha, space, xn1, mn, da1, belta);
            double dp2 = Algorithm.dpauto(z2, alpha, space, xn2, mn, da2, belta);
            // The nominal measurement uses Xn directly, while the limits use the coefficients
            // derived from the Wk limits.
            double m1 = Algorithm.xtom(belta, alpha, mn, z1, xn1, space, dp1);
            double m2 = Algorithm.xtom(belta, alpha, mn, z2, xn2, space, dp2);
            double dpsxk1Upper = Algorithm.xtom(belta, alpha, mn, z1, xk1Upper, space, dp1);
            double dpsxk2Upper = Algorithm.xtom(belta, alpha, mn, z2, xk2Upper, space, dp2);
            double dpsxk1Lower = Algorithm.xtom(belta, alpha, mn, z1, xk1Lower, space, dp1);
            double dpsxk2Lower = Algorithm.xtom(belta, alpha, mn, z2, xk2Lower, space, dp2);
            Parameters.Dp1 = dp1;
            Parameters.Dp2 = dp2;
            Parameters.M1 = m1;
            Parameters.M2 = m2;
            Parameters.RecommendedDp1 = dp1;
            Parameters.RecommendedDp2 = dp2;
            Parameters.RecommendedM1 = m1;
            Parameters.RecommendedM2 = m2;
            Parameters.M1Deviation.Upper = Algorithm.CalculationAccuracyFunction(dpsxk1Upper - m1);
            Parameters.M1Deviation.Lower = Algorithm.CalculationAccuracyFunction(dpsxk1Lower - m1);
            Parameters.M2Deviation.Upper = Algorithm.CalculationAccuracyFunction(dpsxk2Upper - m2);
            Parameters.M2Deviation.Lower = Algorithm.CalculationAccuracyFunction(dpsxk2Lower - m2);
        }

        /// <summary>
        /// Derives both modification coefficients, their total and the transverse angle from APrime
        /// and MinJans. The returned value is stored as the center distance A.
        /// </summary>
        private void CalculateModificationCoefficient()
        {
            int z1 = Parameters.Z1;
            int z2 = Parameters.Z2;
            double alphaN = Parameters.AlphaN;
            double beta = Parameters.Beta;
            double mn = Parameters.Mn;
            double haStar1 = Parameters.HaStar1;
            double aPrime = Parameters.APrime;
            double minJans = Parameters.MinJans;
            
            double a = Algorithm.CalculatedModificationCoefficients(z1, z2, alphaN, beta, mn, haStar1, aPrime, minJans, out double xn1, out double xn2, out double totalXn, out double alphaT);
            Parameters.AlphaTPrime = alphaT;
            Parameters.A = a;
            Parameters.TotalXn = totalXn;
            Parameters.Xn1 = xn1;
            Parameters.Xn2 = xn2;
        }

        /// <summary>
        /// Checks the current geometry against its tolerances. Each nominal value goes in with its
        /// upper and lower deviation, and the results come back as nominal, max and min figures. It
        /// then reselects pins, recomputes measurements over pins and re-derives Xn, HaStar,
        /// HfStar, St and U from the checked Da, Df, K and Wk.
        /// </summary>
        private void CheckGeometricalParameters()
        {
            int z1 = Parameters.Z1;
            int z2 = Parameters.Z2;
            double alphaN = Parameters.AlphaN;
            double beta = Parameters.Beta;
            double mn = Parameters.Mn;
            double aPrime = Parameters.APrime;
            double b = Parameters.B;
            double da1 = Parameters.Da1;
            double da2 = Parameters.Da2;
            double df1 = Parameters.Df1;
            double df2 = Parameters.Df2;
            int k1 = Parameters.K1;
            int k2 = Parameters.K2;
            double wk1 = Parameters.Wk1;
            double wk2 = Parameters.Wk2;
            double aPrimeDeviationUpper = Parameters.APrimeDeviation.Upper;
            double aPrimeDeviationLower = Parameters.APrimeDeviation.Lower;
            double da1DeviationUpper = Parameters.Da1Deviation.Upper;
            double da1DeviationLower = Parameters.Da1Deviation.Lower;
            double da2DeviationUpper = Parameters.Da2Deviation.Upper;
            double da2DeviationLower = Parameters.Da2Deviation.Lower;
            double df1DeviationUpper = Parameters.Df1Deviation.Upper;
            double df1DeviationLower = Parameters.Df1Deviation.Lower;
            double df2DeviationUpper = Parameters.Df2Deviation.Upper;
            double df2DeviationLower = Parameters.Df2Deviation.Lower;
            double wk1DeviationUpper = Parameters.Wk1Deviation.Upper;
            double wk1DeviationLower = Parameters.Wk1Deviation.Lower;
            double wk2DeviationUpper = Parameters.Wk2Deviation.Upper;
            double wk2DeviationLower = Parameters.Wk2Deviation.Lower;
            // CnStar and B1/B2 are refreshed before the check. CnStar is refreshed again at the
            // end because HaStar and HfStar are replaced.
            Parameters.CnStar1 = Parameters.HfStar1 - Parameters.HaStar1;
            Parameters.CnStar2 = Parameters.HfStar2 - Parameters.HaStar2;
            Parameters.B1 = Parameters.B;
            Parameters.B2 = Parameters.B;
            Algorithm.GeometryChecking(
                 z1, 
                 z2, 
                 alphaN, 
                 beta, 
                 mn, 
                 aPrime, 
                 b, 
                 da1, 
                 da2, 
                 df1, 
                 df2, 
                 k1, 
                 k2, 
                 wk1, 
                 wk2, 
                 aPrimeDeviationUpper, 
                 aPrimeDeviationLower, 
                 da1DeviationUpper, 
                 da1DeviationLower, 
                 da2DeviationUpper, 
                 da2DeviationLower, 
                 df1DeviationUpper, 
                 df1DeviationLower, 
                 df2DeviationUpper, 
                 df2DeviationLower, 
                 wk1DeviationUpper, 
                 wk1DeviationLower, 
                 wk2DeviationUpper, 
                 wk2DeviationLower, 
                out double epsilonAlpha, 
                out double maxEpsilonAlpha, 
                out double minEpsilonAlpha, 
                out double epsilonBeta, 
                out double maxEpsilonBeta, 
                out double minEpsilonBeta, 
                out double totalEpsilon, 
                out double maxTotalEpsilon, 
                out double minTotalEpsilon, 
                out double xn1, 
                out double xn2, 
                out double jt, 
                out double maxJt, 
                out double minJt, 
                out double unusedResult1, 
                out double st1, 
                out double st2, 
                out double unusedResult2, 
                out double unusedResult3, 
                out double unusedResult4, 
                out double unusedResult5, 
                out double undercut1, 
                out double undercut2, 
                out double maxUndercut1, 
                out double maxUndercut2, 
                out double minUndercut1, 
                out double minUndercut2, 
                out double sna1, 
                out double sna2, 
                out double maxSna1, 
                out double maxSna2, 
                out double minSna1, 
                out double minSna2, 
                out double interference1, 
                out double interference2, 
                out double maxInterference1, 
                out double maxInterference2, 
                out double minInterference1, 
                out double minInterference2, 
                out double eta1, 
                out double eta2, 
                out double maxEta1, 
                out double maxEta2, 
                out double minEta1, 
                out double minEta2, 
                out double cn1, 
                out double cn2, 
                out double maxCn1, 
                out double maxCn2, 
                out double minCn1, 
                out double minCn2);
            Parameters.EpsilonAlpha = epsilonAlpha;
            Parameters.MaxEpsilonAlpha = maxEpsilonAlpha;
            Parameters.MinEpsilonAlpha = minEpsilonAlpha;
            Parameters.EpsilonBeta = epsilonBeta;
            Parameters.MaxEpsilonBeta = maxEpsilonBeta;
            Parameters.MinEpsilonBeta = minEpsilonBeta;
            Parameters.TotalEpsilon = totalEpsilon;
            Parameters.MaxTotalEpsilon = maxTotalEpsilon;
            Parameters.MinTotalEpsilon = minTotalEpsilon;
            Parameters.Jt = jt;
            Parameters.MaxJt = maxJt;
            Parameters.MinJt = minJt;
            // Transverse backlash is converted with cos(beta). For example, Jt = 0.2 at beta = 15
            // degrees gives Jn of about 0.193, and the same factor applies to the max and min
            // values.
            Parameters.Jn = jt * Math.Cos(beta * Math.PI / 180);
            Parameters.MaxJn = maxJt * Math.Cos(beta * Math.PI / 180);
            Parameters.MinJn = minJt * Math.Cos(beta * Math.PI / 180);
            Parameters.St1 = st1;
            Parameters.St2 = st2;
            Parameters.Undercut1 = undercut1;
            Parameters.Undercut2 = undercut2;
            Parameters.MaxUndercut1 = maxUndercut1;
            Parameters.MaxUndercut2 = maxUndercut2;
            Parameters.MinUndercut1 = minUndercut1;
            Parameters.MinUndercut2 = minUndercut2;
            Parameters.Sna1 = sna1;
            Parameters.Sna2 = sna2;
            Parameters.MaxSna1 = maxSna1;
            Parameters.MaxSna2 = maxSna2;
            Parameters.MinSna1 = minSna1;
            Parameters.MinSna2 = minSna2;
            Parameters.Interference1 = interference1;
            Parameters.Interference2 = interference2;
            Parameters.MaxInterference1 = maxInterference1;
            Parameters.MaxInterference2 = maxInterference2;
            Parameters.MinInterference1 = minInterference1;
            Parameters.MinInterference2 = minInterference2;
            Parameters.Eta1 = eta1;
            Parameters.Eta2 = eta2;
            Parameters.MaxEta1 = maxEta1;
            Parameters.MaxEta2 = maxEta2;
            Parameters.MinEta1 = minEta1;
            Parameters.MinEta2 = minEta2;
            Parameters.Cn1 = cn1;
            Parameters.Cn2 = cn2;
            Parameters.MaxCn1 = maxCn1;
            Parameters.MaxCn2 = maxCn2;
            Parameters.MinCn1 = minCn1;
            Parameters.MinCn2 = minCn2;
            // These Xn values feed the pin choice just below and are then overwritten by
            // CalculationResultBasicParameter.
            Parameters.Xn1 = xn1;
            Parameters.Xn2 = xn2;

            double pi = Math.PI;
            double space = 1;
            double alpha = alphaN * pi / 180;
            double belta = beta * pi / 180;
            
            // Despite the names, pstmax holds the pin for gear 1 and pstmin the pin for gear 2.
            double pstmax = Algorithm.dpauto(z1, alpha, space, xn1, mn, da1, belta);
            double pstmin = Algorithm.dpauto(z2, alpha, space, xn2, mn, da2, belta);
            // Dp must be stored before AdjustPinDiameter runs, because it reads the pins from
            // Parameters.
            Parameters.Dp1 = pstmax;
            Parameters.Dp2 = pstmin;
            AdjustPinDiameter();
            // This call reuses the xn1, xn2, st1 and st2 variables as outputs, so the values
            // written below come from this call and not from GeometryChecking.
            Algorithm.CalculationResultBasicParameter(z1, z2, mn, alphaN, beta, da1, da2, df1, df2, k1, k2, wk1, wk2, out xn1, out xn2, out double haStar1, out double haStar2, out double hfStar1, out double hfStar2, out st1, out st2, out double u);
            Parameters.Xn1 = xn1;
            Parameters.Xn2 = xn2;
            Parameters.HaStar1 = haStar1;
            Parameters.HaStar2 = haStar2;
            Parameters.HfStar1 = hfStar1;
            Parameters.HfStar2 = hfStar2;
            Parameters.St1 = st1;
            Parameters.St2 = st2;
            Parameters.U = u;
            // CnStar is recomputed because HaStar and HfStar were just replaced.
            Parameters.CnStar1 = Parameters.HfStar1 - Parameters.HaStar1;
            Parameters.CnStar2 = Parameters.HfStar2 - Parameters.HaStar2;
        }

        /// <summary>
        /// Gives a quick estimate of EpsilonAlpha, EpsilonBeta, Eta1 and Eta2 from basic data and
        /// the current coefficients. Only HaStar1 is passed for the addendum.
        /// </summary>
        private void InterfaceResultEstimate()
        {
            int z1 = Parameters.Z1;
            int z2 = Parameters.Z2;
            double alphaN = Parameters.AlphaN;
            double beta = Parameters.Beta;
            double mn = Parameters.Mn;
            double haStar1 = Parameters.HaStar1;
            double xn1 = Parameters.Xn1;
            double xn2 = Parameters.Xn2;
            double aPrime = Parameters.APrime;
            double b = Parameters.B;
            
            Algorithm.ResultEstimate(
                z1, 
                z2, 
                alphaN, 
                beta, 
                mn, 
                haStar1, 
                xn1, 
                xn2, 
                aPrime, 
                b, 
                out double epsilonAlpha, 
                out double epsilonBeta, 
                out double eta1, 
                out double eta2);
            Parameters.EpsilonAlpha = epsilonAlpha;
            Parameters.EpsilonBeta = epsilonBeta;
            Parameters.Eta1 = eta1;
            Parameters.Eta2 = eta2;
        }

        protected override void OnParametersPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to Q and APrime cause a reaction; any other property name does nothing.
            // The names are matched as plain strings, so renaming either property means updating
            // these cases.
            switch (e.PropertyName)
            {
                case "Q":
                    CalculateAccuracyParameters();
                    break;
                case "APrime":
                    APrimeCalculatedAlfnAndXntol();
                    break;
            }
        }

        /// <summary>
        /// Leaves Xn1 and Xn2 unchanged and only updates TotalXn and AlphaTPrime for the new
        /// APrime. How the total is split between the gears is left to a later recommend command.
        /// </summary>
        private void APrimeCalculatedAlfnAndXntol()
        {
            int z1 = Parameters.Z1;
            int z2 = Parameters.Z2;
            double alphaN = Parameters.AlphaN;
            double beta = Parameters.Beta;
            double mn = Parameters.Mn;
            double aPrime = Parameters.APrime;

            double totalXn = Algorithm.CalculatedAlfnAndXntol(z1, z2, alphaN, beta, mn, aPrime, out double alphaT);
            Parameters.AlphaTPrime = alphaT;
            Parameters.TotalXn = totalXn;
        }

        /// <summary>
        /// Holds Xn1 fixed and derives Xn2 from APrime, Xn1 and MinJans. It also refreshes TotalXn
        /// and AlphaTPrime.
        /// </summary>
        private void RecommendedModificationCoefficient2()
        {
            int z1 = Parameters.Z1;
            int z2 = Parameters.Z2;
            double alphaN = Parameters.AlphaN;
            double beta = Parameters.Beta;
            double mn = Parameters.Mn;
            double xn1 = Parameters.Xn1;
            double aPrime = Parameters.APrime;
            double minJans = Parameters.MinJans;

            double xn2 = Algorithm.CalculatedModificationCoefficient2(z1, z2, alphaN, beta, mn, aPrime, xn1, minJans, out double totalXn, out double alphaT);
            Parameters.AlphaTPrime = alphaT;
            Parameters.TotalXn = totalXn;
            Parameters.Xn2 = xn2;
        }

        /// <summary>
        /// The parameters object is handed to the base class, and this class keeps no copy of its
        /// own.
        /// </summary>
        public ExternalCylindricalGearAdvancedPaneModel(ExternalCylindricalGearParameters parameters) : base(parameters)
        {
        }
    }
}
