/*
 * Holds every input and result of one involute spline calculation as a flat set of bindable
 * values. Each settable property stores the value exactly as given and then raises PropertyChanged
 * with its own name, either by calling OnPropertyChanged directly or through the generic Set
 * helper. No setter validates, rounds or skips an unchanged value. The four material limits are
 * read-through views of Material1, so its setter also announces their names.
 * CalculateReportParameters turns each nominal size and its two deviations into the Max and Min
 * limits, which keep that snapshot until the method runs again.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Properties;

namespace Ixritra.Client.Global.Models
{
    [Obfuscation]
    /// <summary>
    /// One involute spline pair: index 1 is the external spline, 2 the internal one. Lengths in mm,
    /// angles in degrees. Each *_Option string names the value of its group the user entered (the
    /// panes compare it with the value names; any other value takes the last group member).
    /// </summary>
    public class InvoluteSplineParameters : IParameters, IReport, INotifyPropertyChanged
    {
        /// <summary>
        /// The default tooth counts agree with the default module of 2 and reference diameters of
        /// 48, since d = z·mt gives 24 × 2 = 48. Nothing here keeps that relation once any one of
        /// them is set.
        /// </summary>
        private int _z1 = 24;
        private int _z2 = 24;
        /// <summary>
        /// mn and mt both start at 2 while Beta starts at 0. That is consistent because mt = mn /
        /// cos β equals mn for β = 0, but each value is stored on its own and setting one never
        /// updates the other.
        /// </summary>
        private double _mn = 2;
        /// <summary>
        /// Doubles without an initializer start at 0, and nothing in this class derives them. A
        /// report read before a caller stores da1, df1 and the like shows 0 for the nominal value
        /// and, with zero deviations, for both limits.
        /// </summary>
        private double _da1;
        private double _da2;
        private double _df1;
        private double _df2;
        private double _b1 = 30;
        private double _b2 = 30;
        private double _xn1;
        private double _xn2;
        private double _k1;
        private double _k2;
        private double _wk1;
        private double _wk2;
        /// <summary>
        /// Alphan and Alphat both default to 30 degrees, which only agrees while Beta is 0; they
        /// are stored independently.
        /// </summary>
        private double _alphan = 30;
        private double _beta;
        private double _rhof1;
        private double _rhof2;
        /// <summary>
        /// With no initializer this starts at the enum's zero member; only spline 1 carries a
        /// direction here.
        /// </summary>
        private StraightLeftRight _direction1;
        private CylindricalGearAccuracyGrades _accuracyGrade = CylindricalGearAccuracyGrades.Q7;
        /// <summary>
        /// Starts as a new Material rather than null, so sigmas, sigmab, sigmaHp1 and sigmaHp2 can
        /// be read straight after construction.
        /// </summary>
        private Material _material1 = new Material();
        private double _mt = 2;
        private double _d1 = 48;
        private double _d2 = 48;
        private double _alphat = 30;
        /// <summary>
        /// Each factor has a default (haStar 0.5, hfStar 0.75, RhofStar 0.2), while the matching
        /// ha, hf and Rhof fields start at 0. So at construction only the factor side of each group
        /// holds a usable number, which matches the factor names the *_Option strings default to.
        /// </summary>
        private double _haStar1 = 0.5;
        private double _haStar2 = 0.5;
        private double _ha1;
        private double _ha2;
        private double _hfStar1 = 0.75;
        private double _hfStar2 = 0.75;
        private double _hf1;
        private double _hf2;
        private double _sn1;
        private double _sn2;
        private double _st1;
        private double _st2;
        private double _dp1;
        private double _dp2;
        private double _m1;
        private double _m2;
        private double _rhofStar1 = 0.2;
        private double _rhofStar2 = 0.2;
        /// <summary>
        /// The expected jt, c1 and c2 values start at 0.08, 0.5 and 0.5 with all three
        /// AutoCalculate flags on. The flags are plain booleans: turning one off leaves the stored
        /// expectation unchanged.
        /// </summary>
        private double _jtExpectation = 0.08;
        private double _c1Expectation = 0.5;
        private double _c2Expectation = 0.5;
        private bool _autoCalculate_jtExpectation = true;
        private bool _autoCalculate_c1Expectation = true;
        private bool _autoCalculate_c2Expectation = true;
        /// <summary>
        /// All deviations start at 0, so until they are set CalculateReportParameters gives Max and
        /// Min equal to the nominal size.
        /// </summary>
        private double _da1UpperDeviation;
        private double _da1LowerDeviation;
        private double _da2UpperDeviation;
        private double _da2LowerDeviation;
        private double _df1UpperDeviation;
        private double _df1LowerDeviation;
        private double _df2UpperDeviation;
        private double _df2LowerDeviation;
        private double _wk1UpperDeviation;
        private double _wk1LowerDeviation;
        private double _wk2UpperDeviation;
        private double _wk2LowerDeviation;
        private double _m1UpperDeviation;
        private double _m1LowerDeviation;
        private double _m2UpperDeviation;
        private double _m2LowerDeviation;
        /// <summary>
        /// Tolerance and check values for each spline start at 0 and are only stored here, never
        /// compared or combined by this class.
        /// </summary>
        private double _fAlpha1;
        private double _fAlpha2;
        private double _fBeta1;
        private double _fBeta2;
        private double _fpt1;
        private double _fpt2;
        private double _fp1;
        private double _fp2;
        private double _ffAlpha1;
        private double _ffAlpha2;
        private double _fr1;
        private double _fr2;
        private double _h1;
        private double _h2;
        private double _db1;
        private double _db2;
        private double _interference1;
        private double _interference2;
        private double _daMeasuring2;
        private double _cutting1;
        private double _sa1;
        private double _sa2;
        private double _sc2;
        private double _hwMax;
        private double _hwMin;
        private double _jnMax;
        private double _jnMin;
        private double _jtMax;
        private double _jtMin;
        private double _c1Max;
        private double _c1Min;
        private double _c2Max;
        private double _c2Min;
        /// <summary>
        /// T starts at 100 and the four coefficients at 1, 1.1, 1.2 and 1.3. The force, stress and
        /// safety results that follow all start at 0 until a caller stores them.
        /// </summary>
        private double _t = 100;
        private double _mb;
        private double _k1Coefficient = 1;
        private double _k2Coefficient = 1.1;
        private double _k3Coefficient = 1.2;
        private double _k4Coefficient = 1.3;
        private double _ft;
        private double _sigmaH;
        private double _sigmaHp;
        private double _sH;
        private double _sH1;
        private double _sH2;
        private double _sigmaF;
        private double _sigmaFp;
        private double _sF;
        private double _tauFMax;
        private double _tauFp;
        private double _stau;
        private double _sigmaV;
        private double _sigmaVp;
        private double _sV;
        /// <summary>
        /// Each option string starts as the first name in its own property name, for example "mn"
        /// for mn_mt_d_Option and "haStar1" for haStar1_ha1_da1_Option. The shared groups without 1
        /// or 2 sit beside the per-spline ones and are stored separately. Any string is accepted,
        /// including null.
        /// </summary>
        private string _autoAdapt_jtExpectation_c1Expectation_c2Expectation_Option = "AutoAdapt";
        private string _mn_mt_d_Option = "mn";
        private string _mn_mt_d1_Option = "mn";
        private string _mn_mt_d2_Option = "mn";
        private string _alphan_Alphat_Option = "Alphan";
        private string _haStar_ha_da_Option = "haStar";
        private string _haStar1_ha1_da1_Option = "haStar1";
        private string _haStar2_ha2_da2_Option = "haStar2";
        private string _hfStar_hf_df_Option = "hfStar";
        private string _hfStar1_hf1_df1_Option = "hfStar1";
        private string _hfStar2_hf2_df2_Option = "hfStar2";
        private string _x_sn_st_kWk_dpM_Option = "x";
        private string _x1_sn1_st1_k1Wk1_dp1M1_Option = "x1";
        private string _x2_sn2_st2_k2Wk2_dp2M2_Option = "x2";
        private string _rhofStar_Rhof_Option = "RhofStar";
        private string _rhofStar1_Rhof1_Option = "RhofStar1";
        private string _rhofStar2_Rhof2_Option = "RhofStar2";
        private string _wkDeviation_MDeviation_Option = "WkDeviation";

        /// <summary>
        /// An int, so fractional counts can't be stored, but no check stops 0 or a negative count.
        /// PropertyChanged fires on every assignment, even when the value is the same.
        /// </summary>
        public int z1
        {
            get => _z1;
            set
            {
                _z1 = value;
                OnPropertyChanged();
            }
        }

        public int z2
        {
            get => _z2;
            set
            {
                _z2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Setting mn changes neither mt nor d1 and d2. The members of the mn_mt_d groups stay
        /// consistent only if whoever writes them keeps them so.
        /// </summary>
        public double mn
        {
            get => _mn;
            set
            {
                _mn = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Nominal value that CalculateReportParameters offsets by da1UpperDeviation and
        /// da1LowerDeviation to get da1Max and da1Min.
        /// </summary>
        public double da1
        {
            get => _da1;
            set
            {
                _da1 = value;
                OnPropertyChanged();
            }
        }

        public double da2
        {
            get => _da2;
            set
            {
                _da2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Nominal value behind df1Max and df1Min; like the other nominal sizes it is read only
        /// when CalculateReportParameters runs.
        /// </summary>
        public double df1
        {
            get => _df1;
            set
            {
                _df1 = value;
                OnPropertyChanged();
            }
        }

        public double df2
        {
            get => _df2;
            set
            {
                _df2 = value;
                OnPropertyChanged();
            }
        }

        public double b1
        {
            get => _b1;
            set
            {
                _b1 = value;
                OnPropertyChanged();
            }
        }

        public double b2
        {
            get => _b2;
            set
            {
                _b2 = value;
                OnPropertyChanged();
            }
        }

        public double xn1
        {
            get => _xn1;
            set
            {
                _xn1 = value;
                OnPropertyChanged();
            }
        }

        public double xn2
        {
            get => _xn2;
            set
            {
                _xn2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Belongs with Wk1 to the k1Wk1 member of the x1 option group. Unlike k1Coefficient it
        /// starts at 0.
        /// </summary>
        public double k1
        {
            get => _k1;
            set
            {
                _k1 = value;
                OnPropertyChanged();
            }
        }

        public double k2
        {
            get => _k2;
            set
            {
                _k2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Nominal value behind Wk1Max and Wk1Min; it is the Wk side of the choice
        /// WkDeviation_MDeviation_Option names.
        /// </summary>
        public double Wk1
        {
            get => _wk1;
            set
            {
                _wk1 = value;
                OnPropertyChanged();
            }
        }

        public double Wk2
        {
            get => _wk2;
            set
            {
                _wk2 = value;
                OnPropertyChanged();
            }
        }

        public double Alphan
        {
            get => _alphan;
            set
            {
                _alphan = value;
                OnPropertyChanged();
            }
        }

        public double Beta
        {
            get => _beta;
            set
            {
                _beta = value;
                OnPropertyChanged();
            }
        }

        public double Rhof1
        {
            get => _rhof1;
            set
            {
                _rhof1 = value;
                OnPropertyChanged();
            }
        }

        public double Rhof2
        {
            get => _rhof2;
            set
            {
                _rhof2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Only spline 1 has a direction property; spline 2 has none in this class.
        /// </summary>
        public StraightLeftRight Direction1
        {
            get => _direction1;
            set
            {
                _direction1 = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// From here on, setters call Set instead of OnPropertyChanged. Both paths assign first and
        /// notify second, so a handler always reads the new value.
        /// </summary>
        public CylindricalGearAccuracyGrades AccuracyGrade
        {
            get => _accuracyGrade;
            set => Set(ref _accuracyGrade, value);
        }

        /// <summary>
        /// Material of the external spline; the strength check reads its limits through sigmas,
        /// sigmab, sigmaHp1 and sigmaHp2.
        /// </summary>
        public Material Material1
        {
            // Returns the stored instance itself, so code that changes that instance's fields
            // bypasses the setter and raises none of the five names below.
            get => _material1;
            set
            {
                // Assigned before any notification so that handlers reading sigmas and the others
                // see the new material. The four extra names are raised because those getters have
                // no setter of their own. Setting null is accepted here, but reading any of the
                // four limits would then throw NullReferenceException.
                _material1 = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(sigmas));
                OnPropertyChanged(nameof(sigmab));
                OnPropertyChanged(nameof(sigmaHp1));
                OnPropertyChanged(nameof(sigmaHp2));
            }
        }

        /// <summary>
        /// 屈服强度 of Material1.
        /// </summary>
        public double sigmas => Material1.SigmaS;

        /// <summary>
        /// 抗拉强度 of Material1.
        /// </summary>
        public double sigmab => Material1.Sigmab;

        /// <summary>
        /// 许用压应力 against wear at 10^8 cycles, of Material1.
        /// </summary>
        public double sigmaHp1 => Material1.SigmaHp1;

        /// <summary>
        /// 许用压应力 for no wear, of Material1.
        /// </summary>
        public double sigmaHp2 => Material1.SigmaHp2;

        /// <summary>
        /// Set receives "mt" as the property name through CallerMemberName, because the call comes
        /// from this setter.
        /// </summary>
        public double mt
        {
            get => _mt;
            set => Set(ref _mt, value);
        }

        /// <summary>
        /// Not derived from z1 and mt here; with the defaults it equals 24 × 2 = 48 only because
        /// all three start that way.
        /// </summary>
        public double d1
        {
            get => _d1;
            set => Set(ref _d1, value);
        }

        public double d2
        {
            get => _d2;
            set => Set(ref _d2, value);
        }

        public double Alphat
        {
            get => _alphat;
            set => Set(ref _alphat, value);
        }

        /// <summary>
        /// Stored separately from ha1 and da1; the haStar1_ha1_da1 option string records which of
        /// the three was entered.
        /// </summary>
        public double haStar1
        {
            get => _haStar1;
            set => Set(ref _haStar1, value);
        }

        public double haStar2
        {
            get => _haStar2;
            set => Set(ref _haStar2, value);
        }

        public double ha1
        {
            get => _ha1;
            set => Set(ref _ha1, value);
        }

        public double ha2
        {
            get => _ha2;
            set => Set(ref _ha2, value);
        }

        public double hfStar1
        {
            get => _hfStar1;
            set => Set(ref _hfStar1, value);
        }

        public double hfStar2
        {
            get => _hfStar2;
            set => Set(ref _hfStar2, value);
        }

        public double hf1
        {
            get => _hf1;
            set => Set(ref _hf1, value);
        }

        public double hf2
        {
            get => _hf2;
            set => Set(ref _hf2, value);
        }

        /// <summary>
        /// One of five members of the x1 option group, together with xn1, st1, k1/Wk1 and dp1/M1;
        /// none is derived from another here.
        /// </summary>
        public double sn1
        {
            get => _sn1;
            set => Set(ref _sn1, value);
        }

        public double sn2
        {
            get => _sn2;
            set => Set(ref _sn2, value);
        }

        public double st1
        {
            get => _st1;
            set => Set(ref _st1, value);
        }

        public double st2
        {
            get => _st2;
            set => Set(ref _st2, value);
        }

        public double dp1
        {
            get => _dp1;
            set => Set(ref _dp1, value);
        }

        public double dp2
        {
            get => _dp2;
            set => Set(ref _dp2, value);
        }

        /// <summary>
        /// Nominal value behind M1Max and M1Min, the M side of WkDeviation_MDeviation_Option.
        /// </summary>
        public double M1
        {
            get => _m1;
            set => Set(ref _m1, value);
        }

        public double M2
        {
            get => _m2;
            set => Set(ref _m2, value);
        }

        /// <summary>
        /// Starts at 0.2 while Rhof1 starts at 0, matching the default "RhofStar1" option.
        /// </summary>
        public double RhofStar1
        {
            get => _rhofStar1;
            set => Set(ref _rhofStar1, value);
        }

        public double RhofStar2
        {
            get => _rhofStar2;
            set => Set(ref _rhofStar2, value);
        }

        /// <summary>
        /// Starts at 0.08 and is stored as given whatever AutoCalculate_jtExpectation says; no code
        /// here computes it.
        /// </summary>
        public double jtExpectation
        {
            get => _jtExpectation;
            set => Set(ref _jtExpectation, value);
        }

        public double c1Expectation
        {
            get => _c1Expectation;
            set => Set(ref _c1Expectation, value);
        }

        public double c2Expectation
        {
            get => _c2Expectation;
            set => Set(ref _c2Expectation, value);
        }

        /// <summary>
        /// A plain flag: Set raises its name and nothing else, so dependent values are not
        /// recomputed by this class.
        /// </summary>
        public bool AutoCalculate_jtExpectation
        {
            get => _autoCalculate_jtExpectation;
            set => Set(ref _autoCalculate_jtExpectation, value);
        }

        public bool AutoCalculate_c1Expectation
        {
            get => _autoCalculate_c1Expectation;
            set => Set(ref _autoCalculate_c1Expectation, value);
        }

        public bool AutoCalculate_c2Expectation
        {
            get => _autoCalculate_c2Expectation;
            set => Set(ref _autoCalculate_c2Expectation, value);
        }

        /// <summary>
        /// Added to da1 for da1Max in CalculateReportParameters; a tolerance above nominal must be
        /// positive.
        /// </summary>
        public double da1UpperDeviation
        {
            get => _da1UpperDeviation;
            set => Set(ref _da1UpperDeviation, value);
        }

        /// <summary>
        /// Also added, not subtracted, so a limit below nominal needs a negative value: -0.2 on a
        /// da1 of 48 gives a da1Min of 47.8. No check keeps it at or below the upper deviation, so
        /// Min can end above Max.
        /// </summary>
        public double da1LowerDeviation
        {
            get => _da1LowerDeviation;
            set => Set(ref _da1LowerDeviation, value);
        }

        public double da2UpperDeviation
        {
            get => _da2UpperDeviation;
            set => Set(ref _da2UpperDeviation, value);
        }

        public double da2LowerDeviation
        {
            get => _da2LowerDeviation;
            set => Set(ref _da2LowerDeviation, value);
        }

        public double df1UpperDeviation
        {
            get => _df1UpperDeviation;
            set => Set(ref _df1UpperDeviation, value);
        }

        public double df1LowerDeviation
        {
            get => _df1LowerDeviation;
            set => Set(ref _df1LowerDeviation, value);
        }

        public double df2UpperDeviation
        {
            get => _df2UpperDeviation;
            set => Set(ref _df2UpperDeviation, value);
        }

        public double df2LowerDeviation
        {
            get => _df2LowerDeviation;
            set => Set(ref _df2LowerDeviation, value);
        }

        /// <summary>
        /// Paired with Wk1 the same way the diameter deviations pair with their diameters.
        /// </summary>
        public double Wk1UpperDeviation
        {
            get => _wk1UpperDeviation;
            set => Set(ref _wk1UpperDeviation, value);
        }

        public double Wk1LowerDeviation
        {
            get => _wk1LowerDeviation;
            set => Set(ref _wk1LowerDeviation, value);
        }

        public double Wk2UpperDeviation
        {
            get => _wk2UpperDeviation;
            set => Set(ref _wk2UpperDeviation, value);
        }

        public double Wk2LowerDeviation
        {
            get => _wk2LowerDeviation;
            set => Set(ref _wk2LowerDeviation, value);
        }

        /// <summary>
        /// Feeds M1Max in CalculateReportParameters; both M1 deviations follow the same sign rule
        /// as the others.
        /// </summary>
        public double M1UpperDeviation
        {
            get => _m1UpperDeviation;
            set => Set(ref _m1UpperDeviation, value);
        }

        public double M1LowerDeviation
        {
            get => _m1LowerDeviation;
            set => Set(ref _m1LowerDeviation, value);
        }

        public double M2UpperDeviation
        {
            get => _m2UpperDeviation;
            set => Set(ref _m2UpperDeviation, value);
        }

        public double M2LowerDeviation
        {
            get => _m2LowerDeviation;
            set => Set(ref _m2LowerDeviation, value);
        }

        /// <summary>
        /// This and the tolerance values that follow are stored as given; this class never derives
        /// them from AccuracyGrade.
        /// </summary>
        public double FAlpha1
        {
            get => _fAlpha1;
            set => Set(ref _fAlpha1, value);
        }

        public double FAlpha2
        {
            get => _fAlpha2;
            set => Set(ref _fAlpha2, value);
        }

        public double FBeta1
        {
            get => _fBeta1;
            set => Set(ref _fBeta1, value);
        }

        public double FBeta2
        {
            get => _fBeta2;
            set => Set(ref _fBeta2, value);
        }

        public double fpt1
        {
            get => _fpt1;
            set => Set(ref _fpt1, value);
        }

        public double fpt2
        {
            get => _fpt2;
            set => Set(ref _fpt2, value);
        }

        public double Fp1
        {
            get => _fp1;
            set => Set(ref _fp1, value);
        }

        public double Fp2
        {
            get => _fp2;
            set => Set(ref _fp2, value);
        }

        public double ffAlpha1
        {
            get => _ffAlpha1;
            set => Set(ref _ffAlpha1, value);
        }

        public double ffAlpha2
        {
            get => _ffAlpha2;
            set => Set(ref _ffAlpha2, value);
        }

        public double Fr1
        {
            get => _fr1;
            set => Set(ref _fr1, value);
        }

        public double Fr2
        {
            get => _fr2;
            set => Set(ref _fr2, value);
        }

        public double H1
        {
            get => _h1;
            set => Set(ref _h1, value);
        }

        public double H2
        {
            get => _h2;
            set => Set(ref _h2, value);
        }

        /// <summary>
        /// Stored result with no link to d1 or Alphat inside this class.
        /// </summary>
        public double db1
        {
            get => _db1;
            set => Set(ref _db1, value);
        }

        public double db2
        {
            get => _db2;
            set => Set(ref _db2, value);
        }

        /// <summary>
        /// Stored as given; this class does not compare it with anything or set it from other
        /// values.
        /// </summary>
        public double Interference1
        {
            get => _interference1;
            set => Set(ref _interference1, value);
        }

        public double Interference2
        {
            get => _interference2;
            set => Set(ref _interference2, value);
        }

        public double daMeasuring2
        {
            get => _daMeasuring2;
            set => Set(ref _daMeasuring2, value);
        }

        public double Cutting1
        {
            get => _cutting1;
            set => Set(ref _cutting1, value);
        }

        public double sa1
        {
            get => _sa1;
            set => Set(ref _sa1, value);
        }

        public double sa2
        {
            get => _sa2;
            set => Set(ref _sa2, value);
        }

        public double sc2
        {
            get => _sc2;
            set => Set(ref _sc2, value);
        }

        /// <summary>
        /// Max and min pairs are stored independently, and nothing here keeps Min at or below Max.
        /// </summary>
        public double hwMax
        {
            get => _hwMax;
            set => Set(ref _hwMax, value);
        }

        public double hwMin
        {
            get => _hwMin;
            set => Set(ref _hwMin, value);
        }

        public double jnMax
        {
            get => _jnMax;
            set => Set(ref _jnMax, value);
        }

        public double jnMin
        {
            get => _jnMin;
            set => Set(ref _jnMin, value);
        }

        public double jtMax
        {
            get => _jtMax;
            set => Set(ref _jtMax, value);
        }

        public double jtMin
        {
            get => _jtMin;
            set => Set(ref _jtMin, value);
        }

        public double c1Max
        {
            get => _c1Max;
            set => Set(ref _c1Max, value);
        }

        public double c1Min
        {
            get => _c1Min;
            set => Set(ref _c1Min, value);
        }

        public double c2Max
        {
            get => _c2Max;
            set => Set(ref _c2Max, value);
        }

        public double c2Min
        {
            get => _c2Min;
            set => Set(ref _c2Min, value);
        }

        /// <summary>
        /// Starts at 100; unlike the strength results below it, this is an input with a non-zero
        /// default.
        /// </summary>
        public double T
        {
            get => _t;
            set => Set(ref _t, value);
        }

        public double Mb
        {
            get => _mb;
            set => Set(ref _mb, value);
        }

        /// <summary>
        /// The four coefficients are independent inputs; none is read anywhere in this class.
        /// </summary>
        public double k1Coefficient
        {
            get => _k1Coefficient;
            set => Set(ref _k1Coefficient, value);
        }

        public double k2Coefficient
        {
            get => _k2Coefficient;
            set => Set(ref _k2Coefficient, value);
        }

        public double k3Coefficient
        {
            get => _k3Coefficient;
            set => Set(ref _k3Coefficient, value);
        }

        public double k4Coefficient
        {
            get => _k4Coefficient;
            set => Set(ref _k4Coefficient, value);
        }

        public double Ft
        {
            get => _ft;
            set => Set(ref _ft, value);
        }

        public double sigmaH
        {
            get => _sigmaH;
            set => Set(ref _sigmaH, value);
        }

        /// <summary>
        /// Not the same value as sigmaHp1 or sigmaHp2. Those read Material1 live, while this one is
        /// stored as given and raises only its own name.
        /// </summary>
        public double sigmaHp
        {
            get => _sigmaHp;
            set => Set(ref _sigmaHp, value);
        }

        /// <summary>
        /// SH, SH1 and SH2 are three stored values; nothing here computes one from sigmaH and
        /// sigmaHp.
        /// </summary>
        public double SH
        {
            get => _sH;
            set => Set(ref _sH, value);
        }

        public double SH1
        {
            get => _sH1;
            set => Set(ref _sH1, value);
        }

        public double SH2
        {
            get => _sH2;
            set => Set(ref _sH2, value);
        }

        public double sigmaF
        {
            get => _sigmaF;
            set => Set(ref _sigmaF, value);
        }

        public double sigmaFp
        {
            get => _sigmaFp;
            set => Set(ref _sigmaFp, value);
        }

        public double SF
        {
            get => _sF;
            set => Set(ref _sF, value);
        }

        public double tauFMax
        {
            get => _tauFMax;
            set => Set(ref _tauFMax, value);
        }

        public double tauFp
        {
            get => _tauFp;
            set => Set(ref _tauFp, value);
        }

        public double Stau
        {
            get => _stau;
            set => Set(ref _stau, value);
        }

        public double sigmaV
        {
            get => _sigmaV;
            set => Set(ref _sigmaV, value);
        }

        public double sigmaVp
        {
            get => _sigmaVp;
            set => Set(ref _sigmaVp, value);
        }

        public double SV
        {
            get => _sV;
            set => Set(ref _sV, value);
        }

        /// <summary>
        /// Defaults to "AutoAdapt"; its value does not flip the three AutoCalculate flags, which
        /// are stored separately.
        /// </summary>
        public string AutoAdapt_jtExpectation_c1Expectation_c2Expectation_Option
        {
            get => _autoAdapt_jtExpectation_c1Expectation_c2Expectation_Option;
            set => Set(ref _autoAdapt_jtExpectation_c1Expectation_c2Expectation_Option, value);
        }

        public string mn_mt_d_Option
        {
            get => _mn_mt_d_Option;
            set => Set(ref _mn_mt_d_Option, value);
        }

        public string mn_mt_d1_Option
        {
            get => _mn_mt_d1_Option;
            set => Set(ref _mn_mt_d1_Option, value);
        }

        public string mn_mt_d2_Option
        {
            get => _mn_mt_d2_Option;
            set => Set(ref _mn_mt_d2_Option, value);
        }

        public string Alphan_Alphat_Option
        {
            get => _alphan_Alphat_Option;
            set => Set(ref _alphan_Alphat_Option, value);
        }

        public string haStar_ha_da_Option
        {
            get => _haStar_ha_da_Option;
            set => Set(ref _haStar_ha_da_Option, value);
        }

        public string haStar1_ha1_da1_Option
        {
            get => _haStar1_ha1_da1_Option;
            set => Set(ref _haStar1_ha1_da1_Option, value);
        }

        public string haStar2_ha2_da2_Option
        {
            get => _haStar2_ha2_da2_Option;
            set => Set(ref _haStar2_ha2_da2_Option, value);
        }

        public string hfStar_hf_df_Option
        {
            get => _hfStar_hf_df_Option;
            set => Set(ref _hfStar_hf_df_Option, value);
        }

        public string hfStar1_hf1_df1_Option
        {
            get => _hfStar1_hf1_df1_Option;
            set => Set(ref _hfStar1_hf1_df1_Option, value);
        }

        public string hfStar2_hf2_df2_Option
        {
            get => _hfStar2_hf2_df2_Option;
            set => Set(ref _hfStar2_hf2_df2_Option, value);
        }

        /// <summary>
        /// Shared group whose members also appear per spline in x1_sn1_st1_k1Wk1_dp1M1_Option and
        /// x2_sn2_st2_k2Wk2_dp2M2_Option; setting this one leaves those two unchanged.
        /// </summary>
        public string x_sn_st_kWk_dpM_Option
        {
            get => _x_sn_st_kWk_dpM_Option;
            set => Set(ref _x_sn_st_kWk_dpM_Option, value);
        }

        public string x1_sn1_st1_k1Wk1_dp1M1_Option
        {
            get => _x1_sn1_st1_k1Wk1_dp1M1_Option;
            set => Set(ref _x1_sn1_st1_k1Wk1_dp1M1_Option, value);
        }

        public string x2_sn2_st2_k2Wk2_dp2M2_Option
        {
            get => _x2_sn2_st2_k2Wk2_dp2M2_Option;
            set => Set(ref _x2_sn2_st2_k2Wk2_dp2M2_Option, value);
        }

        public string RhofStar_Rhof_Option
        {
            get => _rhofStar_Rhof_Option;
            set => Set(ref _rhofStar_Rhof_Option, value);
        }

        public string RhofStar1_Rhof1_Option
        {
            get => _rhofStar1_Rhof1_Option;
            set => Set(ref _rhofStar1_Rhof1_Option, value);
        }

        public string RhofStar2_Rhof2_Option
        {
            get => _rhofStar2_Rhof2_Option;
            set => Set(ref _rhofStar2_Rhof2_Option, value);
        }

        /// <summary>
        /// Defaults to "WkDeviation". CalculateReportParameters still fills both the Wk and the M
        /// limits whatever this says.
        /// </summary>
        public string WkDeviation_MDeviation_Option
        {
            get => _wkDeviation_MDeviation_Option;
            set => Set(ref _wkDeviation_MDeviation_Option, value);
        }

        #region Report

        /// <summary>
        /// Limits of the measured sizes (nominal plus deviation), as the panes pair them; set by
        /// CalculateReportParameters.
        /// </summary>
        public double da1Max { get; private set; }

        /// <summary>
        /// The private setter raises no PropertyChanged, so a bound view sees new limits only if it
        /// reads them again after CalculateReportParameters.
        /// </summary>
        public double da1Min { get; private set; }

        public double da2Max { get; private set; }

        public double da2Min { get; private set; }

        public double df1Max { get; private set; }

        public double df1Min { get; private set; }

        public double df2Max { get; private set; }

        public double df2Min { get; private set; }

        public double Wk1Max { get; private set; }

        public double Wk1Min { get; private set; }

        public double Wk2Max { get; private set; }

        public double Wk2Min { get; private set; }

        public double M1Max { get; private set; }

        public double M1Min { get; private set; }

        public double M2Max { get; private set; }

        public double M2Min { get; private set; }

        /// <summary>
        /// Not stored: each read returns the current local time, so two reads of one report can
        /// differ.
        /// </summary>
        public DateTime Time => DateTime.Now;

        /// <summary>
        /// Takes a snapshot: each limit is its nominal value plus its deviation, read at call time.
        /// Later changes to a nominal size or deviation leave the limits stale until this is called
        /// again. For example, Wk1 = 20, Wk1UpperDeviation = -0.05 and Wk1LowerDeviation = -0.12
        /// give Wk1Max 19.95 and Wk1Min 19.88. The method reads only doubles, so it cannot throw; a
        /// NaN input gives NaN limits.
        /// </summary>
        public void CalculateReportParameters()
        {
            da1Max = da1 + da1UpperDeviation;
            da1Min = da1 + da1LowerDeviation;
            da2Max = da2 + da2UpperDeviation;
            da2Min = da2 + da2LowerDeviation;
            df1Max = df1 + df1UpperDeviation;
            df1Min = df1 + df1LowerDeviation;
            df2Max = df2 + df2UpperDeviation;
            df2Min = df2 + df2LowerDeviation;
            Wk1Max = Wk1 + Wk1UpperDeviation;
            Wk1Min = Wk1 + Wk1LowerDeviation;
            Wk2Max = Wk2 + Wk2UpperDeviation;
            Wk2Min = Wk2 + Wk2LowerDeviation;
            M1Max = M1 + M1UpperDeviation;
            M1Min = M1 + M1LowerDeviation;
            M2Max = M2 + M2UpperDeviation;
            M2Min = M2 + M2LowerDeviation;
        }

        #endregion

        /// <summary>
        /// Built with nameof, so renaming the class changes this string as well.
        /// </summary>
        public string TypeName => nameof(InvoluteSplineParameters);

        /// <summary>
        /// A constant 1; no member here reads it.
        /// </summary>
        public int VersionNumber => 1;

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call reads the event once, so with no subscribers nothing
            // happens. Each call allocates a new event-args object, even for repeated names.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Always assigns and always notifies, with no equality check, so an unchanged value still
        /// raises the event. CallerMemberName is filled in from the property setter that calls Set.
        /// A call from any other member would report that member's name unless propertyName is
        /// passed explicitly.
        /// </summary>
        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // The field is written before the event so handlers read the new value through the
            // getter.
            field = value;
            OnPropertyChanged(propertyName);
        }
    }
}
