/*
 * Computes a helical bevel gear pair in place on a parameters object, calling routines from
 * Algorithm and writing every result back into Parameters. Calculate resets the tooth form, lets
 * the routine derive the helix angle, face width, modification coefficients and tip heights, then
 * runs the geometry check and picks an accuracy grade. Recalculate skips that first step and works
 * from whatever values the user has edited. The grade is written to Q, and a reported change of Q
 * is what fills in the tolerance and option values. Each step reads fields written by the one
 * before it, so the call order matters.
 */
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;
using System.ComponentModel;
using static Ixritra.Client.Global.Algorithm;

namespace Ixritra.Client.BevelGear.HelicalBevelGear
{
    /// <summary>
    /// All methods share this.Parameters, so each step's outputs are the next step's inputs.
    /// </summary>
    public sealed class HelicalBevelGearPaneModel : PaneModel<Global.Models.HelicalBevelGearParameters>
    {
        /// <summary>
        /// Order matters. GeometryChecking reads the B, X1, Xt1 and Beta written by
        /// AutoCalculateStep1, and CalculateAccuracy reads Beta and B.
        /// </summary>
        public void Calculate()
        {
            this.AutoCalculateStep1();
            this.GeometryChecking();
            this.CalculateAccuracy();
        }

        /// <summary>
        /// Keeps the current AlphaN, HaStar, HfStar, Beta, B, X1 and Xt1 as they stand, and only
        /// refreshes the derived geometry and the grade.
        /// </summary>
        public void Recalculate()
        {
            this.GeometryChecking();
            this.CalculateAccuracy();
        }

        /// <summary>
        /// Resets the tooth form to a 20 degree pressure angle, addendum factor 1 and dedendum
        /// factor 1.2. Beta is left for the algorithm to set through beta.
        /// </summary>
        private void AutoCalculateStep1()
        {
            this.Parameters.AlphaN = 20;
            this.Parameters.HaStar = 1;
            this.Parameters.HfStar = 1.2;

            var ha = this.Parameters.HaStar;
            var hf = this.Parameters.HfStar;

            var me = this.Parameters.Me;
            var z1 = this.Parameters.Z1;
            var z2 = this.Parameters.Z2;
            var sigma = this.Parameters.ShaftAngle;
            var Jn_min = this.Parameters.MinJn;
            // The value 1 is only the starting input for the ref argument. If the routine leaves
            // it unchanged, Beta is stored as 1.
            var beta = 1D;

            // The straight bevel routine serves this helical pair too. It derives b, x1, xt1, ha1
            // and ha2 from Me, Z1, Z2, ShaftAngle and MinJn together with the factors just set.
            StraightBevelGearModificationCoefficients(
                ha, hf, me, z1, z2,
                sigma, Jn_min, ref beta, out var b,
                out var x1, out var xt1, out var ha1, out var ha2);

            this.Parameters.Beta = beta;
            this.Parameters.B = b;
            this.Parameters.X1 = x1;
            this.Parameters.Xt1 = xt1;
            // Ha1 and Ha2 stored here are provisional, because GeometryChecking overwrites them
            // with its own results.
            this.Parameters.Ha1 = ha1;
            this.Parameters.Ha2 = ha2;
        }

        /// <summary>
        /// Chooses a grade from the tooth counts, Beta, Me, InputSpeed, ShaftAngle and B. The
        /// returned integer is cast straight to BevelGearAccuracyGrades, so its numbering must
        /// match that enum.
        /// </summary>
        private void CalculateAccuracy()
        {
            var me = this.Parameters.Me;
            var z1 = this.Parameters.Z1;
            var z2 = this.Parameters.Z2;
            var sigma = this.Parameters.ShaftAngle;
            var beta = this.Parameters.Beta;
            var nb = this.Parameters.InputSpeed;
            var b = this.Parameters.B;

            var q = RecommendedBevelGearGearAccuracy(z1, z2, beta, me, nb, sigma, b);
            // A reported change of Q is handled in OnParametersPropertyChanged, which recomputes
            // the tolerance values for the new grade.
            this.Parameters.Q = (BevelGearAccuracyGrades)q;
        }

        /// <summary>
        /// Turns the current grade into Fpt, Fp and Fr for both gears plus the Xa and Xb choices.
        /// It is called only from the Q handler below, and after Calculate it reads the Ha1 and Ha2
        /// left by the geometry check.
        /// </summary>
        private void CalculateAccuracyParameters()
        {
            var me = this.Parameters.Me;
            var z1 = this.Parameters.Z1;
            var z2 = this.Parameters.Z2;
            var sigma = this.Parameters.ShaftAngle;
            var beta = this.Parameters.Beta;
            var b = this.Parameters.B;
            var ha1 = this.Parameters.Ha1;
            var ha2 = this.Parameters.Ha2;

            // The grade goes in as its integer value, mirroring the cast in CalculateAccuracy. The
            // four option integers come back and are cast to XaOptions and XbOptions, so their
            // numbering must line up with those enums.
            CalculateBevelGearAccuracyParameters(
                (int)this.Parameters.Q, z1, z2, beta, me, sigma, b, ha1, ha2,
                out var Fpt1, out var Fpt2, out var Fp1, out var Fp2, out var Fr1, out var Fr2,
                out var iXb1, out var iXb2, out var iXa1, out var iXa2);

            this.Parameters.Fpt1 = Fpt1;
            this.Parameters.Fpt2 = Fpt2;
            this.Parameters.Fp1 = Fp1;
            this.Parameters.Fp2 = Fp2;
            this.Parameters.Fr1 = Fr1;
            this.Parameters.Fr2 = Fr2;
            this.Parameters.Xa1 = (Global.Enumerations.XaOptions)iXa1;
            this.Parameters.Xa2 = (Global.Enumerations.XaOptions)iXa2;
            this.Parameters.Xb1 = (Global.Enumerations.XbOptions)iXb1;
            this.Parameters.Xb2 = (Global.Enumerations.XbOptions)iXb2;
        }

        /// <summary>
        /// Runs the full geometry check on the current tooth form and modification values and
        /// copies each result into Parameters. It needs B, X1, Xt1, Beta and AlphaN to be set
        /// before it runs.
        /// </summary>
        private void GeometryChecking()
        {
            var ha = this.Parameters.HaStar;
            var hf = this.Parameters.HfStar;
            var me = this.Parameters.Me;
            var z1 = this.Parameters.Z1;
            var z2 = this.Parameters.Z2;
            var sigma = this.Parameters.ShaftAngle;
            var Jn_min = this.Parameters.MinJn;
            var beta = this.Parameters.Beta;
            var alpha = this.Parameters.AlphaN;
            var b = this.Parameters.B;
            var x1 = this.Parameters.X1;
            var xt1 = this.Parameters.Xt1;

            // Results are matched by argument position, not by name. The E, M and S suffixes
            // repeat one quantity, and 1 and 2 mark the two gears. Two swapped out arguments of
            // the same type would still compile but store the wrong values.
            StraightBevelGearGeometryChecking(
                z1, z2, sigma, me,
                alpha, beta, b,
                x1, xt1, ha, hf, Jn_min,
                out var mm, out var ms, out var re, out var dE1, out var dE2, out var daE1, out var daE2,
                out var StE1, out var StE2, out var BetaM, out var StM1, out var StM2, out var dS1, out var dS2, out var dfS1, out var dfS2,
                out var BetaS,
                out var H, out var ha1, out var ha2, out var hf1, out var hf2, out var theta1, out var theta2,
                out var thetaA1, out var thetaA2, out var thetaF1, out var thetaF2, out var UndercutE1, out var UndercutE2,
                out var UndercutM1, out var UndercutM2, out var UndercutS1, out var UndercutS2, out var SnaE1, out var SnaE2,
                out var SnaM1, out var SnaM2, out var SnaS1, out var SnaS2, out var EpsAlphaE, out var EpsAlphaM, out var EpsAlphaS,
                out var etaE1, out var etaE2, out var etaM1, out var etaM2, out var etaS1, out var etaS2, out var JteE, out var JteM, out var JteS,
                out var CnE1, out var CnE2, out var CnM1, out var CnM2, out var CnS1, out var CnS2,
                out var InterferenceE1, out var InterferenceE2, out var InterferenceM1, out var InterferenceM2, out var InterferenceS1, out var InterferenceS2
            );

            this.Parameters.MM = mm;
            this.Parameters.MS = ms;
            this.Parameters.Re = re;
            this.Parameters.DE1 = dE1;
            this.Parameters.DE2 = dE2;
            this.Parameters.DaE1 = daE1;
            this.Parameters.DaE2 = daE2;
            this.Parameters.StE1 = StE1;
            this.Parameters.StE2 = StE2;
            this.Parameters.StM1 = StM1;
            this.Parameters.StM2 = StM2;
            this.Parameters.DS1 = dS1;
            this.Parameters.DS2 = dS2;
            this.Parameters.DfS1 = dfS1;
            this.Parameters.DfS2 = dfS2;
            // Unlike the straight bevel pane, this one stores BetaM and BetaS from the check.
            this.Parameters.BetaM = BetaM;
            this.Parameters.BetaS = BetaS;
            this.Parameters.H = H;
            // These Ha1 and Ha2 replace the values from AutoCalculateStep1, and
            // CalculateAccuracyParameters later reads them.
            this.Parameters.Ha1 = ha1;
            this.Parameters.Ha2 = ha2;
            this.Parameters.Hf1 = hf1;
            this.Parameters.Hf2 = hf2;
            this.Parameters.Theta1 = theta1;
            this.Parameters.Theta2 = theta2;
            this.Parameters.ThetaA1 = thetaA1;
            this.Parameters.ThetaA2 = thetaA2;
            this.Parameters.ThetaF1 = thetaF1;
            this.Parameters.ThetaF2 = thetaF2;
            this.Parameters.UndercutE1 = UndercutE1;
            this.Parameters.UndercutE2 = UndercutE2;
            this.Parameters.UndercutM1 = UndercutM1;
            this.Parameters.UndercutM2 = UndercutM2;
            this.Parameters.UndercutS1 = UndercutS1;
            this.Parameters.UndercutS2 = UndercutS2;
            this.Parameters.SnaE1 = SnaE1;
            this.Parameters.SnaE1 = SnaE1;
            this.Parameters.SnaE2 = SnaE2;
            this.Parameters.SnaM1 = SnaM1;
            this.Parameters.SnaM2 = SnaM2;
            this.Parameters.SnaS1 = SnaS1;
            this.Parameters.SnaS2 = SnaS2;
            this.Parameters.EpsilonAlphaE = EpsAlphaE;
            this.Parameters.EpsilonAlphaM = EpsAlphaM;
            this.Parameters.EpsilonAlphaS = EpsAlphaS;
            this.Parameters.EtaE1 = etaE1;
            this.Parameters.EtaE1 = etaE1;
            this.Parameters.EtaE2 = etaE2;
            this.Parameters.EtaM1 = etaM1;
            this.Parameters.EtaM2 = etaM2;
            this.Parameters.EtaS1 = etaS1;
            this.Parameters.EtaS2 = etaS2;
            this.Parameters.JtE = JteE;
            this.Parameters.JtM = JteM;
            this.Parameters.JtS = JteS;
            this.Parameters.CnE1 = CnE1;
            this.Parameters.CnE2 = CnE2;
            this.Parameters.CnM1 = CnM1;
            this.Parameters.CnM2 = CnM2;
            this.Parameters.CnS1 = CnS1;
            this.Parameters.CnS2 = CnS2;
            this.Parameters.InterferenceE1 = InterferenceE1;
            this.Parameters.InterferenceE2 = InterferenceE2;
            this.Parameters.InterferenceM1 = InterferenceM1;
            this.Parameters.InterferenceM2 = InterferenceM2;
            this.Parameters.InterferenceS1 = InterferenceS1;
            this.Parameters.InterferenceS2 = InterferenceS2;
        }

        /// <summary>
        /// Only Q is handled here. Other property changes are ignored, so editing an input does not
        /// by itself recompute the geometry or the grade.
        /// </summary>
        protected override void OnParametersPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Q":
                    this.CalculateAccuracyParameters();
                    break;
            }
        }

        public HelicalBevelGearPaneModel(Global.Models.HelicalBevelGearParameters parameters) : base(parameters)
        {
        }
    }
}
