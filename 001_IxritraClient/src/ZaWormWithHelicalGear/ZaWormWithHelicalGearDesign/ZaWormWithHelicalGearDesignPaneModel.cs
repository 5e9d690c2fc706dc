/*
 * Computes the geometry, meshing checks, efficiency and tolerance values of a ZA worm paired with
 * a helical gear, reading inputs from the shared Parameters object and writing every result back
 * into it. Calculate runs the full chain: CalculateFunction derives module, worm diameter and
 * helix angle from tooth counts and centre distance and resets the profile factors;
 * RecalculateFunction then computes the detailed dimensions; GeometricChecking adds contact and
 * efficiency values; and the last two steps pick accuracy grades and look up tolerances.
 * Recalculate skips the first step, so hand-edited values such as Mn or AlphaN survive. Each step
 * reads fields written by the one before, so the order matters. Angles are stored in degrees and
 * converted to radians only around Algorithm calls.
 */
using System.ComponentModel;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;

namespace Ixritra.Client.ZaWormWithHelicalGear.ZaWormWithHelicalGearDesign
{
    public class ZaWormWithHelicalGearDesignPaneModel : PaneModel<ZaWormWithHelicalGearParameters>
    {
        public ZaWormWithHelicalGearDesignPaneModel(ZaWormWithHelicalGearParameters parameters = null) :
            base(parameters)
        {
        }

        /// <summary>
        /// Changing a grade by hand refreshes only the tolerances tied to it: QualityGrade1 the
        /// worm values, QualityGrade2 the gear values. Every other property name falls through
        /// without action.
        /// </summary>
        protected override void OnParametersPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var propName = e.PropertyName;
            if (propName != null)
                switch (propName)
                {
                    case "QualityGrade1":
                        CalculateWormAccuracyParameters();
                        return;
                    case "QualityGrade2":
                        CalculateCylindricalGearAccuracyParameters();
                        return;
                }
        }

        public void Calculate()
        {
            CalculateFunction();
            RecalculateFunction();
            GeometricChecking();
            CalculateAccuracyGrade();
            CalculateAccuracyParameters();
        }

        private void CalculateFunction()
        {
            var z1 = Parameters.Z1;
            var z2 = Parameters.Z2;
            var aPrime = Parameters.APrime;
            // Beta goes in by ref, so ZaWormBaseCalculation1 may adjust it; the adjusted value is
            // converted back to degrees at the end of this method.
            var beta0 = Parameters.Beta * System.Math.PI / 180.0;
            Algorithm.ZaWormBaseCalculation1(z1, z2, aPrime, out var mn, out _, out _, out var d1, out _,
                ref beta0);
            Parameters.X1 = 0.0;
            Parameters.D1 = d1;
            // Fixed starting values: a 20 degree pressure angle, addendum factor 1 and dedendum
            // factor 1.25 for both members, and no worm profile shift.
            Parameters.AlphaN = 20.0;
            Parameters.Mn = mn;
            Parameters.HaStar1 = 1.0;
            Parameters.HfStar1 = 1.25;
            Parameters.HaStar2 = 1.0;
            Parameters.HfStar2 = 1.25;
            // Backlash factor from centre distance and module. For example, a'=100 and mn=4 give
            // 2×(0.06+0.05+0.12)/3 ≈ 0.153 before it is passed through
            // CalculationAccuracyFunction.
            Parameters.JnStar = Algorithm.CalculationAccuracyFunction(2.0 * (0.06 + 0.0005 * aPrime
                + 0.03 * mn) / 3.0);
            Parameters.Beta = Algorithm.CalculationAccuracyFunction(beta0 * 180.0 / System.Math.PI);
        }

        private void RecalculateFunction()
        {
            var z1 = Parameters.Z1;
            var z2 = Parameters.Z2;
            var aPrime = Parameters.APrime;
            // The gear profile shift goes in as zero; X2 is set from the x2Result the algorithm
            // returns.
            var x2 = 0;
            var alpha0 = Parameters.AlphaN;
            alpha0 = alpha0 * System.Math.PI / 180.0;
            var mn = Parameters.Mn;
            var haStar2 = Parameters.HaStar2;
            var hfStar2 = Parameters.HfStar2;
            var jnStar = Parameters.JnStar;
            var beta0 = Parameters.Beta * System.Math.PI / 180.0;
            Algorithm.ZaWormGeometricCalculation(z1, z2, aPrime, x2, out var d1, alpha0, mn, haStar2,
                hfStar2, jnStar, ref beta0, out var q1, out var mx, out var alphaX, out var d2, out var d1Prime,
                out var gama, out var gamaPrime, out var ha1, out var hf1, out var h1, out var da1, out var df1,
                out var sx1, out var sx1Real, out var sa1, out var sc1, out var b1, out var dp1, out var m1,
                out var x2Result, out var hf2, out var ha2, out var da2, out var df2,
                out var k2, out var wk2, out var st2, out var sa2, out var b2);
            Parameters.D1 = d1;
            Parameters.Q1 = q1;
            Parameters.Mx = mx;
            Parameters.AlphaX = Algorithm.CalculationAccuracyFunction(alphaX * 180.0 / System.Math.PI);
            Parameters.D1Prime = d1Prime;
            Parameters.Gama = Algorithm.CalculationAccuracyFunction(gama * 180.0 / System.Math.PI);
            Parameters.GamaPrime = Algorithm.CalculationAccuracyFunction(gamaPrime * 180.0 / System.Math.PI);
            Parameters.Ha1 = ha1;
            Parameters.Hf1 = hf1;
            Parameters.H1 = h1;
            // The worm addendum and dedendum factors are rederived from the computed heights, so
            // they may no longer equal the defaults set in CalculateFunction.
            Parameters.HaStar1 = Algorithm.CalculationAccuracyFunction(ha1 / mn);
            Parameters.HfStar1 = Algorithm.CalculationAccuracyFunction(hf1 / mn);
            Parameters.Da1 = da1;
            Parameters.Df1 = df1;
            Parameters.Sa1 = sa1;
            Parameters.Sc1 = sc1;
            Parameters.Sx1 = sx1;
            Parameters.Sx1Real = sx1Real;
            Parameters.Dp1 = dp1;
            Parameters.M1 = m1;
            Parameters.B1 = b1;
            Parameters.D2 = d2;
            Parameters.X2 = x2Result;
            Parameters.Beta = Algorithm.CalculationAccuracyFunction(beta0 * 180.0 / System.Math.PI);
            Parameters.Hf2 = hf2;
            Parameters.Ha2 = ha2;
            Parameters.H2 = hf2 + ha2;
            Parameters.Da2 = da2;
            Parameters.Df2 = df2;
            // The cast drops any fractional part of the span tooth count.
            Parameters.K2 = (int)k2;
            Parameters.Wk2 = wk2;
            Parameters.St2 = st2;
            Parameters.Sa2 = sa2;
            Parameters.B2 = b2;

            // Gama is in degrees here; 3.4 marks the pair self-locking, while 3.5 or more does
            // not.
            if (Parameters.Gama < 3.5)
                Parameters.SelfLocking = true;
            else
                Parameters.SelfLocking = false;
        }

        /// <summary>
        /// Reads diameters, X2, D1Prime and Sx1Real written by RecalculateFunction, so it must run
        /// after it; the input speed N1 feeds the sliding speed and efficiency results.
        /// </summary>
        private void GeometricChecking()
        {
            var z1 = Parameters.Z1;
            var z2 = Parameters.Z2;
            var mn = Parameters.Mn;
            var alphaN = Parameters.AlphaN;
            alphaN = alphaN * System.Math.PI / 180.0;
            var beta0 = Parameters.Beta;
            beta0 = beta0 * System.Math.PI / 180.0;
            var da1 = Parameters.Da1;
            var da2 = Parameters.Da2;
            var df1 = Parameters.Df1;
            var df2 = Parameters.Df2;
            var aPrime = Parameters.APrime;
            var d1 = Parameters.D1;
            var sx1 = Parameters.Sx1Real;
            var x2 = Parameters.X2;
            var n1 = Parameters.N1;
            var d1Prime = Parameters.D1Prime;
            Algorithm.ZaWormGeometricCheck(z1, z2, mn, alphaN, beta0, da1, da2, df1, df2, aPrime, d1, sx1,
                x2, out var epsilonA, out var interference, out var cosn1, out var cosn2, out var j);
            Parameters.EpsilonA = epsilonA;
            Parameters.Interference = interference;
            Parameters.Cn1 = cosn1;
            Parameters.Cn2 = cosn2;
            Parameters.Jt = j;
            Algorithm.ZawormEfficiencyCalculation(n1, d1, d1Prime, beta0, out var vs, out var vsPrime,
                out var drivingEfficiency, out var drivenEfficiency);
            Parameters.Vs = vs;
            Parameters.VsPrime = vsPrime;
            Parameters.DrivingEfficiency = drivingEfficiency;
            Parameters.DrivenEfficiency = drivenEfficiency;
        }

        private void CalculateAccuracyGrade()
        {
            var z1 = Parameters.Z1;
            var z2 = Parameters.Z2;
            var beta = Parameters.Beta;
            var mn = Parameters.Mn;
            // Gear speed is worm speed N1 scaled by the ratio z1/z2, and RecommendedGearAccuracy
            // uses it together with z2, the helix angle in degrees and the module.
            var nw1 = Parameters.N1 * z1 / z2;
            var value = Algorithm.RecommendedGearAccuracy(z2, beta, mn, nw1,
                out var speedA, out var speedW);

            // One recommended value sets both grades: the gear takes it as is and the worm one
            // step lower, so 7 gives gear value 7 and worm enum value 6.
            Parameters.QualityGrade2 = (CylindricalGearAccuracyGrades)value;
            Parameters.QualityGrade1 = (WormAccuracyGrades)value - 1;
        }

        private void CalculateAccuracyParameters()
        {
            // Runs both lookups so the tolerances match the grades that were just set.
            CalculateWormAccuracyParameters();
            CalculateCylindricalGearAccuracyParameters();
        }

        private void CalculateCylindricalGearAccuracyParameters()
        {
            var z2 = Parameters.Z2;
            var mn = Parameters.Mn;
            var b2 = Parameters.B2;
            // Axial module times gear tooth count; for example, Mx=4 and z2=40 give 160. This is
            // the size argument of every gear tolerance lookup below, paired with mn or face width
            // B2.
            var m2 = Parameters.Mx * z2;
            Parameters.Fa2 = AccuracyGradesProvider.GetFa(m2, mn, Parameters.QualityGrade2);
            Parameters.Fb2 = AccuracyGradesProvider.GetFb(m2, b2, Parameters.QualityGrade2);
            Parameters.Fpt2 = AccuracyGradesProvider.GetFpt(m2, mn, Parameters.QualityGrade2);
            Parameters.Fp2 = AccuracyGradesProvider.GetFp(m2, mn, Parameters.QualityGrade2);
            Parameters.Ffa2 = AccuracyGradesProvider.GetFfa(m2, mn, Parameters.QualityGrade2);
            Parameters.Fr2 = AccuracyGradesProvider.GetFr(m2, mn, Parameters.QualityGrade2);
        }

        private void CalculateWormAccuracyParameters()
        {
            // Worm tolerances depend on axial module Mx and QualityGrade1; Fr1 also takes the worm
            // diameter D1.
            Parameters.Ff1 = WormAccuracyGradesProvider.GetFf1(Parameters.Mx,
                Parameters.QualityGrade1);
            Parameters.FhL1 = WormAccuracyGradesProvider.GetFhL(Parameters.Mx,
                Parameters.QualityGrade1);
            Parameters.Fpx1 = WormAccuracyGradesProvider.GetFpx(Parameters.Mx,
                Parameters.QualityGrade1);
            Parameters.Fr1 = WormAccuracyGradesProvider.GetFr(Parameters.Mx, Parameters.D1,
                Parameters.QualityGrade1);
        }

        /// <summary>
        /// Keeps the current Mn, AlphaN, profile factors, JnStar and Beta instead of resetting them
        /// as CalculateFunction would.
        /// </summary>
        public void Recalculate()
        {
            RecalculateFunction();
            GeometricChecking();
            CalculateAccuracyGrade();
            CalculateAccuracyParameters();
        }
    }
}
