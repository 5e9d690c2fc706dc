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
    public class GleasonSpiralBevelGearParameters : IParameters, IReport, INotifyPropertyChanged
    {
        private int _z1;
        private int _z2;
        private double _me;
        private double _alphaN;
        private double _beta;
        private double _theta1;
        private double _theta2;
        private double _shaftAngle;
        private double _b;
        private double _stE1;
        private double _stE2;
        private double _ha1;
        private double _ha2;
        private double _hf1;
        private double _hf2;
        private double _thetaA1;
        private double _thetaA2;
        private double _thetaF1;
        private double _thetaF2;
        private double _deltaH1;
        private double _deltaH2;
        private double _e1;
        private double _e2;
        private double _ccE1;
        private double _ccE2;
        private double _ccS1;
        private double _ccS2;
        private CutterDiameterOptions _d0;
        private LeftRight _direction1;
        private LeftRight _direction2;
        private double _epsilonAlphaS;
        private double _haStar;
        private double _hfStar;
        private double _inputSpeed;
        private double _minJn;
        private double _x1;
        private double _xt1;
        private BevelGearAccuracyGrades _q;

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

        public double Me
        {
            get => _me;
            set
            {
                _me = value;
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

        public double Theta1
        {
            get => _theta1;
            set
            {
                _theta1 = value;
                OnPropertyChanged();
            }
        }

        public double Theta2
        {
            get => _theta2;
            set
            {
                _theta2 = value;
                OnPropertyChanged();
            }
        }

        public double ShaftAngle
        {
            get => _shaftAngle;
            set
            {
                _shaftAngle = value;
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

        public double StE1
        {
            get => _stE1;
            set
            {
                _stE1 = value;
                OnPropertyChanged();
            }
        }

        public double StE2
        {
            get => _stE2;
            set
            {
                _stE2 = value;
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

        public double ThetaA1
        {
            get => _thetaA1;
            set
            {
                _thetaA1 = value;
                OnPropertyChanged();
            }
        }

        public double ThetaA2
        {
            get => _thetaA2;
            set
            {
                _thetaA2 = value;
                OnPropertyChanged();
            }
        }

        public double ThetaF1
        {
            get => _thetaF1;
            set
            {
                _thetaF1 = value;
                OnPropertyChanged();
            }
        }

        public double ThetaF2
        {
            get => _thetaF2;
            set
            {
                _thetaF2 = value;
                OnPropertyChanged();
            }
        }

        public double DeltaH1
        {
            get => _deltaH1;
            set
            {
                _deltaH1 = value;
                OnPropertyChanged();
            }
        }

        public double DeltaH2
        {
            get => _deltaH2;
            set
            {
                _deltaH2 = value;
                OnPropertyChanged();
            }
        }

        public double E1
        {
            get => _e1;
            set
            {
                _e1 = value;
                OnPropertyChanged();
            }
        }

        public double E2
        {
            get => _e2;
            set
            {
                _e2 = value;
                OnPropertyChanged();
            }
        }

        public double CcE1
        {
            get => _ccE1;
            set
            {
                _ccE1 = value;
                OnPropertyChanged();
            }
        }

        public double CcE2
        {
            get => _ccE2;
            set
            {
                _ccE2 = value;
                OnPropertyChanged();
            }
        }

        public double CcS1
        {
            get => _ccS1;
            set
            {
                _ccS1 = value;
                OnPropertyChanged();
            }
        }

        public double CcS2
        {
            get => _ccS2;
            set
            {
                _ccS2 = value;
                OnPropertyChanged();
            }
        }

        public CutterDiameterOptions D0
        {
            get => _d0;
            set
            {
                _d0 = value;
                OnPropertyChanged();
            }
        }

        public LeftRight Direction1
        {
            get => _direction1;
            set
            {
                _direction1 = value;
                OnPropertyChanged();
            }
        }

        public LeftRight Direction2
        {
            get => _direction2;
            set
            {
                _direction2 = value;
                OnPropertyChanged();
            }
        }

        public double EpsilonAlphaS
        {
            get => _epsilonAlphaS;
            set
            {
                _epsilonAlphaS = value;
                OnPropertyChanged();
            }
        }

        public double HaStar
        {
            get => _haStar;
            set
            {
                _haStar = value;
                OnPropertyChanged();
            }
        }

        public double HfStar
        {
            get => _hfStar;
            set
            {
                _hfStar = value;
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

        public double MinJn
        {
            get => _minJn;
            set
            {
                _minJn = value;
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

        public double Xt1
        {
            get => _xt1;
            set
            {
                _xt1 = value;
                OnPropertyChanged();
            }
        }

        public BevelGearAccuracyGrades Q
        {
            get => _q;
            set
            {
                _q = value;
                OnPropertyChanged();
            }
        }

        public string TypeName => nameof(GleasonSpiralBevelGearParameters);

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
