/*
 * Holds the input and result values for a ZA worm paired with a helical gear. Most values are
 * properties whose setters store them in a private field and raise PropertyChanged. A few
 * properties carry a ValueRange attribute. Their setters first ask ValidateValue, which reads and
 * caches that range, and they silently keep the old value when the new one falls outside it. The
 * constructor fills every property with a default and then calls CalculateReportParameters. That
 * method reads inputs such as Z1, Z2, Mn, AlphaN, Beta, the diameters, APrime, N1 and D1Prime,
 * passes them to two Algorithm routines, and writes the returned values back through their
 * setters.
 */
using Ixritra.Client.Global.Attributes;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Ixritra.Client.Global.Models
{
    /// <summary>
    /// Change notification fires on every accepted set, even when the new value equals the old one,
    /// so bound listeners can see repeated events for the same value.
    /// </summary>
    public class ZaWormWithHelicalGearParameters : IParameters, IReport, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the properties below. The shown code writes them only from property
        /// setters, so every change passes through OnPropertyChanged and, for ranged properties,
        /// through ValidateValue first.
        /// </summary>
        private double _alphaN;
        private double _aPrime;
        private double _alphaX;
        private double _b1;
        private double _b2;
        private double _beta;
        private double _cn1;
        private double _cnStar1;
        private double _cnStar2;
        private double _d1;
        private double _d1Prime;
        private double _d2;
        private double _da1;
        private double _da2;
        private double _df1;
        private double _df2;
        private double _dp1;
        private double _dp2;
        private double _drivenEfficiency;
        private double _drivingEfficiency;
        private double _epsilonA;
        private double _fa2;
        private double _fb2;
        /// <summary>
        /// _ff1, _fhL1, _fpx1 and _fr1 are nullable, so their properties can carry null as well as
        /// a number; the constructor sets all four to numbers.
        /// </summary>
        private double? _ff1;
        private double _ffa2;
        private double? _fhL1;
        private double _fp2;
        private double _fpt2;
        private double? _fpx1;
        private double? _fr1;
        private double _fr2;
        private double _gama;
        private double _gamaPrime;
        private double _h1;
        private double _h2;
        private double _ha1;
        private double _ha2;
        private double _haStar1;
        private double _hf1;
        private double _hf2;
        private double _hfStar1;
        private double _interference;
        private double _jnStar;
        private double _jt;
        private int _k2;
        private double _m1;
        private double _m2;
        private double _mn;
        private double _mx;
        private double _n1;
        private double _q1;
        private WormAccuracyGrades _qualityGrade1;
        private CylindricalGearAccuracyGrades _qualityGrade2;
        private double _sa1;
        private double _sa2;
        private double _sc1;
        private bool _selfLocking;
        private double _sn2;
        private double _st2;
        private double _sx1;
        private double _sx1Real;
        private double _u;
        private double _vs;
        private double _vsPrime;
        private double _wk2;
        private double _x1;
        private double _x2;
        private int _z1;
        private int _z2;
        private double _hfStar2;
        private double _haStar2;
        private double _betaOffset;
        private double _cn2;
        private double _rf2;
        private LeftRight _direction;

        /// <summary>
        /// Range descriptions cached by property name and shared by all instances because the list
        /// is static. ValidateValue adds one entry the first time a property is validated, so
        /// reflection runs once per name rather than on every set; lookups are a linear
        /// FirstOrDefault scan.
        /// </summary>
        private static readonly List<PropertyValueDescription> PropertyValueDescriptions = new List<PropertyValueDescription>();

        /// <summary>
        /// 验证值是否在属性特性定义的范围内
        /// </summary>
        /// <param name="value">要验证的值</param>
        /// <param name="propertyName">属性名</param>
        /// <returns>值是否在范围内</returns>
        private static bool ValidateValue(double value, [CallerMemberName] string? propertyName = null)
        {
            // CallerMemberName fills propertyName with the calling setter's property name; an
            // explicit null is treated as invalid, so that setter refuses the value.
            if (propertyName == null) return false;

            var description = PropertyValueDescriptions.FirstOrDefault(x => x.Name == propertyName);
            if (description == null)
            {
                var property = typeof(ZaWormWithHelicalGearParameters).GetProperty(propertyName);
                // A name that is not a public property of this class returns false, which makes
                // the caller reject the value, and nothing is cached for it.
                if (property == null) return false;

                // A property without a ValueRange attribute still gets a cached entry, with null
                // bounds and both ends inclusive, so every later value for it passes.
                var rangeAttr = property.GetCustomAttribute<ValueRangeAttribute>();
                description = new PropertyValueDescription
                {
                    Name = propertyName,
                    Minimum = rangeAttr?.Minimum,
                    Maximum = rangeAttr?.Maximum,
                    CanBeEqualToMinimum = rangeAttr?.CanBeEqualToMinimum ?? true,
                    CanBeEqualToMaximum = rangeAttr?.CanBeEqualToMaximum ?? true
                };

                PropertyValueDescriptions.Add(description);
            }

            // Lower bound: a value below Minimum fails outright, and when the minimum is exclusive
            // a value within ConstantValues.Tolerance of it also fails. For APrime, declared with
            // an exclusive 0 and an inclusive infinity, 0 is rejected and 16.6 passes.
            if (description.Minimum.HasValue)
            {
                if (value < description.Minimum.Value) return false;
                if (!description.CanBeEqualToMinimum && Math.Abs(value - description.Minimum.Value) < ConstantValues.Tolerance) return false;
            }

            // The upper bound works the same way. An infinite Maximum, as on APrime, is never
            // exceeded by a finite value, and because that end is inclusive the tolerance test is
            // skipped.
            if (description.Maximum.HasValue)
            {
                if (value > description.Maximum.Value) return false;
                if (!description.CanBeEqualToMaximum && Math.Abs(value - description.Maximum.Value) < ConstantValues.Tolerance) return false;
            }

            return true;
        }
    /// <summary>
    /// Defaults go through the setters, so each assignment raises PropertyChanged and the ranged
    /// ones pass through ValidateValue. A default that failed its range would leave the field at
    /// zero, but every ranged default shown lies inside its range; for example Z1 = 1 meets the
    /// inclusive 1 to 90.
    /// </summary>
    public ZaWormWithHelicalGearParameters()
        {
            AlphaN = 20;
            APrime = 16.6;
            AlphaX = 20.28;
            B1 = 13.427;
            B2 = 6.265;
            Beta = 9.97;
            Cn1 = 0.25;
            CnStar1 = 0.25;
            CnStar2 = 0.25;
            D1 = 5.788;
            D1Prime = 5.795;
            D2 = 27.405;
            Da1 = 7.788;
            Da2 = 29.405;
            Df1 = 3.288;
            Df2 = 24.905;
            Dp1 = 1.7;
            Dp2 = 1.7;
            DrivenEfficiency = 0.7712;
            DrivingEfficiency= 0.8117;
            EpsilonA = 1.76;
            Fa2 = 21;
            Fb2 = 25;
            Ff1 = 32;
            Ffa2 = 16;
            FhL1 = 0;
            Fp2 = 57;
            Fpt2 = 20;
            Fpx1 = 20;
            Fr1 = 28;
            Fr2 = 46;
            Gama = 9.97;
            GamaPrime = 9.91;
            H1 = 2.25;
            H2 = 2.25;
            Ha1 = 1;
            Ha2 = 1;
            HaStar1 = 1;
            Hf1 = 1.25;
            Hf2 = 1.25;
            HfStar1 = 1.25;
            Interference = 0.65;
            JnStar = 0.07;
            Jt = 0.07;
            K2 = 4;
            M1 = 7.9551;
            M2 = 0;
            Mn = 1;
            Mx = 1.015;
            N1 = 5000;
            Q1 = 5.689;
            QualityGrade1 = WormAccuracyGrades.Q10;
            QualityGrade2 = CylindricalGearAccuracyGrades.Q9;
            Sa1 = 0.7853;
            Sa2 = 0.75;
            Sc1 = 0.7404;
            SelfLocking = false;
            Sn2 = 1.594;
            St2 = 1.594;
            Sx1 = 1.5944;
            Sx1Real = 1.5244;
            U = 27;
            Vs = 1.54;
            VsPrime = 1.54;
            Wk2 = 10.7274;
            X1 = 0;
            X1 = 0;
            Z1 = 1;
            Z2 = 27;
            HfStar2 = 1.25;
            HaStar2 = 1;
            BetaOffset = 0;
            Cn2 = 0.25;
            // Mn must already be set here: with Mn = 1, Rf2 becomes 0.38. This is a one-time
            // assignment, so later changes to Mn leave Rf2 unchanged.
            Rf2 = 0.38 * Mn;
            Direction = LeftRight.Right;

            // Runs last, because it reads the inputs assigned above. It replaces the defaults just
            // given to EpsilonA, Interference, Cn1, Cn2, Jt, Vs, VsPrime, DrivingEfficiency and
            // DrivenEfficiency.
            CalculateReportParameters();
        }

        /// <summary>
        /// Raised by OnPropertyChanged after each accepted set; a value rejected by ValidateValue
        /// raises nothing.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;


        /// <summary>
        /// Accepts 0 through 90 with both ends included. CalculateReportParameters treats the value
        /// as degrees and converts it to radians.
        /// </summary>
        [ValueRange(0, 90, true, true)]
        public double AlphaN
        {
            get => _alphaN;
            set
            {
                // An out-of-range value is dropped with no exception and no notification, so the
                // old value stays; a caller can only detect the rejection by reading the property
                // back.
                if (!ValidateValue(value))
                    return;
                _alphaN = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Must be strictly greater than zero. Zero and values within tolerance of zero are
        /// rejected, and there is no upper bound.
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, false, true)]
        public double APrime
        {
            get => _aPrime;
            set
            {
                if (!ValidateValue(value))
                    return;
                _aPrime = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Setters without a ValueRange attribute skip ValidateValue and store any value, including
        /// negatives and NaN.
        /// </summary>
        public double AlphaX
        {
            get => _alphaX;
            set
            {
                _alphaX = value;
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

        /// <summary>
        /// Read by CalculateReportParameters as degrees and given, in radians, to both Algorithm
        /// calls; the default 9.97 becomes about 0.174 rad.
        /// </summary>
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
        /// Written by CalculateReportParameters from the geometric check, as is Cn2, so any value
        /// set here is replaced the next time that method runs.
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
        /// Strictly positive; passed to both the geometric check and the efficiency calculation.
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, false, true)]
        public double D1
        {
            get => _d1;
            set
            {
                if (!ValidateValue(value))
                    return;
                _d1 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Passed only to the efficiency calculation, not to the geometric check.
        /// </summary>
        public double D1Prime
        {
            get => _d1Prime;
            set
            {
                _d1Prime = value;
                OnPropertyChanged();
            }
        }

        public double D2
        {
            get => _d2;
            set
            {
                _d2 = value;
                OnPropertyChanged();
            }
        }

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
        /// Written by CalculateReportParameters from the efficiency calculation, together with
        /// DrivingEfficiency, Vs and VsPrime.
        /// </summary>
        public double DrivenEfficiency
        {
            get => _drivenEfficiency;
            set
            {
                _drivenEfficiency = value;
                OnPropertyChanged();
            }
        }

        public double DrivingEfficiency
        {
            get => _drivingEfficiency;
            set
            {
                _drivingEfficiency = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Output of the geometric check in CalculateReportParameters; the constructor default is
        /// replaced when that method runs.
        /// </summary>
        public double EpsilonA
        {
            get => _epsilonA;
            set
            {
                _epsilonA = value;
                OnPropertyChanged();
            }
        }

        public double Fa2
        {
            get => _fa2;
            set
            {
                _fa2 = value;
                OnPropertyChanged();
            }
        }

        public double Fb2
        {
            get => _fb2;
            set
            {
                _fb2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Setting null is accepted and raises PropertyChanged like any other value.
        /// CalculateReportParameters reads none of the nullable properties.
        /// </summary>
        public double? Ff1
        {
            get => _ff1;
            set
            {
                _ff1 = value;
                OnPropertyChanged();
            }
        }

        public double Ffa2
        {
            get => _ffa2;
            set
            {
                _ffa2 = value;
                OnPropertyChanged();
            }
        }

        public double? FhL1
        {
            get => _fhL1;
            set
            {
                _fhL1 = value;
                OnPropertyChanged();
            }
        }

        public double BetaOffset
        {
            get => _betaOffset;
            set
            {
                _betaOffset = value;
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

        public double Fpt2
        {
            get => _fpt2;
            set
            {
                _fpt2 = value;
                OnPropertyChanged();
            }
        }

        public double? Fpx1
        {
            get => _fpx1;
            set
            {
                _fpx1 = value;
                OnPropertyChanged();
            }
        }

        public double? Fr1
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
        /// Not read by CalculateReportParameters, so changing it does not alter any computed value.
        /// </summary>
        public double Gama
        {
            get => _gama;
            set
            {
                _gama = value;
                OnPropertyChanged();
            }
        }

        public double GamaPrime
        {
            get => _gamaPrime;
            set
            {
                _gamaPrime = value;
                OnPropertyChanged();
            }
        }

        public double H1
        {
            get => _h1;
            set
            {
                _h1 = value;
                OnPropertyChanged();
            }
        }

        public double H2
        {
            get => _h2;
            set
            {
                _h2 = value;
                OnPropertyChanged();
            }
        }

        public double Ha1
        {
            get => _ha1;
            set
            {
                _ha1 = value;
                OnPropertyChanged();
            }
        }

        public double Ha2
        {
            get => _ha2;
            set
            {
                _ha2 = value;
                OnPropertyChanged();
            }
        }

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

        public double Hf1
        {
            get => _hf1;
            set
            {
                _hf1 = value;
                OnPropertyChanged();
            }
        }

        public double Hf2
        {
            get => _hf2;
            set
            {
                _hf2 = value;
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
        /// Output of the geometric check; overwritten on each CalculateReportParameters call.
        /// </summary>
        public double Interference
        {
            get => _interference;
            set
            {
                _interference = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Zero or more, zero included, with no upper bound. CalculateReportParameters does not
        /// read it.
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, true, true)]
        public double JnStar
        {
            get => _jnStar;
            set
            {
                if (!ValidateValue(value))
                    return;
                _jnStar = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Output of the geometric check; overwritten on each CalculateReportParameters call.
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

        public int K2
        {
            get => _k2;
            set
            {
                _k2 = value;
                OnPropertyChanged();
            }
        }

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
        /// Strictly positive; passed to the geometric check as moduleN. Rf2 is derived from it only
        /// in the constructor.
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, false, true)]
        public double Mn
        {
            get => _mn;
            set
            {
                if (!ValidateValue(value))
                    return;
                _mn = value;
                OnPropertyChanged();
            }
        }

        public double Mx
        {
            get => _mx;
            set
            {
                _mx = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Zero or more; passed to the efficiency calculation.
        /// </summary>
        [ValueRange(0, double.PositiveInfinity, true, true)]
        public double N1
        {
            get => _n1;
            set
            {
                if (!ValidateValue(value))
                    return;
                _n1 = value;
                OnPropertyChanged();
            }
        }

        public double Q1
        {
            get => _q1;
            set
            {
                _q1 = value;
                OnPropertyChanged();
            }
        }

        public WormAccuracyGrades QualityGrade1
        {
            get => _qualityGrade1;
            set
            {
                _qualityGrade1 = value;
                OnPropertyChanged();
            }
        }

        public CylindricalGearAccuracyGrades QualityGrade2
        {
            get => _qualityGrade2;
            set
            {
                _qualityGrade2 = value;
                OnPropertyChanged();
            }
        }

        public double Sa1
        {
            get => _sa1;
            set
            {
                _sa1 = value;
                OnPropertyChanged();
            }
        }

        public double Sa2
        {
            get => _sa2;
            set
            {
                _sa2 = value;
                OnPropertyChanged();
            }
        }

        public double Sc1
        {
            get => _sc1;
            set
            {
                _sc1 = value;
                OnPropertyChanged();
            }
        }

        public bool SelfLocking
        {
            get => _selfLocking;
            set
            {
                _selfLocking = value;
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

        public double St2
        {
            get => _st2;
            set
            {
                _st2 = value;
                OnPropertyChanged();
            }
        }

        public double Sx1
        {
            get => _sx1;
            set
            {
                _sx1 = value;
                OnPropertyChanged();
            }
        }

        public double Sx1Real
        {
            get => _sx1Real;
            set
            {
                _sx1Real = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// A fixed string; VersionNumber below is likewise constant for every instance.
        /// </summary>
        public string TypeName => "ZaWormWithHelicalGearParameters";
        public double U
        {
            get => _u;
            set
            {
                _u = value;
                OnPropertyChanged();
            }
        }

        public int VersionNumber => 1;

        /// <summary>
        /// Output of the efficiency calculation, as is VsPrime; both are overwritten on each
        /// CalculateReportParameters call.
        /// </summary>
        public double Vs
        {
            get => _vs;
            set
            {
                _vs = value;
                OnPropertyChanged();
            }
        }

        public double VsPrime
        {
            get => _vsPrime;
            set
            {
                _vsPrime = value;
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
        /// Inclusive range of -2 to 2. CalculateReportParameters does not read it; it passes X2
        /// instead.
        /// </summary>
        [ValueRange(-2, 2, true, true)]
        public double X1
        {
            get => _x1;
            set
            {
                if(!ValidateValue(value))
                    return;
                _x1 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The constructor does not assign it, so it starts at 0. CalculateReportParameters passes
        /// it to the geometric check.
        /// </summary>
        public double X2
        {
            get => _x2;
            set
            {
                _x2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Inclusive 1 to 90. The int is widened to double for ValidateValue, and whole numbers
        /// convert exactly, so the bounds compare exactly.
        /// </summary>
        [ValueRange(1, 90, true, true)]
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

        /// <summary>
        /// At least 1. The upper bound is int.MaxValue, the largest int, so no int above 1 is
        /// rejected.
        /// </summary>
        [ValueRange(1, int.MaxValue, true, true)]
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

        /// <summary>
        /// Set to 0.38 * Mn in the constructor but not recomputed when Mn changes later.
        /// </summary>
        public double Rf2
        {
            get => _rf2;
            set
            {
                _rf2 = value;
                OnPropertyChanged();
            }
        }

        public LeftRight Direction
        {
            get => _direction;
            set
            {
                _direction = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Recomputes the derived values from the current inputs. It copies the inputs into locals
        /// and converts AlphaN and Beta from degrees to radians. It then runs the geometric check
        /// and stores its five out values, and runs the efficiency calculation and stores its four.
        /// Every store goes through a setter, so each call raises nine PropertyChanged events.
        /// Setters do not trigger this method, so callers must invoke it again after changing
        /// inputs.
        /// </summary>
        public void CalculateReportParameters()
        {
            double numberTeeth1 = Z1;
            double numberTeeth2 = Z2;
            double moduleN = Mn;
            // Degrees to radians: the default AlphaN of 20 gives 20 * pi / 180, about 0.349.
            double nnAngle = AlphaN * Math.PI / 180;
            double helix = Beta * Math.PI / 180;
            double top_da1 = Da1;
            double top_da2 = Da2;
            double dedendum_df1 = Df1;
            double dedendum_df2 = Df2;
            double wormCentreDistance = APrime;
            double wormD1 = D1;
            double wormSx1Real = Sx1Real;
            double wormX2 = X2;
            double wormN1 = N1;
            double wormD1Prime = D1Prime;
            // The five out values are assigned straight to the matching properties below; the
            // efficiency call that follows does not use them.
            Algorithm.ZaWormGeometricCheck(numberTeeth1, numberTeeth2, moduleN, nnAngle, helix, top_da1, top_da2, dedendum_df1, dedendum_df2, wormCentreDistance, wormD1, wormSx1Real, wormX2, out var epsilonAlpha, out var interference, out var cn1, out var cn2, out var jt);
            EpsilonA = epsilonAlpha;
            Interference = interference;
            Cn1 = cn1;
            Cn2 = cn2;
            Jt = jt;

            ///计算效率与啮合滑动率
            Algorithm.ZawormEfficiencyCalculation(wormN1, wormD1, wormD1Prime, helix, out var vs, out var vsPrime, out var drivingEfficiency, out var drivenEfficiency);
            // Results are stored in this order, so a listener reacting to Vs still sees the old
            // efficiency values until the later setters run.
            Vs = vs;
            VsPrime = vsPrime;
            DrivingEfficiency = drivingEfficiency;
            DrivenEfficiency = drivenEfficiency;
        }

        /// <summary>
        /// Evaluated on every read, so it returns the current local clock time rather than the time
        /// the values were created or computed.
        /// </summary>
        public DateTime Time => DateTime.Now;
        /// <summary>
        /// The null-conditional call does nothing when there are no subscribers; propertyName comes
        /// from the calling setter through CallerMemberName.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
