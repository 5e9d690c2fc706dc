/*
 * Keeps every parameter of a ZI worm paired with a helical gear as a bindable value: tooth counts,
 * module and angles, the derived worm and gear geometry, mesh checks, efficiencies, accuracy
 * grades and tolerances. Each property is a stored field whose setter raises PropertyChanged, and
 * no setter recomputes anything. The constructor fills in one consistent default pair and then
 * calls CalculateReportParameters. That method hands the stored geometry to Algorithm and writes
 * the returned check and efficiency values back through the same setters. TypeName, VersionNumber
 * and Time identify the record.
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
    /// <summary>
    /// The values are independent of one another, and no member checks that they agree. After
    /// changing an input such as Z2, Mn or Beta, a caller must set the dependent geometry itself
    /// and then call CalculateReportParameters. Otherwise the diameters and EpsilonA through
    /// DrivenEfficiency keep describing the previous pair.
    /// </summary>
    [Obfuscation]
    public class ZiWormWithHelicalGearParameters : IParameters, IReport, INotifyPropertyChanged
    {
        private int _z1;
        private int _z2;
        private double _mn;
        private double _mx;
        private double _alphaN;
        private double _alphaX;
        private double _beta;
        private double _x2;
        private double _aPrime;
        private double _d1;
        private double _da1;
        private double _da2;
        private double _df1;
        private double _df2;
        private double _rf2;
        private double _sx1Real;
        private double _b1;
        private double _b2;
        private double _ha1;
        private double _haStar1;
        private double _haStar2;
        private double _hf1;
        private double _hfStar1;
        private double _hfStar2;
        private double _cnStar2;
        /// <summary>
        /// _dp2 and _m2, like _sat1, are assigned by neither the constructor nor
        /// CalculateReportParameters, so they read 0 until a caller sets them.
        /// </summary>
        private double _dp2;
        private double _m2;
        private double _sn2;
        private double _st2;
        private double _wk2;
        private int _k2;
        private LeftRight _direction;

        // Worm members of the ZI worm parameters converter (CommonTools).
        private double _gama;
        private double _q1;
        private double _mn1;
        private double _px;
        private double _alphaN1;
        private double _sn1;
        private double _dp1;
        private double _m1;
        private double _sa1;
        private double _sc1;
        private double _gamaBase1;
        private double _dBase1;
        private double _pBase1;

        // Members of the ZI worm panes: pair geometry, checks, efficiency and accuracy.
        private double _jnStar;
        private double _n1;
        private double _d1Prime;
        private double _d2;
        private double _gamaPrime;
        private double _x1;
        private double _h1;
        private double _h2;
        private double _ha2;
        private double _hf2;
        private double _sx1;
        private double _st1;
        private double _sat1;
        private double _beta1;
        private double _sa2;
        /// <summary>
        /// _selfLocking is never assigned in this class and starts false; nothing here derives it
        /// from the angles or the efficiencies.
        /// </summary>
        private bool _selfLocking;
        private double _epsilonA;
        private double _interference;
        private double _cn1;
        private double _cn2;
        private double _jt;
        private double _vs;
        private double _vsPrime;
        private double _drivingEfficiency;
        private double _drivenEfficiency;
        /// <summary>
        /// The worm is graded on WormAccuracyGrades and the gear on CylindricalGearAccuracyGrades,
        /// so the two sides can hold different grades from separate enumerations.
        /// </summary>
        private WormAccuracyGrades _qualityGrade1;
        private CylindricalGearAccuracyGrades _qualityGrade2;
        /// <summary>
        /// These four are nullable, like the values GetQValue returns from a WormGradeValues row,
        /// so a grade with no table entry can be stored as null rather than as a number. The
        /// gear-side tolerances from _fa2 onward are plain doubles and cannot hold null.
        /// </summary>
        private double? _ff1;
        private double? _fhL1;
        private double? _fpx1;
        private double? _fr1;
        /// <summary>
        /// _fa1, _fb1, _fpt1, _fp1 and _ffa1 are not set by the constructor. The default record
        /// therefore carries 0 for these worm-side values, while the gear-side _fa2 to _fr2 have
        /// numbers.
        /// </summary>
        private double _fa1;
        private double _fb1;
        private double _fpt1;
        private double _fp1;
        private double _ffa1;
        private double _fa2;
        private double _fb2;
        private double _fpt2;
        private double _fp2;
        private double _ffa2;
        private double _fr2;

        /// <summary>
        /// A sample pair worked out by GeartoZiWorm: the gear z2 = 27, mn = 1, 20°, beta = 9.97°,
        /// x2 = 0, ha2* 1, hf2* 1.25 with a single-start worm and jn = 0.07 at 5000 rpm.
        /// </summary>
        public ZiWormWithHelicalGearParameters()
        {
            // Every assignment goes through a setter, so each one raises PropertyChanged. Rf2 is
            // the only value computed here; it reads Mn and so has to stay after Mn is assigned.
            Z1 = 1;
            Z2 = 27;
            Mn = 1;
            AlphaN = 20;
            Beta = 9.97;
            // By default Beta1 = 90 − Beta = 90 − 9.97 = 80.03, and Gama and GamaPrime both equal
            // Beta. The setters do not keep these angles in step when one of them changes.
            Beta1 = 80.03;
            X2 = 0;
            JnStar = 0.07;
            N1 = 5000;
            // Agrees with (D1 + D2) / 2 = (5.7759 + 27.414) / 2 = 33.1899 / 2 ≈ 16.5949.
            APrime = 16.5949;
            Mn1 = 1;
            AlphaN1 = 20;
            // Follows from the normal module: Mn / cos(9.97°) = 1 / 0.98490 ≈ 1.0153. Px = π ·
            // 1.01533 ≈ 3.1898 and D2 = Z2 · Mx = 27 · 1.01533 ≈ 27.414 match it.
            Mx = 1.0153;
            AlphaX = 20.2818;
            Px = 3.1898;
            Gama = 9.97;
            GamaPrime = 9.97;
            Q1 = 5.6887;
            D1 = 5.7759;
            D1Prime = 5.7759;
            // The worm diameters agree with D1 ± 2 · height: 5.7759 + 2 · 1 = 7.7759 and 5.7759 −
            // 2 · 1.25 = 3.2759. H1 = Ha1 + Hf1 = 1 + 1.25 = 2.25. Changing D1 or a height later
            // leaves these three as they were.
            Da1 = 7.7759;
            Df1 = 3.2759;
            Ha1 = 1;
            Hf1 = 1.25;
            H1 = 2.25;
            HaStar1 = 0.9849;
            HfStar1 = 1.2311;
            X1 = -0.1023;
            Sx1 = 1.5949;
            Sx1Real = 1.5192;
            Sn1 = 1.4963;
            St1 = 8.6425;
            Sa1 = 0.759;
            Sc1 = 0.8331;
            Dp1 = 1.8;
            M1 = 8.3184;
            B1 = 13.42;
            GamaBase1 = 22.2559;
            DBase1 = 2.4811;
            PBase1 = 2.9521;
            D2 = 27.414;
            // The gear side follows the same pattern: 27.414 + 2 · 1 = 29.414 and 27.414 − 2 ·
            // 1.25 = 24.914. Ha2 and Hf2 equal HaStar2 · Mn = 1 and HfStar2 · Mn = 1.25, and
            // CnStar2 = 1.25 − 1 = 0.25.
            Da2 = 29.414;
            Df2 = 24.914;
            Ha2 = 1;
            Hf2 = 1.25;
            H2 = 2.25;
            HaStar2 = 1;
            HfStar2 = 1.25;
            CnStar2 = 0.25;
            K2 = 4;
            Wk2 = 10.7274;
            // St2 equals Sx1, both ≈ π · Mx / 2 = π · 1.01533 / 2 ≈ 1.5949, while Sn2 = π · Mn / 2
            // = 1.5708 uses the normal module.
            St2 = 1.5949;
            Sn2 = 1.5708;
            Sa2 = 0.732;
            B2 = 6.798;
            // With Mn = 1 this gives Rf2 = 0.38. It is the one default that scales with the
            // module; every other value is a literal.
            Rf2 = 0.38 * Mn;
            Direction = LeftRight.Right;
            // The tolerances below are stored as literals, not looked up from the grade tables.
            // Changing QualityGrade1 or QualityGrade2 afterwards does not update Ff1 through Fr2.
            QualityGrade1 = WormAccuracyGrades.Q9;
            QualityGrade2 = CylindricalGearAccuracyGrades.Q9;
            Ff1 = 32;
            // FhL1 is set to 0 rather than null, so it reads as a tolerance of zero rather than as
            // a grade with no table entry.
            FhL1 = 0;
            Fpx1 = 20;
            Fr1 = 28;
            Fa2 = 21;
            Fb2 = 25;
            Ffa2 = 16;
            Fp2 = 57;
            Fpt2 = 20;
            Fr2 = 46;

            // Runs last because it reads the geometry above: EpsilonA, Interference, Cn1, Cn2, Jt,
            // Vs, VsPrime and both efficiencies.
            CalculateReportParameters();
        }

        /// <summary>
        /// Every property below follows this pattern. The setter writes its field and raises
        /// PropertyChanged under its own name through CallerMemberName. There is no equality check,
        /// so assigning the current value still notifies bindings. No setter checks ranges, so zero
        /// or negative teeth, modules or speeds are stored as given.
        /// </summary>
        public int Z1
        {
            get => _z1;
            set
            {
                _z1 = value;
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

        public double Mn
        {
            get => _mn;
            set
            {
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

        public double AlphaN
        {
            get => _alphaN;
            set
            {
                _alphaN = value;
                OnPropertyChanged();
            }
        }

        public double AlphaX
        {
            get => _alphaX;
            set
            {
                _alphaX = value;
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

        public double X2
        {
            get => _x2;
            set
            {
                _x2 = value;
                OnPropertyChanged();
            }
        }

        public double APrime
        {
            get => _aPrime;
            set
            {
                _aPrime = value;
                OnPropertyChanged();
            }
        }

        public double D1
        {
            get => _d1;
            set
            {
                _d1 = value;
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

        public double Rf2
        {
            get => _rf2;
            set
            {
                _rf2 = value;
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

        public double Ha1
        {
            get => _ha1;
            set
            {
                _ha1 = value;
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

        public double CnStar2
        {
            get => _cnStar2;
            set
            {
                _cnStar2 = value;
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

        public double M2
        {
            get => _m2;
            set
            {
                _m2 = value;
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

        public double Wk2
        {
            get => _wk2;
            set
            {
                _wk2 = value;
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

        public LeftRight Direction
        {
            get => _direction;
            set
            {
                _direction = value;
                OnPropertyChanged();
            }
        }

        public double Gama
        {
            get => _gama;
            set
            {
                _gama = value;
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

        public double Mn1
        {
            get => _mn1;
            set
            {
                _mn1 = value;
                OnPropertyChanged();
            }
        }

        public double Px
        {
            get => _px;
            set
            {
                _px = value;
                OnPropertyChanged();
            }
        }

        public double AlphaN1
        {
            get => _alphaN1;
            set
            {
                _alphaN1 = value;
                OnPropertyChanged();
            }
        }

        public double Sn1
        {
            get => _sn1;
            set
            {
                _sn1 = value;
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

        public double M1
        {
            get => _m1;
            set
            {
                _m1 = value;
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

        public double Sc1
        {
            get => _sc1;
            set
            {
                _sc1 = value;
                OnPropertyChanged();
            }
        }

        public double GamaBase1
        {
            get => _gamaBase1;
            set
            {
                _gamaBase1 = value;
                OnPropertyChanged();
            }
        }

        public double DBase1
        {
            get => _dBase1;
            set
            {
                _dBase1 = value;
                OnPropertyChanged();
            }
        }

        public double PBase1
        {
            get => _pBase1;
            set
            {
                _pBase1 = value;
                OnPropertyChanged();
            }
        }

        public double JnStar
        {
            get => _jnStar;
            set
            {
                _jnStar = value;
                OnPropertyChanged();
            }
        }

        public double N1
        {
            get => _n1;
            set
            {
                _n1 = value;
                OnPropertyChanged();
            }
        }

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

        public double GamaPrime
        {
            get => _gamaPrime;
            set
            {
                _gamaPrime = value;
                OnPropertyChanged();
            }
        }

        public double X1
        {
            get => _x1;
            set
            {
                _x1 = value;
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

        public double Ha2
        {
            get => _ha2;
            set
            {
                _ha2 = value;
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

        public double Sx1
        {
            get => _sx1;
            set
            {
                _sx1 = value;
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

        public double Sat1
        {
            get => _sat1;
            set
            {
                _sat1 = value;
                OnPropertyChanged();
            }
        }

        public double Beta1
        {
            get => _beta1;
            set
            {
                _beta1 = value;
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

        public bool SelfLocking
        {
            get => _selfLocking;
            set
            {
                _selfLocking = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// EpsilonA through DrivenEfficiency are written by CalculateReportParameters. A value
        /// assigned here directly is replaced the next time that method runs.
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

        public double Interference
        {
            get => _interference;
            set
            {
                _interference = value;
                OnPropertyChanged();
            }
        }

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

        public double Jt
        {
            get => _jt;
            set
            {
                _jt = value;
                OnPropertyChanged();
            }
        }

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

        public double DrivingEfficiency
        {
            get => _drivingEfficiency;
            set
            {
                _drivingEfficiency = value;
                OnPropertyChanged();
            }
        }

        public double DrivenEfficiency
        {
            get => _drivenEfficiency;
            set
            {
                _drivenEfficiency = value;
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

        public double? Ff1
        {
            get => _ff1;
            set
            {
                _ff1 = value;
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

        public double Fa1
        {
            get => _fa1;
            set
            {
                _fa1 = value;
                OnPropertyChanged();
            }
        }

        public double Fb1
        {
            get => _fb1;
            set
            {
                _fb1 = value;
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

        public double Fp1
        {
            get => _fp1;
            set
            {
                _fp1 = value;
                OnPropertyChanged();
            }
        }

        public double Ffa1
        {
            get => _ffa1;
            set
            {
                _ffa1 = value;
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

        public double Fpt2
        {
            get => _fpt2;
            set
            {
                _fpt2 = value;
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

        public double Ffa2
        {
            get => _ffa2;
            set
            {
                _ffa2 = value;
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
        /// Built with nameof, so renaming the class changes the string this returns.
        /// </summary>
        public string TypeName => nameof(ZiWormWithHelicalGearParameters);

        /// <summary>
        /// A fixed 1 that does not vary with the stored data.
        /// </summary>
        public int VersionNumber => 1;

        /// <summary>
        /// Evaluated on every read, so two reads differ and the value is not the time the
        /// parameters were set or computed. DateTime.Now gives local time, not UTC.
        /// </summary>
        public DateTime Time => DateTime.Now;

        /// <summary>
        /// The mesh check and the efficiency of the pair, worked out again from the stored geometry
        /// with the worm functions the ZI panes use as well (ZaWormGeometricCheck,
        /// ZawormEfficiencyCalculation); angles are stored in degrees.
        /// </summary>
        public void CalculateReportParameters()
        {
            // Only AlphaN and Beta are converted from degrees to radians, for example 20 · π / 180
            // ≈ 0.34907 and 9.97 · π / 180 ≈ 0.17401. Lengths, tooth counts and X2 are passed as
            // stored, so any angle added to these calls needs the same conversion.
            double an = AlphaN * Math.PI / 180;
            double beta = Beta * Math.PI / 180;
            // Reads Z1, Z2, Mn, Da1, Da2, Df1, Df2, APrime, D1, Sx1Real and X2 as they are now, so
            // those must be current before this runs. The five results are assigned below one by
            // one, and each assignment raises its own PropertyChanged.
            Algorithm.ZaWormGeometricCheck(Z1, Z2, Mn, an, beta, Da1, Da2, Df1, Df2, APrime, D1, Sx1Real, X2,
                out var epsilonA, out var interference, out var cn1, out var cn2, out var jt);
            EpsilonA = epsilonA;
            Interference = interference;
            Cn1 = cn1;
            Cn2 = cn2;
            Jt = jt;

            // Uses N1, D1, D1Prime and the radian beta from above. It reads none of the outputs of
            // the geometric check, so the two calls do not depend on each other's order.
            Algorithm.ZawormEfficiencyCalculation(N1, D1, D1Prime, beta, out var vs, out var vsPrime,
                out var drivingEfficiency, out var drivenEfficiency);
            Vs = vs;
            VsPrime = vsPrime;
            DrivingEfficiency = drivingEfficiency;
            DrivenEfficiency = drivenEfficiency;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call does nothing while no handler is attached. It reads the
            // delegate once, so the null check and the call see the same handler list.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
