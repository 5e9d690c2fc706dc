/*
 * Computes the derived data of a Gleason spiral bevel gear pair through Algorithm routines and
 * writes every result back onto the shared Parameters object, which serves as both input and
 * output. Calculate runs three stages in order: AutoCalculateStep1 fixes the basic values and
 * derives the modification coefficients and cutter diameter, GeometryChecking reads those to fill
 * the geometry values, and CalculateAccuracy picks a grade Q. Recalculate skips the first stage. A
 * Q change reported by Parameters starts the tolerance lookup.
 */
using System.ComponentModel;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.BevelGear.GleasonSpiralBevelGear
{
    public sealed class GleasonSpiralBevelGearPaneModel : PaneModel<GleasonSpiralBevelGearParameters>
    {
        public GleasonSpiralBevelGearPaneModel(GleasonSpiralBevelGearParameters parameters)
            : base(parameters)
        {
        }

        /// <summary>
        /// Order matters: GeometryChecking reads the B, X1, Xt1 and D0 values that
        /// AutoCalculateStep1 wrote, and CalculateAccuracy reads B and Beta.
        /// </summary>
        public void Calculate()
        {
            AutoCalculateStep1();
            GeometryChecking();
            CalculateAccuracy();
        }

        /// <summary>
        /// Works from Parameters as they stand, so edits made after a Calculate to AlphaN, HaStar,
        /// HfStar, Beta, B, X1, Xt1 or D0 survive.
        /// </summary>
        public void Recalculate()
        {
            GeometryChecking();
            CalculateAccuracy();
        }

        /// <summary>
        /// Overwrites AlphaN, HaStar and HfStar with fixed values on every call, discarding any
        /// user input, then reads them back as inputs to the coefficient routine.
        /// </summary>
        private void AutoCalculateStep1()
        {
            Parameters.AlphaN = 20;
            Parameters.HaStar = 0.85;
            Parameters.HfStar = 1.038;
            var hastar = Parameters.HaStar;
            var hfstar = Parameters.HfStar;
            var me = Parameters.Me;
            var z1 = Parameters.Z1;
            var z2 = Parameters.Z2;
            var shaftAngle = Parameters.ShaftAngle;
            var minJn = Parameters.MinJn;
            // This is the spiral angle handed to the algorithm; Parameters.Beta is set to the same
            // 35 only after the call, so its earlier value has no effect here.
            var beta = 35.0;
            int cutterDiameter;
            double modificationCoefficientB, modificationCoefficientX1, modificationCoefficientxt1, modificationCoefficientFai_a1, modificationCoefficientFai_a2;
            Algorithm.GleasonSpiralBevelGearModificationCoefficients(hastar, hfstar, me, z1, z2, shaftAngle, minJn, beta, out cutterDiameter, out modificationCoefficientB, out modificationCoefficientX1, out modificationCoefficientxt1, out modificationCoefficientFai_a1, out modificationCoefficientFai_a2);
            Parameters.Beta = 35;
            Parameters.B = modificationCoefficientB;
            Parameters.X1 = modificationCoefficientX1;
            Parameters.Xt1 = modificationCoefficientxt1;
            // GeometryChecking writes Ha1 and Ha2 again, so after Calculate they hold its outputs
            // rather than these values.
            Parameters.Ha1 = modificationCoefficientFai_a1;
            Parameters.Ha2 = modificationCoefficientFai_a2;
            // The int is cast straight to the enum and the cast does no range check.
            Parameters.D0 = (CutterDiameterOptions)cutterDiameter;
        }

        /// <summary>
        /// Asks for a recommended grade. The argument order differs from the order of the locals,
        /// and arguments bind by position.
        /// </summary>
        private void CalculateAccuracy()
        {
            var m = Parameters.Me;
            var z1 = Parameters.Z1;
            var z2 = Parameters.Z2;
            var sigma = Parameters.ShaftAngle;
            var betaM = Parameters.Beta;
            var n1 = Parameters.InputSpeed;
            var B = Parameters.B;
            var q = Algorithm.RecommendedBevelGearGearAccuracy(z1, z2, betaM, m, n1, sigma, B);
            // Setting Q reaches OnParametersPropertyChanged, and from there
            // CalculateAccuracyParameters, if Parameters raises the event for this assignment.
            Parameters.Q = (BevelGearAccuracyGrades)q;
        }

        /// <summary>
        /// Fills Fpt, Fp and Fr for both gears at the current grade, which is passed as the enum's
        /// underlying int, with Ha1 and Ha2 as the Fa_1 and Fa_2 inputs.
        /// </summary>
        private void CalculateAccuracyParameters()
        {
            var m_m = Parameters.Me;
            var z1 = Parameters.Z1;
            var z2 = Parameters.Z2;
            var sigma = Parameters.ShaftAngle;
            var betaM = Parameters.Beta;
            var B = Parameters.B;
            var Fa_1 = Parameters.Ha1;
            var Fa_2 = Parameters.Ha2;
            double F_pt1, F_pt2, F_p1, F_p2, F_r1, F_r2;
            int b_1, b_2, X_b1, X_b2;
            Algorithm.CalculateBevelGearAccuracyParameters((int)Parameters.Q, z1, z2, betaM, m_m, sigma, B, Fa_1, Fa_2, out F_pt1, out F_pt2, out F_p1, out F_p2, out F_r1, out F_r2, out b_1, out b_2, out X_b1, out X_b2);
            Parameters.Fpt1 = F_pt1;
            Parameters.Fpt2 = F_pt2;
            Parameters.Fp1 = F_p1;
            Parameters.Fp2 = F_p2;
            Parameters.Fr1 = F_r1;
            Parameters.Fr2 = F_r2;
            // The outputs cross over by name: X_b1 and X_b2 fill Xa1 and Xa2, while b_1 and b_2
            // fill Xb1 and Xb2.
            Parameters.Xa1 = (XaOptions)X_b1;
            Parameters.Xa2 = (XaOptions)X_b2;
            Parameters.Xb1 = (XbOptions)b_1;
            Parameters.Xb2 = (XbOptions)b_2;
        }

        /// <summary>
        /// Feeds the current inputs, including D0 as its underlying int, to one Algorithm call and
        /// copies each out value onto the Parameters property of the same name.
        /// </summary>
        private void GeometryChecking()
        {
            var hastar = Parameters.HaStar;
            var hfstar = Parameters.HfStar;
            var m_m = Parameters.Me;
            var z1 = Parameters.Z1;
            var z2 = Parameters.Z2;
            var sigma = Parameters.ShaftAngle;
            var min_sta = Parameters.MinJn;
            var betam = Parameters.Beta;
            var alphan = Parameters.AlphaN;
            var B = Parameters.B;
            var x_1 = Parameters.X1;
            var x_t1 = Parameters.Xt1;
            var D0 = (int)Parameters.D0;
            double MM, MS, Re, DE1, DE2, DaE1, DaE2, StE1, StE2, StM1, StM2, DS1, DS2, DfS1, DfS2, BetaE, BetaS, H, Ha1, Ha2, Hf1, Hf2, Theta1, Theta2, ThetaA1, ThetaA2, ThetaF1, ThetaF2, UndercutE1, UndercutE2, UndercutM1, UndercutM2, UndercutS1, UndercutS2, SnaE1, SnaE2, SnaM1, SnaM2, SnaS1, SnaS2, EpsilonAlphaE, EpsilonAlphaM, EpsilonAlphaS, EtaE1, EtaE2, EtaM1, EtaM2, EtaS1, EtaS2, JtE, JtM, JtS, CnE1, CnE2, CnM1, CnM2, CnS1, CnS2, InterferenceE1, InterferenceE2, InterferenceM1, InterferenceM2, InterferenceS1, InterferenceS2;
            // Out arguments bind by position. BetaE comes before StM1 here but later in the
            // declaration list, so any edit must follow the Algorithm signature.
            Algorithm.GleasonSpiralBevelGearGeometryChecking(z1, z2, sigma, m_m, alphan, betam, B, x_1, x_t1, hastar, hfstar, min_sta, D0, out MM, out MS, out Re, out DE1, out DE2, out DaE1, out DaE2, out StE1, out StE2, out BetaE, out StM1, out StM2, out DS1, out DS2, out DfS1, out DfS2, out BetaS, out H, out Ha1, out Ha2, out Hf1, out Hf2, out Theta1, out Theta2, out ThetaA1, out ThetaA2, out ThetaF1, out ThetaF2, out UndercutE1, out UndercutE2, out UndercutM1, out UndercutM2, out UndercutS1, out UndercutS2, out SnaE1, out SnaE2, out SnaM1, out SnaM2, out SnaS1, out SnaS2, out EpsilonAlphaE, out EpsilonAlphaM, out EpsilonAlphaS, out EtaE1, out EtaE2, out EtaM1, out EtaM2, out EtaS1, out EtaS2, out JtE, out JtM, out JtS, out CnE1, out CnE2, out CnM1, out CnM2, out CnS1, out CnS2, out InterferenceE1, out InterferenceE2, out InterferenceM1, out InterferenceM2, out InterferenceS1, out InterferenceS2);
            Parameters.MM = MM;
            Parameters.MS = MS;
            Parameters.Re = Re;
            Parameters.DE1 = DE1;
            Parameters.DE2 = DE2;
            Parameters.DaE1 = DaE1;
            Parameters.DaE2 = DaE2;
            Parameters.StE1 = StE1;
            Parameters.StE2 = StE2;
            Parameters.StM1 = StM1;
            Parameters.StM2 = StM2;
            Parameters.DS1 = DS1;
            Parameters.DS2 = DS2;
            Parameters.DfS1 = DfS1;
            Parameters.DfS2 = DfS2;
            Parameters.BetaE = BetaE;
            Parameters.BetaS = BetaS;
            Parameters.H = H;
            // These replace the Ha1 and Ha2 that AutoCalculateStep1 stored, and
            // CalculateAccuracyParameters reads these replacements.
            Parameters.Ha1 = Ha1;
            Parameters.Ha2 = Ha2;
            Parameters.Hf1 = Hf1;
            Parameters.Hf2 = Hf2;
            Parameters.Theta1 = Theta1;
            Parameters.Theta2 = Theta2;
            Parameters.ThetaA1 = ThetaA1;
            Parameters.ThetaA2 = ThetaA2;
            Parameters.ThetaF1 = ThetaF1;
            Parameters.ThetaF2 = ThetaF2;
            Parameters.UndercutE1 = UndercutE1;
            Parameters.UndercutE2 = UndercutE2;
            Parameters.UndercutM1 = UndercutM1;
            Parameters.UndercutM2 = UndercutM2;
            Parameters.UndercutS1 = UndercutS1;
            Parameters.UndercutS2 = UndercutS2;
            Parameters.SnaE1 = SnaE1;
            Parameters.SnaE1 = SnaE1;
            Parameters.SnaE2 = SnaE2;
            Parameters.SnaM1 = SnaM1;
            Parameters.SnaM2 = SnaM2;
            Parameters.SnaS1 = SnaS1;
            Parameters.SnaS2 = SnaS2;
            Parameters.EpsilonAlphaE = EpsilonAlphaE;
            Parameters.EpsilonAlphaM = EpsilonAlphaM;
            Parameters.EpsilonAlphaS = EpsilonAlphaS;
            Parameters.EtaE1 = EtaE1;
            Parameters.EtaE1 = EtaE1;
            Parameters.EtaE2 = EtaE2;
            Parameters.EtaM1 = EtaM1;
            Parameters.EtaM2 = EtaM2;
            Parameters.EtaS1 = EtaS1;
            Parameters.EtaS2 = EtaS2;
            Parameters.JtE = JtE;
            Parameters.JtM = JtM;
            Parameters.JtS = JtS;
            Parameters.CnE1 = CnE1;
            Parameters.CnE2 = CnE2;
            Parameters.CnM1 = CnM1;
            Parameters.CnM2 = CnM2;
            Parameters.CnS1 = CnS1;
            Parameters.CnS2 = CnS2;
            Parameters.InterferenceE1 = InterferenceE1;
            Parameters.InterferenceE2 = InterferenceE2;
            Parameters.InterferenceM1 = InterferenceM1;
            Parameters.InterferenceM2 = InterferenceM2;
            Parameters.InterferenceS1 = InterferenceS1;
            Parameters.InterferenceS2 = InterferenceS2;
        }

        /// <summary>
        /// Only Q is acted on; every other property name falls through the switch and is ignored.
        /// </summary>
        protected override void OnParametersPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(Parameters.Q):
                    CalculateAccuracyParameters();
                    break;
            }
        }
    }
}
