/*
 * Checks an external gear pair from its manufactured sizes and writes every result into the shared
 * Parameters object, which is the only state here. CalculateGeometricParameters runs the geometry
 * check and back-derives the basic parameters. It then refreshes the measurement over pins,
 * reconciles power and torque, requires usable materials, and runs the strength calculation.
 * Because that order is fixed, a missing material leaves the geometric and pin results written but
 * the strength results unchanged. Edits to the pin diameters, module or accuracy grade trigger the
 * pin measurement, the root fillet radii or the tolerances on their own. The reset methods copy
 * deviations or strength inputs from application settings, or set deviations to zero.
 */
using System;
using System.ComponentModel;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;

namespace Ixritra.Client.ExternalCylindricalGear.ExternalCylindricalGearCheck
{
    /// <summary>
    /// Checks a made external gear pair: the geometry of the sizes as entered (centre distance,
    /// tip and root diameters, span measurements, each with its deviations), the measurement over
    /// the chosen pins, and the load capacity (ISO 6336). The steps follow the centre-distance
    /// tool and the advanced pane.
    /// </summary>
    public sealed class ExternalCylindricalGearCheckPaneModel : PaneModel<ExternalCylindricalGearParameters>
    {
        public ExternalCylindricalGearCheckPaneModel(ExternalCylindricalGearParameters parameters) : base(parameters)
        {
        }

        /// <summary>
        /// True: the torque T follows from InputPower and InputSpeed; false: InputPower follows
        /// from T.
        /// </summary>
        public bool UseInputPower { get; set; } = true;

        /// <summary>
        /// Throws ArgumentException with a message for the user when a material has no limit
        /// stresses (none chosen); the geometry is then already checked.
        /// </summary>
        public void CalculateGeometricParameters()
        {
            // The geometry check runs first and does not depend on materials, so its results are
            // stored even when the material check below throws.
            CheckGeometricalParameters();
            // The pin measurement is refreshed on every calculation, so M1, M2 and their
            // deviations follow the current Wk, K and Wk deviations even when no pin property
            // changed.
            AdjustPinDiameter();

            // P = T·n/9549 (kW, N·m, 1/min); with P = 10 and n = 1450, T ≈ 65.86.
            if (UseInputPower)
            {
                // InputSpeed is a precondition: with 0, the double division yields infinity or NaN
                // instead of throwing.
                Parameters.T = Algorithm.CalculationAccuracyFunction(9549.0 * Parameters.InputPower / Parameters.InputSpeed);
            }
            else
            {
                // This is the reverse direction. With T = 65.86 and n = 1450, InputPower becomes
                // about 10.0.
                Parameters.InputPower = Algorithm.CalculationAccuracyFunction(Parameters.T * Parameters.InputSpeed / 9549.0);
            }

            Material material1 = Parameters.Material1;
            Material material2 = Parameters.Material2;
            // Only the presence of both materials and a positive SigmaHlim are checked. The other
            // material values go into the calculation as they stand.
            if (material1 == null || material2 == null || material1.SigmaHlim <= 0 || material2.SigmaHlim <= 0)
            {
                throw new ArgumentException("请选择材料!");
            }

            // The strength step works from the power, so a torque input is passed as the power it
            // gives at the input speed.
            double inputPower = Parameters.T * Parameters.InputSpeed / 9549.0;
            // The arguments are positional and must follow the algorithm's order. Both materials'
            // Ya come first, then gear 1's factors and limits, then gear 2's, with the two
            // densities after them. The factor values are cast to int.
            Algorithm.ExternalCylindricalGearCalculation(Parameters.Z1, Parameters.Z2, Parameters.AlphaN, Parameters.Beta, Parameters.Mn,
                Parameters.APrime, Parameters.B, Parameters.Da1, Parameters.Da2, Parameters.Df1, Parameters.Df2, Parameters.K1, Parameters.K2,
                Parameters.Wk1, Parameters.Wk2, Parameters.Di1, Parameters.Di2, Parameters.Ka, inputPower, Parameters.InputSpeed,
                Parameters.ServiceLife, Parameters.Fpt1, Parameters.Fpt2, Parameters.FfAlpha1, Parameters.FfAlpha2, Parameters.FBeta1,
                Parameters.FBeta2, Parameters.KPrime, Parameters.L, Parameters.S, Parameters.V40, Parameters.Ra1, Parameters.Ra2,
                Parameters.Hb1, Parameters.Hb2, Parameters.Rf1, Parameters.Rf2, Parameters.TBlock,
                (int)material1.Ya, (int)material2.Ya, (int)material1.Znt, (int)material1.Zx, (int)material1.Ynt,
                (int)material1.YDeltaRelT, (int)material1.Yx, (int)material1.YRrelT, material1.SigmaHlim, material1.SigmaFlim,
                material1.SigmaS, material1.Sigma02, material1.PoissonsRatio, material1.ElasticModulus,
                (int)material2.Znt, (int)material2.Zx, (int)material2.Ynt, (int)material2.YDeltaRelT, (int)material2.Yx,
                (int)material2.YRrelT, material2.SigmaHlim, material2.SigmaFlim, material2.SigmaS, material2.Sigma02,
                material2.PoissonsRatio, material2.ElasticModulus, material1.Density, material2.Density,
                out int region, out double sigmaH1, out double sigmaH2, out double sigmaHp1, out double sigmaHp2,
                out double sh1, out double sh2, out double sigmaF1, out double sigmaF2, out double sf1, out double sf2,
                out double sigmaFp1, out double sigmaFp2, out double sigmaHst, out double sigmaFst1, out double sigmaFst2,
                out double sigmaHpst1, out double sigmaHpst2, out double sigmaFpst1, out double sigmaFpst2,
                out double sHst1, out double sHst2, out double sFst1, out double sFst2,
                out double fBlock, out double ft, out double n);
            Parameters.SigmaH1 = sigmaH1;
            Parameters.SigmaH2 = sigmaH2;
            // One static contact stress serves both gears; only the permissible values differ.
            Parameters.SigmaHst1 = sigmaHst;
            Parameters.SigmaHst2 = sigmaHst;
            Parameters.SigmaHp1 = sigmaHp1;
            Parameters.SigmaHp2 = sigmaHp2;
            Parameters.SigmaHpst1 = sigmaHpst1;
            Parameters.SigmaHpst2 = sigmaHpst2;
            Parameters.Sh1 = sh1;
            Parameters.Sh2 = sh2;
            Parameters.SHst1 = sHst1;
            Parameters.SHst2 = sHst2;
            Parameters.SigmaF1 = sigmaF1;
            Parameters.SigmaF2 = sigmaF2;
            Parameters.SigmaFst1 = sigmaFst1;
            Parameters.SigmaFst2 = sigmaFst2;
            Parameters.SigmaFp1 = sigmaFp1;
            Parameters.SigmaFp2 = sigmaFp2;
            Parameters.SigmaFpst1 = sigmaFpst1;
            Parameters.SigmaFpst2 = sigmaFpst2;
            Parameters.Sf1 = sf1;
            Parameters.Sf2 = sf2;
            Parameters.SFst1 = sFst1;
            Parameters.SFst2 = sFst2;
            // The region comes back as an int and is cast directly, so its values must match the
            // Regions enumeration.
            Parameters.Region = (Regions)region;
            Parameters.N = n;
            Parameters.Ft = ft;
            Parameters.FBlock = fBlock;
        }

        /// <summary>
        /// Root fillet radii: the largest round the generating rack's tip land allows, at most
        /// 0.38·mn. The profile shift comes from K and Wk.
        /// </summary>
        public void CalculateRf()
        {
            // The profile shifts are derived from each gear's span measurement over K teeth rather
            // than taken from the stored Xn, so the fillet radius follows the measured tooth.
            double xn1 = Algorithm.wk2xn(Parameters.AlphaN, Parameters.Beta, Parameters.Mn, Parameters.Z1, Parameters.K1, Parameters.Wk1);
            double xn2 = Algorithm.wk2xn(Parameters.AlphaN, Parameters.Beta, Parameters.Mn, Parameters.Z2, Parameters.K2, Parameters.Wk2);
            // The tool-based radius uses the actual root diameter Df together with the shift from
            // Wk.
            Algorithm.CalculatedSnatool(Parameters.Z1, Parameters.Mn, Parameters.AlphaN, Parameters.Beta, xn1, Parameters.Df1, out double rf1);
            Algorithm.CalculatedSnatool(Parameters.Z2, Parameters.Mn, Parameters.AlphaN, Parameters.Beta, xn2, Parameters.Df2, out double rf2);
            // Capped at 0.38·mn. With mn = 3 the cap is 1.14, so a computed 1.5 becomes 1.14 and a
            // computed 0.9 stays 0.9.
            Parameters.Rf1 = Math.Min(rf1, 0.38 * Parameters.Mn);
            Parameters.Rf2 = Math.Min(rf2, 0.38 * Parameters.Mn);
        }

        public void SetDeviationsToDefault()
        {
            ApplicationSettings settings = ApplicationSettingsProvider.ApplicationSettings;
            // Copy moves only the two limits into the existing deviation objects, so later edits
            // in the pane do not alter the stored settings.
            Copy(settings.ExternalCylindricalGearAPrimeDeviation, Parameters.APrimeDeviation);
            Copy(settings.ExternalCylindricalGearDa1Deviation, Parameters.Da1Deviation);
            Copy(settings.ExternalCylindricalGearDa2Deviation, Parameters.Da2Deviation);
            Copy(settings.ExternalCylindricalGearDf1Deviation, Parameters.Df1Deviation);
            Copy(settings.ExternalCylindricalGearDf2Deviation, Parameters.Df2Deviation);
            Copy(settings.ExternalCylindricalGearWk1Deviation, Parameters.Wk1Deviation);
            Copy(settings.ExternalCylindricalGearWk2Deviation, Parameters.Wk2Deviation);
            // The M deviations are not stored in the settings. They are recomputed here from the
            // newly copied Wk deviations.
            AdjustPinDiameter();
        }

        public void SetDeviationsToZero()
        {
            // One new Deviation is the source for every copy below. Only its limits are copied, so
            // the targets never share it.
            var zero = new Deviation();
            Copy(zero, Parameters.APrimeDeviation);
            Copy(zero, Parameters.Da1Deviation);
            Copy(zero, Parameters.Da2Deviation);
            Copy(zero, Parameters.Df1Deviation);
            Copy(zero, Parameters.Df2Deviation);
            Copy(zero, Parameters.Wk1Deviation);
            Copy(zero, Parameters.Wk2Deviation);
            // The M deviations are set directly instead of through AdjustPinDiameter. With every
            // Wk deviation zero, that method would also produce zero for them.
            Copy(zero, Parameters.M1Deviation);
            Copy(zero, Parameters.M2Deviation);
        }

        public void SetStrengthToDefault()
        {
            ApplicationSettings settings = ApplicationSettingsProvider.ApplicationSettings;
            Parameters.Material1 = settings.ExternalCylindricalGearMaterial1;
            Parameters.Material2 = settings.ExternalCylindricalGearMaterial2;
            Parameters.Hb1 = settings.ExternalCylindricalGearHb1;
            Parameters.Hb2 = settings.ExternalCylindricalGearHb2;
            Parameters.Ra1 = settings.ExternalCylindricalGearRa1;
            Parameters.Ra2 = settings.ExternalCylindricalGearRa2;
            // These settings values replace the radii from CalculateRf, until the next module
            // change recalculates them.
            Parameters.Rf1 = settings.ExternalCylindricalGearRf1;
            Parameters.Rf2 = settings.ExternalCylindricalGearRf2;
            Parameters.Di1 = settings.ExternalCylindricalGearDi1;
            Parameters.Di2 = settings.ExternalCylindricalGearDi2;
            // Both power and torque are loaded. Which one drives the next calculation depends on
            // UseInputPower at that time.
            Parameters.InputSpeed = settings.ExternalCylindricalGearInputSpeed;
            Parameters.InputPower = settings.ExternalCylindricalGearInputPower;
            Parameters.T = settings.ExternalCylindricalGearT;
            Parameters.TBlock = settings.ExternalCylindricalGearTBlock;
            Parameters.Ka = settings.ExternalCylindricalGearKa;
            Parameters.ServiceLife = settings.ExternalCylindricalGearServiceLife;
            Parameters.L = settings.ExternalCylindricalGearL;
            Parameters.S = settings.ExternalCylindricalGearS;
            Parameters.V40 = settings.ExternalCylindricalGearV40;
            Parameters.KPrime = settings.ExternalCylindricalGearKPrime;
        }

        /// <summary>
        /// Pins the user chose change the measurement; the module changes the root fillet cap and
        /// the accuracy grade the tolerances.
        /// </summary>
        protected override void OnParametersPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these three names react. Changes to Wk, K or tooth counts refresh M1 and M2
            // only at the next calculation or deviation reset.
            switch (e.PropertyName)
            {
                case nameof(Parameters.Dp1):
                case nameof(Parameters.Dp2):
                    AdjustPinDiameter();
                    break;
                case nameof(Parameters.Mn):
                    // The module changes both the tool-based radius and the 0.38·mn cap, so both
                    // radii are recomputed.
                    CalculateRf();
                    break;
                case nameof(Parameters.Q):
                    CalculateAccuracyParameters();
                    break;
            }
        }

        /// <summary>
        /// The destination object is kept and only its two limits change, so anything holding the
        /// Parameters' deviation objects keeps the same instances.
        /// </summary>
        private static void Copy(Deviation source, Deviation destination)
        {
            destination.Upper = source.Upper;
            destination.Lower = source.Lower;
        }

        /// <summary>
        /// The measurement over the pins in Dp1 and Dp2 (pins chosen automatically where none is
        /// set) from the profile shift of Wk, and its deviations from those of Wk, relative to M.
        /// </summary>
        private void AdjustPinDiameter()
        {
            // The angles are stored in degrees, and the measurement routines here are given
            // radians.
            double alpha = Parameters.AlphaN * Math.PI / 180;
            double beta = Parameters.Beta * Math.PI / 180;
            double mn = Parameters.Mn;
            // With a non-positive module or tooth count, the method returns early and M1, M2 and
            // their deviations keep their previous values.
            if (Parameters.Mn <= 0 || Parameters.Z1 <= 0 || Parameters.Z2 <= 0)
            {
                return;
            }

            // For one gear, this converts the span measurement Wk over k teeth into a profile
            // shift, then turns that shift into the measurement over pins of diameter dp.
            double M(int z, int k, double wk, double dp) => Algorithm.xtom(beta, alpha, mn, z, Algorithm.wktox(alpha, beta, mn, wk, z, k), 1, dp);
            // A positive Dp1 is used as entered. A value of zero or less lets dpauto pick a pin
            // from the tooth count, the shift from Wk and the tip diameter.
            double dp1 = Parameters.Dp1 > 0
                ? Parameters.Dp1
                : Algorithm.dpauto(Parameters.Z1, alpha, 1, Algorithm.wktox(alpha, beta, mn, Parameters.Wk1, Parameters.Z1, Parameters.K1), mn, Parameters.Da1, beta);
            double dp2 = Parameters.Dp2 > 0
                ? Parameters.Dp2
                : Algorithm.dpauto(Parameters.Z2, alpha, 1, Algorithm.wktox(alpha, beta, mn, Parameters.Wk2, Parameters.Z2, Parameters.K2), mn, Parameters.Da2, beta);
            double m1 = M(Parameters.Z1, Parameters.K1, Parameters.Wk1, dp1);
            double m2 = M(Parameters.Z2, Parameters.K2, Parameters.Wk2, dp2);
            // Each limit is a difference from the nominal measurement. If m1 is 50.000 and Wk1
            // plus its upper limit gives 49.930, the upper limit of M1 is -0.070. The sign follows
            // the Wk limit through the geometry, not the name Upper.
            double m1Upper = M(Parameters.Z1, Parameters.K1, Parameters.Wk1 + Parameters.Wk1Deviation.Upper, dp1) - m1;
            double m1Lower = M(Parameters.Z1, Parameters.K1, Parameters.Wk1 + Parameters.Wk1Deviation.Lower, dp1) - m1;
            double m2Upper = M(Parameters.Z2, Parameters.K2, Parameters.Wk2 + Parameters.Wk2Deviation.Upper, dp2) - m2;
            double m2Lower = M(Parameters.Z2, Parameters.K2, Parameters.Wk2 + Parameters.Wk2Deviation.Lower, dp2) - m2;
            Parameters.M1 = m1;
            Parameters.M2 = m2;
            // Only the deviations pass through CalculationAccuracyFunction. M1 and M2 above are
            // stored as computed.
            Parameters.M1Deviation.Lower = Algorithm.CalculationAccuracyFunction(m1Lower);
            Parameters.M1Deviation.Upper = Algorithm.CalculationAccuracyFunction(m1Upper);
            Parameters.M2Deviation.Lower = Algorithm.CalculationAccuracyFunction(m2Lower);
            Parameters.M2Deviation.Upper = Algorithm.CalculationAccuracyFunction(m2Upper);
        }

        /// <summary>
        /// ISO 1328 tolerances of both gears for grade Q, by reference diameter (and face width for
        /// the helix).
        /// </summary>
        private void CalculateAccuracyParameters()
        {
            double mn = Parameters.Mn;
            // The reference diameter is d = z·mn/cos β. With mn = 2, β = 15° and z = 20, this
            // gives mt ≈ 2.0706 and d ≈ 41.41.
            double mt = mn / Math.Cos(Parameters.Beta * Math.PI / 180);
            double d1 = mt * Parameters.Z1;
            double d2 = mt * Parameters.Z2;
            double b = Parameters.B;
            CylindricalGearAccuracyGrades q = Parameters.Q;
            Parameters.FAlpha1 = AccuracyGradesProvider.GetFa(d1, mn, q);
            // The helix tolerance uses the common face width B in place of the module. Every other
            // tolerance is looked up by diameter and module.
            Parameters.FBeta1 = AccuracyGradesProvider.GetFb(d1, b, q);
            Parameters.Fpt1 = AccuracyGradesProvider.GetFpt(d1, mn, q);
            Parameters.Fp1 = AccuracyGradesProvider.GetFp(d1, mn, q);
            Parameters.FfAlpha1 = AccuracyGradesProvider.GetFfa(d1, mn, q);
            Parameters.Fr1 = AccuracyGradesProvider.GetFr(d1, mn, q);
            Parameters.FAlpha2 = AccuracyGradesProvider.GetFa(d2, mn, q);
            Parameters.FBeta2 = AccuracyGradesProvider.GetFb(d2, b, q);
            Parameters.Fpt2 = AccuracyGradesProvider.GetFpt(d2, mn, q);
            Parameters.Fp2 = AccuracyGradesProvider.GetFp(d2, mn, q);
            Parameters.FfAlpha2 = AccuracyGradesProvider.GetFfa(d2, mn, q);
            Parameters.Fr2 = AccuracyGradesProvider.GetFr(d2, mn, q);
        }

        /// <summary>
        /// Geometry of the pair as made, with the deviations, and the basic parameters derived back
        /// from the sizes (profile shifts, addendum and dedendum coefficients, thickness, ratio).
        /// </summary>
        private void CheckGeometricalParameters()
        {
            // Both gears are given the common face width before the check, so B1 and B2 always
            // match B after a calculation.
            Parameters.B1 = Parameters.B;
            Parameters.B2 = Parameters.B;
            // The upper and lower limits of every size are passed alongside the nominal sizes.
            // Each result therefore comes as a nominal, maximum and minimum value, and outputs
            // discarded with _ are not stored.
            Algorithm.GeometryChecking(Parameters.Z1, Parameters.Z2, Parameters.AlphaN, Parameters.Beta, Parameters.Mn, Parameters.APrime,
                Parameters.B, Parameters.Da1, Parameters.Da2, Parameters.Df1, Parameters.Df2, Parameters.K1, Parameters.K2, Parameters.Wk1,
                Parameters.Wk2, Parameters.APrimeDeviation.Upper, Parameters.APrimeDeviation.Lower, Parameters.Da1Deviation.Upper,
                Parameters.Da1Deviation.Lower, Parameters.Da2Deviation.Upper, Parameters.Da2Deviation.Lower, Parameters.Df1Deviation.Upper,
                Parameters.Df1Deviation.Lower, Parameters.Df2Deviation.Upper, Parameters.Df2Deviation.Lower, Parameters.Wk1Deviation.Upper,
                Parameters.Wk1Deviation.Lower, Parameters.Wk2Deviation.Upper, Parameters.Wk2Deviation.Lower,
                out double epsilonAlpha, out double maxEpsilonAlpha, out double minEpsilonAlpha,
                out double epsilonBeta, out double maxEpsilonBeta, out double minEpsilonBeta,
                out double totalEpsilon, out double maxTotalEpsilon, out double minTotalEpsilon,
                out _, out _, out double jt, out double maxJt, out double minJt, out double recommendedMinJn,
                out _, out _, out _, out _, out _, out _,
                out double undercut1, out double undercut2, out double maxUndercut1, out double maxUndercut2, out double minUndercut1, out double minUndercut2,
                out double sna1, out double sna2, out double maxSna1, out double maxSna2, out double minSna1, out double minSna2,
                out double interference1, out double interference2, out double maxInterference1, out double maxInterference2,
                out double minInterference1, out double minInterference2,
                out double eta1, out double eta2, out double maxEta1, out double maxEta2, out double minEta1, out double minEta2,
                out double cn1, out double cn2, out double maxCn1, out double maxCn2, out double minCn1, out double minCn2);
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
            // jn = jt·cos β.
            double cosBeta = Math.Cos(Parameters.Beta * Math.PI / 180);
            // The same factor converts all three values. With β = 20° and jt = 0.200, jn ≈ 0.188.
            Parameters.Jn = jt * cosBeta;
            Parameters.MaxJn = maxJt * cosBeta;
            Parameters.MinJn = minJt * cosBeta;
            // The recommended minimum backlash is stored as returned, without the cos β conversion
            // applied to the limits above.
            Parameters.RecommendedMinJn = recommendedMinJn;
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

            // This second step reads only the sizes, not the results above, and back-derives the
            // shifts, addendum and dedendum coefficients, thicknesses and ratio.
            Algorithm.CalculationResultBasicParameter(Parameters.Z1, Parameters.Z2, Parameters.Mn, Parameters.AlphaN, Parameters.Beta,
                Parameters.Da1, Parameters.Da2, Parameters.Df1, Parameters.Df2, Parameters.K1, Parameters.K2, Parameters.Wk1, Parameters.Wk2,
                out double xn1, out double xn2, out double haStar1, out double haStar2, out double hfStar1, out double hfStar2,
                out double st1, out double st2, out double u);
            Parameters.Xn1 = xn1;
            Parameters.Xn2 = xn2;
            Parameters.HaStar1 = haStar1;
            Parameters.HaStar2 = haStar2;
            Parameters.HfStar1 = hfStar1;
            Parameters.HfStar2 = hfStar2;
            // The clearance coefficient is the difference of the two derived coefficients. With
            // hf* = 1.25 and ha* = 1.0, it is 0.25.
            Parameters.CnStar1 = hfStar1 - haStar1;
            Parameters.CnStar2 = hfStar2 - haStar2;
            Parameters.St1 = st1;
            Parameters.St2 = st2;
            Parameters.U = u;
        }
    }
}
