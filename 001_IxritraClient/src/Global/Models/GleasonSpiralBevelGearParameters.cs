/*
 * Holds the inputs of a spiral bevel gear pair check, runs the geometry and accuracy calculations
 * on them, and exposes each result as a bindable property alongside a generated Chinese verdict
 * text. Input setters pass each value through ValidateValue, which reads the property's ValueRange
 * attribute once, caches it in a shared static list and drops a rejected value without raising any
 * event; enum setters likewise drop values that name no member, while result setters store
 * whatever they get. CalculateReportParameters reads the inputs, calls
 * Algorithm.GleasonSpiralBevelGearGeometryChecking, copies its outputs into the result properties,
 * hands some of them to Algorithm.CalculateBevelGearAccuracyParameters, and finally tests the
 * outputs against fixed thresholds to build Conclusion. No input setter shown triggers a
 * recalculation, so results reflect the inputs only as of the last call; the constructor makes the
 * first call after loading its defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ixritra.Client.Global.Attributes;
using Ixritra.Client.Global.Converters;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Properties;

namespace Ixritra.Client.Global.Models
{
    /// <summary>
    /// Input and result model for the geometry check of a Gleason spiral bevel gear pair (mirrors
    /// HelicalBevelGearParameters; Beta is the mean spiral angle, BetaE and BetaS the spiral angles
    /// at the outer and inner ends of the cutter-arc tooth trace, D0 the cutter). Index 1 is the
    /// driving gear and index 2 the driven gear. The suffixes E, M and S mark values at the outer
    /// end, the midpoint and the inner end of the tooth, as the conclusion messages show. Inputs
    /// are validated in their setters. Results are written by CalculateReportParameters.
    /// </summary>
    [Obfuscation]
    public sealed class GleasonSpiralBevelGearParameters : IParameters, IReport, IBevelGearForceAnalysis, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for both inputs and results. A field behind a validating setter changes
        /// only when the new value passes ValidateValue or Enum.IsDefined, so it always holds the
        /// last accepted value, or its default before the constructor runs.
        /// </summary>
        private double _alphaN;
        private double _b;
        private double _beta;
        private double _betaE;
        private double _betaS;
        /// <summary>
        /// Stores the cutter choice as an enum member; CalculateReportParameters passes its
        /// underlying integer, not a diameter, to the geometry algorithm.
        /// </summary>
        private CutterDiameterOptions _d0;
        /// <summary>
        /// Backs BetaM, which CalculateReportParameters copies from Beta rather than from a
        /// computed output.
        /// </summary>
        private double _betym;
        private double _ccE1;
        private double _ccE2;
        private double _ccS1;
        private double _ccS2;
        private double _cnE1;
        private double _cnE2;
        private double _cnM1;
        private double _cnM2;
        private double _cnS1;
        private double _cnS2;
        private double _daE1;
        private double _daE2;
        private double _de1;
        private double _de2;
        private double _deltaH1;
        private double _deltaH2;
        private double _dfS1;
        private double _dfS2;
        private LeftRight _direction1;
        private LeftRight _direction2;
        private double _ds1;
        private double _ds2;
        private double _e1;
        private double _e2;
        /// <summary>
        /// Backs ShaftAngle (range 0 to 180), not a contact ratio; the contact ratios live in the
        /// _epsilonAlpha fields.
        /// </summary>
        private double _eps;
        private double _epsilonAlphaE;
        private double _epsilonAlphaM;
        private double _epsilonAlphaS;
        private double _etaE1;
        private double _etaE2;
        private double _etaM1;
        private double _etaM2;
        private double _etaS1;
        private double _etaS2;
        private double _fp1;
        private double _fp2;
        private double _fpt1;
        private double _fpt2;
        private double _fr1;
        private double _fr2;
        private double _fx1;
        private double _fx2;
        private double _h;
        private double _ha1;
        private double _ha2;
        private double _haStar;
        private double _hf1;
        private double _hf2;
        private double _hfStar;
        private double _inputSpeed;
        private double _interferenceE1;
        private double _interferenceE2;
        private double _interferenceM1;
        private double _interferenceM2;
        private double _interferenceS1;
        private double _interferenceS2;
        private double _jtE;
        private double _jtM;
        private double _jtS;
        private double _me;
        private double _minJn;
        private double _mm;
        private double _ms;
        /// <summary>
        /// Backs Q, the accuracy grade, which reaches the accuracy algorithm as its underlying
        /// integer.
        /// </summary>
        private BevelGearAccuracyGrades _q;
        private double _re;

        /// <summary>
        /// Only the driving gear's rotation direction is stored; CalculateReportParameters does not
        /// read it.
        /// </summary>
        private ClockwiseAnticlockwise _rotationDirection1;
        private double _snaE1;
        private double _snaE2;
        private double _snaM1;
        private double _snaM2;
        private double _snaS1;
        private double _snaS2;
        private double _stE1;
        private double _stE2;
        private double _stM1;
        private double _stM2;
        private double _t;
        private double _theta1;
        private double _theta2;
        private double _thetaA1;
        private double _thetaA2;
        private double _thetaF1;
        private double _thetaF2;
        private double _undercutE1;
        private double _undercutE2;
        private double _undercutM1;
        private double _undercutM2;
        private double _undercutS1;
        private double _undercutS2;
        private double _x1;
        private XaOptions _xa1;
        private XaOptions _xa2;
        private XbOptions _xb1;
        private XbOptions _xb2;
        private double _xt1;
        private int _z1;
        private int _z2;
        private double _x2;
        private double _xt2;

        /// <summary>
        /// Raised by every result setter and by every input setter that accepts its value; a
        /// rejected input raises nothing, so a bound view keeps showing the old value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     齿形角
        /// </summary>
        [ValueRange(0, 45, true, true)]
        public double AlphaN
        {
            get { return _alphaN; }
            set
            {
                // Both ends are inclusive, so 0 and 45 are stored while 45.5 or -1 is dropped and
                // the previous profile angle stays.
                if (ValidateValue(value))
                {
                    _alphaN = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The lower bound is exclusive: 0 fails the tolerance test in ValidateValue and a negative
        /// width fails the plain comparison, so the width keeps its previous value (16.4 after
        /// construction).
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, false, true)]
        public double B
        {
            get { return _b; }
            set
            {
                if (ValidateValue(value))
                {
                    _b = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Beta is the only spiral angle the user enters. It feeds the geometry call and the
        /// accuracy call, and is copied into BetaM by CalculateReportParameters.
        /// </summary>
        [ValueRange(0, 45, true, true)]
        public double Beta
        {
            get { return _beta; }
            set
            {
                if (ValidateValue(value))
                {
                    _beta = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Result-style property with no range check; it only matches Beta after
        /// CalculateReportParameters runs, so between a Beta change and the next recalculation the
        /// two can differ.
        /// </summary>
        public double BetaM
        {
            get { return _betym; }
            set
            {
                _betym = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     大端螺旋角
        /// </summary>
        public double BetaE
        {
            get { return _betaE; }
            set
            {
                _betaE = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// BetaE and BetaS come from the geometry call and, like every result property, accept any
        /// value including negatives.
        /// </summary>
        public double BetaS
        {
            get { return _betaS; }
            set
            {
                _betaS = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     主动轮切齿齿面倒角
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, true, true)]
        public double CcE1
        {
            get { return _ccE1; }
            set
            {
                // Zero is accepted because both flags are true; any negative value is dropped. The
                // same rule holds for CcE2, CcS1 and CcS2.
                if (ValidateValue(value))
                {
                    _ccE1 = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     被动轮切齿齿面倒角
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, true, true)]
        public double CcE2
        {
            get { return _ccE2; }
            set
            {
                if (ValidateValue(value))
                {
                    _ccE2 = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     主动轮齿面面宽
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, true, true)]
        public double CcS1
        {
            get { return _ccS1; }
            set
            {
                if (ValidateValue(value))
                {
                    _ccS1 = value;
                    OnPropertyChanged();
                }
            }
        }
        [ValueRange(0, double.PositiveInfinity, true, true)]
        public double CcS2
        {
            get { return _ccS2; }
            set
            {
                if (ValidateValue(value))
                {
                    _ccS2 = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Result setters like this one pass the property name as a literal string instead of
        /// relying on CallerMemberName, so renaming the property without also editing the string
        /// would send change events under the old name.
        /// </summary>
        public double CnE1
        {
            get { return _cnE1; }
            set
            {
                _cnE1 = value;
                OnPropertyChanged("CnE1");
            }
        }

        public double CnE2
        {
            get { return _cnE2; }
            set
            {
                _cnE2 = value;
                OnPropertyChanged("CnE2");
            }
        }

        public double CnM1
        {
            get { return _cnM1; }
            set
            {
                _cnM1 = value;
                OnPropertyChanged("CnM1");
            }
        }

        public double CnM2
        {
            get { return _cnM2; }
            set
            {
                _cnM2 = value;
                OnPropertyChanged("CnM2");
            }
        }

        public double CnS1
        {
            get { return _cnS1; }
            set
            {
                _cnS1 = value;
                OnPropertyChanged("CnS1");
            }
        }

        public double CnS2
        {
            get { return _cnS2; }
            set
            {
                _cnS2 = value;
                OnPropertyChanged("CnS2");
            }
        }

        /// <summary>
        ///     展成法用直齿条齿顶高比
        /// </summary>
        public double CnStar { get; set; }

        /// <summary>
        ///     总结论
        /// </summary>
        public string Conclusion { get; set; }

        public double DaE1
        {
            get { return _daE1; }
            set
            {
                _daE1 = value;
                OnPropertyChanged("DaE1");
            }
        }

        public double DaE2
        {
            get { return _daE2; }
            set
            {
                _daE2 = value;
                OnPropertyChanged("DaE2");
            }
        }

        public double DE1
        {
            get { return _de1; }
            set
            {
                _de1 = value;
                OnPropertyChanged("DE1");
            }
        }

        public double DE2
        {
            get { return _de2; }
            set
            {
                _de2 = value;
                OnPropertyChanged("DE2");
            }
        }

        /// <summary>
        ///     主动轮大端齿顶高修正系数
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, true, true)]
        public double DeltaH1
        {
            get { return _deltaH1; }
            set
            {
                // Zero and above are accepted; a negative correction factor is dropped and the
                // previous one stays. DeltaH2 follows the same rule.
                if (ValidateValue(value))
                {
                    _deltaH1 = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     被动轮大端齿顶高修正系数
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, true, true)]
        public double DeltaH2
        {
            get { return _deltaH2; }
            set
            {
                if (ValidateValue(value))
                {
                    _deltaH2 = value;
                    OnPropertyChanged();
                }
            }
        }

        public double DfS1
        {
            get { return _dfS1; }
            set
            {
                _dfS1 = value;
                OnPropertyChanged("DfS1");
            }
        }

        public double DfS2
        {
            get { return _dfS2; }
            set
            {
                _dfS2 = value;
                OnPropertyChanged("DfS2");
            }
        }

        /// <summary>
        ///     刀盘名义直径
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(CutterDiameterOptions))]
        public CutterDiameterOptions D0
        {
            get { return _d0; }
            set
            {
                // Enum.IsDefined rejects integers cast to CutterDiameterOptions that name no
                // member, such as a value loaded from outside; the field then keeps its last valid
                // member.
                if (!Enum.IsDefined(typeof(CutterDiameterOptions), value)) return;
                _d0 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     左旋还是右旋
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(LeftRight))]

        public LeftRight Direction1
        {
            get { return _direction1; }
            set
            {
                if (!Enum.IsDefined(typeof(LeftRight), value)) return;
                _direction1 = value;
                // The event for Direction1 is raised before Direction2 changes, so a handler
                // reading Direction2 at that moment still sees the old hand.
                OnPropertyChanged();
                // The two gears of a spiral bevel pair need opposite hands of spiral. Setting the
                // driving gear's hand therefore always sets the driven gear to the other hand.
                switch (Direction1)
                {
                    case LeftRight.Left:
                        Direction2 = LeftRight.Right;
                        break;
                    case LeftRight.Right:
                        Direction2 = LeftRight.Left;
                        break;
                    // Undefined values are already filtered out above, so this branch throws only
                    // for a defined LeftRight member other than Left and Right.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        ///     左旋还是右旋
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(LeftRight))]

        public LeftRight Direction2
        {
            get { return _direction2; }
            // Setting Direction1 sets this to the opposite hand; the 3D pane also sets it directly.
            set
            {
                if (!Enum.IsDefined(typeof(LeftRight), value)) return;
                _direction2 = value;
                OnPropertyChanged();
            }
        }

        public double DS1
        {
            get { return _ds1; }
            set
            {
                _ds1 = value;
                OnPropertyChanged("DS1");
            }
        }

        public double DS2
        {
            get { return _ds2; }
            set
            {
                _ds2 = value;
                OnPropertyChanged("DS2");
            }
        }

        /// <summary>
        ///     主动轮齿面宽
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, true, true)]
        public double E1
        {
            get { return _e1; }
            set
            {
                // Face-width inputs accept zero and above; E2 uses the same rule.
                if (ValidateValue(value))
                {
                    _e1 = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     被动轮齿面宽
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, true, true)]
        public double E2
        {
            get { return _e2; }
            set
            {
                if (ValidateValue(value))
                {
                    _e2 = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Contact ratio of the pair at the outer end; the conclusion reports the pair when this
        /// falls below 1, and exactly 1 passes.
        /// </summary>
        public double EpsilonAlphaE
        {
            get { return _epsilonAlphaE; }
            set
            {
                _epsilonAlphaE = value;
                OnPropertyChanged("EpsilonAlphaE");
            }
        }

        public double EpsilonAlphaM
        {
            get { return _epsilonAlphaM; }
            set
            {
                _epsilonAlphaM = value;
                OnPropertyChanged("EpsilonAlphaM");
            }
        }

        public double EpsilonAlphaS
        {
            get { return _epsilonAlphaS; }
            set
            {
                _epsilonAlphaS = value;
                OnPropertyChanged("EpsilonAlphaS");
            }
        }

        /// <summary>
        /// Per-gear sliding ratio at each tooth position; the conclusion accepts 0 through 5
        /// inclusive and reports anything outside that band.
        /// </summary>
        public double EtaE1
        {
            get { return _etaE1; }
            set
            {
                _etaE1 = value;
                OnPropertyChanged("EtaE1");
            }
        }

        public double EtaE2
        {
            get { return _etaE2; }
            set
            {
                _etaE2 = value;
                OnPropertyChanged("EtaE2");
            }
        }

        public double EtaM1
        {
            get { return _etaM1; }
            set
            {
                _etaM1 = value;
                OnPropertyChanged("EtaM1");
            }
        }

        public double EtaM2
        {
            get { return _etaM2; }
            set
            {
                _etaM2 = value;
                OnPropertyChanged("EtaM2");
            }
        }

        public double EtaS1
        {
            get { return _etaS1; }
            set
            {
                _etaS1 = value;
                OnPropertyChanged("EtaS1");
            }
        }

        public double EtaS2
        {
            get { return _etaS2; }
            set
            {
                _etaS2 = value;
                OnPropertyChanged("EtaS2");
            }
        }

        /// <summary>
        /// Fp, Fpt and Fr for each gear come from the accuracy call, which depends on Q, both tooth
        /// counts, Beta, Me, ShaftAngle, B and the computed addenda Ha1 and Ha2.
        /// </summary>
        public double Fp1
        {
            get { return _fp1; }
            set
            {
                _fp1 = value;
                OnPropertyChanged("Fp1");
            }
        }

        public double Fp2
        {
            get { return _fp2; }
            set
            {
                _fp2 = value;
                OnPropertyChanged("Fp2");
            }
        }

        public double Fpt1
        {
            get { return _fpt1; }
            set
            {
                _fpt1 = value;
                OnPropertyChanged("Fpt1");
            }
        }

        public double Fpt2
        {
            get { return _fpt2; }
            set
            {
                _fpt2 = value;
                OnPropertyChanged("Fpt2");
            }
        }

        public double Fr1
        {
            get { return _fr1; }
            set
            {
                _fr1 = value;
                OnPropertyChanged("Fr1");
            }
        }

        public double Fr2
        {
            get { return _fr2; }
            set
            {
                _fr2 = value;
                OnPropertyChanged("Fr2");
            }
        }

        public double Fx1
        {
            get { return _fx1; }
            set
            {
                _fx1 = value;
                OnPropertyChanged("Fx1");
            }
        }

        public double Fx2
        {
            get { return _fx2; }
            set
            {
                _fx2 = value;
                OnPropertyChanged("Fx2");
            }
        }

        /// <summary>
        /// Fixed value; no input changes it.
        /// </summary>
        public BevelGearCategories GearCategory => BevelGearCategories.SpiralBevelGear;

        public double H
        {
            get { return _h; }
            set
            {
                _h = value;
                OnPropertyChanged("H");
            }
        }

        public double Ha1
        {
            get { return _ha1; }
            set
            {
                _ha1 = value;
                OnPropertyChanged("Ha1");
            }
        }

        public double Ha2
        {
            get { return _ha2; }
            set
            {
                _ha2 = value;
                OnPropertyChanged("Ha2");
            }
        }

        /// <summary>
        ///     齿顶高系数
        /// </summary>
        [ValueRange(double.NegativeInfinity, double.PositiveInfinity, true, true)]
        public double HaStar
        {
            get { return _haStar; }
            set
            {
                // Both bounds are infinite, so ValidateValue accepts any finite value here,
                // negatives included. HfStar uses the same open range.
                if (ValidateValue(value))
                {
                    _haStar = value;
                    OnPropertyChanged();
                }
            }
        }

        public double Hf1
        {
            get { return _hf1; }
            set
            {
                _hf1 = value;
                OnPropertyChanged("Hf1");
            }
        }

        public double Hf2
        {
            get { return _hf2; }
            set
            {
                _hf2 = value;
                OnPropertyChanged("Hf2");
            }
        }

        [ValueRange(double.NegativeInfinity, double.PositiveInfinity, true, true)]
        public double HfStar
        {
            get { return _hfStar; }
            set
            {
                if (ValidateValue(value))
                {
                    _hfStar = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     输入转速rpm
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, false, true)]
        public double InputSpeed
        {
            get { return _inputSpeed; }
            set
            {
                // Strictly positive: 0 is rejected by the exclusive-minimum tolerance test.
                if (ValidateValue(value))
                {
                    _inputSpeed = value;
                    OnPropertyChanged();
                }
            }
        }

        public double InterferenceE1
        {
            get { return _interferenceE1; }
            set
            {
                _interferenceE1 = value;
                OnPropertyChanged("InterferenceE1");
            }
        }

        public double InterferenceE2
        {
            get { return _interferenceE2; }
            set
            {
                _interferenceE2 = value;
                OnPropertyChanged("InterferenceE2");
            }
        }

        public double InterferenceM1
        {
            get { return _interferenceM1; }
            set
            {
                _interferenceM1 = value;
                OnPropertyChanged("InterferenceM1");
            }
        }

        public double InterferenceM2
        {
            get { return _interferenceM2; }
            set
            {
                _interferenceM2 = value;
                OnPropertyChanged("InterferenceM2");
            }
        }

        public double InterferenceS1
        {
            get { return _interferenceS1; }
            set
            {
                _interferenceS1 = value;
                OnPropertyChanged("InterferenceS1");
            }
        }

        public double InterferenceS2
        {
            get { return _interferenceS2; }
            set
            {
                _interferenceS2 = value;
                OnPropertyChanged("InterferenceS2");
            }
        }

        /// <summary>
        /// Backlash results at the three tooth positions; any value at or below zero makes the
        /// conclusion warn of assembly and running trouble.
        /// </summary>
        public double JtE
        {
            get { return _jtE; }
            set
            {
                _jtE = value;
                OnPropertyChanged("JtE");
            }
        }

        public double JtM
        {
            get { return _jtM; }
            set
            {
                _jtM = value;
                OnPropertyChanged("JtM");
            }
        }

        public double JtS
        {
            get { return _jtS; }
            set
            {
                _jtS = value;
                OnPropertyChanged("JtS");
            }
        }

        [ValueRange(0, double.PositiveInfinity, false, true)]
        public double Me
        {
            get { return _me; }
            set
            {
                // Me must be greater than zero because the minimum is exclusive; it is passed to
                // both algorithm calls.
                if (ValidateValue(value))
                {
                    _me = value;
                    OnPropertyChanged();
                }
            }
        }

        [ValueRange(0, double.PositiveInfinity, true, true)]
        public double MinJn
        {
            get { return _minJn; }
            set
            {
                // Accepts zero and above and is passed unchanged to the geometry call.
                if (ValidateValue(value))
                {
                    _minJn = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     中点模数
        /// </summary>
        public double MM
        {
            get { return _mm; }
            set
            {
                _mm = value;
                OnPropertyChanged("MM");
            }
        }

        /// <summary>
        ///     小端模数
        /// </summary>
        public double MS
        {
            get { return _ms; }
            set
            {
                _ms = value;
                OnPropertyChanged("MS");
            }
        }

        /// <summary>
        ///     齿轮精度等级
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(BevelGearAccuracyGrades))]

        public BevelGearAccuracyGrades Q
        {
            get { return _q; }
            set
            {
                // Defaults to Q9. Because the accuracy call receives the underlying integer,
                // renumbering BevelGearAccuracyGrades would change which grade the algorithm
                // applies.
                if (!Enum.IsDefined(typeof(BevelGearAccuracyGrades), value)) return;
                _q = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     外锥距
        /// </summary>
        public double Re
        {
            get { return _re; }
            set
            {
                _re = value;
                OnPropertyChanged("Re");
            }
        }

        /// <summary>
        ///     主动轮旋转方向
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(ClockwiseAnticlockwise))]

        public ClockwiseAnticlockwise RotationDirection1
        {
            get { return _rotationDirection1; }
            set
            {
                if (!Enum.IsDefined(typeof(ClockwiseAnticlockwise), value)) return;
                _rotationDirection1 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     轴交角
        /// </summary>
        [ValueRange(0, 180, true, true)]
        public double ShaftAngle
        {
            get { return _eps; }
            set
            {
                // Both 0 and 180 are accepted; the value goes to both algorithm calls.
                if (ValidateValue(value))
                {
                    _eps = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Tooth-tip thickness results; the conclusion treats zero or less as a tooth that cannot
        /// be manufactured.
        /// </summary>
        public double SnaE1
        {
            get { return _snaE1; }
            set
            {
                _snaE1 = value;
                OnPropertyChanged("SnaE1");
            }
        }

        public double SnaE2
        {
            get { return _snaE2; }
            set
            {
                _snaE2 = value;
                OnPropertyChanged("SnaE2");
            }
        }

        public double SnaM1
        {
            get { return _snaM1; }
            set
            {
                _snaM1 = value;
                OnPropertyChanged("SnaM1");
            }
        }

        public double SnaM2
        {
            get { return _snaM2; }
            set
            {
                _snaM2 = value;
                OnPropertyChanged("SnaM2");
            }
        }

        public double SnaS1
        {
            get { return _snaS1; }
            set
            {
                _snaS1 = value;
                OnPropertyChanged("SnaS1");
            }
        }

        public double SnaS2
        {
            get { return _snaS2; }
            set
            {
                _snaS2 = value;
                OnPropertyChanged("SnaS2");
            }
        }

        /// <summary>
        /// The St results are copied from the geometry call, but no conclusion check reads them.
        /// </summary>
        public double StE1
        {
            get { return _stE1; }
            set
            {
                _stE1 = value;
                OnPropertyChanged("StE1");
            }
        }

        public double StE2
        {
            get { return _stE2; }
            set
            {
                _stE2 = value;
                OnPropertyChanged("StE2");
            }
        }

        public double StM1
        {
            get { return _stM1; }
            set
            {
                _stM1 = value;
                OnPropertyChanged("StM1");
            }
        }

        public double StM2
        {
            get { return _stM2; }
            set
            {
                _stM2 = value;
                OnPropertyChanged("StM2");
            }
        }

        public double T
        {
            get { return _t; }
            set
            {
                _t = value;
                OnPropertyChanged("T");
            }
        }

        public double Theta1
        {
            get { return _theta1; }
            set
            {
                _theta1 = value;
                OnPropertyChanged("Theta1");
            }
        }

        public double Theta2
        {
            get { return _theta2; }
            set
            {
                _theta2 = value;
                OnPropertyChanged("Theta2");
            }
        }

        /// <summary>
        ///     顶锥角 (分锥角加齿顶角, °)
        /// </summary>
        public double ThetaA1
        {
            get { return _thetaA1; }
            set
            {
                _thetaA1 = value;
                OnPropertyChanged("ThetaA1");
            }
        }

        public double ThetaA2
        {
            get { return _thetaA2; }
            set
            {
                _thetaA2 = value;
                OnPropertyChanged("ThetaA2");
            }
        }

        /// <summary>
        ///     根锥角 (分锥角减齿根角, °)
        /// </summary>
        public double ThetaF1
        {
            get { return _thetaF1; }
            set
            {
                _thetaF1 = value;
                OnPropertyChanged("ThetaF1");
            }
        }

        public double ThetaF2
        {
            get { return _thetaF2; }
            set
            {
                _thetaF2 = value;
                OnPropertyChanged("ThetaF2");
            }
        }

        /// <summary>
        /// Evaluated on every read, so two reads a moment apart differ; it is not the time of the
        /// last calculation.
        /// </summary>
        public DateTime Time => DateTime.Now;

        /// <summary>
        /// nameof keeps this string in step if the class is renamed.
        /// </summary>
        public string TypeName => nameof(GleasonSpiralBevelGearParameters);

        public double U { get; set; }

        /// <summary>
        /// Undercut margins: the conclusion reads zero or below as possible undercut, and its
        /// message says that more negative means more severe.
        /// </summary>
        public double UndercutE1
        {
            get { return _undercutE1; }
            set
            {
                _undercutE1 = value;
                OnPropertyChanged("UndercutE1");
            }
        }

        public double UndercutE2
        {
            get { return _undercutE2; }
            set
            {
                _undercutE2 = value;
                OnPropertyChanged("UndercutE2");
            }
        }

        public double UndercutM1
        {
            get { return _undercutM1; }
            set
            {
                _undercutM1 = value;
                OnPropertyChanged("UndercutM1");
            }
        }

        public double UndercutM2
        {
            get { return _undercutM2; }
            set
            {
                _undercutM2 = value;
                OnPropertyChanged("UndercutM2");
            }
        }

        public double UndercutS1
        {
            get { return _undercutS1; }
            set
            {
                _undercutS1 = value;
                OnPropertyChanged("UndercutS1");
            }
        }

        public double UndercutS2
        {
            get { return _undercutS2; }
            set
            {
                _undercutS2 = value;
                OnPropertyChanged("UndercutS2");
            }
        }

        /// <summary>
        ///     计算书版本
        /// </summary>
        public int VersionNumber => 1;

        [ValueRange(double.NegativeInfinity, double.PositiveInfinity, true, true)]
        public double X1
        {
            get { return _x1; }
            set
            {
                // Accepts any finite value; X1 is passed to the geometry call together with Xt1.
                if (ValidateValue(value))
                {
                    _x1 = value;
                    OnPropertyChanged();
                }
            }
        }
        [ValueRange(double.NegativeInfinity, double.PositiveInfinity, true, true)]
        public double X2
        {
            get { return _x2; }
            set
            {
                if (ValidateValue(value))
                {
                    _x2 = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     Xa1选择
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(XaOptions))]

        public XaOptions Xa1
        {
            get { return _xa1; }
            set
            {
                // Xa1, Xa2, Xb1 and Xb2 are written by CalculateReportParameters from integers
                // returned by the accuracy call; a returned number that matches no member is
                // ignored by the setter, and the previous option stays.
                if (!Enum.IsDefined(typeof(XaOptions), value)) return;
                _xa1 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     Xa2选择
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(XaOptions))]

        public XaOptions Xa2
        {
            get { return _xa2; }
            set
            {
                if (!Enum.IsDefined(typeof(XaOptions), value)) return;
                _xa2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     Xb1选择
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(XbOptions))]

        public XbOptions Xb1
        {
            get { return _xb1; }
            set
            {
                if (!Enum.IsDefined(typeof(XbOptions), value)) return;
                _xb1 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     Xb2选择
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(XbOptions))]

        public XbOptions Xb2
        {
            get { return _xb2; }
            set
            {
                if (!Enum.IsDefined(typeof(XbOptions), value)) return;
                _xb2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     外锥端面变位系数
        /// </summary>
        [ValueRange(double.NegativeInfinity, double.PositiveInfinity, true, true)]
        public double Xt1
        {
            get { return _xt1; }
            set
            {
                if (ValidateValue(value))
                {
                    _xt1 = value;
                    OnPropertyChanged();
                }
            }
        }
        [ValueRange(double.NegativeInfinity, double.PositiveInfinity, true, true)]

        public double Xt2
        {
            get { return _xt2; }
            set
            {
                if (ValidateValue(value))
                {
                    _xt2 = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        ///     主动轮齿数
        /// </summary>
        [ValueRange(1, int.MaxValue, true, true)]
        public int Z1
        {
            get { return _z1; }
            set
            {
                // The int is widened to double for ValidateValue. The range starts at 1 inclusive,
                // so 0 and negative tooth counts are dropped; Z2 uses the same rule.
                if (ValidateValue(value))
                {
                    _z1 = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        ///     被动轮轮齿数
        /// </summary>
        [ValueRange(1, int.MaxValue, true, true)]
        public int Z2
        {
            get { return _z2; }
            set
            {
                if (ValidateValue(value))
                {
                    _z2 = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Finds the range for the calling property by name, which CallerMemberName fills in from
        /// the setter, so it must be called directly inside that property's setter; a call from a
        /// helper method would be checked against the helper's name instead.
        /// </summary>
        private static bool ValidateValue(double value, [CallerMemberName] string propertyName = null)
        {
            // An explicitly passed null name makes the value count as invalid, so the caller's
            // setter stores nothing.
            if (propertyName == null) return false;
            // The cache is the shared static list, searched linearly. The first call for a name
            // builds its entry by reflection, and later calls reuse that entry.
            var propertyValueDescription = PropertyValueDescriptions.FirstOrDefault(x => x.Name == propertyName);
            if (propertyValueDescription == null)
            {
                // GetProperty finds public properties only. Every setter that calls ValidateValue
                // belongs to a public property, so for each of them the lookup succeeds.
                var prop = typeof(GleasonSpiralBevelGearParameters).GetProperty(propertyName);
                if (prop == null) return false;
                // A property without ValueRangeAttribute gets null bounds and both equality flags
                // true, so every value passes.
                var attribute = prop.GetCustomAttribute<ValueRangeAttribute>();
                propertyValueDescription = new PropertyValueDescription
                {
                    Name = propertyName,
                    Minimum = attribute?.Minimum,
                    Maximum = attribute?.Maximum,
                    CanBeEqualToMinimum = attribute?.CanBeEqualToMinimum ?? true,
                    CanBeEqualToMaximum = attribute?.CanBeEqualToMaximum ?? true
                };
                // Added even when the attribute is missing, so reflection runs once per property
                // name.
                PropertyValueDescriptions.Add(propertyValueDescription);
            }
            // With an exclusive minimum, values within ConstantValues.Tolerance of the bound are
            // rejected as well as values below it. For B (minimum 0, exclusive), -2 fails the
            // first test, 0 fails the second and 16.4 passes both.
            if (propertyValueDescription.Minimum != null)
            {
                if (value < propertyValueDescription.Minimum.Value) return false;
                if (!propertyValueDescription.CanBeEqualToMinimum &&
                    Math.Abs(value - propertyValueDescription.Minimum.Value) < ConstantValues.Tolerance) return false;
            }
            // Same logic at the top. For AlphaN (maximum 45, inclusive), 45 passes because
            // equality is allowed, while 45.5 fails the plain comparison.
            if (propertyValueDescription.Maximum != null)
            {
                if (value > propertyValueDescription.Maximum.Value) return false;
                if (!propertyValueDescription.CanBeEqualToMaximum &&
                    Math.Abs(value - propertyValueDescription.Maximum.Value) < ConstantValues.Tolerance) return false;
            }
            return true;
        }

        /// <summary>
        ///     当属性值更改时触发事件
        /// </summary>
        /// <param name="propertyName">属性名称</param>
        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null) => PropertyChanged?.Invoke(this,
            new PropertyChangedEventArgs(propertyName));

        /// <summary>
        /// Sets the defaults through the public setters, so each value goes through validation and
        /// fills the range cache, then computes the results so they match the default inputs from
        /// the start.
        /// </summary>
        public GleasonSpiralBevelGearParameters()
        {
            // Setting Direction1 to Left already sets Direction2 to Right, so the next line stores
            // the same value again.
            Direction1 = LeftRight.Left;
            Direction2 = LeftRight.Right;
            Q = BevelGearAccuracyGrades.Q9;
            RotationDirection1 = ClockwiseAnticlockwise.Clockwise;
            // The Gleason pane's tooth form: addendum factor 0.85, dedendum factor 1.038, a 35
            // degree mean spiral angle and the 88.9 mm (3.5") cutter its design step picks here.
            HaStar = 0.85;
            HfStar = 1.038;
            D0 = CutterDiameterOptions.Option4;
            // Other defaults: module 2, 13 and 53 teeth (ratio 53/13 ≈ 4.08), shaft angle 90,
            // minimum backlash input 0.3, profile angle 20, input speed 1000, face width 16.4, and
            // shift inputs X1 0.37 and Xt1 0.053.
            Me = 2;
            Z1 = 13;
            Z2 = 53;
            ShaftAngle = 90;
            MinJn = 0.3;
            Beta = 35;
            AlphaN = 20;
            InputSpeed = 1000;
            B = 16.4;
            X1 = 0.37;
            Xt1 = 0.053;
            // Must come after every default is set, because it reads them all; an input assigned
            // after this call would leave the results out of step until the next recalculation.
            CalculateReportParameters();
        }


        /// <summary>
        /// 计算报告参数
        /// </summary>
        public void CalculateReportParameters()
        {
            #region 获取数据
            // The geometry call and the conclusion checks work from these copies, so
            // PropertyChanged handlers fired during the assignments below cannot change their
            // inputs mid-run. The accuracy step, however, reads Beta and Q from the properties
            // again.
            var haStar = HaStar;
            var hfStar = HfStar;
            var me = Me;
            int z1 = Z1;
            int z2 = Z2;
            var eps = ShaftAngle;
            var minJn = MinJn;
            var beta = Beta;
            var alphaN = AlphaN;
            var b = B;
            var x1 = X1;
            var xt1 = Xt1;
            // The enum's underlying integer is what the algorithm receives, so reordering or
            // renumbering CutterDiameterOptions changes which cutter it uses.
            var d0 = (int)D0;
            #endregion
            #region 计算几何尺寸
            // All geometry results come back as out parameters. Most are double, so the argument
            // order must match the algorithm's signature exactly; swapping two of them would still
            // compile and would silently mislabel results.
            Algorithm.GleasonSpiralBevelGearGeometryChecking(z1, z2, eps, me, alphaN, beta, b, x1, xt1, haStar, hfStar,
                minJn, d0, out var mm, out var ms, out var re, out var de1, out var de2, out var daE1, out var daE2,
                out var stE1, out var stE2, out var betaE, out var stM1, out var stM2, out var ds1, out var ds2, out var dfS1,
                out var dfS2, out var betaS, out var h, out var ha1, out var ha2, out var hf1, out var hf2,
                out var theta1, out var theta2, out var thetaA1, out var thetaA2, out var thetaF1, out var thetaF2,
                out var undercutE1, out var undercutE2, out var undercutM1, out var undercutM2, out var undercutS1,
                out var undercutS2, out var snaE1, out var snaE2, out var snaM1, out var snaM2, out var snaS1,
                out var snaS2, out var epsilonAlphaE, out var epsilonAlphaM, out var epsilonAlphaS, out var etaE1,
                out var etaE2, out var etaM1, out var etaM2, out var etaS1, out var etaS2, out var jtE, out var jtM, out var jtS,
                out var cnE1, out var cnE2, out var cnM1, out var cnM2, out var cnS1, out var cnS2, out var interferenceE1,
                out var interferenceE2, out var interferenceM1, out var interferenceM2, out var interferenceS1,
                out var interferenceS2);
            // Each assignment raises PropertyChanged, so bound views update one property at a time
            // while this method runs.
            MM = mm;
            this.MS = ms;
            Re = re;
            DE1 = de1;
            DE2 = de2;
            DaE1 = daE1;
            DaE2 = daE2;
            StE1 = stE1;
            StE2 = stE2;
            StM1 = stM1;
            StM2 = stM2;
            DS1 = ds1;
            DS2 = ds2;
            DfS1 = dfS1;
            DfS2 = dfS2;
            // Beta is the mean spiral angle here, so BetaM (read by the force analysis) follows it.
            BetaE = betaE;
            BetaM = beta;
            BetaS = betaS;
            H = h;
            Ha1 = ha1;
            Ha2 = ha2;
            Hf1 = hf1;
            Hf2 = hf2;
            Theta1 = theta1;
            Theta2 = theta2;
            ThetaA1 = thetaA1;
            ThetaA2 = thetaA2;
            ThetaF1 = thetaF1;
            ThetaF2 = thetaF2;
            UndercutE1 = undercutE1;
            UndercutE2 = undercutE2;
            UndercutM1 = undercutM1;
            UndercutM2 = undercutM2;
            UndercutS1 = undercutS1;
            UndercutS2 = undercutS2;
            SnaE1 = snaE1;
            SnaE1 = snaE1;
            SnaE2 = snaE2;
            SnaM1 = snaM1;
            SnaM2 = snaM2;
            SnaS1 = snaS1;
            SnaS2 = snaS2;
            EpsilonAlphaE = epsilonAlphaE;
            EpsilonAlphaM = epsilonAlphaM;
            EpsilonAlphaS = epsilonAlphaS;
            EtaE1 = etaE1;
            EtaE1 = etaE1;
            EtaE2 = etaE2;
            EtaM1 = etaM1;
            EtaM2 = etaM2;
            EtaS1 = etaS1;
            EtaS2 = etaS2;
            JtE = jtE;
            JtM = jtM;
            JtS = jtS;
            CnE1 = cnE1;
            CnE2 = cnE2;
            CnM1 = cnM1;
            CnM2 = cnM2;
            CnS1 = cnS1;
            CnS2 = cnS2;
            InterferenceE1 = interferenceE1;
            InterferenceE2 = interferenceE2;
            InterferenceM1 = interferenceM1;
            InterferenceM2 = interferenceM2;
            InterferenceS1 = interferenceS1;
            InterferenceS2 = interferenceS2;

            #endregion
            #region 确定精度参数
            // Reads Beta from the property rather than the local beta; the two hold the same value
            // unless a handler changed Beta during the assignments above.
            var gearPrecise = Beta;

            // Uses ha1 and ha2 from the geometry step, so it must stay after that call. Q goes in
            // as its underlying integer.
            Algorithm.CalculateBevelGearAccuracyParameters((int)Q, z1, z2, gearPrecise, me, eps, b, ha1, ha2, out var fpt1,
                out var fpt2, out var fp1, out var fp2, out var fr1, out var fr2, out var xb1, out var xb2, out var xa1,
                out var xa2);
            Fpt1 = fpt1;
            Fpt2 = fpt2;
            Fp1 = fp1;
            Fp2 = fp2;
            Fr1 = fr1;
            Fr2 = fr2;
            // The integer results are cast straight to the option enums; a number with no matching
            // member is dropped by the setters' Enum.IsDefined check.
            Xa1 = (XaOptions)xa1;
            Xa2 = (XaOptions)xa2;
            Xb1 = (XbOptions)xb1;
            Xb2 = (XbOptions)xb2;
            #endregion
            #region 总结论
            // Reset to null so messages from an earlier run do not carry over. String += treats
            // null as empty, so the first message needs no special case. Conclusion is an
            // auto-property and raises no PropertyChanged.
            Conclusion = null;
            // flag becomes 1 whenever any message is added, and decides at the end whether the
            // no-problem text replaces the null.
            int flag = 0;
            // Each check pairs a threshold test with an IsInvalid test on the same value. A NaN
            // value fails every <, <= and > comparison, so only the IsInvalid test can report it.
            // Messages are appended outer end first, then midpoint, then inner end, each ending in
            // a newline.
            if (undercutE1 <= 0)
            {
                Conclusion += "主动轮大端存在根切的可能。请查看表中根切值数值，根切值小于0越多根切越严重。轻微根切是可以接受的。\n";
                flag = 1;
            }

            if (undercutE1.IsInvalid())
            {
                Conclusion += "主动轮大端根切安全量没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            if (undercutE2 <= 0)
            {
                Conclusion += "被动轮大端存在根切的可能。请查看表中根切值数值，根切值小于0越多根切越严重。轻微根切是可以接受的。\n";
                flag = 1;
            }

            if (undercutE2.IsInvalid())
            {
                Conclusion += "被动轮大端根切安全量没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            // Tip-thickness checks: zero counts as a failure because the test includes equality.
            if (snaE1 <= 0)
            {
                Conclusion += "主动轮大端的齿顶厚<=0。该齿轮现实中无法加工得到。请减小齿顶圆或者增加齿厚来解决该问题。\n";
                flag = 1;
            }

            if (snaE1.IsInvalid())
            {
                Conclusion += "主动轮大端的齿顶厚没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            if (snaE2 <= 0)
            {
                Conclusion += "被动轮大端的齿顶厚<=0。该齿轮现实中无法加工得到。请减小齿顶圆或者增加齿厚来解决该问题。\n";
                flag = 1;
            }

            if (snaE2.IsInvalid())
            {
                Conclusion += "被动轮大端的齿顶厚没有数值，请核对齿轮参数。\n";
                flag = 1;
            }
            // One contact ratio for the pair, so one message covers both gears; a ratio of 0.98
            // adds it, while 1.0 does not.
            if (epsilonAlphaE < 1)
            {
                Conclusion += "该组齿轮大端的齿形方向重合度小于1，会存在噪音偏大，易磨损的问题。\n";
                flag = 1;
            }

            if (epsilonAlphaE.IsInvalid())
            {
                Conclusion += "该组齿轮大端的齿形方向重合度没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            // The accepted band is 0 to 5 inclusive: 5 and 0 pass, while 5.2 and -0.1 each add the
            // message.
            if (etaE1 > 5 || etaE1 < 0)
            {
                Conclusion += "主动轮大端最大滑动率超过5或者小于0，如果您的齿轮副为高速齿轮将会有发热及磨损问题。\n";
                flag = 1;
            }

            if (etaE1.IsInvalid())
            {
                Conclusion += "主动轮大端滑动率没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            if (etaE2 > 5 || etaE2 < 0)
            {
                Conclusion += "被动轮大端最大滑动率超过5或者小于0，如果您的齿轮副为高速齿轮将会有发热及磨损问题。\n";
                flag = 1;
            }

            if (etaE2.IsInvalid())
            {
                Conclusion += "被动轮大端滑动率没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            // Backlash of exactly zero also fails, because the test is <= 0.
            if (jtE <= 0)
            {
                Conclusion += "该组齿轮大端侧隙小于等于0，会有难以装配或者无法装配的问题。无法正常运转，或者发热量巨大。\n";
                flag = 1;
            }

            if (jtE.IsInvalid())
            {
                Conclusion += "该组齿轮大端侧隙没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            // Either gear's clearance at or below 0.03 adds one shared message. For example, cnE1
            // 0.05 with cnE2 0.03 fails because the test includes equality. The invalid-value
            // checks below stay separate for each gear.
            if (cnE1 <= 0.03 || cnE2 <= 0.03)
            {
                Conclusion += "齿轮副大端顶隙过小，可能无法正常装配，或者产生异常冲击。\n";
                flag = 1;
            }

            if (cnE1.IsInvalid())
            {
                Conclusion += "主动轮大端顶隙没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            if (cnE2.IsInvalid())
            {
                Conclusion += "被动轮大端顶隙没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            // Interference margins: zero or less means one gear's tip may strike the other gear's
            // root; each gear gets its own message.
            if (interferenceE1 <= 0)
            {
                Conclusion += "大端处主动轮齿顶存在与被动轮齿根干涉的可能性，请修改齿轮参数规避。\n";
                flag = 1;
            }

            if (interferenceE1.IsInvalid())
            {
                Conclusion += "大端处主动轮的干涉安全余量没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            if (interferenceE2 <= 0)
            {
                Conclusion += "大端处被动轮的齿顶存在与主动轮齿根干涉的可能性，请修改齿轮参数规避。\n";
                flag = 1;
            }

            if (interferenceE2.IsInvalid())
            {
                Conclusion += "大端处被动轮的干涉安全余量没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            // The midpoint block repeats the outer-end checks with the same thresholds on the M
            // results; a threshold changed in one block has to be changed in all three to stay
            // consistent.
            if (undercutM1 <= 0)
            {
                Conclusion += "主动轮中点存在根切的可能。请查看表中根切值数值，根切值小于0越多根切越严重。轻微根切是可以接受的。\n";
                flag = 1;
            }

            if (undercutM1.IsInvalid())
            {
                Conclusion += "主动轮中点根切安全量没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            if (undercutM2 <= 0)
            {
                Conclusion += "被动轮中点存在根切的可能。请查看表中根切值数值，根切值小于0越多根切越严重。轻微根切是可以接受的。\n";
                flag = 1;
            }

            if (undercutM2.IsInvalid())
            {
                Conclusion += "被动轮中点根切安全量没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            if (snaM1 <= 0)
            {
                Conclusion += "主动轮中点的齿顶厚<=0。该齿轮现实中无法加工得到。请减小齿顶圆或者增加齿厚来解决该问题。\n";
                flag = 1;
            }

            if (snaM1.IsInvalid())
            {
                Conclusion += "主动轮中点的齿顶厚没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            if (snaM2 <= 0)
            {
                Conclusion += "被动轮中点的齿顶厚<=0。该齿轮现实中无法加工得到。请减小齿顶圆或者增加齿厚来解决该问题。\n";
                flag = 1;
            }

            if (snaM2.IsInvalid())
            {
                Conclusion += "被动轮中点的齿顶厚没有数值，请核对齿轮参数。\n";
                flag = 1;
            }
            if (epsilonAlphaM < 1)
            {
                Conclusion += "该组齿轮中点的齿形方向重合度小于1，会存在噪音偏大，易磨损的问题。\n";
                flag = 1;
            }

            if (epsilonAlphaM.IsInvalid())
            {
                Conclusion += "该组齿轮中点的齿形方向重合度没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            if (etaM1 > 5 || etaM1 < 0)
            {
                Conclusion += "主动轮中点最大滑动率超过5或者小于0，如果您的齿轮副为高速齿轮将会有发热及磨损问题。\n";
                flag = 1;
            }

            if (etaM1.IsInvalid())
            {
                Conclusion += "主动轮中点滑动率没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            if (etaM2 > 5 || etaM2 < 0)
            {
                Conclusion += "被动轮中点最大滑动率超过5或者小于0，如果您的齿轮副为高速齿轮将会有发热及磨损问题。\n";
                flag = 1;
            }

            if (etaM2.IsInvalid())
            {
                Conclusion += "被动轮中点滑动率没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            if (jtM <= 0)
            {
                Conclusion += "该组齿轮中点侧隙小于等于0，会有难以装配或者无法装配的问题。无法正常运转，或者发热量巨大。\n";
                flag = 1;
            }

            if (jtM.IsInvalid())
            {
                Conclusion += "该组齿轮中点侧隙没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            // Same 0.03 limit as at the outer end, again with one shared message for the pair.
            if (cnM1 <= 0.03 || cnM2 <= 0.03)
            {
                Conclusion += "齿轮副中点顶隙过小，可能无法正常装配，或者产生异常冲击。\n";
                flag = 1;
            }

            if (cnM1.IsInvalid())
            {
                Conclusion += "主动轮中点顶隙没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            if (cnM2.IsInvalid())
            {
                Conclusion += "被动轮中点顶隙没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            if (interferenceM1 <= 0)
            {
                Conclusion += "中点处主动轮齿顶存在与被动轮齿根干涉的可能性，请修改齿轮参数规避。\n";
                flag = 1;
            }

            if (interferenceM1.IsInvalid())
            {
                Conclusion += "中点处主动轮的干涉安全余量没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            if (interferenceM2 <= 0)
            {
                Conclusion += "中点处被动轮的齿顶存在与主动轮齿根干涉的可能性，请修改齿轮参数规避。\n";
                flag = 1;
            }

            if (interferenceM2.IsInvalid())
            {
                Conclusion += "中点处被动轮的干涉安全余量没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            // The inner-end block applies the same checks and thresholds to the S results.
            if (undercutS1 <= 0)
            {
                Conclusion += "主动轮小端存在根切的可能。请查看表中根切值数值，根切值小于0越多根切越严重。轻微根切是可以接受的。\n";
                flag = 1;
            }

            if (undercutS1.IsInvalid())
            {
                Conclusion += "主动轮小端根切安全量没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            if (undercutS2 <= 0)
            {
                Conclusion += "被动轮小端存在根切的可能。请查看表中根切值数值，根切值小于0越多根切越严重。轻微根切是可以接受的。\n";
                flag = 1;
            }

            if (undercutS2.IsInvalid())
            {
                Conclusion += "被动轮小端根切安全量没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            if (snaS1 <= 0)
            {
                Conclusion += "主动轮小端的齿顶厚<=0。该齿轮现实中无法加工得到。请减小齿顶圆或者增加齿厚来解决该问题。\n";
                flag = 1;
            }

            if (snaS1.IsInvalid())
            {
                Conclusion += "主动轮小端的齿顶厚没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            if (snaS2 <= 0)
            {
                Conclusion += "被动轮小端的齿顶厚<=0。该齿轮现实中无法加工得到。请减小齿顶圆或者增加齿厚来解决该问题。\n";
                flag = 1;
            }

            if (snaS2.IsInvalid())
            {
                Conclusion += "被动轮小端的齿顶厚没有数值，请核对齿轮参数。\n";
                flag = 1;
            }
            if (epsilonAlphaS < 1)
            {
                Conclusion += "该组齿轮小端的齿形方向重合度小于1，会存在噪音偏大，易磨损的问题。\n";
                flag = 1;
            }

            if (epsilonAlphaS.IsInvalid())
            {
                Conclusion += "该组齿轮小端的齿形方向重合度没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            if (etaS1 > 5 || etaS1 < 0)
            {
                Conclusion += "主动轮小端最大滑动率超过5或者小于0，如果您的齿轮副为高速齿轮将会有发热及磨损问题。\n";
                flag = 1;
            }

            if (etaS1.IsInvalid())
            {
                Conclusion += "主动轮小端滑动率没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            if (etaS2 > 5 || etaS2 < 0)
            {
                Conclusion += "被动轮小端最大滑动率超过5或者小于0，如果您的齿轮副为高速齿轮将会有发热及磨损问题。\n";
                flag = 1;
            }

            if (etaS2.IsInvalid())
            {
                Conclusion += "被动轮小端滑动率没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            if (jtS <= 0)
            {
                Conclusion += "该组齿轮小端侧隙小于等于0，会有难以装配或者无法装配的问题。无法正常运转，或者发热量巨大。\n";
                flag = 1;
            }

            if (jtS.IsInvalid())
            {
                Conclusion += "该组齿轮小端侧隙没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            // Same inclusive 0.03 limit at the inner end; cnS1 of 0.02 adds the message regardless
            // of cnS2.
            if (cnS1 <= 0.03 || cnS2 <= 0.03)
            {
                Conclusion += "齿轮副小端顶隙过小，可能无法正常装配，或者产生异常冲击。\n";
                flag = 1;
            }

            if (cnS1.IsInvalid())
            {
                Conclusion += "主动轮小端顶隙没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            if (cnS2.IsInvalid())
            {
                Conclusion += "被动轮小端顶隙没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            if (interferenceS1 <= 0)
            {
                Conclusion += "小端处主动轮齿顶存在与被动轮齿根干涉的可能性，请修改齿轮参数规避。\n";
                flag = 1;
            }

            if (interferenceS1.IsInvalid())
            {
                Conclusion += "小端处主动轮的干涉安全余量没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            if (interferenceS2 <= 0)
            {
                Conclusion += "小端处被动轮的齿顶存在与主动轮齿根干涉的可能性，请修改齿轮参数规避。\n";
                flag = 1;
            }

            if (interferenceS2.IsInvalid())
            {
                Conclusion += "小端处被动轮的干涉安全余量没有数值，请核对齿轮参数。\n";
                flag = 1;
            }

            // Only when no check fired does Conclusion become the single no-problem message;
            // otherwise it remains the appended list, ending with a newline.
            if (flag == 0)
            {
                Conclusion = "齿轮参数几何校核未发现问题点。";
            }
            #endregion
        }

        /// <summary>
        /// Shared by every instance and filled lazily by ValidateValue; it only grows, gaining one
        /// entry the first time each property name is validated.
        /// </summary>
        private static readonly List<PropertyValueDescription> PropertyValueDescriptions = new List<PropertyValueDescription>();
    }
}
