/*
 * Holds two parallel sets of values, marked by the suffixes 1 and 2, plus unsuffixed shared
 * values, as properties that announce each change through INotifyPropertyChanged. Each setter
 * writes its private backing field and then calls OnPropertyChanged, which raises PropertyChanged
 * with the property's name. No property computes, checks or derives anything from another. A
 * value, its Max and Min companions, its Recommended counterpart and its Deviation object
 * therefore each hold whatever was last assigned to them. Every instance creates its own two
 * Material objects and nine Deviation objects, and the report members return a fixed type name, a
 * fixed version and the current time.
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
    [Obfuscation]
    public class ExternalCylindricalGearParameters : IParameters, IReport, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the notifying properties. Each field is read and written only through
        /// its matching property, so assigning a field directly would skip PropertyChanged and
        /// leave listeners holding the old value.
        /// </summary>
        private int _z1;
        private int _z2;
        /// <summary>
        /// The double fields start at 0.0 and keep any double they are given, including negative
        /// values, NaN and infinity, because no setter checks its input.
        /// </summary>
        private double _mn;
        private double _alphaN;
        private double _beta;
        private double _xn1;
        private double _xn2;
        private double _b1;
        private double _b2;
        private double _da1;
        private double _da2;
        private double _df1;
        private double _df2;
        private double _rf1;
        private double _rf2;
        private double _aPrime;
        private double _wk1;
        private double _wk2;
        /// <summary>
        /// _k1 and _k2 are int, unlike most fields here, so they hold only whole numbers and start
        /// at 0.
        /// </summary>
        private int _k1;
        private int _k2;
        /// <summary>
        /// Enum fields start at their enum's zero-valued member until a value is assigned.
        /// </summary>
        private StraightLeftRight _direction1;
        private StraightLeftRight _direction2;
        private double _b;
        private double _di1;
        private double _di2;
        private double _dp1;
        private double _dp2;
        private double _fAlpha1;
        private double _fAlpha2;
        private double _fBeta1;
        private double _fBeta2;
        private double _ffAlpha1;
        private double _ffAlpha2;
        private double _fp1;
        private double _fp2;
        private double _fpt1;
        private double _fpt2;
        private double _fr1;
        private double _fr2;
        private double _haStar1;
        private double _haStar2;
        private double _hb1;
        private double _hb2;
        private double _hfStar1;
        private double _hfStar2;
        private double _inputPower;
        private double _inputSpeed;
        private double _ka;
        private double _l;
        private double _m1;
        private double _m2;
        private double _ra1;
        private double _ra2;
        /// <summary>
        /// The Recommended fields sit apart from the fields with the same base name, such as _dp1
        /// and _m1. The class never copies one into the other, so each keeps its own last
        /// assignment.
        /// </summary>
        private double _recommendedDp1;
        private double _recommendedDp2;
        private double _recommendedM1;
        private double _recommendedM2;
        private double _s;
        private double _serviceLife;
        private double _t;
        private double _tBlock;
        private double _v40;
        /// <summary>
        /// _kPrime is int like _k1 and _k2, so it also holds whole numbers only.
        /// </summary>
        private int _kPrime;
        /// <summary>
        /// _q is enum-typed, and its property carries a ValueConverter attribute like the other
        /// enum-typed properties.
        /// </summary>
        private CylindricalGearAccuracyGrades _q;
        /// <summary>
        /// Both materials start as new Material objects, so Material1 and Material2 are non-null on
        /// a new instance until a caller assigns null.
        /// </summary>
        private Material _material1 = new Material();
        private Material _material2 = new Material();
        private double _a;
        private double _alphaTPrime;
        /// <summary>
        /// _totalXn is stored, not computed, so changing Xn1 or Xn2 leaves it at its last assigned
        /// value.
        /// </summary>
        private double _totalXn;
        /// <summary>
        /// _minJans, _minJn and _recommendedMinJn are three independent fields, and setting any one
        /// of them leaves the other two unchanged.
        /// </summary>
        private double _minJans;
        private double _recommendedMinJn;
        private double _u;
        private double _cnStar1;
        private double _cnStar2;
        private double _sn1;
        private double _sn2;
        private double _st1;
        private double _st2;
        private double _recommendedDa1;
        private double _recommendedDa2;
        private double _recommendedDf1;
        private double _recommendedDf2;
        private int _recommendedK1;
        private int _recommendedK2;
        private double _recommendedWk1;
        private double _recommendedWk2;
        /// <summary>
        /// From here the fields come in triples of a value with Max and Min companions. No code
        /// compares them, so a value outside its Min–Max range is stored as given.
        /// </summary>
        private double _epsilonAlpha;
        private double _maxEpsilonAlpha;
        private double _minEpsilonAlpha;
        private double _epsilonBeta;
        private double _maxEpsilonBeta;
        private double _minEpsilonBeta;
        private double _totalEpsilon;
        private double _maxTotalEpsilon;
        private double _minTotalEpsilon;
        private double _jt;
        private double _maxJt;
        private double _minJt;
        private double _jn;
        private double _maxJn;
        private double _minJn;
        private double _undercut1;
        private double _undercut2;
        private double _maxUndercut1;
        private double _maxUndercut2;
        private double _minUndercut1;
        private double _minUndercut2;
        private double _sna1;
        private double _sna2;
        private double _maxSna1;
        private double _maxSna2;
        private double _minSna1;
        private double _minSna2;
        private double _interference1;
        private double _interference2;
        private double _maxInterference1;
        private double _maxInterference2;
        private double _minInterference1;
        private double _minInterference2;
        private double _eta1;
        private double _eta2;
        private double _maxEta1;
        private double _maxEta2;
        private double _minEta1;
        private double _minEta2;
        private double _cn1;
        private double _cn2;
        private double _maxCn1;
        private double _maxCn2;
        private double _minCn1;
        private double _minCn2;
        /// <summary>
        /// The sigma, sh, sHst, sf and sFst fields break the triple pattern: each exists once per
        /// suffix and has no Max or Min companion.
        /// </summary>
        private double _sigmaH1;
        private double _sigmaH2;
        private double _sigmaHst1;
        private double _sigmaHst2;
        private double _sigmaHp1;
        private double _sigmaHp2;
        private double _sigmaHpst1;
        private double _sigmaHpst2;
        private double _sh1;
        private double _sh2;
        private double _sHst1;
        private double _sHst2;
        private double _sigmaF1;
        private double _sigmaF2;
        private double _sigmaFst1;
        private double _sigmaFst2;
        private double _sigmaFp1;
        private double _sigmaFp2;
        private double _sigmaFpst1;
        private double _sigmaFpst2;
        private double _sf1;
        private double _sf2;
        private double _sFst1;
        private double _sFst2;
        /// <summary>
        /// _region is the last enum field. _n, _ft and _fBlock after it are plain doubles with no 1
        /// or 2 counterpart.
        /// </summary>
        private Regions _region;
        private double _n;
        private double _ft;
        private double _fBlock;

        /// <summary>
        /// Every setter has this shape: store the value first, then raise the event. A handler that
        /// reads Z1 during the event therefore sees the new value, and swapping the two lines would
        /// hand listeners the old one.
        /// </summary>
        public int Z1
        {
            get => _z1;
            set
            {
                // The setter does not compare with the current value, so assigning 20 when Z1 is
                // already 20 still raises PropertyChanged. Listeners run on every assignment, not
                // only on real changes.
                _z1 = value;
                // CallerMemberName fills in "Z1" here, so the event names this property without a
                // string literal that could drift from the property name after a rename.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Z2 and Z1 are independent: setting one never updates or checks the other.
        /// </summary>
        public int Z2
        {
            get => _z2;
            set
            {
                _z2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Mn accepts zero, negative values and NaN alike, because no setter in this class checks
        /// its input.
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

        /// <summary>
        /// AlphaN is stored as given with no unit conversion, so readers get back exactly the
        /// number the assigning code used.
        /// </summary>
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
        /// Changing Xn1 raises PropertyChanged only for "Xn1". TotalXn gets no event and keeps its
        /// value, so a listener that depends on both has to react to this name.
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

        /// <summary>
        /// B1 and B2 are separate from the unsuffixed B further down, and assigning one leaves the
        /// others as they were.
        /// </summary>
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

        /// <summary>
        /// Da1 has two companions, RecommendedDa1 and the Da1Deviation object, and this class sets
        /// none of the three from the others.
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

        /// <summary>
        /// Df1 follows the same layout as Da1, with RecommendedDf1 and Df1Deviation beside it, and
        /// none of the three feeds another.
        /// </summary>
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

        /// <summary>
        /// APrime has no link in code to A or AlphaTPrime. Its only companion is APrimeDeviation,
        /// and replacing that object raises no event.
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
        /// Wk1 is a double, while the related K1 is an int. Each has its own Recommended property,
        /// and only Wk1 also has a Deviation object.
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

        /// <summary>
        /// K1 takes only whole numbers. A fractional result cast to int before assignment is
        /// truncated toward zero, so (int)3.9 stores 3 and (int)-3.9 stores -3.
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

        /// <summary>
        /// The attribute passes EnumToDisplayNameConverter and the StraightLeftRight type as
        /// arguments. The property still stores and returns the raw enum value, so any display text
        /// comes from whatever reads the attribute.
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
        /// Direction2 carries the same converter and enum type arguments as Direction1 and starts
        /// at the same zero-valued member, but the two are set independently.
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

        /// <summary>
        /// B has no suffix and no link to B1 or B2; it holds one value for the whole instance.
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

        /// <summary>
        /// Dp1 has a RecommendedDp1 counterpart but, unlike Da1 or M1, no Deviation object.
        /// </summary>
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

        /// <summary>
        /// FAlpha1, FBeta1 and FfAlpha1 are separate fields with similar names. FAlpha1 and
        /// FfAlpha1 differ by one letter, and only the property name carried by the event tells
        /// them apart.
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

        /// <summary>
        /// Fp1 and Fpt1 are separate doubles, and the unsuffixed Ft and FBlock further down have no
        /// link to them in code.
        /// </summary>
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

        /// <summary>
        /// HaStar1 and HfStar1 are plain stored values like the rest, so setting them does not
        /// change Da1, Df1 or their Recommended counterparts.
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

        /// <summary>
        /// InputPower and InputSpeed have no suffix. Each raises only its own event and drives no
        /// other property here.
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
        /// L, S, T and N are single-letter properties with the same store-then-notify setter and no
        /// suffixed counterpart.
        /// </summary>
        public double L
        {
            get => _l;
            set
            {
                _l = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// M1 is one of the values with a Deviation object (M1Deviation) and also has
        /// RecommendedM1. All three are stored independently.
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

        /// <summary>
        /// Ra1 and Ra2 have neither a Recommended property nor a Deviation object beside them.
        /// </summary>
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

        /// <summary>
        /// A Recommended value is never copied to its base property here. After RecommendedDp1 is
        /// set, Dp1 still returns its own last assignment.
        /// </summary>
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

        public double S
        {
            get => _s;
            set
            {
                _s = value;
                OnPropertyChanged();
            }
        }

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
        /// TBlock and FBlock are separate doubles with their own events, and T and Ft do not feed
        /// them.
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
        /// KPrime is int like K1 and K2, so it holds whole numbers only and defaults to 0.
        /// </summary>
        public int KPrime
        {
            get => _kPrime;
            set
            {
                _kPrime = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Q's attribute pairs the converter with CylindricalGearAccuracyGrades. The stored value
        /// stays the enum member, and a new instance starts at that enum's zero-valued member.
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
        /// Replacing the Material raises PropertyChanged for "Material1". Changing members inside
        /// the existing Material raises nothing from this class, because only this setter calls
        /// OnPropertyChanged.
        /// </summary>
        public Material Material1
        {
            get => _material1;
            set
            {
                // null is accepted and stored, so Material1 can become null after construction
                // even though it starts non-null.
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

        public double A
        {
            get => _a;
            set
            {
                _a = value;
                OnPropertyChanged();
            }
        }

        public double AlphaTPrime
        {
            get => _alphaTPrime;
            set
            {
                _alphaTPrime = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// TotalXn is set independently of Xn1 and Xn2. With Xn1 = 0.3 and Xn2 = -0.1 it still
        /// reads its last assigned value, not 0.2, until code stores 0.2 here.
        /// </summary>
        public double TotalXn
        {
            get => _totalXn;
            set
            {
                _totalXn = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// MinJans, MinJn and RecommendedMinJn each raise events under their own names only, so a
        /// listener watching one will not hear changes to the others.
        /// </summary>
        public double MinJans
        {
            get => _minJans;
            set
            {
                _minJans = value;
                OnPropertyChanged();
            }
        }

        public double RecommendedMinJn
        {
            get => _recommendedMinJn;
            set
            {
                _recommendedMinJn = value;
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
        /// CnStar1 and Cn1 are distinct properties. The unstarred Cn1 further down has Max and Min
        /// companions, while CnStar1 has none.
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

        /// <summary>
        /// Sn1 and St1 are stored independently, and this class performs no conversion between
        /// them.
        /// </summary>
        public double Sn1
        {
            get => _sn1;
            set
            {
                _sn1 = value;
                OnPropertyChanged();
            }
        }

        public double Sn2
        {
            get => _sn2;
            set
            {
                _sn2 = value;
                OnPropertyChanged();
            }
        }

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

        /// <summary>
        /// RecommendedK1 is int like K1, so the recommended value has the same whole-number type as
        /// the value it sits beside.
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

        /// <summary>
        /// EpsilonAlpha opens the value/Max/Min triples. The class checks neither Min &lt;= value
        /// &lt;= Max nor Min &lt;= Max, so a triple of 1.2, 1.5 and 1.0 is stored exactly as given.
        /// </summary>
        public double EpsilonAlpha
        {
            get => _epsilonAlpha;
            set
            {
                _epsilonAlpha = value;
                OnPropertyChanged();
            }
        }

        public double MaxEpsilonAlpha
        {
            get => _maxEpsilonAlpha;
            set
            {
                _maxEpsilonAlpha = value;
                OnPropertyChanged();
            }
        }

        public double MinEpsilonAlpha
        {
            get => _minEpsilonAlpha;
            set
            {
                _minEpsilonAlpha = value;
                OnPropertyChanged();
            }
        }

        public double EpsilonBeta
        {
            get => _epsilonBeta;
            set
            {
                _epsilonBeta = value;
                OnPropertyChanged();
            }
        }

        public double MaxEpsilonBeta
        {
            get => _maxEpsilonBeta;
            set
            {
                _maxEpsilonBeta = value;
                OnPropertyChanged();
            }
        }

        public double MinEpsilonBeta
        {
            get => _minEpsilonBeta;
            set
            {
                _minEpsilonBeta = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// TotalEpsilon is stored rather than summed. With EpsilonAlpha 1.4 and EpsilonBeta 0.6 it
        /// returns its own last assignment, not 2.0.
        /// </summary>
        public double TotalEpsilon
        {
            get => _totalEpsilon;
            set
            {
                _totalEpsilon = value;
                OnPropertyChanged();
            }
        }

        public double MaxTotalEpsilon
        {
            get => _maxTotalEpsilon;
            set
            {
                _maxTotalEpsilon = value;
                OnPropertyChanged();
            }
        }

        public double MinTotalEpsilon
        {
            get => _minTotalEpsilon;
            set
            {
                _minTotalEpsilon = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The Jt and Jn triples are independent of each other and of MinJans and RecommendedMinJn.
        /// </summary>
        public double Jt
        {
            get => _jt;
            set
            {
                _jt = value;
                OnPropertyChanged();
            }
        }

        public double MaxJt
        {
            get => _maxJt;
            set
            {
                _maxJt = value;
                OnPropertyChanged();
            }
        }

        public double MinJt
        {
            get => _minJt;
            set
            {
                _minJt = value;
                OnPropertyChanged();
            }
        }

        public double Jn
        {
            get => _jn;
            set
            {
                _jn = value;
                OnPropertyChanged();
            }
        }

        public double MaxJn
        {
            get => _maxJn;
            set
            {
                _maxJn = value;
                OnPropertyChanged();
            }
        }

        public double MinJn
        {
            get => _minJn;
            set
            {
                _minJn = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// From Undercut onward each triple exists per suffix, giving six properties per quantity:
        /// value, Max and Min for 1 and for 2.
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

        public double Undercut2
        {
            get => _undercut2;
            set
            {
                _undercut2 = value;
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

        public double MaxUndercut2
        {
            get => _maxUndercut2;
            set
            {
                _maxUndercut2 = value;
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

        public double MinUndercut2
        {
            get => _minUndercut2;
            set
            {
                _minUndercut2 = value;
                OnPropertyChanged();
            }
        }

        public double Sna1
        {
            get => _sna1;
            set
            {
                _sna1 = value;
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

        public double MaxSna1
        {
            get => _maxSna1;
            set
            {
                _maxSna1 = value;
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

        public double MinSna1
        {
            get => _minSna1;
            set
            {
                _minSna1 = value;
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

        public double Interference1
        {
            get => _interference1;
            set
            {
                _interference1 = value;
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

        public double MaxInterference1
        {
            get => _maxInterference1;
            set
            {
                _maxInterference1 = value;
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

        public double MinInterference1
        {
            get => _minInterference1;
            set
            {
                _minInterference1 = value;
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

        public double Eta1
        {
            get => _eta1;
            set
            {
                _eta1 = value;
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

        public double MaxEta1
        {
            get => _maxEta1;
            set
            {
                _maxEta1 = value;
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

        public double MinEta1
        {
            get => _minEta1;
            set
            {
                _minEta1 = value;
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

        /// <summary>
        /// The Cn triples close the suffixed value/Max/Min groups, and like the earlier ones they
        /// are never compared or recomputed here.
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

        public double Cn2
        {
            get => _cn2;
            set
            {
                _cn2 = value;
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

        public double MaxCn2
        {
            get => _maxCn2;
            set
            {
                _maxCn2 = value;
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

        public double MinCn2
        {
            get => _minCn2;
            set
            {
                _minCn2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The SigmaH family has four properties per suffix (SigmaH, SigmaHst, SigmaHp and
        /// SigmaHpst) plus Sh and SHst, and none of them is derived from another here.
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

        /// <summary>
        /// SHst1 and Sh1 are separate fields. The capital H in "SHst1" is part of the name the
        /// event carries, so a listener matching names must use it exactly.
        /// </summary>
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

        /// <summary>
        /// The SigmaF family repeats the SigmaH layout, with Sf and SFst in place of Sh and SHst.
        /// As there, no value is computed from the others.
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

        /// <summary>
        /// Region's attribute pairs the converter with the Regions enum. Like the other enum
        /// properties, Region stores the raw member.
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
        /// N, Ft and FBlock are unsuffixed doubles with the same store-then-notify setter as every
        /// other property.
        /// </summary>
        public double N
        {
            get => _n;
            set
            {
                _n = value;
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

        public double FBlock
        {
            get => _fBlock;
            set
            {
                _fBlock = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The Deviation properties are auto-properties, and each instance gets its own new
        /// Deviation. Replacing one raises no PropertyChanged, and editing the Deviation object's
        /// members raises nothing from this class either.
        /// </summary>
        public Deviation APrimeDeviation { get; set; } = new Deviation();

        /// <summary>
        /// There are nine Deviation properties: APrime, Da1, Da2, Df1, Df2, Wk1, Wk2, M1 and M2.
        /// Dp, K and the other values have none.
        /// </summary>
        public Deviation Da1Deviation { get; set; } = new Deviation();

        public Deviation Da2Deviation { get; set; } = new Deviation();

        public Deviation Df1Deviation { get; set; } = new Deviation();

        public Deviation Df2Deviation { get; set; } = new Deviation();

        public Deviation Wk1Deviation { get; set; } = new Deviation();

        public Deviation Wk2Deviation { get; set; } = new Deviation();

        public Deviation M1Deviation { get; set; } = new Deviation();

        public Deviation M2Deviation { get; set; } = new Deviation();

        /// <summary>
        /// nameof is resolved at compile time, so TypeName returns the class's own name, follows it
        /// through a rename and runs no reflection on read.
        /// </summary>
        public string TypeName => nameof(ExternalCylindricalGearParameters);

        /// <summary>
        /// VersionNumber is the constant 1 for every instance, and nothing in the class changes it.
        /// </summary>
        public int VersionNumber => 1;

        /// <summary>
        /// Time reads DateTime.Now on each access, so it is the local clock time at the moment of
        /// the read, not a stored creation time. Two reads give different values.
        /// </summary>
        public DateTime Time => DateTime.Now;

        /// <summary>
        /// The report shows the values the panes have worked out; nothing is left to work out here.
        /// </summary>
        public void CalculateReportParameters()
        {
        }

        /// <summary>
        /// PropertyChanged is null while no handler is subscribed. Handlers run synchronously on
        /// the thread that assigned the property.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName lets each setter call this with no argument and still pass its own
        /// name. By INotifyPropertyChanged convention, an explicit null or empty name means all
        /// properties changed. Being protected virtual, the method can be overridden by a subclass
        /// to add work around each notification.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call reads the delegate once, so a handler removed between the
            // check and the call cannot cause a NullReferenceException. With no subscribers the
            // call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
