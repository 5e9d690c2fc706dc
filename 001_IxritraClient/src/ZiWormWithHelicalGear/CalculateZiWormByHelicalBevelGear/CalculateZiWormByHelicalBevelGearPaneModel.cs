/*
 * Turns one of several alternative sets of given values into a complete set of results in
 * Parameters, with six integer options choosing which value in each group counts as given. The
 * constructor reads the options from application settings, and Dispose writes them back and saves
 * them. Calculate works in a fixed order: Gama/Q1, Mx/Mn1/Px, AlphaN1/AlphaX, D1, the Da1 and Df1
 * groups and the Sx1Real/Sn1/Dp1/M1 group. It then feeds these into Algorithm.ZiWormToGear, a
 * geometric check and an efficiency routine, and ends with accuracy grade and tolerance lookups.
 * UseStandardSn1 separately overwrites only the thickness and measuring values.
 */
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Properties;
using System;
using Ixritra.Client.Gui.Mvvm;

namespace Ixritra.Client.ZiWormWithHelicalGear.CalculateZiWormByHelicalBevelGear
{
    public class CalculateZiWormByHelicalBevelGearPaneModel : PaneModel<ZiWormWithHelicalGearParameters>
    {
        /// <summary>
        /// Each option picks which member of one group Calculate reads as given: Option2 Gama or
        /// Q1, Option0 Mn1, Mx or Px, Option1 AlphaN1 or AlphaX, Option3 Da1, Ha1 or HaStar1,
        /// Option4 Df1, Hf1 or HfStar1, Option5 Sx1Real, Sn1 or Dp1 with M1.
        /// </summary>
        private int _option0;
        private int _option1;
        private int _option2;
        private int _option3;
        private int _option4;
        private int _option5;

        public CalculateZiWormByHelicalBevelGearPaneModel(ZiWormWithHelicalGearParameters parameters) : base(parameters)
        {
            Option0 = Settings.Default.CalculateZiWormByHelicalBevelPaneOption0;
            Option1 = Settings.Default.CalculateZiWormByHelicalBevelPaneOption1;
            Option2 = Settings.Default.CalculateZiWormByHelicalBevelPaneOption2;
            Option3 = Settings.Default.CalculateZiWormByHelicalBevelPaneOption3;
            Option4 = Settings.Default.CalculateZiWormByHelicalBevelPaneOption4;
            Option5 = Settings.Default.CalculateZiWormByHelicalBevelPaneOption5;
        }

        public int Option0
        {
            get => _option0;
            set
            {
                // Negative values are dropped and the old value is kept; because the field starts
                // at 0, a stored setting of -1 leaves the option at 0. Any value above the last
                // numbered case selects that switch's default branch, and the other five setters
                // behave the same way.
                if (value >= 0)
                {
                    _option0 = value;
                }
            }
        }

        public int Option1
        {
            get => _option1;
            set
            {
                if (value >= 0)
                {
                    _option1 = value;
                }
            }
        }

        public int Option2
        {
            get => _option2;
            set
            {
                if (value >= 0)
                {
                    _option2 = value;
                }
            }
        }

        public int Option3
        {
            get => _option3;
            set
            {
                if (value >= 0)
                {
                    _option3 = value;
                }
            }
        }

        public int Option4
        {
            get => _option4;
            set
            {
                if (value >= 0)
                {
                    _option4 = value;
                }
            }
        }

        public int Option5
        {
            get => _option5;
            set
            {
                if (value >= 0)
                {
                    _option5 = value;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Settings are written only on the disposing path; Save persists them, so the next
            // model constructed starts with the same options. base.Dispose runs either way.
            if (disposing)
            {
                Properties.Settings.Default.CalculateZiWormByHelicalBevelPaneOption0 = Option0;
                Properties.Settings.Default.CalculateZiWormByHelicalBevelPaneOption1 = Option1;
                Properties.Settings.Default.CalculateZiWormByHelicalBevelPaneOption2 = Option2;
                Properties.Settings.Default.CalculateZiWormByHelicalBevelPaneOption3 = Option3;
                Properties.Settings.Default.CalculateZiWormByHelicalBevelPaneOption4 = Option4;
                Properties.Settings.Default.CalculateZiWormByHelicalBevelPaneOption5 = Option5;
                Properties.Settings.Default.Save();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The groups must be resolved in this order because later formulas read earlier locals:
        /// Gama feeds Mx, AlphaX/AlphaN1 and Sn1; Mx feeds D1 and the height factors; D1, Da1 and
        /// AlphaX feed the Dp1/M1 formulas. Every branch assigns all locals of its group, and the
        /// later steps rely on that.
        /// </summary>
        public void Calculate()
        {
            int Z1 = Parameters.Z1;
            double Gama, Q1;

            // Option2 = 0 takes Gama in degrees and derives Q1 = Z1 / tan(Gama): for example, Z1 =
            // 2 and Gama = 11.31° give tan ≈ 0.2 and Q1 ≈ 10. Any other value takes Q1 and derives
            // Gama = atan(Z1 / Q1). Only the copy stored in Parameters is rounded; the local keeps
            // full precision for later steps.
            switch (Option2)
            {
                case 0:
                    Gama = Parameters.Gama;
                    // Gama = 0 makes tan zero, and the double division then yields infinity rather
                    // than throwing.
                    Q1 = Z1 / Math.Tan(Gama * Math.PI / 180);
                    Parameters.Q1 = Algorithm.CalculationAccuracyFunction(Q1);
                    break;
                default:
                    Q1 = Parameters.Q1;
                    // Q1 = 0 gives Z1 / 0.0 = infinity, so Atan returns 90° and cos(Gama) below is
                    // close to zero.
                    Gama = Math.Atan(Z1 / Q1) * 180 / Math.PI;
                    Parameters.Gama = Algorithm.CalculationAccuracyFunction(Gama);
                    break;
            }
            double Mn1, Mx, Px;
            // Mx = Mn1 / cos(Gama) and Px = Z1·π·Mx: for example, Mn1 = 4 and Gama = 11.31° give
            // Mx ≈ 4.079, and with Z1 = 2, Px ≈ 25.63. The default branch runs the same chain
            // backwards from Px.
            switch (Option0)
            {
                case 0:
                    Mn1 = Parameters.Mn1;
                    Mx = Mn1 / Math.Cos(Gama * Math.PI / 180);
                    Parameters.Mx = Algorithm.CalculationAccuracyFunction(Mx);
                    Px = Z1 * Math.PI * Mx;
                    Parameters.Px = Algorithm.CalculationAccuracyFunction(Px);
                    break;
                case 1:
                    Mx = Parameters.Mx;
                    Mn1 = Mx * Math.Cos(Gama * Math.PI / 180);
                    Parameters.Mn1 = Algorithm.CalculationAccuracyFunction(Mn1);
                    Px = Z1 * Math.PI * Mx;
                    Parameters.Px = Algorithm.CalculationAccuracyFunction(Px);
                    break;
                default:
                    Px = Parameters.Px;
                    Mx = Px / (Z1 * Math.PI);
                    Parameters.Mx = Algorithm.CalculationAccuracyFunction(Mx);
                    Mn1 = Mx * Math.Cos(Gama * Math.PI / 180);
                    Parameters.Mn1 = Algorithm.CalculationAccuracyFunction(Mn1);
                    break;
            }
            double AlphaN1, AlphaX;
            // The two angles are linked by tan(AlphaX) = tan(AlphaN1) / cos(Gama), so for angles
            // between 0 and 90° AlphaX comes out larger than AlphaN1 whenever Gama is above zero.
            switch (Option1)
            {
                case 0:
                    AlphaN1 = Parameters.AlphaN1;
                    AlphaX = Math.Atan(Math.Tan(AlphaN1 * Math.PI / 180) / Math.Cos(Gama * Math.PI / 180)) * 180 / Math.PI;
                    Parameters.AlphaX = Algorithm.CalculationAccuracyFunction(AlphaX);
                    break;
                default:
                    AlphaX = Parameters.AlphaX;
                    AlphaN1 = Math.Atan(Math.Tan(AlphaX * Math.PI / 180) * Math.Cos(Gama * Math.PI / 180)) * 180 / Math.PI;
                    Parameters.AlphaN1 = Algorithm.CalculationAccuracyFunction(AlphaN1);
                    break;
            }

            // D1 comes from the unrounded Q1 and Mx locals, whichever options were chosen.
            double D1 = Q1 * Mx;
            Parameters.D1 = Algorithm.CalculationAccuracyFunction(D1);
            double Da1, Ha1, HaStar1;
            // Da1 = D1 + 2·Ha1 and HaStar1 = Ha1 / Mx: for example, D1 = 40, Mx = 4 and Da1 = 48
            // give Ha1 = 4 and HaStar1 = 1. Unlike the earlier groups, the locals are overwritten
            // with their rounded values, so later steps use them rounded.
            switch (Option3)
            {
                case 0:
                    Da1 = Parameters.Da1;
                    Ha1 = (Da1 - D1) * 0.5;
                    Ha1 = Algorithm.CalculationAccuracyFunction(Ha1);
                    Parameters.Ha1 = Ha1;
                    HaStar1 = Ha1 / Mx;
                    HaStar1 = Algorithm.CalculationAccuracyFunction(HaStar1);
                    Parameters.HaStar1 = HaStar1;
                    break;
                case 1:
                    Ha1 = Parameters.Ha1;
                    Da1 = D1 + Ha1 * 2;
                    Da1 = Algorithm.CalculationAccuracyFunction(Da1);
                    Parameters.Da1 = Da1;
                    HaStar1 = Ha1 / Mx;
                    HaStar1 = Algorithm.CalculationAccuracyFunction(HaStar1);
                    Parameters.HaStar1 = HaStar1;
                    break;
                default:
                    HaStar1 = Parameters.HaStar1;
                    Ha1 = HaStar1 * Mx;
                    Ha1 = Algorithm.CalculationAccuracyFunction(Ha1);
                    Parameters.Ha1 = Ha1;
                    Da1 = D1 + Ha1 * 2;
                    Da1 = Algorithm.CalculationAccuracyFunction(Da1);
                    Parameters.Da1 = Da1;
                    break;
            }
            double Df1, Hf1, HfStar1;
            // Mirrors the previous group with Df1 = D1 − 2·Hf1: for example, D1 = 40, Mx = 4 and
            // Df1 = 30.4 give Hf1 = 4.8 and HfStar1 = 1.2.
            switch (Option4)
            {
                case 0:
                    Df1 = Parameters.Df1;
                    Hf1 = (D1 - Df1) * 0.5;
                    Hf1 = Algorithm.CalculationAccuracyFunction(Hf1);
                    Parameters.Hf1 = Hf1;
                    HfStar1 = Hf1 / Mx;
                    HfStar1 = Algorithm.CalculationAccuracyFunction(HfStar1);
                    Parameters.HfStar1 = HfStar1;
                    break;
                case 1:
                    Hf1 = Parameters.Hf1;
                    Df1 = D1 - Hf1 * 2;
                    Df1 = Algorithm.CalculationAccuracyFunction(Df1);
                    Parameters.Df1 = Df1;
                    HfStar1 = Hf1 / Mx;
                    HfStar1 = Algorithm.CalculationAccuracyFunction(HfStar1);
                    Parameters.HfStar1 = HfStar1;
                    break;
                default:
                    HfStar1 = Parameters.HfStar1;
                    Hf1 = HfStar1 * Mx;
                    Hf1 = Algorithm.CalculationAccuracyFunction(Hf1);
                    Parameters.Hf1 = Hf1;
                    Df1 = D1 - Hf1 * 2;
                    Df1 = Algorithm.CalculationAccuracyFunction(Df1);
                    Parameters.Df1 = Df1;
                    break;
            }
            double Sx1Real, Sn1, Dp1, M1;
            // Cases 0 and 1 differ only in which of Sx1Real and Sn1 is given, with Sn1 =
            // Sx1Real·cos(Gama); both then derive Dp1 and M1 the same way. The default branch
            // takes Dp1 and M1 and solves for the thickness.
            switch (Option5)
            {
                case 0:
                    Sx1Real = Parameters.Sx1Real;
                    Sn1 = Sx1Real * Math.Cos(Gama * Math.PI / 180);
                    Sn1 = Algorithm.CalculationAccuracyFunction(Sn1);
                    Parameters.Sn1 = Sn1;
                    // M1 is seeded at Da1 + 0.15·Mx only to obtain a first Dp1; it is recomputed
                    // below from the rounded Dp1.
                    M1 = Da1 + 0.15 * Mx;
                    Dp1 = (M1 - D1 + (Math.PI * Mx - Sx1Real) / Math.Tan(AlphaX * Math.PI / 180)) /
                          (1 / Math.Sin(AlphaN1 * Math.PI / 180) + 1);
                    // Math.Ceiling on tenths rounds Dp1 up, so 6.42 becomes 6.5. Recomputing M1
                    // with the inverse formula then gives an M1 no smaller than the seed whenever
                    // 1/sin(AlphaN1) + 1 is positive.
                    Dp1 = Math.Ceiling(Dp1 * 10) / 10;
                    M1 = D1 - (Math.PI * Mx - Sx1Real) / Math.Tan(AlphaX * Math.PI / 180) +
                         Dp1 * (1 / Math.Sin(AlphaN1 * Math.PI / 180) + 1);
                    M1 = Algorithm.CalculationAccuracyFunction(M1);
                    Parameters.Dp1 = Dp1;
                    Parameters.M1 = M1;
                    break;
                case 1:
                    Sn1 = Parameters.Sn1;
                    Sx1Real = Sn1 / Math.Cos(Gama * Math.PI / 180);
                    Sx1Real = Algorithm.CalculationAccuracyFunction(Sx1Real);
                    Parameters.Sx1Real = Sx1Real;
                    M1 = Da1 + 0.15 * Mx;
                    Dp1 = (M1 - D1 + (Math.PI * Mx - Sx1Real) / Math.Tan(AlphaX * Math.PI / 180)) /
                          (1 / Math.Sin(AlphaN1 * Math.PI / 180) + 1);
                    Dp1 = Math.Ceiling(Dp1 * 10) / 10;
                    M1 = D1 - (Math.PI * Mx - Sx1Real) / Math.Tan(AlphaX * Math.PI / 180) +
                         Dp1 * (1 / Math.Sin(AlphaN1 * Math.PI / 180) + 1);
                    M1 = Algorithm.CalculationAccuracyFunction(M1);
                    Parameters.Dp1 = Dp1;
                    Parameters.M1 = M1;
                    break;
                default:
                    Dp1 = Parameters.Dp1;
                    M1 = Parameters.M1;
                    // Inverts the M1 formula of the cases above: with C = D1 − M1 +
                    // Dp1·(1/sin(AlphaN1) + 1), Sx1Real = π·Mx − C·tan(AlphaX). Feeding back the
                    // Dp1 and M1 produced by case 0 therefore returns the Sx1Real it started from,
                    // up to rounding.
                    Sx1Real = Math.PI * Mx - (D1 - M1 + Dp1 * (1 / Math.Sin(AlphaN1 * Math.PI / 180) + 1)) *
                              Math.Tan(AlphaX * Math.PI / 180);
                    Sx1Real = Algorithm.CalculationAccuracyFunction(Sx1Real);
                    Parameters.Sx1Real = Sx1Real;
                    Sn1 = Sx1Real * Math.Cos(Gama * Math.PI / 180);
                    Sn1 = Algorithm.CalculationAccuracyFunction(Sn1);
                    Parameters.Sn1 = Sn1;
                    break;
            }

            int Z2 = Parameters.Z2;
            double Mn = Mn1;
            double AlphaN1Number = AlphaN1 * Math.PI / 180;
            double GamaNumber = Gama * Math.PI / 180;
            double JnStar = Parameters.JnStar;
            double APrime, D2, Q1Prime, Mt, AlphaT, Hf2, Ha2, H1, Da2, Df2, St2, Sx1, Sa1, Sc1, Wk2, B1, Sa2, B2,
                D1Prime, Theta, GamaBase1, DBase1, PBase1, X2;
            int K2;
            // Gama goes in as GamaNumber in radians, and the call replaces the locals D1, Hf1, Ha1
            // and Gama with its own results. From here on Gama is in radians, which is why the
            // writes below convert it with 180 / π or pass it straight to Math.Cos, while
            // GamaNumber still holds the input angle. Da1, Df1, Sn1 and Sx1Real keep their values
            // from the switches.
            Algorithm.ZiWormToGear(Z1, Z2, Mn, AlphaN1Number, GamaNumber, Sx1Real, Df1, Da1, JnStar,
                out APrime, out D1, out D2, out Q1Prime, out Mt, out AlphaT, out Hf1, out Hf2, out Ha1, out Ha2,
                out H1, out Da2, out Df2, out St2, out Sx1, out Sa1, out Sc1, out K2, out Wk2, out B1, out Sa2,
                out B2, out D1Prime, out Theta, out Gama, out GamaBase1, out DBase1, out PBase1, out X2);
            Parameters.APrime = APrime;
            // These writes replace values the switches stored earlier, so Q1, Mx, AlphaX, Gama and
            // the height factors left after Calculate come from this call, not from the first
            // pass.
            Parameters.D1 = D1;
            Parameters.Q1 = Q1Prime;
            Parameters.Mx = Algorithm.CalculationAccuracyFunction(Mt);
            Parameters.AlphaX = Algorithm.CalculationAccuracyFunction(AlphaT * 180 / Math.PI);
            Parameters.D1Prime = Algorithm.CalculationAccuracyFunction(D1Prime);
            Parameters.Gama = Algorithm.CalculationAccuracyFunction(Gama * 180 / Math.PI);
            Parameters.GamaPrime = Algorithm.CalculationAccuracyFunction(Theta * 180 / Math.PI);
            Parameters.Ha1 = Ha1;
            Parameters.Hf1 = Hf1;
            Parameters.HaStar1 = Algorithm.CalculationAccuracyFunction(Ha1 / Mt);
            Parameters.HfStar1 = Algorithm.CalculationAccuracyFunction(Hf1 / Mt);
            Parameters.H1 = H1;
            Parameters.Da1 = Da1;
            Parameters.Df1 = Df1;
            Parameters.Sa1 = Sa1;
            Parameters.Sc1 = Sc1;
            Parameters.Sx1 = Sx1Real + JnStar; //Sx`则定为：Sx1+jn
            Parameters.Sx1Real = Sx1Real;
            Parameters.Mn1 = Algorithm.CalculationAccuracyFunction(Mn);
            Parameters.Mn = Parameters.Mn1;
            // AlphaN1 is rebuilt from the returned AlphaT and Gama with the same tan·cos relation
            // as the Option1 default branch, and AlphaN is kept equal to it, just as Mn is kept
            // equal to Mn1.
            Parameters.AlphaN1 = Algorithm.CalculationAccuracyFunction(Math.Atan(Math.Tan(AlphaT) * Math.Cos(Gama)) *
                                                                       180 / Math.PI);
            Parameters.AlphaN = Parameters.AlphaN1;
            double St1s = Sn1 / Math.Cos(Math.PI / 2 - Gama); //计算齿宽中部的齿厚
            // Math.Tan(Math.Atan(x)) equals x, so the denominator is
            // Mt·cos(Gama)·tan(AlphaT)·cos(Gama); X1s is half the difference between Sn1 and
            // π/2·Mt·cos(Gama), divided by that term.
            double X1s = Algorithm.CalculationAccuracyFunction((Sn1 - Math.PI / 2 * Mt * Math.Cos(Gama)) * 0.5 /
                                                               (Mt * Math.Cos(Gama) *
                                                                Math.Tan(Math.Atan(Math.Tan(AlphaT) *
                                                                                   Math.Cos(Gama)))));
            // Takes the rounded degree values already stored in Parameters, passing 90 − Gama as
            // the angle, rather than the radian locals.
            double Sat1s = Algorithm.snaans(Z1, Parameters.Mn1, 90 - Parameters.Gama, Parameters.AlphaN1, X1s, Da1);
            Parameters.St1 = Algorithm.CalculationAccuracyFunction(St1s);
            Parameters.Sat1 = Sat1s;

            Parameters.X1 = X1s;
            Parameters.Dp1 = Dp1;
            Parameters.M1 = M1;
            Parameters.B1 = B1;

            Parameters.D2 = D2;
            Parameters.X2 = X2;
            // Beta is the input angle GamaNumber converted back to degrees, and Beta1 is its
            // complement, so Beta + Beta1 = 90.
            Parameters.Beta = Algorithm.CalculationAccuracyFunction(GamaNumber * 180 / Math.PI);
            Parameters.Beta1 = 90 - Parameters.Beta;
            Parameters.Hf2 = Hf2;
            Parameters.Ha2 = Ha2;
            Parameters.H2 = Hf2 + Ha2;
            Parameters.Da2 = Da2;
            Parameters.Df2 = Df2;
            // HfStar2 = Hf2/Mn + X2 and HaStar2 = Ha2/Mn − X2: for example, Hf2 = 5, Ha2 = 4, Mn =
            // 4 and X2 = 0 give 1.25 and 1, so CnStar2 = 0.25. CnStar2 is taken from the two
            // rounded values.
            Parameters.HfStar2 = Algorithm.CalculationAccuracyFunction(Hf2 / Mn + X2);
            Parameters.HaStar2 = Algorithm.CalculationAccuracyFunction(Ha2 / Mn - X2);
            Parameters.CnStar2 = Parameters.HfStar2 - Parameters.HaStar2;
            Parameters.K2 = K2;
            Parameters.Wk2 = Wk2;
            Parameters.St2 = St2;
            Parameters.Sa2 = Sa2;
            Parameters.B2 = B2;
            Parameters.GamaBase1 = GamaBase1;
            Parameters.DBase1 = DBase1;
            Parameters.PBase1 = PBase1;

            // Compares the rounded degree value written above, so 3.5 itself and anything larger
            // give false.
            if (Parameters.Gama < 3.5)
            {
                Parameters.SelfLocking = true;
            }
            else
            {
                Parameters.SelfLocking = false;
            }

            double QiaKeScore, PanQianScore, Cn1Value, Cn2Value, JtValue;
            // Combines D1 and APrime returned by ZiWormToGear with the switch values Da1, Df1 and
            // Sx1Real; the first two outputs are stored as EpsilonA and Interference.
            Algorithm.ZaWormGeometricCheck(Z1, Z2, Mn, AlphaN1Number, GamaNumber, Da1, Da2, Df1, Df2,
                APrime, D1, Sx1Real, X2, out QiaKeScore, out PanQianScore, out Cn1Value, out Cn2Value, out JtValue);
            Parameters.EpsilonA = QiaKeScore;
            Parameters.Interference = PanQianScore;
            Parameters.Cn1 = Cn1Value;
            Parameters.Cn2 = Cn2Value;
            Parameters.Jt = JtValue;

            double Vs1, Vs2, DrivingEfficiencyValue, DrivenEfficiencyValue;
            // Runs on the returned D1 and D1Prime and the input angle GamaNumber, with the speed
            // taken from Parameters.N1.
            Algorithm.ZawormEfficiencyCalculation(Parameters.N1, D1, D1Prime, GamaNumber, out Vs1, out Vs2,
                out DrivingEfficiencyValue, out DrivenEfficiencyValue);
            Parameters.Vs = Vs1;
            Parameters.VsPrime = Vs2;
            Parameters.DrivingEfficiency = DrivingEfficiencyValue;
            Parameters.DrivenEfficiency = DrivenEfficiencyValue;

            // The grade must come first, because every tolerance lookup in
            // CalculateAccuracyParameters reads QualityGrade1 or QualityGrade2.
            CalculateAccuracyGrade();
            CalculateAccuracyParameters();
        }

        private void CalculateAccuracyGrade()
        {
            int Z1 = Parameters.Z1;
            int Z2 = Parameters.Z2;
            double Beta = Parameters.Beta;
            double Mn = Parameters.Mn;
            // Scales N1 by the tooth ratio: for example, N1 = 1450, Z1 = 2 and Z2 = 58 give 50.
            double N2 = Parameters.N1 * Z1 / Z2;
            int Grade = Algorithm.RecommendedGearAccuracy(Z2, Beta, Mn, N2, out double V, out double V2);
            Parameters.QualityGrade2 = (CylindricalGearAccuracyGrades)Grade;
            // The second grade is the first grade's number minus one, each converted by integer
            // value into its enum.
            Parameters.QualityGrade1 = (WormAccuracyGrades)(Grade - 1);
        }

        private void CalculateAccuracyParameters()
        {
            CalculateWormAccuracyParameters();
            CalculateCylindricalGearAccuracyParameters();
        }

        private void CalculateWormAccuracyParameters()
        {
            Parameters.Ff1 =
                WormAccuracyGradesProvider.GetFf1(Parameters.Mx, Parameters.QualityGrade1);
            Parameters.FhL1 =
                WormAccuracyGradesProvider.GetFhL(Parameters.Mx, Parameters.QualityGrade1);
            Parameters.Fpx1 =
                WormAccuracyGradesProvider.GetFpx(Parameters.Mx, Parameters.QualityGrade1);
            Parameters.Fr1 = WormAccuracyGradesProvider.GetFr(Parameters.Mx, Parameters.D1,
                Parameters.QualityGrade1);
        }

        private void CalculateCylindricalGearAccuracyParameters()
        {
            int Z2 = Parameters.Z2;
            double Mn1 = Parameters.Mn;
            double B2 = Parameters.B2;
            // The diameter for the second set of lookups is recomputed as Mx·Z2 from the stored,
            // rounded Mx rather than read from Parameters.D2.
            double D2 = Parameters.Mx * Z2;
            double D1 = Parameters.D1;
            //蜗杆
            Parameters.Fa1 =
                AccuracyGradesProvider.GetFa(D1, Mn1, Parameters.QualityGrade2);
            Parameters.Fb1 =
                AccuracyGradesProvider.GetFb(D1, B2, Parameters.QualityGrade2);
            Parameters.Fpt1 =
                AccuracyGradesProvider.GetFpt(D1, Mn1, Parameters.QualityGrade2);
            Parameters.Fp1 =
                AccuracyGradesProvider.GetFp(D1, Mn1, Parameters.QualityGrade2);
            Parameters.Ffa1 =
                AccuracyGradesProvider.GetFfa(D1, Mn1, Parameters.QualityGrade2);
            //蜗轮
            Parameters.Fa2 =
                AccuracyGradesProvider.GetFa(D2, Mn1, Parameters.QualityGrade2);
            Parameters.Fb2 =
                AccuracyGradesProvider.GetFb(D2, B2, Parameters.QualityGrade2);
            Parameters.Fpt2 =
                AccuracyGradesProvider.GetFpt(D2, Mn1, Parameters.QualityGrade2);
            Parameters.Fp2 = AccuracyGradesProvider.GetFp(D2, Mn1, Parameters.QualityGrade2);
            Parameters.Ffa2 =
                AccuracyGradesProvider.GetFfa(D2, Mn1, Parameters.QualityGrade2);
            Parameters.Fr2 = AccuracyGradesProvider.GetFr(D2, Mn1, Parameters.QualityGrade2);
        }

        /// <summary>
        /// Resets Sx1Real and Sn1 to a value computed from the Mn1, Gama and Da1 already in
        /// Parameters. It then derives Dp1 and M1 with the same seed, round-up and recompute steps
        /// as Option5 case 0 in Calculate. D1 and AlphaX are recomputed locally and are not stored.
        /// </summary>
        public void UseStandardSn1()
        {
            double Z1 = Parameters.Z1;
            double Mn1 = Parameters.Mn1;
            double Gama = Parameters.Gama;
            double Da1 = Parameters.Da1;

            double Mx = Mn1 / Math.Cos(Gama * Math.PI / 180);
            double D1 = Z1 / Math.Tan(Gama * Math.PI / 180) * Mx;
            double AlphaN1 = Parameters.AlphaN1;
            double AlphaX = Math.Atan(Math.Tan(AlphaN1 * Math.PI / 180) /
                                      Math.Cos(Gama * Math.PI / 180)) * 180 / Math.PI;
            // Because Mx = Mn1 / cos(Gama), this equals π·Mx / 2: for example, Mn1 = 4 and Gama =
            // 11.31° give Mx ≈ 4.079 and Sx1Real ≈ 6.408.
            double Sx1Real = 0.5 * Math.PI * Mn1 / Math.Cos(Gama * Math.PI / 180);
            Sx1Real = Algorithm.CalculationAccuracyFunction(Sx1Real);
            Parameters.Sx1Real = Sx1Real;
            Parameters.Sn1 = Algorithm.CalculationAccuracyFunction(Sx1Real * Math.Cos(Gama * Math.PI / 180));
            double M1 = Da1 + 0.15 * Mx;
            double Dp1 = (M1 - D1 + (Math.PI * Mx - Sx1Real) /
                         Math.Tan(AlphaX * Math.PI / 180)) /
                        (1 / Math.Sin(AlphaN1 * Math.PI / 180) + 1);
            // Rounded up to the next tenth before M1 is recomputed, as in Calculate.
            Dp1 = Math.Ceiling(Dp1 * 10) / 10;
            M1 = D1 - (Math.PI * Mx - Sx1Real) / Math.Tan(AlphaX * Math.PI / 180) +
                  Dp1 * (1 / Math.Sin(AlphaN1 * Math.PI / 180) + 1);
            M1 = Algorithm.CalculationAccuracyFunction(M1);
            Parameters.Dp1 = Dp1;
            Parameters.M1 = M1;
        }
    }
}
