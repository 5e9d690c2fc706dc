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
    public class ExternalCylindricalGearParameters : IParameters, IReport, INotifyPropertyChanged
    {
        private int _z1;
        private int _z2;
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
        private int _k1;
        private int _k2;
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
        private double _recommendedDp1;
        private double _recommendedDp2;
        private double _recommendedM1;
        private double _recommendedM2;
        private double _s;
        private double _serviceLife;
        private double _t;
        private double _tBlock;
        private double _v40;
        private int _kPrime;
        private CylindricalGearAccuracyGrades _q;
        private Material _material1 = new Material();
        private Material _material2 = new Material();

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

        public double APrime
        {
            get => _aPrime;
            set
            {
                _aPrime = value;
                OnPropertyChanged();
            }
        }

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

        public StraightLeftRight Direction1
        {
            get => _direction1;
            set
            {
                _direction1 = value;
                OnPropertyChanged();
            }
        }

        public StraightLeftRight Direction2
        {
            get => _direction2;
            set
            {
                _direction2 = value;
                OnPropertyChanged();
            }
        }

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

        public double L
        {
            get => _l;
            set
            {
                _l = value;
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

        public int KPrime
        {
            get => _kPrime;
            set
            {
                _kPrime = value;
                OnPropertyChanged();
            }
        }

        public CylindricalGearAccuracyGrades Q
        {
            get => _q;
            set
            {
                _q = value;
                OnPropertyChanged();
            }
        }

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

        public Deviation APrimeDeviation { get; } = new Deviation();

        public Deviation Da1Deviation { get; } = new Deviation();

        public Deviation Da2Deviation { get; } = new Deviation();

        public Deviation Df1Deviation { get; } = new Deviation();

        public Deviation Df2Deviation { get; } = new Deviation();

        public Deviation Wk1Deviation { get; } = new Deviation();

        public Deviation Wk2Deviation { get; } = new Deviation();

        public Deviation M1Deviation { get; } = new Deviation();

        public Deviation M2Deviation { get; } = new Deviation();

        public string TypeName => nameof(ExternalCylindricalGearParameters);

        public int VersionNumber => 1;

        public DateTime Time => DateTime.Now;

        /// <summary>
        /// The report shows the values the panes have worked out; nothing is left to work out here.
        /// </summary>
        public void CalculateReportParameters()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
