/*
 * Backs the calculation pane for a pair of external cylindrical gears that share one
 * ExternalCylindricalGearParameters object with the base PaneModel. Five integer options choose
 * which quantity of each related pair is the input and which is derived; they are loaded from user
 * settings in the constructor and saved back on dispose. When Mn or Q changes on the parameters,
 * Rf1/Rf2 or the accuracy tolerances are recalculated. CalculateGeometricParameters is the main
 * path: it completes the tooth thickness values through one of five conversion routines, resolves
 * backlash or centre distance, tip and root values, then runs Algorithm's geometry check and
 * strength calculation and writes the results to Parameters. The other public methods reset
 * deviations or strength inputs from application settings or to zero.
 */
using System;
using System.ComponentModel;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Properties;

namespace Ixritra.Client.CustomTools.CalculateExternalCylindricalGearCenterDistance
{
    /// <summary>
    /// Represents a model dataContext that is shared among all calculate_external_cylindrical_gear_center_distance tool control dataContexts.
    /// </summary>
    public class CalculateExternalCylindricalGearCenterDistancePaneModel : PaneModel<ExternalCylindricalGearParameters>
    {
        /// <summary>
        /// Backing field for Option1; like the other four option fields it starts at 0 and its
        /// property setter never stores a negative value.
        /// </summary>
        private int _option1;

        private int _option2;

        private int _option3;

        private int _option4;

        private int _option0;

        /// <summary>
        /// Initializes a new dataContext for the 计算外啮合直齿轮中心距 tool.
        /// </summary>
        public CalculateExternalCylindricalGearCenterDistancePaneModel(ExternalCylindricalGearParameters parameters) : base(parameters)
        {
            // Goes through the property setters, so a negative value stored in settings is dropped
            // and the option keeps its default of 0.
            Option0 = Settings.Default.CalculateExternalCylindricalGearCenterDistancePaneOption0;
            Option1 = Settings.Default.CalculateExternalCylindricalGearCenterDistancePaneOption1;
            Option2 = Settings.Default.CalculateExternalCylindricalGearCenterDistancePaneOption2;
            Option3 = Settings.Default.CalculateExternalCylindricalGearCenterDistancePaneOption3;
            Option4 = Settings.Default.CalculateExternalCylindricalGearCenterDistancePaneOption4;
        }

        /// <summary>
        /// Handles parameters PropertyChanged events for the 计算外啮合直齿轮中心距 tool.
        /// </summary>
        /// <param name="sender">The parameters instance.</param>
        /// <param name="e">The event arguments containing the changed property name.</param>
        protected override void OnParametersPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these two names are handled, and changes to any other property are ignored.
            // Neither handler writes Mn or Q, so its own writes cannot start another pass through
            // this switch.
            switch (e.PropertyName)
            {
                case nameof(Parameters.Mn):
                    CalculateRf();
                    break;
                case nameof(Parameters.Q):
                    CalculateAccuracyParameters();
                    break;
            }
        }

        /// <summary>
        /// Calculates the accuracy parameters of the ExternalCylindricalGearParameters instance.
        /// </summary>
        private void CalculateAccuracyParameters()
        {
            // Reads the teeth counts, helix angle, normal module and face width. Each gear's
            // tolerances depend on its own reference diameter, while the module, width and grade Q
            // are shared by both gears.
            var z1 = Parameters.Z1;
            var z2 = Parameters.Z2;
            var beta = Parameters.Beta;
            var mn = Parameters.Mn;
            var b = Parameters.B;
            var betaRad = beta * Math.PI / 180.0;
            // Transverse module from the normal module. With mn = 2 and Beta = 15 degrees, cos β ≈
            // 0.9659, so mt ≈ 2.0706, and z1 = 20 gives d1 ≈ 41.41. With Beta = 0, mt equals mn
            // and d1 = 40.
            var mt = mn / Math.Cos(betaRad);

            var d1 = mt * z1;
            var d2 = mt * z2;

            var q = Parameters.Q;

            // Six tolerances are looked up for each gear from the same three inputs, except GetFb,
            // which takes the face width b in place of the module. Gear 2 repeats the calls with
            // d2.
            Parameters.FAlpha1 = AccuracyGradesProvider.GetFa(d1, mn, q);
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
        /// Gets or sets whether the minimum backlash (0) or the center distance (1) is calculated.
        /// </summary>
        public int Option0
        {
            get => _option0;
            set
            {
                // Negative values are silently ignored and the previous value stays. No upper
                // bound is checked here: CalculateGeometricParameters decides what an out-of-range
                // value does.
                if (value < 0) return;
                _option0 = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the addendum coefficients (0) or the tip diameters (1) are calculated.
        /// </summary>
        public int Option1
        {
            get => _option1;
            set
            {
                if (value < 0) return;
                _option1 = value;
            }
        }

        /// <summary>
        /// Gets or sets how the root values are calculated: dedendum coefficients from root diameters (0),
        /// root diameters from dedendum coefficients (1) or root diameters from clearance coefficients (2).
        /// </summary>
        public int Option2
        {
            get => _option2;
            set
            {
                if (value < 0) return;
                _option2 = value;
            }
        }

        /// <summary>
        /// Gets or sets the tooth thickness input: profile shift (0), span measurement (1), measurement over pins (2),
        /// normal tooth thickness (3) or transverse tooth thickness (4).
        /// </summary>
        public int Option3
        {
            get => _option3;
            set
            {
                // Values above 4 are accepted here but make CalculateGeometricParameters throw
                // ArgumentOutOfRangeException in its Option3 switch.
                if (value < 0) return;
                _option3 = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the torque is calculated from the input power (0) or the input power from the torque (1).
        /// </summary>
        public int Option4
        {
            get => _option4;
            set
            {
                // CalculateGeometricParameters only tests for 0, so any positive value selects the
                // second mode, which derives the input power from the torque.
                if (value < 0) return;
                _option4 = value;
            }
        }

        /// <summary>
        /// When overridden in a derived class,
        /// releases the unmanaged resources used by the <see cref="PaneModel{TParameters}" />
        /// and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <see langword="true" />
        /// to release both managed and unmanaged resources;
        /// <see langword="false" />
        /// to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Settings are only touched on the explicit dispose path. A call with disposing false
            // leaves the user settings as they were.
            if (disposing)
            {
                Settings.Default.CalculateExternalCylindricalGearCenterDistancePaneOption0 = Option0;
                Settings.Default.CalculateExternalCylindricalGearCenterDistancePaneOption1 = Option1;
                Settings.Default.CalculateExternalCylindricalGearCenterDistancePaneOption2 = Option2;
                Settings.Default.CalculateExternalCylindricalGearCenterDistancePaneOption3 = Option3;
                Settings.Default.CalculateExternalCylindricalGearCenterDistancePaneOption4 = Option4;
                // The five options are written first and then persisted in a single Save call, so
                // the next pane built from this class starts with the same modes.
                Settings.Default.Save();
            }

            // Runs after the settings are saved, so the base class is released only after the
            // options have been read from this instance.
            base.Dispose(disposing);
        }

        private double CalculationAccuracyFunction(double data, double significantdigits)
        {
            var result = data * System.Math.Pow(10, significantdigits);
            var floor = System.Math.Floor(result);
            if (result-floor >= 0.5)
            {
                floor += 1;
            }
            return (floor) / System.Math.Pow(10, significantdigits);
        }

        /// <summary>
        /// Starts from the profile shift coefficient xn of one gear and derives the span tooth
        /// count k, span width wk, normal and transverse tooth thickness sn and st, and the pin
        /// diameter dp1 with its measurement m1. Angles come in as degrees and are converted here.
        /// </summary>
        private void Xntoall(double z, double an, double bety, double mn, double hax, double xn, out double k, out double wk,out double sn,out double st, out double dp1,out double m1)
        {
            double pi = System.Math.PI;
            an = an * pi / 180.0f;
            bety = bety * pi / 180.0f;
            double pmn = mn / System.Math.Cos(bety);
            double cn = 0.0f;
            // Addendum from the coefficient plus the profile shift, with cn fixed at 0. d1 is then
            // the tip diameter, which dpauto uses to pick the pin.
            double ha = (hax + xn - cn) * mn;
            double d1 = pmn * z + 2 * ha;
            // Transverse pressure angle from the normal one: tan αt = tan αn / cos β. For β = 0,
            // anbt equals an.
            double anbt = System.Math.Atan(System.Math.Tan(an) / System.Math.Cos(bety));
            double  anf = System.Math.Tan(an) - an;
            double anbtf = System.Math.Tan(anbt) - anbt;
            // Scales the tooth count by the ratio of the involute functions inv αt / inv αn. For a
            // spur gear the two are equal, so ztk equals z.
            double ztk = z * anbtf / anf;
            double  k1k = ztk * System.Math.Acos(ztk * System.Math.Cos(an) / (ztk + 2 * xn)) / pi + 0.5;
            // Rounds k1k to the nearest whole number, with halves going up. k1k = 3.2 gives
            // ceiling 4, and 4 - 3.2 = 0.8 > 0.5, so k becomes 3. k1k = 3.7 stays 4, and 3.5 also
            // stays 4 because 0.5 is not greater than 0.5.
            k = System.Math.Ceiling(k1k);
            if (k - k1k > 0.5) { k = k - 1; }
            wk = Algorithm.xtowk(xn, an, bety, z, k, mn);
            // Reference tooth thickness in the normal section. With mn = 2, an = 20 degrees and xn
            // = 0.5: π + 2·0.5·0.36397·2 ≈ 3.1416 + 0.7279 = 3.8695.
            sn = 0.5 * pi * mn + 2 * xn * System.Math.Tan(an) * mn;
            st = sn / System.Math.Cos(bety);
            var dp11 = 1;
            // The same dp11 value goes to both calls, and dp1 from dpauto feeds xtom, so the
            // measurement m1 must be computed after the pin diameter.
            dp1 = Algorithm.dpauto(z, an, dp11, xn, mn, d1, bety);
            m1 = Algorithm.xtom(bety, an, mn, z, xn, dp11, dp1);
            // Only sn and st are rounded, and st was already derived from the unrounded sn. wk,
            // dp1 and m1 are returned as Algorithm produced them.
            sn = Algorithm.CalculationAccuracyFunction(sn);
            st = Algorithm.CalculationAccuracyFunction(st);
        }

        /// <summary>
        /// Starts from a measured span width wk over k teeth, recovers the profile shift xn through
        /// wktox, and derives sn, st, dp1 and m1 from it. k is an input here and is not
        /// recalculated.
        /// </summary>
        private void Wktoall(double z, double an, double bety, double mn, double k, double wk, double hax, out double xn, out double sn, out double st, out double dp1, out double m1)
        {
            bety = bety * System.Math.PI / 180.0f;
            an = an * System.Math.PI / 180.0f;
            // an and bety are already in radians at this point; the conversions above must stay
            // ahead of this call.
            xn = Algorithm.wktox(an, bety, mn, wk, z, k);
            double ha = (hax + xn) * mn;
            var d1 = mn / System.Math.Cos(bety) * z + 2 * ha;
            // Same reference tooth thickness formula as in Xntoall, here using the xn just
            // recovered from the span width.
            sn = System.Math.PI / 2 * mn + 2 * xn * System.Math.Tan(an) * mn;
            st = sn / System.Math.Cos(bety);
            var dp11 = 1;
            dp1 = Algorithm.dpauto(z, an, dp11, xn, mn, d1, bety);
            m1 = Algorithm.xtom(bety, an, mn, z, xn, dp11, dp1);
            sn = Algorithm.CalculationAccuracyFunction(sn);
            st = Algorithm.CalculationAccuracyFunction(st);
        }

        /// <summary>
        /// Starts from a pin diameter dp and the measurement over pins m, recovers xn through mtox,
        /// and then derives k, wk, sn and st. The pin values are inputs and are not returned.
        /// </summary>
        private void Mtoall(double z, double an, double bety, double mn, double dp, double m, out double xn, out double k,out double wk, out double sn, out double st)
        {
            var dp11 = 1;
            double pi = System.Math.PI;
            an = an * pi / 180.0f;
            bety = bety * pi / 180.0f;
            double  anbt = System.Math.Atan(System.Math.Tan(an) / System.Math.Cos(bety));
            double anf = System.Math.Tan(an) - an;
            double anbtf = System.Math.Tan(anbt) - anbt;
            // The involute terms above are only needed for ztk below; xn has to be known before
            // k1k can be computed.
            xn = Algorithm.mtox(m, dp, z, dp11, mn, an, bety);
            double ztk = z * anbtf / anf;
            double k1k = ztk * System.Math.Acos(ztk * System.Math.Cos(an) / (ztk + 2 * xn)) / pi + 0.5;
            k = System.Math.Ceiling(k1k);
            if (k - k1k > 0.5) { k = k - 1; }
            wk = Algorithm.xtowk(xn, an, bety, z, k, mn);
            sn = 0.5 * pi * mn + 2 * xn * System.Math.Tan(an) * mn;
            st = sn / System.Math.Cos(bety);
            sn = Algorithm.CalculationAccuracyFunction(sn);
            st = Algorithm.CalculationAccuracyFunction(st);
        }

        /// <summary>
        /// Starts from the normal tooth thickness sn and inverts the tooth thickness formula for
        /// xn, then derives k, wk, st and the pin values. sn is an input and is returned unchanged.
        /// </summary>
        private void Sntoall(double z, double an, double bety, double mn, double hax, out double dp1, out double m1, out double xn, out double k,out double wk,double sn, out double st)
        {
            double pi = System.Math.PI;
            an = an * pi / 180.0f;
            bety = bety * pi / 180.0f;
            double anbt = System.Math.Atan(System.Math.Tan(an) / System.Math.Cos(bety));
            double  pmn = mn / System.Math.Cos(bety);
            double  anf = System.Math.Tan(an) - an;
            double  anbtf = System.Math.Tan(anbt) - anbt;
            // Inverse of sn = π·mn/2 + 2·xn·tan αn·mn. With mn = 2, an = 20 degrees and sn =
            // 3.8695: (3.8695 - 3.1416)·0.5 / 0.72794 ≈ 0.5.
            xn = (sn - 0.5 * pi * mn) * 0.5 / (System.Math.Tan(an) * mn);
            // xn is rounded before use, so k, wk, the tip diameter, dp1 and m1 all derive from the
            // rounded value.
            xn = Algorithm.CalculationAccuracyFunction(xn);
            double ztk = z * anbtf / anf;
            double k1k = ztk * System.Math.Acos(ztk * System.Math.Cos(an) / (ztk + 2 * xn)) / pi + 0.5;
            k = System.Math.Ceiling(k1k);
            if (k - k1k > 0.5) { k = k - 1; }
            wk =Algorithm.xtowk(xn, an, bety, z, k, mn);
            st = sn / System.Math.Cos(bety);
            int dp11 = 1;
            double ha = (hax + xn) * mn;
            double d1 = pmn * z + 2 * ha;
            dp1 = Algorithm.dpauto(z, an, dp11, xn, mn, d1, bety);
            m1 = Algorithm.xtom(bety, an, mn, z, xn, dp11, dp1);
            st = Algorithm.CalculationAccuracyFunction(st);
        }

        /// <summary>
        /// Starts from the transverse tooth thickness st, converts it to sn = st·cos β, and then
        /// follows the same steps as Sntoall. st is an input and is not written back.
        /// </summary>
        private void Sttoall(double z, double an, double bety, double mn, double hax, out double dp1,out double m1, out double xn, out double k, out double wk, out double sn, double st)
        {
            double pi = System.Math.PI;
            an = an * pi / 180.0f;
            bety = bety * pi / 180.0f;
            // sn is rounded before xn is derived from it, and xn is rounded again, so both
            // rounding steps affect k, wk and the pin values.
            sn = st * System.Math.Cos(bety);
            sn = Algorithm.CalculationAccuracyFunction(sn);
            double  anbt = System.Math.Atan(System.Math.Tan(an) / System.Math.Cos(bety));
            double  pmn = mn / System.Math.Cos(bety);
            double  anf = System.Math.Tan(an) - an;
            double  anbtf = System.Math.Tan(anbt) - anbt;
            xn = (sn - 0.5 * pi * mn) * 0.5 / (System.Math.Tan(an) * mn);
            xn = Algorithm.CalculationAccuracyFunction(xn);
            double  ztk = z * anbtf / anf;
            double  k1k = ztk * System.Math.Acos(ztk * System.Math.Cos(an) / (ztk + 2 * xn)) / pi + 0.5;
            k = System.Math.Ceiling(k1k);
            if (k - k1k > 0.5) { k = k - 1; }
            wk = Algorithm.xtowk(xn, an, bety, z, k, mn);
            int dp11 = 1;
            var ha = (hax + xn) * mn;
            var d1 = pmn * z + 2 * ha;
            dp1 = Algorithm.dpauto(z, an, dp11, xn, mn, d1, bety);
            m1 = Algorithm.xtom(bety, an, mn, z, xn, dp11, dp1);
        }

        /// <summary>
        /// Calculates the geometric and strength parameters of the ExternalCylindricalGearParameters instance.
        /// </summary>
        public void CalculateGeometricParameters()
        {
            // Reads every input once into locals. The Option3 routines and the option switches
            // below update these locals, and the later Algorithm calls read the locals rather than
            // Parameters.
            int a = Parameters.Z1;
            int b = Parameters.Z2;
            double an = Parameters.AlphaN;
            double bety = Parameters.Beta;
            double mn = Parameters.Mn;
            double APrime = Parameters.APrime;
            double bk = Parameters.B;
            double xn1 = Parameters.Xn1;
            double xn2 = Parameters.Xn2;
            double da1 = Parameters.Da1;
            double da2 = Parameters.Da2;
            double df1 = Parameters.Df1;
            double df2 = Parameters.Df2;
            double k1 = Parameters.K1;
            double k2 = Parameters.K2;
            double wk1 = Parameters.Wk1;
            double wk2 = Parameters.Wk2;
            // k11 and k22 hold the span tooth counts as doubles because the conversion routines
            // return k as a double; in the Wktoall case they keep the input values.
            var k11 = k1;
            var k22 = k2;
            double dp1 = Parameters.Dp1;
            double dp2 = Parameters.Dp2;
            double m1 = Parameters.M1;
            double m2 = Parameters.M2;
            double sn1 = Parameters.Sn1;
            double sn2 = Parameters.Sn2;
            double st1 = Parameters.St1;
            double st2 = Parameters.St2;
            double hax1 = Parameters.HaStar1;
            double hax2 = Parameters.HaStar2;
            double hfx1 = Parameters.HfStar1;
            double hfx2 = Parameters.HfStar2;
            var jtan = Parameters.MinJans;
            double anr;
            double cal_a;
            double dbk;

            // Option3 picks the known tooth thickness quantity for both gears. Each branch writes
            // back only what it derived, and its inputs stay untouched.
            switch (Option3)
            {
                case 0:
                    Xntoall(a, an, bety, mn, hax1, xn1, out  k11, out wk1, out  sn1, out st1, out  dp1, out  m1);
                    Xntoall(b, an, bety, mn, hax2, xn2, out k22, out wk2, out  sn2, out st2, out dp2, out m2);
                    // k is a whole number after the rounding in the routine, so the cast to int
                    // loses no fraction.
                    Parameters.K1 = (int)k11;
                    Parameters.Wk1 = wk1;
                    Parameters.Dp1 = dp1;
                    Parameters.M1 = m1;
                    Parameters.Sn1 = sn1;
                    Parameters.St1 = st1;
                    Parameters.K2 = (int)k22;
                    Parameters.Wk2 = wk2;
                    Parameters.Dp2 = dp2;
                    Parameters.M2 = m2;
                    Parameters.Sn2 = sn2;
                    Parameters.St2 = st2;
                    break;
                case 1:
                    // Span width mode: K1/K2 and Wk1/Wk2 are inputs, so only the profile shift,
                    // pin values and thicknesses are written.
                    Wktoall(a, an, bety, mn, k11, wk1, hax1, out xn1, out sn1, out st1, out dp1, out m1);
                    Wktoall(b, an, bety, mn, k22, wk2, hax2, out xn2, out sn2, out st2, out dp2, out m2);
                    Parameters.Xn1 = xn1;
                    Parameters.Dp1 = dp1;
                    Parameters.M1 = m1;
                    Parameters.Sn1 = sn1;
                    Parameters.St1 = st1;
                    Parameters.Xn2 = xn2;
                    Parameters.Dp2 = dp2;
                    Parameters.M2 = m2;
                    Parameters.Sn2 = sn2;
                    Parameters.St2 = st2;
                    break;
                case 2:
                    // Pin measurement mode: Dp and M are inputs, so they are not written back.
                    Mtoall(a, an, bety, mn, dp1, m1, out xn1, out k11, out wk1, out sn1, out st1);
                    Mtoall(b, an, bety, mn, dp2, m2, out xn2, out k22, out wk2, out sn2, out st2);
                    Parameters.Xn1 = xn1;
                    Parameters.K1 = (int)k11;
                    Parameters.Wk1 = wk1;
                    Parameters.Sn1 = sn1;
                    Parameters.St1 = st1;
                    Parameters.Xn2 = xn2;
                    Parameters.K2 = (int)k22;
                    Parameters.Wk2 = wk2;
                    Parameters.Sn2 = sn2;
                    Parameters.St2 = st2;
                    break;
                case 3:
                    // Sn1/Sn2 are passed in as inputs, and every other thickness-related value is
                    // written back.
                    Sntoall(a, an, bety, mn, hax1, out dp1, out m1, out  xn1, out k11, out wk1, sn1, out st1);
                    Sntoall(b, an, bety, mn, hax2, out dp2, out m2, out  xn2, out k22, out wk2, sn2, out st2);
                    Parameters.Xn1 = xn1;
                    Parameters.K1 = (int)k11;
                    Parameters.Wk1 = wk1;
                    Parameters.Dp1 = dp1;
                    Parameters.M1 = m1;
                    Parameters.St1 = st1;
                    Parameters.Xn2 = xn2;
                    Parameters.K2 = (int)k22;
                    Parameters.Wk2 = wk2;
                    Parameters.Dp2 = dp2;
                    Parameters.M2 = m2;
                    Parameters.St2 = st2;
                    break;
                case 4:
                    // St1/St2 are passed in as inputs, and Sn1/Sn2 are written back from them.
                    Sttoall(a, an, bety, mn, hax1, out dp1, out m1, out xn1, out k11, out wk1, out sn1, st1);
                    Sttoall(b, an, bety, mn, hax2, out dp2, out m2, out xn2, out k22, out wk2, out sn2, st2);
                    Parameters.Xn1 = xn1;
                    Parameters.K1 = (int)k11;
                    Parameters.Wk1 = wk1;
                    Parameters.Dp1 = dp1;
                    Parameters.M1 = m1;
                    Parameters.Sn1 = sn1;
                    Parameters.Xn2 = xn2;
                    Parameters.K2 = (int)k22;
                    Parameters.Wk2 = wk2;
                    Parameters.Dp2 = dp2;
                    Parameters.M2 = m2;
                    Parameters.Sn2 = sn2;
                    break;
                default:
                    // Reached for any Option3 above 4. The negative case cannot occur because the
                    // setter drops negatives.
                    throw new ArgumentOutOfRangeException();
            }

            double pi = System.Math.PI;
            double betr = bety * pi / 180.0f;
            // Transverse module used by the tip and root diameter formulas below. With mn = 2 and
            // Beta = 0, pmne is 2.
            double pmne = mn / System.Math.Cos(betr);
            switch (Option0)
            {
                case 0:
                    // Mode 0 keeps the centre distance and writes the minimum backlash. Mode 1
                    // keeps the backlash and writes the centre distance. MinJans holds the normal
                    // backlash jn = jt·cos β, as in the advanced pane; jtans and Apans work with
                    // the transverse backlash jt.
                    jtan = Algorithm.jtans(a, b, APrime, mn, bety, xn1, xn2, an);
                    Parameters.MinJans = jtan * System.Math.Cos(betr);
                    break;
                case 1:
                    // The local APrime is updated as well, so GeometryChecking and
                    // ExternalCylindricalGearCalculation below use the new centre distance.
                    // Option0 values other than 0 and 1 change neither value.
                    APrime = Algorithm.Apans(a, b, jtan / System.Math.Cos(betr), mn, bety, xn1, xn2, an);
                    Parameters.APrime = APrime;
                    break;
            }
            // Option1 values other than 0 and 1 fall through without any write, unlike Option3,
            // which throws.
            switch (Option1)
            {
                case 0:
                    // Addendum coefficient from the tip diameter. With da1 = 44, pmne = 2, a = 20,
                    // mn = 2 and xn1 = 0: (44 - 40)·0.5/2 - 0 = 1.
                    hax1 = (da1 - pmne * a) * 0.5 / mn - xn1;
                    hax1 = Algorithm.CalculationAccuracyFunction(hax1);
                    Parameters.HaStar1 = hax1;
                    hax2 = (da2 - pmne * b) * 0.5 / mn - xn2;
                    hax2 = Algorithm.CalculationAccuracyFunction(hax2);
                    Parameters.HaStar2 = hax2;
                    break;
                case 1:
                    anr = (hax1 + xn1) * mn;
                    // Tip diameter from the addendum: with hax1 = 1, xn1 = 0.5, mn = 2 and pmne·a
                    // = 40, da1 = 40 + 2·3 = 46.
                    da1 = pmne * a + 2 * (anr);
                    da1 = Algorithm.CalculationAccuracyFunction(da1);
                    Parameters.Da1 = da1;
                    anr = (hax2 + xn2) * mn;
                    da2 = pmne * b + 2 * (anr);
                    da2 = Algorithm.CalculationAccuracyFunction(da2);
                    Parameters.Da2 = da2;
                    break;
            }
            // Option2 values other than 0 to 2 fall through without any write.
            switch (Option2)
            {
                case 0:
                    // Dedendum coefficient from the root diameter. With pmne·a = 40, df1 = 35, mn
                    // = 2 and xn1 = 0: 5·0.5/2 + 0 = 1.25.
                    hfx1 = (pmne * a - df1) * 0.5 / mn + xn1;
                    hfx1 = Algorithm.CalculationAccuracyFunction(hfx1);
                    hfx2 = (pmne * b - df2) * 0.5 / mn + xn2;
                    hfx2 = Algorithm.CalculationAccuracyFunction(hfx2);
                    Parameters.HfStar1 = hfx1;
                    // Reads HaStar1 from Parameters, which the Option1 switch may just have
                    // updated, so the addendum switch must stay ahead of this one.
                    Parameters.CnStar1 = hfx1 - Parameters.HaStar1;
                    Parameters.HfStar2 = hfx2;
                    Parameters.CnStar2 = hfx2 - Parameters.HaStar2;
                    break;
                case 1:
                    cal_a = (hfx1 - xn1) * mn;
                    // Root diameter from the dedendum: with hfx1 = 1.25, xn1 = 0 and mn = 2, df1 =
                    // 40 - 2·2.5 = 35.
                    df1 = pmne * a - 2 * (cal_a);
                    df1 = Algorithm.CalculationAccuracyFunction(df1);
                    Parameters.Df1 = df1;
                    Parameters.CnStar1 = Parameters.HfStar1 - Parameters.HaStar1;
                    cal_a = (hfx2 - xn2) * mn;
                    df2 = pmne * b - 2 * (cal_a);
                    df2 = Algorithm.CalculationAccuracyFunction(df2);
                    Parameters.Df2 = df2;
                    Parameters.CnStar2 = Parameters.HfStar2 - Parameters.HaStar2;
                    break;
                case 2:
                    // Dedendum from the addendum and clearance coefficients. With HaStar1 = 1 and
                    // CnStar1 = 0.25, hfx1 = 1.25, and df1 is computed before hfx1 is rounded.
                    hfx1 = Parameters.HaStar1 + Parameters.CnStar1;
                    dbk = (hfx1 - xn1) * mn;
                    df1 = pmne * a - 2 * (dbk);
                    hfx1 = Algorithm.CalculationAccuracyFunction(hfx1);
                    df1 = Algorithm.CalculationAccuracyFunction(df1);
                    Parameters.Df1 = df1;
                    Parameters.HfStar1 = (hfx1);
                    hfx2 = Parameters.HaStar2 + Parameters.CnStar2;
                    dbk = (hfx2 - xn2) * mn;
                    df2 = pmne * b - 2 * (dbk);
                    hfx2 = Algorithm.CalculationAccuracyFunction(hfx2);
                    df2 = Algorithm.CalculationAccuracyFunction(df2);
                    Parameters.Df2 = df2;
                    Parameters.HfStar2 = (hfx2);
                    break;
            }
            
            // Upper and lower limits of the centre distance, tip, root and span width deviations,
            // passed to the geometry check so it can return nominal, maximum and minimum results.
            double d_ap = Parameters.APrimeDeviation.Upper;
            double d_an = Parameters.APrimeDeviation.Lower;
            double d_dap = Parameters.Da1Deviation.Upper;
            double d_dan = Parameters.Da1Deviation.Lower;
            double d_dbp = Parameters.Da2Deviation.Upper;
            double d_dbn = Parameters.Da2Deviation.Lower;
            double d_dfap = Parameters.Df1Deviation.Upper;
            double d_dfan = Parameters.Df1Deviation.Lower;
            double d_dfbp = Parameters.Df2Deviation.Upper;
            double d_dfbn = Parameters.Df2Deviation.Lower;
            double d_apn = Parameters.Wk1Deviation.Upper;
            double d_ann = Parameters.Wk1Deviation.Lower;
            double d_kpn = Parameters.Wk2Deviation.Upper;
            double d_knn = Parameters.Wk2Deviation.Lower;
            // Both gears get the common face width B.
            Parameters.B1 = Parameters.B;
            Parameters.B2 = Parameters.B;
            // Besides the checks, this overwrites the locals xn1, xn2, st1 and st2; the discarded
            // outputs are not used here.
            Algorithm.GeometryChecking(a, b, an, bety, mn, APrime, bk, da1, da2, df1, df2, (int)k11, (int)k22, wk1, wk2,
                d_ap, d_an, d_dap, d_dan, d_dbp, d_dbn, d_dfap, d_dfan, d_dfbp, d_dfbn, d_apn, d_ann, d_kpn, d_knn,
                out double epsilonAlpha, out double maxEpsilonAlpha, out double minEpsilonAlpha,
                out double epsilonBeta, out double maxEpsilonBeta, out double minEpsilonBeta,
                out double totalEpsilon, out double maxTotalEpsilon, out double minTotalEpsilon,
                out xn1, out xn2, out double jt, out double maxJt, out double minJt, out double recommendedMinJn,
                out st1, out st2, out _, out _, out _, out _,
                out double undercut1, out double undercut2, out double maxUndercut1, out double maxUndercut2, out double minUndercut1, out double minUndercut2,
                out double sna1, out double sna2, out double maxSna1, out double maxSna2, out double minSna1, out double minSna2,
                out double interference1, out double interference2, out double maxInterference1, out double maxInterference2, out double minInterference1, out double minInterference2,
                out double eta1, out double eta2, out double maxEta1, out double maxEta2, out double minEta1, out double minEta2,
                out double cn1, out double cn2, out double maxCn1, out double maxCn2, out double minCn1, out double minCn2);
            // Written before the material check below, so it is updated even when the method
            // returns early; the other geometry check results are written only after the strength
            // calculation.
            Parameters.RecommendedMinJn = recommendedMinJn;

            double di1 = Parameters.Di1;
            double di2 = Parameters.Di2;
            double ka = Parameters.Ka;
            double inputSpeed = Parameters.InputSpeed;
            double inputPower;
            double torque;
            // Option4 0 takes the power as input and derives the torque. With InputPower 10 and
            // InputSpeed 1000, torque = 9549·10/1000 = 95.49 before rounding.
            if (Option4 == 0)
            {
                inputPower = Parameters.InputPower;
                // A zero InputSpeed gives an infinite or NaN torque in double arithmetic rather
                // than an exception.
                torque = 9549.0 * inputPower / inputSpeed;
                Parameters.T = Algorithm.CalculationAccuracyFunction(torque);
            }
            else
            {
                torque = Parameters.T;
                inputPower = torque * inputSpeed / 9549.0;
                Parameters.InputPower = Algorithm.CalculationAccuracyFunction(inputPower);
            }
            double tBlock = Parameters.TBlock;
            double serviceLife = Parameters.ServiceLife;
            // Both materials are needed for the strength step; without either one the error box is
            // shown and nothing after this point is written.
            if (Parameters.Material1 == null || Parameters.Material2 == null)
            {
                ModalMessageBox.Show("请选择材料!", MessageLevels.Error, null);
                return;
            }

            double density1 = Parameters.Material1.Density;
            double density2 = Parameters.Material2.Density;
            // These material properties are cast to int because ExternalCylindricalGearCalculation
            // takes them as integers.
            int ya1 = (int)Parameters.Material1.Ya;
            int ya2 = (int)Parameters.Material2.Ya;
            int znt1 = (int)Parameters.Material1.Znt;
            int znt2 = (int)Parameters.Material2.Znt;
            int zx1 = (int)Parameters.Material1.Zx;
            int zx2 = (int)Parameters.Material2.Zx;
            int ynt1 = (int)Parameters.Material1.Ynt;
            int ynt2 = (int)Parameters.Material2.Ynt;
            int yDeltaRelT1 = (int)Parameters.Material1.YDeltaRelT;
            int yDeltaRelT2 = (int)Parameters.Material2.YDeltaRelT;
            int yx1 = (int)Parameters.Material1.Yx;
            int yx2 = (int)Parameters.Material2.Yx;
            int yRrelT1 = (int)Parameters.Material1.YRrelT;
            int yRrelT2 = (int)Parameters.Material2.YRrelT;
            double sigmaHlim1 = Parameters.Material1.SigmaHlim;
            double sigmaHlim2 = Parameters.Material2.SigmaHlim;
            double sigmaFlim1 = Parameters.Material1.SigmaFlim;
            double sigmaFlim2 = Parameters.Material2.SigmaFlim;
            double sigmaS1 = Parameters.Material1.SigmaS;
            double sigmaS2 = Parameters.Material2.SigmaS;
            double sigma021 = Parameters.Material1.Sigma02;
            double sigma022 = Parameters.Material2.Sigma02;
            double poissonsRatio1 = Parameters.Material1.PoissonsRatio;
            double poissonsRatio2 = Parameters.Material2.PoissonsRatio;
            double elasticModulus1 = Parameters.Material1.ElasticModulus;
            double elasticModulus2 = Parameters.Material2.ElasticModulus;
            double fpt1 = Parameters.Fpt1;
            double fpt2 = Parameters.Fpt2;
            double ffAlpha1 = Parameters.FfAlpha1;
            double ffAlpha2 = Parameters.FfAlpha2;
            double fBeta1 = Parameters.FBeta1;
            double fBeta2 = Parameters.FBeta2;
            int kPrime = Parameters.KPrime;
            double l = Parameters.L;
            double s = Parameters.S;
            double v40 = Parameters.V40;
            double ra1 = Parameters.Ra1;
            double ra2 = Parameters.Ra2;
            double hb1 = Parameters.Hb1;
            double hb2 = Parameters.Hb2;
            double rf1 = Parameters.Rf1;
            double rf2 = Parameters.Rf2;
            // Runs with the local diameters, span values and centre distance resolved above, and
            // with the tolerances from CalculateAccuracyParameters already stored in Parameters.
            Algorithm.ExternalCylindricalGearCalculation(a, b, an, bety, mn, APrime, bk, da1, da2, df1, df2, (int)k11, (int)k22, wk1, wk2,
                di1, di2, ka, inputPower, inputSpeed, serviceLife,
                fpt1, fpt2, ffAlpha1, ffAlpha2, fBeta1, fBeta2, kPrime, l, s, v40, ra1, ra2, hb1, hb2, rf1, rf2, tBlock,
                ya1, ya2, znt1, zx1, ynt1, yDeltaRelT1, yx1, yRrelT1,
                sigmaHlim1, sigmaFlim1, sigmaS1, sigma021, poissonsRatio1, elasticModulus1,
                znt2, zx2, ynt2, yDeltaRelT2, yx2, yRrelT2,
                sigmaHlim2, sigmaFlim2, sigmaS2, sigma022, poissonsRatio2, elasticModulus2,
                density1, density2,
                out int region, out double sigmaH1, out double sigmaH2, out double sigmaHp1, out double sigmaHp2,
                out double sh1, out double sh2, out double sigmaF1, out double sigmaF2, out double sf1, out double sf2,
                out double sigmaFp1, out double sigmaFp2, out double sigmaHst, out double sigmaFst1, out double sigmaFst2,
                out double sigmaHpst1, out double sigmaHpst2, out double sigmaFpst1, out double sigmaFpst2,
                out double sHst1, out double sHst2, out double sFst1, out double sFst2,
                out double fBlock, out double ft, out double n);
            // The geometry check results wait until here, so a missing material leaves them as
            // they were before this call.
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
            // Normal backlash from the transverse one, jn = jt·cos β; the nominal, maximum and
            // minimum values use the same factor.
            Parameters.Jn = jt * System.Math.Cos(bety * System.Math.PI / 180.0);
            Parameters.MaxJn = maxJt * System.Math.Cos(bety * System.Math.PI / 180.0);
            Parameters.MinJn = minJt * System.Math.Cos(bety * System.Math.PI / 180.0);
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
            Parameters.SigmaH1 = sigmaH1;
            Parameters.SigmaH2 = sigmaH2;
            // ExternalCylindricalGearCalculation returns one sigmaHst, which is stored for both
            // gears.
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
            // The integer region code is cast straight to the Regions enumeration.
            Parameters.Region = (Regions)region;
            Parameters.N = n;
            Parameters.Ft = ft;
            Parameters.FBlock = fBlock;
            // Recomputes the basic values from the final tip and root diameters and span
            // measurements, overwriting the profile shift, coefficients and transverse thickness
            // written earlier in this method.
            Algorithm.CalculationResultBasicParameter(a, b, mn, an, bety, da1, da2, df1, df2, (int)k11, (int)k22, wk1, wk2,
                out xn1, out xn2, out hax1, out hax2, out hfx1, out hfx2, out st1, out st2, out double u);
            Parameters.Xn1 = xn1;
            Parameters.Xn2 = xn2;
            Parameters.HaStar1 = hax1;
            Parameters.HaStar2 = hax2;
            Parameters.HfStar1 = hfx1;
            Parameters.HfStar2 = hfx2;
            Parameters.St1 = st1;
            Parameters.St2 = st2;
            Parameters.U = u;
            // Clearance coefficients are derived last so that they match the HfStar and HaStar
            // values just written.
            Parameters.CnStar1 = Parameters.HfStar1 - Parameters.HaStar1;
            Parameters.CnStar2 = Parameters.HfStar2 - Parameters.HaStar2;
        }

        /// <summary>
        /// Calculate the root diameter df1, df2 of the ExternalCylindricalGearParameters instance
        /// </summary>
        public void CalculateRf()
        {
            // Called when Mn changes and can also be called directly. It recovers each gear's
            // profile shift from its span measurement and then limits Rf1 and Rf2.
            var z_a = Parameters.Z1;
            var z_b = Parameters.Z2;
            var asn = Parameters.AlphaN;
            var bt = Parameters.Beta;
            var mn = Parameters.Mn;
            int k1 = Parameters.K1;
            int k2 = Parameters.K2;
            double wk1 = Parameters.Wk1;
            double wk2 = Parameters.Wk2;
            var k11 = k1;
            var k22 = k2;
            var di1 = Parameters.Df1;
            var di2 = Parameters.Df2;
            // wk2xn takes the angles as stored in Parameters, without the degree conversion used
            // before wktox in Wktoall.
            var xn1 = Algorithm.wk2xn(asn, bt, mn, z_a, k11, wk1);
            var xn2 = Algorithm.wk2xn(asn, bt, mn, z_b, k22, wk2);
            // Df1 and Df2 are passed as di1 and di2; the returned values snf and snr are then
            // limited below.
            Algorithm.CalculatedSnatool(z_a, mn, asn, bt, xn1, di1, out double snf);
            Algorithm.CalculatedSnatool(z_b, mn, asn, bt, xn2, di2, out double snr);
            double rf1;
            // Caps the value at 0.38·mn. With mn = 2 the cap is 0.76: snf = 0.9 gives Rf1 = 0.76,
            // while snf = 0.5 stays 0.5.
            if (snf > 0.38 * mn) { rf1 = 0.38 * mn; } else { rf1 = snf; }
            double rf2;
            if (snr > 0.38 * mn) { rf2 = 0.38 * mn; } else { rf2 = snr; }
            Parameters.Rf1 = rf1;
            Parameters.Rf2 = rf2;
        }

        /// <summary>
        /// Sets the geometric deviations of the ExternalCylindricalGearParameters instance to their default values.
        /// </summary>
        public void SetDeviationsToDefault()
        {
            // Assigns Upper and Lower on the deviation objects already held by Parameters rather
            // than replacing those objects.
            var settings = ApplicationSettingsProvider.ApplicationSettings;
            Parameters.APrimeDeviation.Upper = settings.ExternalCylindricalGearAPrimeDeviation.Upper;
            Parameters.APrimeDeviation.Lower = settings.ExternalCylindricalGearAPrimeDeviation.Lower;
            Parameters.Da1Deviation.Upper = settings.ExternalCylindricalGearDa1Deviation.Upper;
            Parameters.Da1Deviation.Lower = settings.ExternalCylindricalGearDa1Deviation.Lower;
            Parameters.Da2Deviation.Upper = settings.ExternalCylindricalGearDa2Deviation.Upper;
            Parameters.Da2Deviation.Lower = settings.ExternalCylindricalGearDa2Deviation.Lower;
            Parameters.Df1Deviation.Upper = settings.ExternalCylindricalGearDf1Deviation.Upper;
            Parameters.Df1Deviation.Lower = settings.ExternalCylindricalGearDf1Deviation.Lower;
            Parameters.Df2Deviation.Upper = settings.ExternalCylindricalGearDf2Deviation.Upper;
            Parameters.Df2Deviation.Lower = settings.ExternalCylindricalGearDf2Deviation.Lower;
            Parameters.Wk1Deviation.Upper = settings.ExternalCylindricalGearWk1Deviation.Upper;
            Parameters.Wk1Deviation.Lower = settings.ExternalCylindricalGearWk1Deviation.Lower;
            Parameters.Wk2Deviation.Upper = settings.ExternalCylindricalGearWk2Deviation.Upper;
            Parameters.Wk2Deviation.Lower = settings.ExternalCylindricalGearWk2Deviation.Lower;
        }

        /// <summary>
        /// Sets the geometric deviations of the ExternalCylindricalGearParameters instance to zero.
        /// </summary>
        public void SetDeviationsToZero()
        {
            // With every limit at zero, the geometry check runs with nominal dimensions only.
            Parameters.APrimeDeviation.Upper = 0.0;
            Parameters.APrimeDeviation.Lower = 0.0;
            Parameters.Da1Deviation.Upper = 0.0;
            Parameters.Da1Deviation.Lower = 0.0;
            Parameters.Da2Deviation.Upper = 0.0;
            Parameters.Da2Deviation.Lower = 0.0;
            Parameters.Df1Deviation.Upper = 0.0;
            Parameters.Df1Deviation.Lower = 0.0;
            Parameters.Df2Deviation.Upper = 0.0;
            Parameters.Df2Deviation.Lower = 0.0;
            Parameters.Wk1Deviation.Upper = 0.0;
            Parameters.Wk1Deviation.Lower = 0.0;
            Parameters.Wk2Deviation.Upper = 0.0;
            Parameters.Wk2Deviation.Lower = 0.0;
        }

        /// <summary>
        /// Sets the strength parameters of the ExternalCylindricalGearParameters instance to their default values.
        /// </summary>
        public void SetStrengthToDefault()
        {
            // Gives Material1 and Material2 values again; CalculateGeometricParameters stops
            // before its strength step when either is null.
            var settings = ApplicationSettingsProvider.ApplicationSettings;
            Parameters.Material1 = settings.ExternalCylindricalGearMaterial1;
            Parameters.Material2 = settings.ExternalCylindricalGearMaterial2;
            Parameters.Hb1 = settings.ExternalCylindricalGearHb1;
            Parameters.Hb2 = settings.ExternalCylindricalGearHb2;
            Parameters.Ra1 = settings.ExternalCylindricalGearRa1;
            Parameters.Ra2 = settings.ExternalCylindricalGearRa2;
            Parameters.Rf1 = settings.ExternalCylindricalGearRf1;
            Parameters.Rf2 = settings.ExternalCylindricalGearRf2;
            Parameters.Di1 = settings.ExternalCylindricalGearDi1;
            Parameters.Di2 = settings.ExternalCylindricalGearDi2;
            Parameters.InputSpeed = settings.ExternalCylindricalGearInputSpeed;
            // Both the input power and the torque are reset. Option4 decides at calculation time
            // which of the two is read and which is overwritten.
            Parameters.InputPower = settings.ExternalCylindricalGearInputPower;
            Parameters.T = settings.ExternalCylindricalGearT;
            Parameters.TBlock = settings.ExternalCylindricalGearTBlock;
            Parameters.Ka = settings.ExternalCylindricalGearKa;
            Parameters.ServiceLife = settings.ExternalCylindricalGearServiceLife;
            Parameters.KPrime = settings.ExternalCylindricalGearKPrime;
            Parameters.L = settings.ExternalCylindricalGearL;
            Parameters.S = settings.ExternalCylindricalGearS;
            Parameters.V40 = settings.ExternalCylindricalGearV40;
        }
    }
}
