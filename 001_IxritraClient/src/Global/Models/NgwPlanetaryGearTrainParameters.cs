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
    public class NgwPlanetaryGearTrainParameters : IParameters, IReport, INotifyPropertyChanged
    {
        private int _z1;
        private int _z2;
        private int _z3;
        private double _mn;
        private double _alphaN;
        private double _beta;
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
        private double _aPrime;
        private int _k1;
        private int _k2;
        private int _k3;
        private int _cs;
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
        private double _recommendedDa1;
        private double _recommendedDa2;
        private double _recommendedDa3;
        private double _recommendedDf1;
        private double _recommendedDf2;
        private double _recommendedDf3;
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
        private CylindricalGearAccuracyGrades _q;
        private Material _material1 = new Material();
        private Material _material2 = new Material();
        private Material _material3 = new Material();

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

        public int Z3
        {
            get => _z3;
            set
            {
                _z3 = value;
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

        public double APrime
        {
            get => _aPrime;
            set
            {
                _aPrime = value;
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

        public double A
        {
            get => _a;
            set
            {
                _a = value;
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

        public Material Material3
        {
            get => _material3;
            set
            {
                _material3 = value;
                OnPropertyChanged();
            }
        }

        public Deviation APrimeDeviation { get; } = new Deviation();

        public Deviation Da1Deviation { get; } = new Deviation();

        public Deviation Da2Deviation { get; } = new Deviation();

        public Deviation Da3Deviation { get; } = new Deviation();

        public Deviation Df1Deviation { get; } = new Deviation();

        public Deviation Df2Deviation { get; } = new Deviation();

        public Deviation Df3Deviation { get; } = new Deviation();

        public Deviation Wk1Deviation { get; } = new Deviation();

        public Deviation Wk2Deviation { get; } = new Deviation();

        public Deviation Wk3Deviation { get; } = new Deviation();

        public Deviation M1Deviation { get; } = new Deviation();

        public Deviation M2Deviation { get; } = new Deviation();

        public Deviation M3Deviation { get; } = new Deviation();

        public string TypeName => nameof(NgwPlanetaryGearTrainParameters);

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
