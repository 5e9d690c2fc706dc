/*
 * Holds a flat set of numeric, enum, text and object values, each as a bindable property, with no
 * calculation logic of its own. Every setter stores its value unconditionally and then calls
 * OnPropertyChanged, which takes the property name from CallerMemberName and raises
 * PropertyChanged. The three Material fields and thirteen Deviation fields start as new objects,
 * and the three option strings start at fixed text. Every other field starts at its type default.
 * The read-only members return a fixed type name, a fixed version and the current clock time, and
 * CalculateReportParameters has an empty body, so every value a reader sees must already have been
 * assigned through the setters.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ixritra.Client.Global.Attributes;
using Ixritra.Client.Global.Converters;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Properties;

namespace Ixritra.Client.Global.Models
{
    /// <summary>
    /// The class declares its own PropertyChanged event and raiser, and every settable property has
    /// its own backing field and its own call to OnPropertyChanged. A new property has to repeat
    /// that pattern, or its listeners will never hear of changes. There is no constructor, so the
    /// field initializers below are the only setup a new instance receives.
    /// </summary>
    [Obfuscation]
    public class NgwPlanetaryGearTrainParameters : IParameters, IReport, INotifyPropertyChanged
    {
        /// <summary>
        /// The int fields here, at K1–K3, at Cs and at RecommendedK1–K3 hold whole numbers, and
        /// every other numeric field is a double. None has an initializer, so a fresh object
        /// reports zero for all of them until something assigns them.
        /// </summary>
        private int _z1;
        private int _z2;
        private int _z3;
        private double _mn;
        private double _alphaN;
        private double _beta;
        /// <summary>
        /// Most families come as three fields suffixed 1, 2 and 3. The suffix is the only link
        /// between members of a family and between families: no code in this class relates index 2
        /// of one family to index 2 of another.
        /// </summary>
        private double _xn1;
        private double _xn2;
        private double _xn3;
        private double _b1;
        private double _b2;
        private double _b3;
        private double _da1;
        private double _da2;
        private double _da3;
        private double _df1;
        private double _df2;
        private double _df3;
        private double _rf1;
        private double _rf2;
        private double _rf3;
        private double _wk1;
        private double _wk2;
        private double _wk3;
        /// <summary>
        /// _aPrime is paired by name with _aPrimeDeviation further down. They are independent
        /// fields, and writing one never touches the other.
        /// </summary>
        private double _aPrime;
        private int _k1;
        private int _k2;
        private int _k3;
        private int _cs;
        /// <summary>
        /// Both direction fields have no initializer, so they start at the zero value of
        /// StraightLeftRight. Which member that is depends on the enum's definition.
        /// </summary>
        private StraightLeftRight _direction1;
        private StraightLeftRight _direction2;
        private double _a;
        private double _b;
        private double _di1;
        private double _di2;
        private double _di3;
        private double _dp1;
        private double _dp2;
        private double _dp3;
        /// <summary>
        /// Fields ending in Ac and Bc come in pairs throughout the class. Each member of a pair has
        /// its own field, property and notification, so code that updates both must assign both.
        /// </summary>
        private double _epsilonAlphaAc;
        private double _epsilonAlphaBc;
        private double _epsilonBetaAc;
        private double _epsilonBetaBc;
        private double _fAlpha1;
        private double _fAlpha2;
        private double _fAlpha3;
        private double _fBeta1;
        private double _fBeta2;
        private double _fBeta3;
        private double _ffAlpha1;
        private double _ffAlpha2;
        private double _ffAlpha3;
        private double _fp1;
        private double _fp2;
        private double _fp3;
        private double _fpt1;
        private double _fpt2;
        private double _fpt3;
        private double _fr1;
        private double _fr2;
        private double _fr3;
        private double _haStar1;
        private double _haStar2;
        private double _haStar3;
        private double _hb1;
        private double _hb2;
        private double _hb3;
        private double _hfStar1;
        private double _hfStar2;
        private double _hfStar3;
        /// <summary>
        /// The InputMinJn pair is kept apart from the Jn, MaxJn and MinJn fields declared later.
        /// Assigning InputMinJnAc leaves MinJnAc unchanged, and the reverse holds too.
        /// </summary>
        private double _inputMinJnAc;
        private double _inputMinJnBc;
        private double _inputPower;
        private double _inputSpeed;
        private double _ka;
        private double _m1;
        private double _m2;
        private double _m3;
        private double _ra1;
        private double _ra2;
        private double _ra3;
        /// <summary>
        /// Recommended values live beside the values they are named after, not inside them.
        /// RecommendedDa1 and Da1 are separate fields, so accepting a recommendation means copying
        /// it across explicitly.
        /// </summary>
        private double _recommendedDa1;
        private double _recommendedDa2;
        private double _recommendedDa3;
        private double _recommendedDf1;
        private double _recommendedDf2;
        private double _recommendedDf3;
        /// <summary>
        /// RecommendedDp and RecommendedM have fields for indices 1 and 2. RecommendedDa,
        /// RecommendedDf, RecommendedWk and RecommendedK run to index 3.
        /// </summary>
        private double _recommendedDp1;
        private double _recommendedDp2;
        private double _recommendedM1;
        private double _recommendedM2;
        private double _recommendedMinJn;
        private double _recommendedWk1;
        private double _recommendedWk2;
        private double _recommendedWk3;
        private double _serviceLife;
        private double _t;
        private double _tBlock;
        private double _totalXnAc;
        private double _totalXnBc;
        private double _v40;
        private int _recommendedK1;
        private int _recommendedK2;
        private int _recommendedK3;
        /// <summary>
        /// _q has no initializer and starts at the zero value of CylindricalGearAccuracyGrades.
        /// </summary>
        private CylindricalGearAccuracyGrades _q;
        /// <summary>
        /// Each Material field gets its own new instance when the object is created, so the three
        /// start non-null and distinct. A setter can later replace any of them with null, or with
        /// the same object another one holds, after which editing that object affects both.
        /// </summary>
        private Material _material1 = new Material();
        private Material _material2 = new Material();
        private Material _material3 = new Material();
        private double _alphaTPrimeAc;
        private double _alphaTPrimeBc;
        private double _u;
        private double _cnStar1;
        private double _cnStar2;
        private double _cnStar3;
        private double _st1;
        private double _st2;
        private double _st3;
        private double _ft;
        private double _fBlock;
        private double _n;
        /// <summary>
        /// The Max and Min fields for EpsilonAlpha and EpsilonBeta sit here, away from the
        /// EpsilonAlphaAc-style fields declared above. From TotalEpsilon onward, the value, its Max
        /// and its Min are declared together. No setter checks that Min ≤ value ≤ Max, and writing
        /// one leaves the other two unchanged.
        /// </summary>
        private double _maxEpsilonAlphaAc;
        private double _minEpsilonAlphaAc;
        private double _maxEpsilonAlphaBc;
        private double _minEpsilonAlphaBc;
        private double _maxEpsilonBetaAc;
        private double _minEpsilonBetaAc;
        private double _maxEpsilonBetaBc;
        private double _minEpsilonBetaBc;
        private double _totalEpsilonAc;
        private double _maxTotalEpsilonAc;
        private double _minTotalEpsilonAc;
        private double _totalEpsilonBc;
        private double _maxTotalEpsilonBc;
        private double _minTotalEpsilonBc;
        private double _jtAc;
        private double _maxJtAc;
        private double _minJtAc;
        private double _jtBc;
        private double _maxJtBc;
        private double _minJtBc;
        private double _jnAc;
        private double _maxJnAc;
        private double _minJnAc;
        private double _jnBc;
        private double _maxJnBc;
        private double _minJnBc;
        /// <summary>
        /// The Cn, Eta and Interference families, and the stress and factor families after them,
        /// use indices 1 to 4, one more than the three-index families above. Index 4 has no
        /// matching Material or Deviation field.
        /// </summary>
        private double _cn1;
        private double _maxCn1;
        private double _minCn1;
        private double _cn2;
        private double _maxCn2;
        private double _minCn2;
        private double _cn3;
        private double _maxCn3;
        private double _minCn3;
        private double _cn4;
        private double _maxCn4;
        private double _minCn4;
        private double _eta1;
        private double _maxEta1;
        private double _minEta1;
        private double _eta2;
        private double _maxEta2;
        private double _minEta2;
        private double _eta3;
        private double _maxEta3;
        private double _minEta3;
        private double _eta4;
        private double _maxEta4;
        private double _minEta4;
        private double _interference1;
        private double _maxInterference1;
        private double _minInterference1;
        private double _interference2;
        private double _maxInterference2;
        private double _minInterference2;
        private double _interference3;
        private double _maxInterference3;
        private double _minInterference3;
        private double _interference4;
        private double _maxInterference4;
        private double _minInterference4;
        /// <summary>
        /// Undercut carries indices 1 and 2 only, each with its own Max and Min.
        /// </summary>
        private double _undercut1;
        private double _maxUndercut1;
        private double _minUndercut1;
        private double _undercut2;
        private double _maxUndercut2;
        private double _minUndercut2;
        /// <summary>
        /// Sna runs from 1 to 3, while Snc has index 3 alone. Both use the value, Max and Min
        /// layout.
        /// </summary>
        private double _sna1;
        private double _maxSna1;
        private double _minSna1;
        private double _sna2;
        private double _maxSna2;
        private double _minSna2;
        private double _sna3;
        private double _maxSna3;
        private double _minSna3;
        private double _snc3;
        private double _maxSnc3;
        private double _minSnc3;
        /// <summary>
        /// The stress fields come in four variants per index, plain, st, p and pst, for both the H
        /// and F families. That gives 32 doubles from here to _sigmaFpst4.
        /// </summary>
        private double _sigmaH1;
        private double _sigmaH2;
        private double _sigmaH3;
        private double _sigmaH4;
        private double _sigmaHst1;
        private double _sigmaHst2;
        private double _sigmaHst3;
        private double _sigmaHst4;
        private double _sigmaHp1;
        private double _sigmaHp2;
        private double _sigmaHp3;
        private double _sigmaHp4;
        private double _sigmaHpst1;
        private double _sigmaHpst2;
        private double _sigmaHpst3;
        private double _sigmaHpst4;
        private double _sigmaF1;
        private double _sigmaF2;
        private double _sigmaF3;
        private double _sigmaF4;
        private double _sigmaFst1;
        private double _sigmaFst2;
        private double _sigmaFst3;
        private double _sigmaFst4;
        private double _sigmaFp1;
        private double _sigmaFp2;
        private double _sigmaFp3;
        private double _sigmaFp4;
        private double _sigmaFpst1;
        private double _sigmaFpst2;
        private double _sigmaFpst3;
        private double _sigmaFpst4;
        /// <summary>
        /// The Sh, SHst, Sf and SFst families follow with indices 1 to 4. The casing of the h and f
        /// differs between the plain and st variants, and the property names below keep that
        /// casing.
        /// </summary>
        private double _sh1;
        private double _sh2;
        private double _sh3;
        private double _sh4;
        private double _sHst1;
        private double _sHst2;
        private double _sHst3;
        private double _sHst4;
        private double _sf1;
        private double _sf2;
        private double _sf3;
        private double _sf4;
        private double _sFst1;
        private double _sFst2;
        private double _sFst3;
        private double _sFst4;
        /// <summary>
        /// The four flags start false and are plain stored values. Nothing in the class derives
        /// them from the numeric fields, so each reflects only what was last assigned to it.
        /// </summary>
        private bool _isAdjacent;
        private bool _isConcentric;
        private bool _isMeasurable3;
        private bool _isMountable;
        /// <summary>
        /// Both detail strings start null, not empty. A reader that formats or measures them before
        /// they are set has to handle null.
        /// </summary>
        private string _backlashDetail;
        private string _mountableDetail;
        /// <summary>
        /// These are the only fields with text defaults: "Xn", "HaStar" and "HfStar". Their setters
        /// accept any string, including null, without checking it against these values.
        /// </summary>
        private string _xn_St_KWk_DpM_Option = "Xn";
        private string _haStar_Da_Option = "HaStar";
        private string _hfStar_Df_Option = "HfStar";
        /// <summary>
        /// _region has no initializer and starts at the zero value of Regions.
        /// </summary>
        private Regions _region;
        /// <summary>
        /// Thirteen Deviation objects are created with each instance: one for APrime, and one each
        /// for Da, Df, Wk and M at indices 1 to 3. They start as separate, non-null objects.
        /// </summary>
        private Deviation _aPrimeDeviation = new Deviation();
        private Deviation _da1Deviation = new Deviation();
        private Deviation _da2Deviation = new Deviation();
        private Deviation _da3Deviation = new Deviation();
        private Deviation _df1Deviation = new Deviation();
        private Deviation _df2Deviation = new Deviation();
        private Deviation _df3Deviation = new Deviation();
        private Deviation _wk1Deviation = new Deviation();
        private Deviation _wk2Deviation = new Deviation();
        private Deviation _wk3Deviation = new Deviation();
        private Deviation _m1Deviation = new Deviation();
        private Deviation _m2Deviation = new Deviation();
        private Deviation _m3Deviation = new Deviation();

        /// <summary>
        /// Every settable property below has this shape: the getter returns the field, and the
        /// setter stores the value and then raises PropertyChanged. There is no equality check, so
        /// assigning Z1 = 20 twice raises two notifications named "Z1". There is no range check
        /// either, so 0 or a negative value is stored as given.
        /// </summary>
        public int Z1
        {
            get => _z1;
            set
            {
                // The field is written before notifying, so a handler that reads Z1 inside its
                // PropertyChanged callback already sees the new value. Swapping these two lines
                // would hand it the old one.
                _z1 = value;
                // No name is passed, because CallerMemberName supplies "Z1" when the call sits
                // directly in the Z1 setter. Moving the call into a shared helper would make it
                // report the helper's name instead.
                OnPropertyChanged();
            }
        }

        public int Z2
        {
            get => _z2;
            set
            {
                _z2 = value;
                OnPropertyChanged();
            }
        }

        public int Z3
        {
            get => _z3;
            set
            {
                _z3 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Mn stores any double exactly as given, including zero, negative values, NaN and
        /// infinities. The setter does no validation.
        /// </summary>
        public double Mn
        {
            get => _mn;
            set
            {
                _mn = value;
                OnPropertyChanged();
            }
        }

        public double AlphaN
        {
            get => _alphaN;
            set
            {
                _alphaN = value;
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

        /// <summary>
        /// Xn1, Xn2 and Xn3 are separate properties, and setting one raises a notification for that
        /// name only. A listener that reacts to any of the three has to handle each name.
        /// </summary>
        public double Xn1
        {
            get => _xn1;
            set
            {
                _xn1 = value;
                OnPropertyChanged();
            }
        }

        public double Xn2
        {
            get => _xn2;
            set
            {
                _xn2 = value;
                OnPropertyChanged();
            }
        }

        public double Xn3
        {
            get => _xn3;
            set
            {
                _xn3 = value;
                OnPropertyChanged();
            }
        }

        public double B1
        {
            get => _b1;
            set
            {
                _b1 = value;
                OnPropertyChanged();
            }
        }

        public double B2
        {
            get => _b2;
            set
            {
                _b2 = value;
                OnPropertyChanged();
            }
        }

        public double B3
        {
            get => _b3;
            set
            {
                _b3 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Da1 and Da1Deviation have separate notifications. Assigning Da1 does not replace or
        /// alter the Deviation object, and replacing the Deviation does not change Da1.
        /// </summary>
        public double Da1
        {
            get => _da1;
            set
            {
                _da1 = value;
                OnPropertyChanged();
            }
        }

        public double Da2
        {
            get => _da2;
            set
            {
                _da2 = value;
                OnPropertyChanged();
            }
        }

        public double Da3
        {
            get => _da3;
            set
            {
                _da3 = value;
                OnPropertyChanged();
            }
        }

        public double Df1
        {
            get => _df1;
            set
            {
                _df1 = value;
                OnPropertyChanged();
            }
        }

        public double Df2
        {
            get => _df2;
            set
            {
                _df2 = value;
                OnPropertyChanged();
            }
        }

        public double Df3
        {
            get => _df3;
            set
            {
                _df3 = value;
                OnPropertyChanged();
            }
        }

        public double Rf1
        {
            get => _rf1;
            set
            {
                _rf1 = value;
                OnPropertyChanged();
            }
        }

        public double Rf2
        {
            get => _rf2;
            set
            {
                _rf2 = value;
                OnPropertyChanged();
            }
        }

        public double Rf3
        {
            get => _rf3;
            set
            {
                _rf3 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Wk1 sits beside K1, RecommendedWk1 and Wk1Deviation, and each of them is stored and
        /// notified on its own.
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

        public double Wk3
        {
            get => _wk3;
            set
            {
                _wk3 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// APrime is a plain double. Its Deviation counterpart changes only through the
        /// APrimeDeviation setter.
        /// </summary>
        public double APrime
        {
            get => _aPrime;
            set
            {
                _aPrime = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// K1 is an int, so a caller holding a double must convert before assigning. With no range
        /// check, zero or negative values are stored as given.
        /// </summary>
        public int K1
        {
            get => _k1;
            set
            {
                _k1 = value;
                OnPropertyChanged();
            }
        }

        public int K2
        {
            get => _k2;
            set
            {
                _k2 = value;
                OnPropertyChanged();
            }
        }

        public int K3
        {
            get => _k3;
            set
            {
                _k3 = value;
                OnPropertyChanged();
            }
        }

        public int Cs
        {
            get => _cs;
            set
            {
                _cs = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The attribute pairs EnumToDisplayNameConverter with StraightLeftRight as metadata on the
        /// property. The property itself stores and returns the raw enum value, so any display text
        /// comes from whatever reads the attribute, not from this getter.
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(StraightLeftRight))]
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
        /// Direction2 carries its own copy of the attribute. Another enum property that should be
        /// shown the same way needs the attribute written on it too.
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(StraightLeftRight))]
        public StraightLeftRight Direction2
        {
            get => _direction2;
            set
            {
                _direction2 = value;
                OnPropertyChanged();
            }
        }

        public double A
        {
            get => _a;
            set
            {
                _a = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A binding path of "B" reaches this property, not B1, B2 or B3. The names differ only by
        /// the index suffix, and their fields are unrelated.
        /// </summary>
        public double B
        {
            get => _b;
            set
            {
                _b = value;
                OnPropertyChanged();
            }
        }

        public double Di1
        {
            get => _di1;
            set
            {
                _di1 = value;
                OnPropertyChanged();
            }
        }

        public double Di2
        {
            get => _di2;
            set
            {
                _di2 = value;
                OnPropertyChanged();
            }
        }

        public double Di3
        {
            get => _di3;
            set
            {
                _di3 = value;
                OnPropertyChanged();
            }
        }

        public double Dp1
        {
            get => _dp1;
            set
            {
                _dp1 = value;
                OnPropertyChanged();
            }
        }

        public double Dp2
        {
            get => _dp2;
            set
            {
                _dp2 = value;
                OnPropertyChanged();
            }
        }

        public double Dp3
        {
            get => _dp3;
            set
            {
                _dp3 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// EpsilonAlphaAc has MaxEpsilonAlphaAc and MinEpsilonAlphaAc counterparts further down.
        /// The three are written independently, so if only this one is assigned, the bounds keep
        /// their old values.
        /// </summary>
        public double EpsilonAlphaAc
        {
            get => _epsilonAlphaAc;
            set
            {
                _epsilonAlphaAc = value;
                OnPropertyChanged();
            }
        }

        public double EpsilonAlphaBc
        {
            get => _epsilonAlphaBc;
            set
            {
                _epsilonAlphaBc = value;
                OnPropertyChanged();
            }
        }

        public double EpsilonBetaAc
        {
            get => _epsilonBetaAc;
            set
            {
                _epsilonBetaAc = value;
                OnPropertyChanged();
            }
        }

        public double EpsilonBetaBc
        {
            get => _epsilonBetaBc;
            set
            {
                _epsilonBetaBc = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// FAlpha1 and FfAlpha1 differ by one letter and are unrelated fields. Only their
        /// notification names, "FAlpha1" and "FfAlpha1", tell them apart for listeners.
        /// </summary>
        public double FAlpha1
        {
            get => _fAlpha1;
            set
            {
                _fAlpha1 = value;
                OnPropertyChanged();
            }
        }

        public double FAlpha2
        {
            get => _fAlpha2;
            set
            {
                _fAlpha2 = value;
                OnPropertyChanged();
            }
        }

        public double FAlpha3
        {
            get => _fAlpha3;
            set
            {
                _fAlpha3 = value;
                OnPropertyChanged();
            }
        }

        public double FBeta1
        {
            get => _fBeta1;
            set
            {
                _fBeta1 = value;
                OnPropertyChanged();
            }
        }

        public double FBeta2
        {
            get => _fBeta2;
            set
            {
                _fBeta2 = value;
                OnPropertyChanged();
            }
        }

        public double FBeta3
        {
            get => _fBeta3;
            set
            {
                _fBeta3 = value;
                OnPropertyChanged();
            }
        }

        public double FfAlpha1
        {
            get => _ffAlpha1;
            set
            {
                _ffAlpha1 = value;
                OnPropertyChanged();
            }
        }

        public double FfAlpha2
        {
            get => _ffAlpha2;
            set
            {
                _ffAlpha2 = value;
                OnPropertyChanged();
            }
        }

        public double FfAlpha3
        {
            get => _ffAlpha3;
            set
            {
                _ffAlpha3 = value;
                OnPropertyChanged();
            }
        }

        public double Fp1
        {
            get => _fp1;
            set
            {
                _fp1 = value;
                OnPropertyChanged();
            }
        }

        public double Fp2
        {
            get => _fp2;
            set
            {
                _fp2 = value;
                OnPropertyChanged();
            }
        }

        public double Fp3
        {
            get => _fp3;
            set
            {
                _fp3 = value;
                OnPropertyChanged();
            }
        }

        public double Fpt1
        {
            get => _fpt1;
            set
            {
                _fpt1 = value;
                OnPropertyChanged();
            }
        }

        public double Fpt2
        {
            get => _fpt2;
            set
            {
                _fpt2 = value;
                OnPropertyChanged();
            }
        }

        public double Fpt3
        {
            get => _fpt3;
            set
            {
                _fpt3 = value;
                OnPropertyChanged();
            }
        }

        public double Fr1
        {
            get => _fr1;
            set
            {
                _fr1 = value;
                OnPropertyChanged();
            }
        }

        public double Fr2
        {
            get => _fr2;
            set
            {
                _fr2 = value;
                OnPropertyChanged();
            }
        }

        public double Fr3
        {
            get => _fr3;
            set
            {
                _fr3 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// HaStar1 to HaStar3 sit alongside Da1 to Da3, and HaStar_Da_Option defaults to "HaStar".
        /// No code here reads that option, so both sets keep whatever was last written to them.
        /// </summary>
        public double HaStar1
        {
            get => _haStar1;
            set
            {
                _haStar1 = value;
                OnPropertyChanged();
            }
        }

        public double HaStar2
        {
            get => _haStar2;
            set
            {
                _haStar2 = value;
                OnPropertyChanged();
            }
        }

        public double HaStar3
        {
            get => _haStar3;
            set
            {
                _haStar3 = value;
                OnPropertyChanged();
            }
        }

        public double Hb1
        {
            get => _hb1;
            set
            {
                _hb1 = value;
                OnPropertyChanged();
            }
        }

        public double Hb2
        {
            get => _hb2;
            set
            {
                _hb2 = value;
                OnPropertyChanged();
            }
        }

        public double Hb3
        {
            get => _hb3;
            set
            {
                _hb3 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// HfStar1 to HfStar3 and Df1 to Df3 coexist in the same way. HfStar_Df_Option defaults to
        /// "HfStar" and does not gate either setter.
        /// </summary>
        public double HfStar1
        {
            get => _hfStar1;
            set
            {
                _hfStar1 = value;
                OnPropertyChanged();
            }
        }

        public double HfStar2
        {
            get => _hfStar2;
            set
            {
                _hfStar2 = value;
                OnPropertyChanged();
            }
        }

        public double HfStar3
        {
            get => _hfStar3;
            set
            {
                _hfStar3 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Assigning InputMinJnAc raises a notification named "InputMinJnAc" only. Listeners on
        /// "MinJnAc" are not told.
        /// </summary>
        public double InputMinJnAc
        {
            get => _inputMinJnAc;
            set
            {
                _inputMinJnAc = value;
                OnPropertyChanged();
            }
        }

        public double InputMinJnBc
        {
            get => _inputMinJnBc;
            set
            {
                _inputMinJnBc = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// InputPower and InputSpeed are stored as given, and zero or negative input is not
        /// rejected here.
        /// </summary>
        public double InputPower
        {
            get => _inputPower;
            set
            {
                _inputPower = value;
                OnPropertyChanged();
            }
        }

        public double InputSpeed
        {
            get => _inputSpeed;
            set
            {
                _inputSpeed = value;
                OnPropertyChanged();
            }
        }

        public double Ka
        {
            get => _ka;
            set
            {
                _ka = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// M1 pairs by name with M1Deviation and RecommendedM1. Each of the three changes only
        /// through its own setter.
        /// </summary>
        public double M1
        {
            get => _m1;
            set
            {
                _m1 = value;
                OnPropertyChanged();
            }
        }

        public double M2
        {
            get => _m2;
            set
            {
                _m2 = value;
                OnPropertyChanged();
            }
        }

        public double M3
        {
            get => _m3;
            set
            {
                _m3 = value;
                OnPropertyChanged();
            }
        }

        public double Ra1
        {
            get => _ra1;
            set
            {
                _ra1 = value;
                OnPropertyChanged();
            }
        }

        public double Ra2
        {
            get => _ra2;
            set
            {
                _ra2 = value;
                OnPropertyChanged();
            }
        }

        public double Ra3
        {
            get => _ra3;
            set
            {
                _ra3 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A recommendation and the value it is named after are notified under different names.
        /// Something that shows both sees each one update only when that property is assigned.
        /// </summary>
        public double RecommendedDa1
        {
            get => _recommendedDa1;
            set
            {
                _recommendedDa1 = value;
                OnPropertyChanged();
            }
        }

        public double RecommendedDa2
        {
            get => _recommendedDa2;
            set
            {
                _recommendedDa2 = value;
                OnPropertyChanged();
            }
        }

        public double RecommendedDa3
        {
            get => _recommendedDa3;
            set
            {
                _recommendedDa3 = value;
                OnPropertyChanged();
            }
        }

        public double RecommendedDf1
        {
            get => _recommendedDf1;
            set
            {
                _recommendedDf1 = value;
                OnPropertyChanged();
            }
        }

        public double RecommendedDf2
        {
            get => _recommendedDf2;
            set
            {
                _recommendedDf2 = value;
                OnPropertyChanged();
            }
        }

        public double RecommendedDf3
        {
            get => _recommendedDf3;
            set
            {
                _recommendedDf3 = value;
                OnPropertyChanged();
            }
        }

        public double RecommendedDp1
        {
            get => _recommendedDp1;
            set
            {
                _recommendedDp1 = value;
                OnPropertyChanged();
            }
        }

        public double RecommendedDp2
        {
            get => _recommendedDp2;
            set
            {
                _recommendedDp2 = value;
                OnPropertyChanged();
            }
        }

        public double RecommendedM1
        {
            get => _recommendedM1;
            set
            {
                _recommendedM1 = value;
                OnPropertyChanged();
            }
        }

        public double RecommendedM2
        {
            get => _recommendedM2;
            set
            {
                _recommendedM2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// RecommendedMinJn has no Ac or Bc suffix, unlike InputMinJnAc and MinJnAc, so a single
        /// value stands beside both pairs.
        /// </summary>
        public double RecommendedMinJn
        {
            get => _recommendedMinJn;
            set
            {
                _recommendedMinJn = value;
                OnPropertyChanged();
            }
        }

        public double RecommendedWk1
        {
            get => _recommendedWk1;
            set
            {
                _recommendedWk1 = value;
                OnPropertyChanged();
            }
        }

        public double RecommendedWk2
        {
            get => _recommendedWk2;
            set
            {
                _recommendedWk2 = value;
                OnPropertyChanged();
            }
        }

        public double RecommendedWk3
        {
            get => _recommendedWk3;
            set
            {
                _recommendedWk3 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// ServiceLife is a plain double with no unit conversion in this class. It is stored
        /// exactly as assigned.
        /// </summary>
        public double ServiceLife
        {
            get => _serviceLife;
            set
            {
                _serviceLife = value;
                OnPropertyChanged();
            }
        }

        public double T
        {
            get => _t;
            set
            {
                _t = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// TBlock is stored on its own and is not derived from T here. Assigning T leaves TBlock
        /// unchanged.
        /// </summary>
        public double TBlock
        {
            get => _tBlock;
            set
            {
                _tBlock = value;
                OnPropertyChanged();
            }
        }

        public double TotalXnAc
        {
            get => _totalXnAc;
            set
            {
                _totalXnAc = value;
                OnPropertyChanged();
            }
        }

        public double TotalXnBc
        {
            get => _totalXnBc;
            set
            {
                _totalXnBc = value;
                OnPropertyChanged();
            }
        }

        public double V40
        {
            get => _v40;
            set
            {
                _v40 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// RecommendedK1 to RecommendedK3 are ints like K1 to K3, so copying a recommendation into
        /// K1 needs no conversion.
        /// </summary>
        public int RecommendedK1
        {
            get => _recommendedK1;
            set
            {
                _recommendedK1 = value;
                OnPropertyChanged();
            }
        }

        public int RecommendedK2
        {
            get => _recommendedK2;
            set
            {
                _recommendedK2 = value;
                OnPropertyChanged();
            }
        }

        public int RecommendedK3
        {
            get => _recommendedK3;
            set
            {
                _recommendedK3 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// As with Direction1, the attribute only names the converter and the enum type. Q returns
        /// the raw CylindricalGearAccuracyGrades value.
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(CylindricalGearAccuracyGrades))]
        public CylindricalGearAccuracyGrades Q
        {
            get => _q;
            set
            {
                _q = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Only replacing the Material reference raises "Material1". The class attaches no handler
        /// to the Material object, so changes made inside it do not reach this object's listeners.
        /// A null assignment is accepted and stays until the property is replaced.
        /// </summary>
        public Material Material1
        {
            get => _material1;
            set
            {
                _material1 = value;
                OnPropertyChanged();
            }
        }

        public Material Material2
        {
            get => _material2;
            set
            {
                _material2 = value;
                OnPropertyChanged();
            }
        }

        public Material Material3
        {
            get => _material3;
            set
            {
                _material3 = value;
                OnPropertyChanged();
            }
        }

        public double AlphaTPrimeAc
        {
            get => _alphaTPrimeAc;
            set
            {
                _alphaTPrimeAc = value;
                OnPropertyChanged();
            }
        }

        public double AlphaTPrimeBc
        {
            get => _alphaTPrimeBc;
            set
            {
                _alphaTPrimeBc = value;
                OnPropertyChanged();
            }
        }

        public double U
        {
            get => _u;
            set
            {
                _u = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// CnStar1 to CnStar3 are separate from Cn1 to Cn4 declared later, and neither family feeds
        /// the other in this class.
        /// </summary>
        public double CnStar1
        {
            get => _cnStar1;
            set
            {
                _cnStar1 = value;
                OnPropertyChanged();
            }
        }

        public double CnStar2
        {
            get => _cnStar2;
            set
            {
                _cnStar2 = value;
                OnPropertyChanged();
            }
        }

        public double CnStar3
        {
            get => _cnStar3;
            set
            {
                _cnStar3 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// St1 to St3 have no Deviation or Recommended counterparts and are stored alone.
        /// </summary>
        public double St1
        {
            get => _st1;
            set
            {
                _st1 = value;
                OnPropertyChanged();
            }
        }

        public double St2
        {
            get => _st2;
            set
            {
                _st2 = value;
                OnPropertyChanged();
            }
        }

        public double St3
        {
            get => _st3;
            set
            {
                _st3 = value;
                OnPropertyChanged();
            }
        }

        public double Ft
        {
            get => _ft;
            set
            {
                _ft = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// FBlock, like TBlock, is independent of its shorter-named neighbour. Ft and FBlock are
        /// written separately.
        /// </summary>
        public double FBlock
        {
            get => _fBlock;
            set
            {
                _fBlock = value;
                OnPropertyChanged();
            }
        }

        public double N
        {
            get => _n;
            set
            {
                _n = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A Max may be assigned a value below its Min, or below the value it bounds, and the
        /// setter stores it anyway. Any comparison between them is left to the code that reads
        /// these properties.
        /// </summary>
        public double MaxEpsilonAlphaAc
        {
            get => _maxEpsilonAlphaAc;
            set
            {
                _maxEpsilonAlphaAc = value;
                OnPropertyChanged();
            }
        }

        public double MinEpsilonAlphaAc
        {
            get => _minEpsilonAlphaAc;
            set
            {
                _minEpsilonAlphaAc = value;
                OnPropertyChanged();
            }
        }

        public double MaxEpsilonAlphaBc
        {
            get => _maxEpsilonAlphaBc;
            set
            {
                _maxEpsilonAlphaBc = value;
                OnPropertyChanged();
            }
        }

        public double MinEpsilonAlphaBc
        {
            get => _minEpsilonAlphaBc;
            set
            {
                _minEpsilonAlphaBc = value;
                OnPropertyChanged();
            }
        }

        public double MaxEpsilonBetaAc
        {
            get => _maxEpsilonBetaAc;
            set
            {
                _maxEpsilonBetaAc = value;
                OnPropertyChanged();
            }
        }

        public double MinEpsilonBetaAc
        {
            get => _minEpsilonBetaAc;
            set
            {
                _minEpsilonBetaAc = value;
                OnPropertyChanged();
            }
        }

        public double MaxEpsilonBetaBc
        {
            get => _maxEpsilonBetaBc;
            set
            {
                _maxEpsilonBetaBc = value;
                OnPropertyChanged();
            }
        }

        public double MinEpsilonBetaBc
        {
            get => _minEpsilonBetaBc;
            set
            {
                _minEpsilonBetaBc = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// TotalEpsilonAc is stored, not computed. Its getter reads only _totalEpsilonAc, so
        /// changing the other epsilon properties leaves it as it was.
        /// </summary>
        public double TotalEpsilonAc
        {
            get => _totalEpsilonAc;
            set
            {
                _totalEpsilonAc = value;
                OnPropertyChanged();
            }
        }

        public double MaxTotalEpsilonAc
        {
            get => _maxTotalEpsilonAc;
            set
            {
                _maxTotalEpsilonAc = value;
                OnPropertyChanged();
            }
        }

        public double MinTotalEpsilonAc
        {
            get => _minTotalEpsilonAc;
            set
            {
                _minTotalEpsilonAc = value;
                OnPropertyChanged();
            }
        }

        public double TotalEpsilonBc
        {
            get => _totalEpsilonBc;
            set
            {
                _totalEpsilonBc = value;
                OnPropertyChanged();
            }
        }

        public double MaxTotalEpsilonBc
        {
            get => _maxTotalEpsilonBc;
            set
            {
                _maxTotalEpsilonBc = value;
                OnPropertyChanged();
            }
        }

        public double MinTotalEpsilonBc
        {
            get => _minTotalEpsilonBc;
            set
            {
                _minTotalEpsilonBc = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// JtAc, MaxJtAc and MinJtAc are three independent fields. A listener has to watch three
        /// names to follow all of them.
        /// </summary>
        public double JtAc
        {
            get => _jtAc;
            set
            {
                _jtAc = value;
                OnPropertyChanged();
            }
        }

        public double MaxJtAc
        {
            get => _maxJtAc;
            set
            {
                _maxJtAc = value;
                OnPropertyChanged();
            }
        }

        public double MinJtAc
        {
            get => _minJtAc;
            set
            {
                _minJtAc = value;
                OnPropertyChanged();
            }
        }

        public double JtBc
        {
            get => _jtBc;
            set
            {
                _jtBc = value;
                OnPropertyChanged();
            }
        }

        public double MaxJtBc
        {
            get => _maxJtBc;
            set
            {
                _maxJtBc = value;
                OnPropertyChanged();
            }
        }

        public double MinJtBc
        {
            get => _minJtBc;
            set
            {
                _minJtBc = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// JnAc and InputMinJnAc share part of a name, but neither getter reads the other's field.
        /// </summary>
        public double JnAc
        {
            get => _jnAc;
            set
            {
                _jnAc = value;
                OnPropertyChanged();
            }
        }

        public double MaxJnAc
        {
            get => _maxJnAc;
            set
            {
                _maxJnAc = value;
                OnPropertyChanged();
            }
        }

        public double MinJnAc
        {
            get => _minJnAc;
            set
            {
                _minJnAc = value;
                OnPropertyChanged();
            }
        }

        public double JnBc
        {
            get => _jnBc;
            set
            {
                _jnBc = value;
                OnPropertyChanged();
            }
        }

        public double MaxJnBc
        {
            get => _maxJnBc;
            set
            {
                _maxJnBc = value;
                OnPropertyChanged();
            }
        }

        public double MinJnBc
        {
            get => _minJnBc;
            set
            {
                _minJnBc = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Cn runs to index 4 while CnStar stops at 3, so Cn4 has no CnStar partner.
        /// </summary>
        public double Cn1
        {
            get => _cn1;
            set
            {
                _cn1 = value;
                OnPropertyChanged();
            }
        }

        public double MaxCn1
        {
            get => _maxCn1;
            set
            {
                _maxCn1 = value;
                OnPropertyChanged();
            }
        }

        public double MinCn1
        {
            get => _minCn1;
            set
            {
                _minCn1 = value;
                OnPropertyChanged();
            }
        }

        public double Cn2
        {
            get => _cn2;
            set
            {
                _cn2 = value;
                OnPropertyChanged();
            }
        }

        public double MaxCn2
        {
            get => _maxCn2;
            set
            {
                _maxCn2 = value;
                OnPropertyChanged();
            }
        }

        public double MinCn2
        {
            get => _minCn2;
            set
            {
                _minCn2 = value;
                OnPropertyChanged();
            }
        }

        public double Cn3
        {
            get => _cn3;
            set
            {
                _cn3 = value;
                OnPropertyChanged();
            }
        }

        public double MaxCn3
        {
            get => _maxCn3;
            set
            {
                _maxCn3 = value;
                OnPropertyChanged();
            }
        }

        public double MinCn3
        {
            get => _minCn3;
            set
            {
                _minCn3 = value;
                OnPropertyChanged();
            }
        }

        public double Cn4
        {
            get => _cn4;
            set
            {
                _cn4 = value;
                OnPropertyChanged();
            }
        }

        public double MaxCn4
        {
            get => _maxCn4;
            set
            {
                _maxCn4 = value;
                OnPropertyChanged();
            }
        }

        public double MinCn4
        {
            get => _minCn4;
            set
            {
                _minCn4 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Eta1 to Eta4 each have their own Max and Min properties, twelve properties in all, and
        /// no setter relates them.
        /// </summary>
        public double Eta1
        {
            get => _eta1;
            set
            {
                _eta1 = value;
                OnPropertyChanged();
            }
        }

        public double MaxEta1
        {
            get => _maxEta1;
            set
            {
                _maxEta1 = value;
                OnPropertyChanged();
            }
        }

        public double MinEta1
        {
            get => _minEta1;
            set
            {
                _minEta1 = value;
                OnPropertyChanged();
            }
        }

        public double Eta2
        {
            get => _eta2;
            set
            {
                _eta2 = value;
                OnPropertyChanged();
            }
        }

        public double MaxEta2
        {
            get => _maxEta2;
            set
            {
                _maxEta2 = value;
                OnPropertyChanged();
            }
        }

        public double MinEta2
        {
            get => _minEta2;
            set
            {
                _minEta2 = value;
                OnPropertyChanged();
            }
        }

        public double Eta3
        {
            get => _eta3;
            set
            {
                _eta3 = value;
                OnPropertyChanged();
            }
        }

        public double MaxEta3
        {
            get => _maxEta3;
            set
            {
                _maxEta3 = value;
                OnPropertyChanged();
            }
        }

        public double MinEta3
        {
            get => _minEta3;
            set
            {
                _minEta3 = value;
                OnPropertyChanged();
            }
        }

        public double Eta4
        {
            get => _eta4;
            set
            {
                _eta4 = value;
                OnPropertyChanged();
            }
        }

        public double MaxEta4
        {
            get => _maxEta4;
            set
            {
                _maxEta4 = value;
                OnPropertyChanged();
            }
        }

        public double MinEta4
        {
            get => _minEta4;
            set
            {
                _minEta4 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Interference1 to Interference4 follow the same value, Max and Min layout, adding another
        /// twelve properties.
        /// </summary>
        public double Interference1
        {
            get => _interference1;
            set
            {
                _interference1 = value;
                OnPropertyChanged();
            }
        }

        public double MaxInterference1
        {
            get => _maxInterference1;
            set
            {
                _maxInterference1 = value;
                OnPropertyChanged();
            }
        }

        public double MinInterference1
        {
            get => _minInterference1;
            set
            {
                _minInterference1 = value;
                OnPropertyChanged();
            }
        }

        public double Interference2
        {
            get => _interference2;
            set
            {
                _interference2 = value;
                OnPropertyChanged();
            }
        }

        public double MaxInterference2
        {
            get => _maxInterference2;
            set
            {
                _maxInterference2 = value;
                OnPropertyChanged();
            }
        }

        public double MinInterference2
        {
            get => _minInterference2;
            set
            {
                _minInterference2 = value;
                OnPropertyChanged();
            }
        }

        public double Interference3
        {
            get => _interference3;
            set
            {
                _interference3 = value;
                OnPropertyChanged();
            }
        }

        public double MaxInterference3
        {
            get => _maxInterference3;
            set
            {
                _maxInterference3 = value;
                OnPropertyChanged();
            }
        }

        public double MinInterference3
        {
            get => _minInterference3;
            set
            {
                _minInterference3 = value;
                OnPropertyChanged();
            }
        }

        public double Interference4
        {
            get => _interference4;
            set
            {
                _interference4 = value;
                OnPropertyChanged();
            }
        }

        public double MaxInterference4
        {
            get => _maxInterference4;
            set
            {
                _maxInterference4 = value;
                OnPropertyChanged();
            }
        }

        public double MinInterference4
        {
            get => _minInterference4;
            set
            {
                _minInterference4 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Unlike Interference, Undercut stops at index 2. Code that builds these property names
        /// from an index has to use a shorter range here.
        /// </summary>
        public double Undercut1
        {
            get => _undercut1;
            set
            {
                _undercut1 = value;
                OnPropertyChanged();
            }
        }

        public double MaxUndercut1
        {
            get => _maxUndercut1;
            set
            {
                _maxUndercut1 = value;
                OnPropertyChanged();
            }
        }

        public double MinUndercut1
        {
            get => _minUndercut1;
            set
            {
                _minUndercut1 = value;
                OnPropertyChanged();
            }
        }

        public double Undercut2
        {
            get => _undercut2;
            set
            {
                _undercut2 = value;
                OnPropertyChanged();
            }
        }

        public double MaxUndercut2
        {
            get => _maxUndercut2;
            set
            {
                _maxUndercut2 = value;
                OnPropertyChanged();
            }
        }

        public double MinUndercut2
        {
            get => _minUndercut2;
            set
            {
                _minUndercut2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Sna1 to Sna3 use the value, Max and Min layout, and Snc3 follows the same layout without
        /// any index 1 or 2 partner.
        /// </summary>
        public double Sna1
        {
            get => _sna1;
            set
            {
                _sna1 = value;
                OnPropertyChanged();
            }
        }

        public double MaxSna1
        {
            get => _maxSna1;
            set
            {
                _maxSna1 = value;
                OnPropertyChanged();
            }
        }

        public double MinSna1
        {
            get => _minSna1;
            set
            {
                _minSna1 = value;
                OnPropertyChanged();
            }
        }

        public double Sna2
        {
            get => _sna2;
            set
            {
                _sna2 = value;
                OnPropertyChanged();
            }
        }

        public double MaxSna2
        {
            get => _maxSna2;
            set
            {
                _maxSna2 = value;
                OnPropertyChanged();
            }
        }

        public double MinSna2
        {
            get => _minSna2;
            set
            {
                _minSna2 = value;
                OnPropertyChanged();
            }
        }

        public double Sna3
        {
            get => _sna3;
            set
            {
                _sna3 = value;
                OnPropertyChanged();
            }
        }

        public double MaxSna3
        {
            get => _maxSna3;
            set
            {
                _maxSna3 = value;
                OnPropertyChanged();
            }
        }

        public double MinSna3
        {
            get => _minSna3;
            set
            {
                _minSna3 = value;
                OnPropertyChanged();
            }
        }

        public double Snc3
        {
            get => _snc3;
            set
            {
                _snc3 = value;
                OnPropertyChanged();
            }
        }

        public double MaxSnc3
        {
            get => _maxSnc3;
            set
            {
                _maxSnc3 = value;
                OnPropertyChanged();
            }
        }

        public double MinSnc3
        {
            get => _minSnc3;
            set
            {
                _minSnc3 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// SigmaH1 begins the four H stress families, SigmaH, SigmaHst, SigmaHp and SigmaHpst, each
        /// over indices 1 to 4.
        /// </summary>
        public double SigmaH1
        {
            get => _sigmaH1;
            set
            {
                _sigmaH1 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaH2
        {
            get => _sigmaH2;
            set
            {
                _sigmaH2 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaH3
        {
            get => _sigmaH3;
            set
            {
                _sigmaH3 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaH4
        {
            get => _sigmaH4;
            set
            {
                _sigmaH4 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The st variants are distinct stored values. SigmaHst1 is never set from SigmaH1 in this
        /// class.
        /// </summary>
        public double SigmaHst1
        {
            get => _sigmaHst1;
            set
            {
                _sigmaHst1 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaHst2
        {
            get => _sigmaHst2;
            set
            {
                _sigmaHst2 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaHst3
        {
            get => _sigmaHst3;
            set
            {
                _sigmaHst3 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaHst4
        {
            get => _sigmaHst4;
            set
            {
                _sigmaHst4 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaHp1
        {
            get => _sigmaHp1;
            set
            {
                _sigmaHp1 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaHp2
        {
            get => _sigmaHp2;
            set
            {
                _sigmaHp2 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaHp3
        {
            get => _sigmaHp3;
            set
            {
                _sigmaHp3 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaHp4
        {
            get => _sigmaHp4;
            set
            {
                _sigmaHp4 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaHpst1
        {
            get => _sigmaHpst1;
            set
            {
                _sigmaHpst1 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaHpst2
        {
            get => _sigmaHpst2;
            set
            {
                _sigmaHpst2 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaHpst3
        {
            get => _sigmaHpst3;
            set
            {
                _sigmaHpst3 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaHpst4
        {
            get => _sigmaHpst4;
            set
            {
                _sigmaHpst4 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The F stress families mirror the H ones, with the same four variants and the same index
        /// range.
        /// </summary>
        public double SigmaF1
        {
            get => _sigmaF1;
            set
            {
                _sigmaF1 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaF2
        {
            get => _sigmaF2;
            set
            {
                _sigmaF2 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaF3
        {
            get => _sigmaF3;
            set
            {
                _sigmaF3 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaF4
        {
            get => _sigmaF4;
            set
            {
                _sigmaF4 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaFst1
        {
            get => _sigmaFst1;
            set
            {
                _sigmaFst1 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaFst2
        {
            get => _sigmaFst2;
            set
            {
                _sigmaFst2 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaFst3
        {
            get => _sigmaFst3;
            set
            {
                _sigmaFst3 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaFst4
        {
            get => _sigmaFst4;
            set
            {
                _sigmaFst4 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaFp1
        {
            get => _sigmaFp1;
            set
            {
                _sigmaFp1 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaFp2
        {
            get => _sigmaFp2;
            set
            {
                _sigmaFp2 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaFp3
        {
            get => _sigmaFp3;
            set
            {
                _sigmaFp3 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaFp4
        {
            get => _sigmaFp4;
            set
            {
                _sigmaFp4 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaFpst1
        {
            get => _sigmaFpst1;
            set
            {
                _sigmaFpst1 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaFpst2
        {
            get => _sigmaFpst2;
            set
            {
                _sigmaFpst2 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaFpst3
        {
            get => _sigmaFpst3;
            set
            {
                _sigmaFpst3 = value;
                OnPropertyChanged();
            }
        }

        public double SigmaFpst4
        {
            get => _sigmaFpst4;
            set
            {
                _sigmaFpst4 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Sh1 uses a lower-case h, while SHst1 below uses an upper-case H. CallerMemberName
        /// reports these exact spellings, so bindings or handlers that compare names must match the
        /// case.
        /// </summary>
        public double Sh1
        {
            get => _sh1;
            set
            {
                _sh1 = value;
                OnPropertyChanged();
            }
        }

        public double Sh2
        {
            get => _sh2;
            set
            {
                _sh2 = value;
                OnPropertyChanged();
            }
        }

        public double Sh3
        {
            get => _sh3;
            set
            {
                _sh3 = value;
                OnPropertyChanged();
            }
        }

        public double Sh4
        {
            get => _sh4;
            set
            {
                _sh4 = value;
                OnPropertyChanged();
            }
        }

        public double SHst1
        {
            get => _sHst1;
            set
            {
                _sHst1 = value;
                OnPropertyChanged();
            }
        }

        public double SHst2
        {
            get => _sHst2;
            set
            {
                _sHst2 = value;
                OnPropertyChanged();
            }
        }

        public double SHst3
        {
            get => _sHst3;
            set
            {
                _sHst3 = value;
                OnPropertyChanged();
            }
        }

        public double SHst4
        {
            get => _sHst4;
            set
            {
                _sHst4 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Sf1 and SFst1 differ in case the same way that Sh1 and SHst1 do.
        /// </summary>
        public double Sf1
        {
            get => _sf1;
            set
            {
                _sf1 = value;
                OnPropertyChanged();
            }
        }

        public double Sf2
        {
            get => _sf2;
            set
            {
                _sf2 = value;
                OnPropertyChanged();
            }
        }

        public double Sf3
        {
            get => _sf3;
            set
            {
                _sf3 = value;
                OnPropertyChanged();
            }
        }

        public double Sf4
        {
            get => _sf4;
            set
            {
                _sf4 = value;
                OnPropertyChanged();
            }
        }

        public double SFst1
        {
            get => _sFst1;
            set
            {
                _sFst1 = value;
                OnPropertyChanged();
            }
        }

        public double SFst2
        {
            get => _sFst2;
            set
            {
                _sFst2 = value;
                OnPropertyChanged();
            }
        }

        public double SFst3
        {
            get => _sFst3;
            set
            {
                _sFst3 = value;
                OnPropertyChanged();
            }
        }

        public double SFst4
        {
            get => _sFst4;
            set
            {
                _sFst4 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The four flags are assigned, not worked out here. IsAdjacent keeps its last assigned
        /// value whatever the numeric properties hold.
        /// </summary>
        public bool IsAdjacent
        {
            get => _isAdjacent;
            set
            {
                _isAdjacent = value;
                OnPropertyChanged();
            }
        }

        public bool IsConcentric
        {
            get => _isConcentric;
            set
            {
                _isConcentric = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// IsMeasurable3 carries index 3 alone and has no index 1 or 2 counterpart.
        /// </summary>
        public bool IsMeasurable3
        {
            get => _isMeasurable3;
            set
            {
                _isMeasurable3 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// IsMountable and MountableDetail are separate, so setting the flag does not update the
        /// text.
        /// </summary>
        public bool IsMountable
        {
            get => _isMountable;
            set
            {
                _isMountable = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Stores any string, including null, which is also its starting value.
        /// </summary>
        public string BacklashDetail
        {
            get => _backlashDetail;
            set
            {
                _backlashDetail = value;
                OnPropertyChanged();
            }
        }

        public string MountableDetail
        {
            get => _mountableDetail;
            set
            {
                _mountableDetail = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The underscores are part of the property name, so the notification name is exactly
        /// "Xn_St_KWk_DpM_Option". The value starts as "Xn", the setter takes any string, and no
        /// code in this class reads the option, so changing it alters no other property.
        /// </summary>
        public string Xn_St_KWk_DpM_Option
        {
            get => _xn_St_KWk_DpM_Option;
            set
            {
                _xn_St_KWk_DpM_Option = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts as "HaStar". Changing it alters no other property here.
        /// </summary>
        public string HaStar_Da_Option
        {
            get => _haStar_Da_Option;
            set
            {
                _haStar_Da_Option = value;
                OnPropertyChanged();
            }
        }

        public string HfStar_Df_Option
        {
            get => _hfStar_Df_Option;
            set
            {
                _hfStar_Df_Option = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The attribute pairs the display converter with Regions. The property holds the raw enum
        /// value, starting at its zero value.
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(Regions))]
        public Regions Region
        {
            get => _region;
            set
            {
                _region = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Setting a Deviation property replaces the whole object. This class drops its reference
        /// to the previous instance, and any other holder of that instance keeps it.
        /// </summary>
        public Deviation APrimeDeviation
        {
            get => _aPrimeDeviation;
            set
            {
                _aPrimeDeviation = value;
                OnPropertyChanged();
            }
        }

        public Deviation Da1Deviation
        {
            get => _da1Deviation;
            set
            {
                _da1Deviation = value;
                OnPropertyChanged();
            }
        }

        public Deviation Da2Deviation
        {
            get => _da2Deviation;
            set
            {
                _da2Deviation = value;
                OnPropertyChanged();
            }
        }

        public Deviation Da3Deviation
        {
            get => _da3Deviation;
            set
            {
                _da3Deviation = value;
                OnPropertyChanged();
            }
        }

        public Deviation Df1Deviation
        {
            get => _df1Deviation;
            set
            {
                _df1Deviation = value;
                OnPropertyChanged();
            }
        }

        public Deviation Df2Deviation
        {
            get => _df2Deviation;
            set
            {
                _df2Deviation = value;
                OnPropertyChanged();
            }
        }

        public Deviation Df3Deviation
        {
            get => _df3Deviation;
            set
            {
                _df3Deviation = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Wk1Deviation to Wk3Deviation start as separate objects. Editing one in place changes no
        /// other unless a setter has made two of them the same object.
        /// </summary>
        public Deviation Wk1Deviation
        {
            get => _wk1Deviation;
            set
            {
                _wk1Deviation = value;
                OnPropertyChanged();
            }
        }

        public Deviation Wk2Deviation
        {
            get => _wk2Deviation;
            set
            {
                _wk2Deviation = value;
                OnPropertyChanged();
            }
        }

        public Deviation Wk3Deviation
        {
            get => _wk3Deviation;
            set
            {
                _wk3Deviation = value;
                OnPropertyChanged();
            }
        }

        public Deviation M1Deviation
        {
            get => _m1Deviation;
            set
            {
                _m1Deviation = value;
                OnPropertyChanged();
            }
        }

        public Deviation M2Deviation
        {
            get => _m2Deviation;
            set
            {
                _m2Deviation = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// M3Deviation is the last of the thirteen Deviation properties. A null assigned here is
        /// stored as given.
        /// </summary>
        public Deviation M3Deviation
        {
            get => _m3Deviation;
            set
            {
                _m3Deviation = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Built with nameof, so the string is "NgwPlanetaryGearTrainParameters" and follows any
        /// rename of the class. Anything compared against the old text would then stop matching.
        /// </summary>
        public string TypeName => nameof(NgwPlanetaryGearTrainParameters);

        /// <summary>
        /// A constant 1 with no setter. It stays 1 whatever the instance holds, until this line is
        /// edited.
        /// </summary>
        public int VersionNumber => 1;

        /// <summary>
        /// Reads the local clock on every access and stores nothing. Two reads a moment apart
        /// return different times, and the value does not record when the properties were set.
        /// </summary>
        public DateTime Time => DateTime.Now;

        /// <summary>
        /// The report shows the values the panes have worked out; nothing is left to work out here.
        /// </summary>
        public void CalculateReportParameters()
        {
        }

        /// <summary>
        /// Raised only from OnPropertyChanged. A field-like event can be invoked only inside its
        /// declaring class, so a subclass cannot raise it directly.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The attribute is metadata only, and the method body alone raises the event. Because the
        /// method is protected virtual, a subclass can override it, but the override must call the
        /// base method or no property will notify.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call reads the delegate once, so nothing happens when there are
            // no subscribers. Called from the Z1 setter, it builds event arguments with
            // PropertyName "Z1". A direct call that passes null sends a null name.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
