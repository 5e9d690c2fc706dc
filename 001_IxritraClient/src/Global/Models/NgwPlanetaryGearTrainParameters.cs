using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Properties;

namespace Ixritra.Client.Global.Models
{
    [Obfuscation]
    public class NgwPlanetaryGearTrainParameters : IParameters, INotifyPropertyChanged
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

        public string TypeName => nameof(NgwPlanetaryGearTrainParameters);

        public int VersionNumber => 1;

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
