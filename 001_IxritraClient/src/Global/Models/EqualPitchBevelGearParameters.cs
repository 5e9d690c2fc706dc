/*
 * Holds the inputs and computed results of an equal-pitch bevel gear pair check, and turns those
 * results into a readable verdict. Input properties pass each new value through ValidateValue,
 * which reads the property's ValueRangeAttribute by reflection, caches the limits in a static
 * list, and refuses out-of-range values by leaving the old value in place. Enum inputs are refused
 * unless the value is defined. Most setters raise PropertyChanged. CalculateReportParameters reads
 * the inputs, runs the geometry routine and then the accuracy routine on Algorithm, copies their
 * outputs into the result properties, and builds Conclusion from threshold checks; the constructor
 * sets defaults and calls it once, so a new instance already carries results.
 */
using Ixritra.Client.Global.Attributes;
using Ixritra.Client.Global.Converters;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Ixritra.Client.Global.Models
{
    /// <summary>
    /// Validated inputs, calculated outputs and a few fixed descriptors (GearCategory, TypeName,
    /// VersionNumber, Time) all live on the same instance, so each recalculation overwrites the
    /// previous outputs in place rather than producing a new result object.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public sealed class EqualPitchBevelGearParameters : Interfaces.IParameters, Interfaces.IReport, Interfaces.IBevelGearForceAnalysis, INotifyPropertyChanged
    {
        /// <summary>
        /// Range descriptions keyed by property name, shared by every instance because the field is
        /// static. ValidateValue adds an entry the first time it meets a property name. A name
        /// already in the list is not reflected on again, so the attribute is read once and reused
        /// by all later instances.
        /// </summary>
        private static readonly List<PropertyValueDescription> PropertyValueDescriptions = new List<PropertyValueDescription>();

        #region Parameters

        /// <summary>
        /// The limits 0 and 90 reach ValidateValue through this attribute. A value outside them
        /// makes the setter return early, so the field keeps its old value and no PropertyChanged
        /// is raised for the attempt.
        /// </summary>
        [ValueRange(0, 90)]
        public double AlphaN
        {
            get => _alphaN;
            set
            {
                // ValidateValue receives the name AlphaN through CallerMemberName, which is how it
                // finds this property's attribute. If this call were moved into a helper method,
                // the helper's name would be passed instead and the lookup would miss.
                if (!ValidateValue(value))
                    return;

                _alphaN = value;
                OnPropertyChanged();
            }
        }
        private double _alphaN;

        /// <summary>
        /// Unlike the two-argument ranges, this one passes false as a third argument to
        /// ValueRangeAttribute. ValidateValue reads that back as one of its equality flags. B has
        /// no finite upper limit, so only the lower end is ever tested.
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, false)]
        public double B
        {
            get => _b;
            set
            {
                if (!ValidateValue(value))
                    return;

                _b = value;
                OnPropertyChanged();
            }
        }
        private double _b;

        /// <summary>
        /// Read twice by CalculateReportParameters: once as an input to the geometry routine, and
        /// again after the geometry outputs are copied, as the angle passed to the accuracy
        /// routine.
        /// </summary>
        [ValueRange(0, 90)]
        public double Beta
        {
            get => _beta;
            set
            {
                if (!ValidateValue(value))
                    return;

                _beta = value;
                OnPropertyChanged();
            }
        }
        private double _beta;

        public double BetaM
        {
            get => _betaM;
            set
            {
                _betaM = value;
                OnPropertyChanged();
            } 
        }
        private double _betaM;

        /// <summary>
        /// Negative values fail the Minimum test in ValidateValue and are dropped. Because the
        /// maximum is positive infinity, no finite value is refused at the top.
        /// </summary>
        [ValueRange(0, double.PositiveInfinity)]
        public double CcE1
        {
            get => _ccE1;
            set
            {
                if (!ValidateValue(value))
                    return;

                _ccE1 = value;
                OnPropertyChanged();
            }
        }
        private double _ccE1;

        [ValueRange(0, double.PositiveInfinity)]
        public double CcE2
        {
            get => _ccE2;
            set
            { 
                if (!ValidateValue(value))
                    return;

                _ccE2 = value;
                OnPropertyChanged();
            }
        }
        private double _ccE2;

        [ValueRange(0, double.PositiveInfinity)]
        public double CcS1
        {
            get => _ccS1;
            set
            {
                if (!ValidateValue(value))
                    return;

				_ccS1 = value;
                OnPropertyChanged();
            }
        }
        private double _ccS1;

        /// <summary>
        /// Follows the same rule as CcS1 despite the different casing. ValidateValue looks the
        /// attribute up by the exact name Ccs2, so renaming the property changes which name the
        /// cache holds.
        /// </summary>
        [ValueRange(0, double.PositiveInfinity)]
        public double Ccs2
        {
            get => _ccs2;
            set
            {
                if (!ValidateValue(value))
                    return;

                _ccs2 = value;
                OnPropertyChanged();
            }
        }
        private double _ccs2;

        /// <summary>
        /// Copied from the geometry routine's output. Conclusion raises one combined clearance
        /// message when either CnE1 or CnE2 is at or below 0.03, and a separate message for each
        /// one that IsInvalid flags.
        /// </summary>
        public double CnE1
        {
            get => _cnE1;
            set
            {
                _cnE1 = value;
                OnPropertyChanged();
            }
        }
        private double _cnE1;

        public double CnE2
        {
            get => _cnE2;
            set
            {
                _cnE2 = value;
                OnPropertyChanged();
            }
        }
        private double _cnE2;

        /// <summary>
        /// Midpoint counterpart of CnE1. It is checked against the same 0.03 limit together with
        /// CnM2.
        /// </summary>
        public double CnM1
        {
            get => _cnM1;
            set
            {
                _cnM1 = value;
                OnPropertyChanged();
            }
        }
        private double _cnM1;

        public double CnM2
        {
            get => _cnM2;
            set
            {
                _cnM2 = value;
                OnPropertyChanged();
            }
        }
        private double _cnM2;

        /// <summary>
        /// Small-end counterpart of CnE1. It is checked against the same 0.03 limit together with
        /// CnS2.
        /// </summary>
        public double CnS1
        {
            get => _cnS1;
            set
            {
                _cnS1 = value;
                OnPropertyChanged();
            }
        }
        private double _cnS1;

        public double CnS2
        {
            get => _cnS2;
            set
            {
                _cnS2 = value;
                OnPropertyChanged();
            }
        }
        private double _cnS2;

        /// <summary>
        /// An auto-implemented property, unlike most here, so assigning it raises no
        /// PropertyChanged.
        /// </summary>
        public double CnStar { get; set; }

        /// <summary>
        /// CalculateReportParameters resets this and then appends to it many times. Because it is
        /// an auto-property, none of those writes raises PropertyChanged, so a listener has to
        /// re-read it after a recalculation to see the new text.
        /// </summary>
        public string Conclusion
        {
            get; set;
        }

        /// <summary>
        /// Written from the geometry routine's dae1 output. Like the other computed properties it
        /// has no range check, so whatever the routine returns is stored.
        /// </summary>
        public double DaE1
        {
            get => _daE1;
            set
            {
                _daE1 = value;
                OnPropertyChanged();
            }
        }
        private double _daE1;

        public double DaE2
        {
            get => _daE2;
            set
            {
                _daE2 = value;
                OnPropertyChanged();
            }
        }
        private double _daE2;

        public double DE1
        {
            get => _de1;
            set
            {
                _de1 = value;
                OnPropertyChanged();
            }
        }
        private double _de1;

        public double DE2
        {
            get => _de2;
            set
            {
                _de2 = value;
                OnPropertyChanged();
            }
        }
        private double _de2;

        /// <summary>
        /// Negative values are refused by ValidateValue. Zero and larger values are accepted,
        /// subject to the attribute's equality flags.
        /// </summary>
        [ValueRange(0, double.PositiveInfinity)]
        public double DeltaH1
        {
            get => _deltaH1;
            set
            {
                if (!ValidateValue(value))
                    return;

                _deltaH1 = value;
                OnPropertyChanged();
            }
        }
        private double _deltaH1;

        [ValueRange(0, double.PositiveInfinity)]
        public double DeltaH2
        {
            get => _deltaH2;
            set
            {
                if (!ValidateValue(value))
                    return;

                _deltaH2 = value;
                OnPropertyChanged();
            }
        }
        private double _deltaH2;

        /// <summary>
        /// Computed by the geometry routine alongside DS1. It is stored without validation.
        /// </summary>
        public double DfS1
        {
            get => _dfS1;
            set
            {
                _dfS1 = value;
                OnPropertyChanged();
            }
        }
        private double _dfS1;

        public double DfS2
        {
            get => _dfS2;
            set
            {
                _dfS2 = value;
                OnPropertyChanged();
            }
        }
        private double _dfS2;

        /// <summary>
        /// Setting this also sets Direction2 to the opposite hand, so the two gears always carry
        /// opposite directions: Left gives Right, and Right gives Left.
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(LeftRight))]
        public LeftRight Direction1
        {
            get => _direction1;
            set
            {
                // An undefined value, such as an out-of-range integer cast to LeftRight, returns
                // here before the switch. Because of this, the throwing default branch is reached
                // only if LeftRight defines a member besides Left and Right.
                if (!Enum.IsDefined(typeof(LeftRight), value))
                    return;

                _direction1 = value;
                OnPropertyChanged();

                // The switch runs after OnPropertyChanged. Listeners therefore hear that
                // Direction1 changed before they hear that Direction2 changed.
                switch (Direction1)
                {
                    case LeftRight.Left:
                        Direction2 = LeftRight.Right;
                        break;
                    case LeftRight.Right:
                        Direction2 = LeftRight.Left;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
        private LeftRight _direction1;

        /// <summary>
        /// The setter is private, so code outside the class can change this only indirectly,
        /// through Direction1.
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(LeftRight))]
        public LeftRight Direction2
        {
            get => _direction2;
            private set
            {
                if (!Enum.IsDefined(typeof(LeftRight), value))
                    return;

                _direction2 = value;
                OnPropertyChanged();
            }
        }
        private LeftRight _direction2;

        /// <summary>
        /// Computed by the geometry routine. No validation is applied when the value is stored.
        /// </summary>
        public double DS1
        {
            get => _ds1;
            set
            {
                _ds1 = value;
                OnPropertyChanged();
            }
        }
        private double _ds1;

        public double DS2
        {
            get => _ds2;
            set
            {
                _ds2 = value;
                OnPropertyChanged();
            }
        }
        private double _ds2;

        /// <summary>
        /// Negative values are refused. The maximum is infinite, so no finite value fails the upper
        /// test.
        /// </summary>
        [ValueRange(0, double.PositiveInfinity)]
        public double E1
        {
            get => _e1;
            set
            {
                if (!ValidateValue(value))
                    return;

                _e1 = value;
                OnPropertyChanged();
            }
        }
        private double _e1;

        [ValueRange(0, double.PositiveInfinity)]
        public double E2
        {
            get => _e2;
            set
            {
                if (!ValidateValue(value))
                    return;

                _e2 = value;
                OnPropertyChanged();
            }
        }
        private double _e2;

        /// <summary>
        /// Conclusion reports a problem when this falls below 1. A value of exactly 1 passes. There
        /// is one contact ratio per position for the whole pair, so this has no 1 and 2 variants.
        /// </summary>
        public double EpsilonAlphaE
        {
            get => _epsilonAlphaE;
            set
            {
                _epsilonAlphaE = value;
                OnPropertyChanged();
            } 
        }
        private double _epsilonAlphaE;

        public double EpsilonAlphaM
        {
            get => _epsilonAlphaM;
            set
            {
                _epsilonAlphaM = value;
                OnPropertyChanged();
            } 
        }
        private double _epsilonAlphaM;

        public double EpsilonAlphaS
        {
            get => _epsilonAlphaS;
            set
            {
                _epsilonAlphaS = value;
                OnPropertyChanged();
            } 
        }
        private double _epsilonAlphaS;

        /// <summary>
        /// Conclusion accepts values from 0 to 5 inclusive. For example, 5 passes, while 5.01 or
        /// -0.01 each add a message for this gear.
        /// </summary>
        public double EtaE1
        {
            get => _etaE1;
            set
            {
                _etaE1 = value;
                OnPropertyChanged();
            }
        }
        private double _etaE1;

        public double EtaE2
        {
            get => _etaE2;
            set
            {
                _etaE2 = value;
                OnPropertyChanged();
            }
        }
        private double _etaE2;

        public double EtaM1
        {
            get => _etaM1;
            set
            {
                _etaM1 = value;
                OnPropertyChanged();
            }
        }
        private double _etaM1;

        public double EtaM2
        {
            get => _etaM2;
            set
            {
                _etaM2 = value;
                OnPropertyChanged();
            }
        }
        private double _etaM2;

        public double EtaS1
        {
            get => _etaS1;
            set
            {
                _etaS1 = value;
                OnPropertyChanged();
            }
        }
        private double _etaS1;

        public double EtaS2
        {
            get => _etaS2;
            set
            {
                _etaS2 = value;
                OnPropertyChanged();
            }
        }
        private double _etaS2;

        /// <summary>
        /// Filled by the accuracy routine, not the geometry routine. It is refreshed only after the
        /// geometry results are already in place.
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
        private double _fp1;

        public double Fp2
        {
            get => _fp2;
            set
            {
                _fp2 = value;
                OnPropertyChanged();
            }
        }
        private double _fp2;

        public double Fpt1
        {
            get => _fpt1;
            set
            {
                _fpt1 = value;
                OnPropertyChanged();
            }
        }
        private double _fpt1;

        public double Fpt2
        {
            get => _fpt2;
            set
            {
                _fpt2 = value;
                OnPropertyChanged();
            }
        }
        private double _fpt2;

        /// <summary>
        /// Filled by the accuracy routine. It is stored without validation.
        /// </summary>
        public double Fr1
        {
            get => _fr1;
            set
            {
                _fr1 = value;
                OnPropertyChanged();
            }
        }
        private double _fr1;

        public double Fr2
        {
            get => _fr2;
            set
            {
                _fr2 = value;
                OnPropertyChanged();
            }
        }
        private double _fr2;

        public double Fx1
        {
            get => _fx1;
            set
            {
                _fx1 = value;
                OnPropertyChanged();
            }
        }
        private double _fx1;

        public double Fx2
        {
            get => _fx2;
            set
            {
                _fx2 = value;
                OnPropertyChanged();
            }
        }
        private double _fx2;

        /// <summary>
        /// A fixed value with no setter. Every instance reports the same category.
        /// </summary>
        public BevelGearCategories GearCategory => BevelGearCategories.OtherCurvedToothBevelGear;

        public double H
        {
            get => _h;
            set 
            {
                _h = value;
                OnPropertyChanged();
            }
        }
        private double _h;

        /// <summary>
        /// Computed by the geometry routine and then passed, together with Ha2, into the accuracy
        /// routine. A change in the addendum result therefore also changes the Fpt, Fp, Fr, Xa and
        /// Xb results.
        /// </summary>
        public double Ha1
        {
            get => _ha1;
            set
            {
                _ha1 = value;
                OnPropertyChanged();
            } 
        }
        private double _ha1;

        public double Ha2
        {
            get => _ha2;
            set
            {
                _ha2 = value;
                OnPropertyChanged();
            } 
        }
        private double _ha2;

        /// <summary>
        /// With both limits infinite, every finite value passes ValidateValue. No finite number is
        /// below negative infinity or above positive infinity, and none lies within Tolerance of
        /// either.
        /// </summary>
        [ValueRange(double.NegativeInfinity, double.PositiveInfinity)]
        public double HaStar
        {
            get => _haStar;
            set
            {
                if (!ValidateValue(value))
                    return;

                _haStar = value;
                OnPropertyChanged();
            }
        }
        private double _haStar;

        public double Hf1
        {
            get => _hf1;
            set
            {
                _hf1 = value;
                OnPropertyChanged();
            } 
        }
        private double _hf1;

        public double Hf2
        {
            get => _hf2;
            set
            {
                _hf2 = value;
                OnPropertyChanged();
            } 
        }
        private double _hf2;

        /// <summary>
        /// Has the same unbounded range as HaStar. The value is read by CalculateReportParameters
        /// as the dedendum input.
        /// </summary>
        [ValueRange(double.NegativeInfinity, double.PositiveInfinity)]
        public double HfStar
        {
            get => _hfStar;
            set
            {
                if (!ValidateValue(value))
                    return;

                _hfStar = value;
                OnPropertyChanged();
            }
        }
        private double _hfStar;

        /// <summary>
        /// Passes false as a third argument, as B does. It has no finite upper limit.
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, false)]
        public double InputSpeed
        {
            get => _inputSpeed;
            set
            {
                if (!ValidateValue(value))
                    return;

                _inputSpeed = value;
                OnPropertyChanged();
            }
        }
        private double _inputSpeed;

        /// <summary>
        /// Conclusion treats zero or any negative value as a possible tip-to-root interference at
        /// this position.
        /// </summary>
        public double InterferenceE1
        {
            get => _interferenceE1;
            set
            {
                _interferenceE1 = value;
                OnPropertyChanged();
            }
        }
        private double _interferenceE1;

        public double InterferenceE2
        {
            get => _interferenceE2;
            set
            {
                _interferenceE2 = value;
                OnPropertyChanged();
            } 
        }
        private double _interferenceE2;

        public double InterferenceM1
        {
            get => _interferenceM1;
            set
            {
                _interferenceM1 = value;
                OnPropertyChanged();
            } 
        }
        private double _interferenceM1;

        public double InterferenceM2
        {
            get => _interferenceM2;
            set
            {
                _interferenceM2 = value;
                OnPropertyChanged();
            }
        }
        private double _interferenceM2;

        public double InterferenceS1
        {
            get => _interferenceS1;
            set
            {
                _interferenceS1 = value;
                OnPropertyChanged();
            }
        }
        private double _interferenceS1;

        public double InterferenceS2
        {
            get => _interferenceS2;
            set
            {
                _interferenceS2 = value;
                OnPropertyChanged();
            }
        }
        private double _interferenceS2;

        /// <summary>
        /// Conclusion treats a backlash at or below zero as a problem. Zero itself is flagged, not
        /// only negative values.
        /// </summary>
        public double JtE
        {
            get => _jtE;
            set
            {
                _jtE = value;
                OnPropertyChanged();
            }
        }
        private double _jtE;

        public double JtM
        {
            get => _jtM;
            set
            {
                _jtM = value;
                OnPropertyChanged();
            }
        }
        private double _jtM;

        public double JtS
        {
            get => _jtS;
            set
            {
                _jtS = value;
                OnPropertyChanged();
            }
        }
        private double _jtS;

        /// <summary>
        /// The third false argument makes ValidateValue apply one equality flag to this range.
        /// Negative values are always refused.
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, false)]
        public double Me
        {
            get => _me;
            set
            {
                if (!ValidateValue(value))
                    return;

                _me = value;
                OnPropertyChanged();
            }
        }
        private double _me;

        /// <summary>
        /// Negative values are refused. The value is passed to the geometry routine as minJn.
        /// </summary>
        [ValueRange(0, double.PositiveInfinity)]
        public double MinJn
        {
            get => _minJn;
            set
            {
                if (!ValidateValue(value))
                    return;

                _minJn = value;
                OnPropertyChanged();
            }
        }
        private double _minJn;

        public double MM
        {
            get => _mm;
            set
            {
                _mm = value;
                OnPropertyChanged();
            } 
        }
        private double _mm;

        public double MS
        {
            get => _ms;
            set
            {
                _ms = value;
                OnPropertyChanged();
            } 
        }
        private double _ms;

        /// <summary>
        /// Written from the last out value of the geometry routine. It is stored without
        /// validation.
        /// </summary>
        public double P1
        {
            get => _p1;
            set 
            { 
                _p1 = value;
                OnPropertyChanged();
            }
        }
        private double _p1;

        /// <summary>
        /// Passed to the accuracy routine as (int)Q. That routine therefore receives the numeric
        /// value behind each BevelGearAccuracyGrades member, and reordering or renumbering the enum
        /// changes its input.
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(BevelGearAccuracyGrades))]
        public BevelGearAccuracyGrades Q
        {
            get => _q;
            set
            {
                // Rejects integers cast to the enum that match no named member. In that case the
                // previous grade is kept.
                if (!Enum.IsDefined(typeof(BevelGearAccuracyGrades), value))
                    return;

                _q = value;
                OnPropertyChanged();
            }
        }
        private BevelGearAccuracyGrades _q;

        public double Re
        {
            get => _re;
            set
            { 
                _re = value;
                OnPropertyChanged();
            }
        }
        private double _re;

        /// <summary>
        /// Undefined enum values are ignored, keeping the previous direction.
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(ClockwiseAnticlockwise))]
        public ClockwiseAnticlockwise RotationDirection1
        {
            get => _rotationDirection1;
            set
            {
                if (!Enum.IsDefined(typeof(ClockwiseAnticlockwise), value))
                    return;

                _rotationDirection1 = value;
                OnPropertyChanged();
            }
        }
        private ClockwiseAnticlockwise _rotationDirection1;

        /// <summary>
        /// Limited to 0 through 180, subject to the attribute's equality flags. A value of 181 or
        /// -1 is dropped.
        /// </summary>
        [ValueRange(0, 180)]
        public double ShaftAngle
        {
            get => _shaftAngle;
            set
            {
                if (!ValidateValue(value))
                    return;

                _shaftAngle = value;
                OnPropertyChanged();
            }
        }
        private double _shaftAngle;

        /// <summary>
        /// Conclusion flags a tip thickness at or below zero as a gear that cannot be made at this
        /// position.
        /// </summary>
        public double SnaE1
        {
            get => _snaE1;
            set
            {
                _snaE1 = value;
                OnPropertyChanged();
            }
        }
        private double _snaE1;

        public double SnaE2
        {
            get => _snaE2;
            set
            {
                _snaE2 = value;
                OnPropertyChanged();
            }
        }
        private double _snaE2;

        public double SnaM1
        {
            get => _snaM1;
            set
            {
                _snaM1 = value;
                OnPropertyChanged();
            }
        }
        private double _snaM1;

        public double SnaM2
        {
            get => _snaM2;
            set
            {
                _snaM2 = value;
                OnPropertyChanged();
            }
        }
        private double _snaM2;

        public double SnaS1
        {
            get => _snaS1;
            set
            {
                _snaS1 = value;
                OnPropertyChanged();
            }
        }
        private double _snaS1;

        public double SnaS2
        {
            get => _snaS2;
            set
            {
                _snaS2 = value;
                OnPropertyChanged();
            }
        }
        private double _snaS2;

        public double StE1
        {
            get => _stE1;
            set
            {
                _stE1 = value;
                OnPropertyChanged();
            }
        }
        private double _stE1;

        public double StE2
        {
            get => _stE2;
            set
            {
                _stE2 = value;
                OnPropertyChanged();
            }
        }
        private double _stE2;

        public double StM1
        {
            get => _stM1;
            set
            {
                _stM1 = value;
                OnPropertyChanged();
            }
        }
        private double _stM1;

        public double StM2
        {
            get => _stM2;
            set
            {
                _stM2 = value;
                OnPropertyChanged();
            }
        }
        private double _stM2;

        /// <summary>
        /// A plain notifying property with no range check.
        /// </summary>
        public double T
        {
            get => _t;
            set
            {
                _t = value;
                OnPropertyChanged();
            }
        }
        private double _t;

        public double Theta1
        {
            get => _theta1;
            set
            {
                _theta1 = value;
                OnPropertyChanged();
            }
        }
        private double _theta1;

        public double Theta2
        {
            get => _theta2;
            set
            {
                _theta2 = value;
                OnPropertyChanged();
            }
        }
        private double _theta2;

        public double ThetaA1
        {
            get => _thetaA1;
            set
            {
                _thetaA1 = value;
                OnPropertyChanged();
            }
        }
        private double _thetaA1;

        public double ThetaA2
        {
            get => _thetaA2;
            set
            {
                _thetaA2 = value;
                OnPropertyChanged();
            }
        }
        private double _thetaA2;

        public double ThetaF1
        {
            get => _thetaF1;
            set
            {
                _thetaF1 = value;
                OnPropertyChanged();
            }
        }
        private double _thetaF1;

        public double ThetaF2
        {
            get => _thetaF2;
            set
            {
                _thetaF2 = value;
                OnPropertyChanged();
            }
        }
        private double _thetaF2;

        /// <summary>
        /// Evaluated on every read. Each read returns the current clock time, not the time the
        /// results were calculated.
        /// </summary>
        public DateTime Time => DateTime.Now;

        /// <summary>
        /// A constant string, independent of the runtime type name.
        /// </summary>
        public string TypeName => "EqualPitchBevelGearParameters";

        /// <summary>
        /// An auto-implemented property like CnStar, so it raises no PropertyChanged.
        /// </summary>
        public double U { get; set; }

        /// <summary>
        /// Conclusion flags values at or below zero as possible undercut. The separate IsInvalid
        /// test adds its own message.
        /// </summary>
        public double UndercutE1
        {
            get => _undercutE1;
            set
            {
                _undercutE1 = value;
                OnPropertyChanged();
            }
        }
        private double _undercutE1;

        public double UndercutE2
        {
            get => _undercutE2;
            set
            {
                _undercutE2 = value;
                OnPropertyChanged();
            }
        }
        private double _undercutE2;

        public double UndercutM1
        {
            get => _undercutM1;
            set
            {
                _undercutM1 = value;
                OnPropertyChanged();
            } 
        }
        private double _undercutM1;

        public double UndercutM2
        {
            get => _undercutM2;
            set
            {
                _undercutM2 = value;
                OnPropertyChanged();
            }
        }
        private double _undercutM2;

        public double UndercutS1
        {
            get => _undercutS1;
            set
            {
                _undercutS1 = value;
                OnPropertyChanged();
            }
        }
        private double _undercutS1;

        public double UndercutS2
        {
            get => _undercutS2;
            set
            {
                _undercutS2 = value;
                OnPropertyChanged();
            }
        }
        private double _undercutS2;

        /// <summary>
        /// A constant of 1, fixed for every instance.
        /// </summary>
        public int VersionNumber => 1;

        /// <summary>
        /// Accepts every finite value, because both limits are infinite. The value reaches the
        /// geometry routine as x1.
        /// </summary>
        [ValueRange(double.NegativeInfinity, double.PositiveInfinity)]
        public double X1
        {
            get => _x1;
            set
            {
                if (!ValidateValue(value))
                    return;

                _x1 = value;
                OnPropertyChanged();
            }
        }
        private double _x1;

        [ValueRange(double.NegativeInfinity, double.PositiveInfinity)]
        public double X2
        {
            get => _x2;
            set
            {
                if (!ValidateValue(value))
                    return;

                _x2 = value;
                OnPropertyChanged();
            }
        }
        private double _x2;

        /// <summary>
        /// Written from an integer returned by the accuracy routine. The cast in
        /// CalculateReportParameters does not check that integer, so a code with no matching
        /// XaOptions member is stopped here and Xa1 keeps its previous value.
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(XaOptions))]
        public XaOptions Xa1
        {
            get => _xa1;
            set { 
                if (!Enum.IsDefined(typeof(XaOptions), value))
                    return;

                _xa1 = value;
                OnPropertyChanged();
            }
        }
        private XaOptions _xa1;

        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(XaOptions))]
        public XaOptions Xa2
        {
            get => _xa2;
            set
            { 
                if (!Enum.IsDefined(typeof(XaOptions), value))
                    return;

                _xa2 = value;
                OnPropertyChanged();
            }
        }
        private XaOptions _xa2;

        /// <summary>
        /// Filled the same way as Xa1, from int_XB1, with the same Enum.IsDefined filter.
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(XbOptions))]
        public XbOptions Xb1
        {
            get => _xb1;
            set
            {
                if (!Enum.IsDefined(typeof(XbOptions), value))
                    return;

                _xb1 = value;
                OnPropertyChanged();
            }
        }
        private XbOptions _xb1;

        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(XbOptions))]
        public XbOptions Xb2
        {
            get => _xb2;
            set
            {
                if (!Enum.IsDefined(typeof(XbOptions), value))
                    return;

                _xb2 = value;
                OnPropertyChanged();
            }
        }
        private XbOptions _xb2;

        /// <summary>
        /// Accepts every finite value. The value reaches the geometry routine as xt1.
        /// </summary>
        [ValueRange(double.NegativeInfinity, double.PositiveInfinity)]
        public double Xt1
        {
            get => _xt1;
            set
            {
                if (!ValidateValue(value))
                    return;

                _xt1 = value;
                OnPropertyChanged();
            }
        }
        private double _xt1;

        [ValueRange(double.NegativeInfinity, double.PositiveInfinity)]
        public double Xt2
        {
            get => _xt2;
            set
            {
                if (!ValidateValue(value))
                    return;

                _xt2 = value;
                OnPropertyChanged();
            }
        }
        private double _xt2;

        /// <summary>
        /// The int is widened to double for ValidateValue and checked against 1 to int.MaxValue.
        /// Zero or negative tooth counts are refused and the previous count stays.
        /// </summary>
        [ValueRange(1, int.MaxValue)]
        public int Z1
        {
            get => _z1;
            set
            {
                if (!ValidateValue(value))
                    return;

                _z1 = value;
                OnPropertyChanged();
            }
        }
        private int _z1;

        [ValueRange(1, int.MaxValue)]
        public int Z2
        {
            get => _z2;
            set
            {
                if (!ValidateValue(value))
                    return;

                _z2 = value;
                OnPropertyChanged();
            }
        }
        private int _z2;

        #endregion

        /// <summary>
        /// Use certain methods to check if the value is valid
        /// </summary>
        /// <param name="value">The new value of the property</param>
        /// <param name="propertyName">The name of the property</param>
        /// <returns>Whether the new value is valid</returns>
        private static bool ValidateValue(double value, [CallerMemberName] string propertyName = null)
        {
            // CallerMemberName fills this automatically, so null arrives only if a caller passes
            // it explicitly. A null name is treated as invalid.
            if (propertyName == null)
                return false;

            // FirstOrDefault scans the static list by name, so every validated property pays a
            // short linear search before any reflection.
            var desc = PropertyValueDescriptions.FirstOrDefault(x => x.Name == propertyName);
            if (desc == null)
            {
                // GetProperty with only a name finds public properties. If no property matches,
                // the value is refused rather than accepted.
                var property = typeof(EqualPitchBevelGearParameters).GetProperty(propertyName);
                if (property == null)
                    return false;

                // A property without ValueRangeAttribute yields null here. That gives null limits
                // and both equality flags true, so every value for it passes.
                var value1 = property.GetCustomAttribute<ValueRangeAttribute>();

                desc = new PropertyValueDescription
                {
                    Name = propertyName,
                    Minimum = value1?.Minimum,
                    Maximum = value1?.Maximum,
                    CanBeEqualToMinimum = value1?.CanBeEqualToMinimum ?? true,
                    CanBeEqualToMaximum = value1?.CanBeEqualToMaximum ?? true
                };

                // Caching the description means a later change to the attribute is not seen until
                // the process restarts, since the list is static.
                PropertyValueDescriptions.Add(desc);
            }

            // Worked example with AlphaN's limits of 0 and 90: 95 fails the Maximum test, -1 fails
            // the Minimum test, and 45 passes both.
            if (desc.Minimum != null)
            {
                if (value < desc.Minimum)
                    return false;

                // Equality is tested with ConstantValues.Tolerance rather than ==. When equality
                // with the minimum is excluded, a value nearer to the minimum than Tolerance is
                // refused as well.
                if (!desc.CanBeEqualToMinimum && Math.Abs(value - desc.Minimum.Value) < ConstantValues.Tolerance)
                    return false;
            }

            if (desc.Maximum != null)
            {
                if (value > desc.Maximum)
                    return false;

                // Mirrors the minimum rule: when equality with the maximum is excluded, a value
                // within Tolerance of the maximum is refused.
                if (!desc.CanBeEqualToMaximum && Math.Abs(value - desc.Maximum.Value) < ConstantValues.Tolerance)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Raised by nearly every setter, including each assignment made inside
        /// CalculateReportParameters, so one recalculation produces many events.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        [global::Ixritra.Client.Properties.NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // CallerMemberName lets each setter report its own property name without passing a
            // string. With no subscribers, as during construction, the null-conditional call does
            // nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public EqualPitchBevelGearParameters()
        {
            // Direction1's setter already sets Direction2 to Right. The next line assigns the same
            // value again.
            Direction1 = LeftRight.Left;
            Direction2 = LeftRight.Right;
            // These enum defaults pass through the Enum.IsDefined checks in their setters.
            Q = BevelGearAccuracyGrades.Q9;
            RotationDirection1 = ClockwiseAnticlockwise.Clockwise;

            // Defaults go through the validating setters, so each must fall inside its range or
            // the field keeps its zero default. For example, Z1 = 13 and Z2 = 53 pass the 1 to
            // int.MaxValue check.
            HaStar = 1;
            HfStar = 1.2;
            Me = 2;
            Z1 = 13;
            Z2 = 53;
            ShaftAngle = 90;
            MinJn = 0.3;
            Beta = 35;
            AlphaN = 20;
            InputSpeed = 1000;
            B = 16.4;
            X1 = 0.38;
            Xt1 = 0.1;
            // Runs last because it reads the inputs set above. Called earlier, it would compute
            // from zero-valued fields.
            CalculateReportParameters();
        }

        public void CalculateReportParameters()
        {
            // Copies the inputs into locals once, so both Algorithm calls see the same values even
            // though the result assignments below raise events.
            double hastar = HaStar;
            double hfstar = HfStar;
            double me = Me;
            int z1 = Z1;
            int z2 = Z2;
            double shaftAngle = ShaftAngle;
            double minJn = MinJn;
            double beta = Beta;
            double alphaN = AlphaN;
            double b = B;
            double x1 = X1;
            double xt1 = Xt1;

            // The geometry routine returns dozens of results through out parameters, and two of
            // them are discarded with _. Every out parameter is a double, so the argument order
            // must match the routine's signature exactly; a swap would still compile.
            Algorithm.EqualPitchBevelGearGeometryChecking(z1, z2, shaftAngle, me, alphaN, beta, b, x1, xt1, hastar, hfstar, minJn,
                out double mm, out double ms, out double re, out double de1, out double de2, out double dae1, out double dae2, out double ste1, out double ste2, out _, out double stM1, out double stM2,
                out double ds1, out double ds2, out double dfs1, out double dfs2, out _, out double h, out double ha1, out double ha2, out double hf1, out double hf2, out double theta1, out double theta2, out double thetaA1,
                out double thetaA2, out double thetaF1, out double thetaF2, out double undercutE1, out double undercutE2, out double undercutM1, out double undercutM2, out double undercutS1, out double undercutS2,
                out double snaE1, out double snaE2, out double snaM1, out double snaM2, out double snaS1, out double snaS2, out double epsilonAlphaE, out double epsilonAlphaM, out double epsilonAlphaS, out double etaE1,
                out double etaE2, out double etaM1, out double etaM2, out double etaS1, out double etaS2, out double jte, out double jtM, out double jtS, out double cnE1, out double cnE2, out double cnM1, out double cnM2,
                out double cnS1, out double cnS2, out double interferenceE1, out double interferenceE2, out double interferenceM1, out double interferenceM2, out double interferenceS1, out double interferenceS2, out double p1);

            // Each assignment raises its own PropertyChanged. Listeners may therefore observe a
            // partly updated set of results between events.
            P1 = p1; MM = mm; MS = ms; Re = re; DE1 = de1; DE2 = de2; DaE1 = dae1; DaE2 = dae2; StE1 = ste1; StE2 = ste2; StM1 = stM1; StM2 = stM2;
            DS1 = ds1; DS2 = ds2; DfS1 = dfs1; DfS2 = dfs2; H = h; Ha1 = ha1; Ha2 = ha2; Hf1 = hf1; Hf2 = hf2; Theta1 = theta1; Theta2 = theta2;
            ThetaA1 = thetaA1; ThetaA2 = thetaA2; ThetaF1 = thetaF1; ThetaF2 = thetaF2; UndercutE1 = undercutE1; UndercutE2 = undercutE2; UndercutM1 = undercutM1; UndercutM2 = undercutM2; UndercutS1 = undercutS1; UndercutS2 = undercutS2;
            SnaE1 = snaE1; SnaE1 = snaE1; SnaE2 = snaE2; SnaM1 = snaM1; SnaM2 = snaM2; SnaS1 = snaS1; SnaS2 = snaS2;
            EpsilonAlphaE = epsilonAlphaE; EpsilonAlphaM = epsilonAlphaM; EpsilonAlphaS = epsilonAlphaS;
            EtaE1 = etaE1; EtaE1 = etaE1; EtaE2 = etaE2; EtaM1 = etaM1; EtaM2 = etaM2; EtaS1 = etaS1; EtaS2 = etaS2;
            JtE = jte; JtM = jtM; JtS = jtS;

            CnE1 = cnE1; CnE2 = cnE2; CnM1 = cnM1; CnM2 = cnM2; CnS1 = cnS1; CnS2 = cnS2;
            InterferenceE1 = interferenceE1; InterferenceE2 = interferenceE2; InterferenceM1 = interferenceM1; InterferenceM2 = interferenceM2; InterferenceS1 = interferenceS1; InterferenceS2 = interferenceS2;

            // Beta is read again rather than reusing beta. No code between the two reads assigns
            // Beta, so both hold the same value.
            double beta1 = Beta;

            // Depends on ha1 and ha2 from the geometry call, so it must run after that call. The
            // grade is passed as its integer value.
            Algorithm.CalculateBevelGearAccuracyParameters((int)Q, z1, z2, beta1, me, shaftAngle, b, ha1, ha2, out double fpt1, out double fpt2, out double fp1, out double fp2,
                out double fr1, out double fr2, out int int_XB1, out int int_XB2, out int int_XA1, out int int_XA2);

            Fpt1 = fpt1; Fpt2 = fpt2; Fp1 = fp1; Fp2 = fp2; Fr1 = fr1; Fr2 = fr2;
            // Casting an int to an enum never fails in C#. The Xa and Xb setters' Enum.IsDefined
            // checks are what filter unknown codes.
            Xa1 = (XaOptions)int_XA1; Xa2 = (XaOptions)int_XA2; Xb1 = (XbOptions)int_XB1; Xb2 = (XbOptions)int_XB2;

            // Conclusion
            Conclusion = null;
            // Conclusion starts as null, and += on a null string concatenates as if it were empty,
            // so the first message becomes the whole text. checking is set to 1 whenever a message
            // is appended, and at the end it decides whether the no-problem message is used.
            int checking = 0;

            // Undercut
            if (undercutE1 <= 0)
            {
                // Every check runs, with no early exit, so the text lists each problem found in a
                // fixed order: large end, midpoint, then small end. Each position covers undercut,
                // tip thickness, contact ratio, sliding ratio, backlash, clearance and
                // interference.
                Conclusion += "主动轮大端存在根切的可能。请查看表中根切值数值，根切值小于0越多根切越严重。轻微根切是可以接受的。\n";
                checking = 1;
            }
            // The threshold test and the IsInvalid test are independent ifs, not else-if. One
            // value can add two messages when both conditions hold.
            if (undercutE1.IsInvalid())
            {
                Conclusion += "主动轮大端根切安全量没有数值，请核对齿轮参数。\n";
                checking = 1;
            }
            if (undercutE2 <= 0)
            {
                Conclusion += "被动轮大端存在根切的可能。请查看表中根切值数值，根切值小于0越多根切越严重。轻微根切是可以接受的。\n";
                checking = 1;
            }
            if (undercutE2.IsInvalid())
            {
                Conclusion += "被动轮大端根切安全量没有数值，请核对齿轮参数。\n";
                checking = 1;
            }

            // Snath
            if (snaE1 <= 0)
            {
                // A tip thickness of exactly 0 is flagged as well as negative values.
                Conclusion += "主动轮大端的齿顶厚<=0。该齿轮现实中无法加工得到。请减小齿顶圆或者增加齿厚来解决该问题。\n";
                checking = 1;
            }
            if (snaE1.IsInvalid())
            {
                Conclusion += "主动轮大端的齿顶厚没有数值，请核对齿轮参数。\n";
                checking = 1;
            }
            if (snaE2 <= 0)
            {
                Conclusion += "被动轮大端的齿顶厚<=0。该齿轮现实中无法加工得到。请减小齿顶圆或者增加齿厚来解决该问题。\n";
                checking = 1;
            }
            if (snaE2.IsInvalid())
            {
                Conclusion += "被动轮大端的齿顶厚没有数值，请核对齿轮参数。\n";
                checking = 1;
            }

            // Contact ratio
            if (epsilonAlphaE < 1)
            {
                // 0.99 adds this message, while 1.0 does not.
                Conclusion += "该组齿轮大端的齿形方向重合度小于1，会存在噪音偏大，易磨损的问题。\n";
                checking = 1;
            }
            if (epsilonAlphaE.IsInvalid())
            {
                Conclusion += "该组齿轮大端的齿形方向重合度没有数值，请核对齿轮参数。\n";
                checking = 1;
            }

            // Slide ratio
            if (etaE1 > 5 || etaE1 < 0)
            {
                // Worked example of the window test: etaE1 = 5 passes, 5.2 fails, and -0.1 fails.
                Conclusion += "主动轮大端最大滑动率超过5或者小于0，如果您的齿轮副为高速齿轮将会有发热及磨损问题。\n";
                checking = 1;
            }
            if (etaE1.IsInvalid())
            {
                Conclusion += "主动轮大端滑动率没有数值，请核对齿轮参数。\n";
                checking = 1;
            }
            if (etaE2 > 5 || etaE2 < 0)
            {
                Conclusion += "被动轮大端最大滑动率超过5或者小于0，如果您的齿轮副为高速齿轮将会有发热及磨损问题。\n";
                checking = 1;
            }
            if (etaE2.IsInvalid())
            {
                Conclusion += "被动轮大端滑动率没有数值，请核对齿轮参数。\n";
                checking = 1;
            }

            // Backlash
            if (jte <= 0)
            {
                // Zero backlash counts as a problem, as negative backlash does.
                Conclusion += "该组齿轮大端侧隙小于等于0，会有难以装配或者无法装配的问题。无法正常运转，或者发热量巨大。\n";
                checking = 1;
            }
            if (jte.IsInvalid())
            {
                Conclusion += "该组齿轮大端侧隙没有数值，请核对齿轮参数。\n";
                checking = 1;
            }

            // Clearance
            if (cnE1 <= 0.03 || cnE2 <= 0.03)
            {
                // Produces one combined message for both gears. For example, cnE1 = 0.05 with cnE2
                // = 0.03 still triggers it, because the second value is at the limit.
                Conclusion += "齿轮副大端顶隙过小，可能无法正常装配，或者产生异常冲击。\n";
                checking = 1;
            }
            // Invalid clearance values get a separate message for each gear, unlike the combined
            // threshold message above.
            if (cnE1.IsInvalid())
            {
                Conclusion += "主动轮大端顶隙没有数值，请核对齿轮参数。\n";
                checking = 1;
            }
            if (cnE2.IsInvalid())
            {
                Conclusion += "被动轮大端顶隙没有数值，请核对齿轮参数。\n";
                checking = 1;
            }

            // Interference
            if (interferenceE1 <= 0)
            {
                // Zero margin is flagged as possible interference, as a negative margin is.
                Conclusion += "大端处主动轮齿顶存在与被动轮齿根干涉的可能性，请修改齿轮参数规避。\n";
                checking = 1;
            }
            if (interferenceE1.IsInvalid())
            {
                Conclusion += "大端处主动轮的干涉安全余量没有数值，请核对齿轮参数。\n";
                checking = 1;
            }
            if (interferenceE2 <= 0)
            {
                Conclusion += "大端处被动轮的齿顶存在与主动轮齿根干涉的可能性，请修改齿轮参数规避。\n";
                checking = 1;
            }
            if (interferenceE2.IsInvalid())
            {
                Conclusion += "大端处被动轮的干涉安全余量没有数值，请核对齿轮参数。\n";
                checking = 1;
            }

            // Undercut
            if (undercutM1 <= 0)
            {
                // The midpoint group repeats the large-end checks, using the M results and the
                // same thresholds.
                Conclusion += "主动轮中点存在根切的可能。请查看表中根切值数值，根切值小于0越多根切越严重。轻微根切是可以接受的。\n";
                checking = 1;
            }
            if (undercutM1.IsInvalid())
            {
                Conclusion += "主动轮中点根切安全量没有数值，请核对齿轮参数。\n";
                checking = 1;
            }
            if (undercutM2 <= 0)
            {
                Conclusion += "被动轮中点存在根切的可能。请查看表中根切值数值，根切值小于0越多根切越严重。轻微根切是可以接受的。\n";
                checking = 1;
            }
            if (undercutM2.IsInvalid())
            {
                Conclusion += "被动轮中点根切安全量没有数值，请核对齿轮参数。\n";
                checking = 1;
            }

            // Snath
            if (snaM1 <= 0)
            {
                Conclusion += "主动轮中点的齿顶厚<=0。该齿轮现实中无法加工得到。请减小齿顶圆或者增加齿厚来解决该问题。\n";
                checking = 1;
            }
            if (snaM1.IsInvalid())
            {
                Conclusion += "主动轮中点的齿顶厚没有数值，请核对齿轮参数。\n";
                checking = 1;
            }
            if (snaM2 <= 0)
            {
                Conclusion += "被动轮中点的齿顶厚<=0。该齿轮现实中无法加工得到。请减小齿顶圆或者增加齿厚来解决该问题。\n";
                checking = 1;
            }
            if (snaM2.IsInvalid())
            {
                Conclusion += "被动轮中点的齿顶厚没有数值，请核对齿轮参数。\n";
                checking = 1;
            }

            // Contact ratio
            if (epsilonAlphaM < 1)
            {
                // Uses the same threshold of 1 as the large-end contact ratio.
                Conclusion += "该组齿轮中点的齿形方向重合度小于1，会存在噪音偏大，易磨损的问题。\n";
                checking = 1;
            }
            if (epsilonAlphaM.IsInvalid())
            {
                Conclusion += "该组齿轮中点的齿形方向重合度没有数值，请核对齿轮参数。\n";
                checking = 1;
            }

            // Slide ratio
            if (etaM1 > 5 || etaM1 < 0)
            {
                Conclusion += "主动轮中点最大滑动率超过5或者小于0，如果您的齿轮副为高速齿轮将会有发热及磨损问题。\n";
                checking = 1;
            }
            if (etaM1.IsInvalid())
            {
                Conclusion += "主动轮中点滑动率没有数值，请核对齿轮参数。\n";
                checking = 1;
            }
            if (etaM2 > 5 || etaM2 < 0)
            {
                Conclusion += "被动轮中点最大滑动率超过5或者小于0，如果您的齿轮副为高速齿轮将会有发热及磨损问题。\n";
                checking = 1;
            }
            if (etaM2.IsInvalid())
            {
                Conclusion += "被动轮中点滑动率没有数值，请核对齿轮参数。\n";
                checking = 1;
            }

            // Backlash
            if (jtM <= 0)
            {
                Conclusion += "该组齿轮中点侧隙小于等于0，会有难以装配或者无法装配的问题。无法正常运转，或者发热量巨大。\n";
                checking = 1;
            }
            if (jtM.IsInvalid())
            {
                Conclusion += "该组齿轮中点侧隙没有数值，请核对齿轮参数。\n";
                checking = 1;
            }

            // Clearance
            if (cnM1 <= 0.03 || cnM2 <= 0.03)
            {
                // Uses the same combined 0.03 rule as the large end, applied to cnM1 and cnM2.
                Conclusion += "齿轮副中点顶隙过小，可能无法正常装配，或者产生异常冲击。\n";
                checking = 1;
            }
            if (cnM1.IsInvalid())
            {
                Conclusion += "主动轮中点顶隙没有数值，请核对齿轮参数。\n";
                checking = 1;
            }
            if (cnM2.IsInvalid())
            {
                Conclusion += "被动轮中点顶隙没有数值，请核对齿轮参数。\n";
                checking = 1;
            }

            // Interference
            if (interferenceM1 <= 0)
            {
                Conclusion += "中点处主动轮齿顶存在与被动轮齿根干涉的可能性，请修改齿轮参数规避。\n";
                checking = 1;
            }
            if (interferenceM1.IsInvalid())
            {
                Conclusion += "中点处主动轮的干涉安全余量没有数值，请核对齿轮参数。\n";
                checking = 1;
            }
            if (interferenceM2 <= 0)
            {
                Conclusion += "中点处被动轮的齿顶存在与主动轮齿根干涉的可能性，请修改齿轮参数规避。\n";
                checking = 1;
            }
            if (interferenceM2.IsInvalid())
            {
                Conclusion += "中点处被动轮的干涉安全余量没有数值，请核对齿轮参数。\n";
                checking = 1;
            }

            // Undercut
            if (undercutS1 <= 0)
            {
                // The small-end group repeats the same checks and thresholds, using the S results.
                Conclusion += "主动轮小端存在根切的可能。请查看表中根切值数值，根切值小于0越多根切越严重。轻微根切是可以接受的。\n";
                checking = 1;
            }
            if (undercutS1.IsInvalid())
            {
                Conclusion += "主动轮小端根切安全量没有数值，请核对齿轮参数。\n";
                checking = 1;
            }
            if (undercutS2 <= 0)
            {
                Conclusion += "被动轮小端存在根切的可能。请查看表中根切值数值，根切值小于0越多根切越严重。轻微根切是可以接受的。\n";
                checking = 1;
            }
            if (undercutS2.IsInvalid())
            {
                Conclusion += "被动轮小端根切安全量没有数值，请核对齿轮参数。\n";
                checking = 1;
            }

            // Snath
            if (snaS1 <= 0)
            {
                Conclusion += "主动轮小端的齿顶厚<=0。该齿轮现实中无法加工得到。请减小齿顶圆或者增加齿厚来解决该问题。\n";
                checking = 1;
            }
            if (snaS1.IsInvalid())
            {
                Conclusion += "主动轮小端的齿顶厚没有数值，请核对齿轮参数。\n";
                checking = 1;
            }
            if (snaS2 <= 0)
            {
                Conclusion += "被动轮小端的齿顶厚<=0。该齿轮现实中无法加工得到。请减小齿顶圆或者增加齿厚来解决该问题。\n";
                checking = 1;
            }
            if (snaS2.IsInvalid())
            {
                Conclusion += "被动轮小端的齿顶厚没有数值，请核对齿轮参数。\n";
                checking = 1;
            }

            // Contact ratio
            if (epsilonAlphaS < 1)
            {
                Conclusion += "该组齿轮小端的齿形方向重合度小于1，会存在噪音偏大，易磨损的问题。\n";
                checking = 1;
            }
            if (epsilonAlphaS.IsInvalid())
            {
                Conclusion += "该组齿轮小端的齿形方向重合度没有数值，请核对齿轮参数。\n";
                checking = 1;
            }

            // Slide ratio
            if (etaS1 > 5 || etaS1 < 0)
            {
                Conclusion += "主动轮小端最大滑动率超过5或者小于0，如果您的齿轮副为高速齿轮将会有发热及磨损问题。\n";
                checking = 1;
            }
            if (etaS1.IsInvalid())
            {
                Conclusion += "主动轮小端滑动率没有数值，请核对齿轮参数。\n";
                checking = 1;
            }
            if (etaS2 > 5 || etaS2 < 0)
            {
                Conclusion += "被动轮小端最大滑动率超过5或者小于0，如果您的齿轮副为高速齿轮将会有发热及磨损问题。\n";
                checking = 1;
            }
            if (etaS2.IsInvalid())
            {
                Conclusion += "被动轮小端滑动率没有数值，请核对齿轮参数。\n";
                checking = 1;
            }

            // Backlash
            if (jtS <= 0)
            {
                Conclusion += "该组齿轮小端侧隙小于等于0，会有难以装配或者无法装配的问题。无法正常运转，或者发热量巨大。\n";
                checking = 1;
            }
            if (jtS.IsInvalid())
            {
                Conclusion += "该组齿轮小端侧隙没有数值，请核对齿轮参数。\n";
                checking = 1;
            }

            // Clearance
            if (cnS1 <= 0.03 || cnS2 <= 0.03)
            {
                // Uses the same combined 0.03 rule, applied to cnS1 and cnS2.
                Conclusion += "齿轮副小端顶隙过小，可能无法正常装配，或者产生异常冲击。\n";
                checking = 1;
            }
            if (cnS1.IsInvalid())
            {
                Conclusion += "主动轮小端顶隙没有数值，请核对齿轮参数。\n";
                checking = 1;
            }
            if (cnS2.IsInvalid())
            {
                Conclusion += "被动轮小端顶隙没有数值，请核对齿轮参数。\n";
                checking = 1;
            }

            // Interference
            if (interferenceS1 <= 0)
            {
                Conclusion += "小端处主动轮齿顶存在与被动轮齿根干涉的可能性，请修改齿轮参数规避。\n";
                checking = 1;
            }
            if (interferenceS1.IsInvalid())
            {
                Conclusion += "小端处主动轮的干涉安全余量没有数值，请核对齿轮参数。\n";
                checking = 1;
            }
            if (interferenceS2 <= 0)
            {
                Conclusion += "小端处被动轮的齿顶存在与主动轮齿根干涉的可能性，请修改齿轮参数规避。\n";
                checking = 1;
            }
            if (interferenceS2.IsInvalid())
            {
                Conclusion += "小端处被动轮的干涉安全余量没有数值，请核对齿轮参数。\n";
                checking = 1;
            }

            // checking is still 0 only if no check appended text. Conclusion is then still null
            // and is replaced by the single no-problem message.
            if (checking == 0)
            {
                Conclusion = "齿轮参数几何校核未发现问题点。";
            }
        }
    }
}
