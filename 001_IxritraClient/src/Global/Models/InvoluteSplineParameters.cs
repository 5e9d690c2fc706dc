using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Properties;

namespace Ixritra.Client.Global.Models
{
    [Obfuscation]
    public class InvoluteSplineParameters : IParameters, INotifyPropertyChanged
    {
        private int _z1;
        private int _z2;
        private double _mn;
        private double _da1;
        private double _da2;
        private double _df1;
        private double _df2;
        private double _b1;
        private double _b2;
        private double _xn1;
        private double _xn2;
        private double _k1;
        private double _k2;
        private double _wk1;
        private double _wk2;
        private double _alphan;
        private double _beta;
        private double _rhof1;
        private double _rhof2;
        private StraightLeftRight _direction1;

        public int z1
        {
            get => _z1;
            set
            {
                _z1 = value;
                OnPropertyChanged();
            }
        }

        public int z2
        {
            get => _z2;
            set
            {
                _z2 = value;
                OnPropertyChanged();
            }
        }

        public double mn
        {
            get => _mn;
            set
            {
                _mn = value;
                OnPropertyChanged();
            }
        }

        public double da1
        {
            get => _da1;
            set
            {
                _da1 = value;
                OnPropertyChanged();
            }
        }

        public double da2
        {
            get => _da2;
            set
            {
                _da2 = value;
                OnPropertyChanged();
            }
        }

        public double df1
        {
            get => _df1;
            set
            {
                _df1 = value;
                OnPropertyChanged();
            }
        }

        public double df2
        {
            get => _df2;
            set
            {
                _df2 = value;
                OnPropertyChanged();
            }
        }

        public double b1
        {
            get => _b1;
            set
            {
                _b1 = value;
                OnPropertyChanged();
            }
        }

        public double b2
        {
            get => _b2;
            set
            {
                _b2 = value;
                OnPropertyChanged();
            }
        }

        public double xn1
        {
            get => _xn1;
            set
            {
                _xn1 = value;
                OnPropertyChanged();
            }
        }

        public double xn2
        {
            get => _xn2;
            set
            {
                _xn2 = value;
                OnPropertyChanged();
            }
        }

        public double k1
        {
            get => _k1;
            set
            {
                _k1 = value;
                OnPropertyChanged();
            }
        }

        public double k2
        {
            get => _k2;
            set
            {
                _k2 = value;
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

        public double Alphan
        {
            get => _alphan;
            set
            {
                _alphan = value;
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

        public double Rhof1
        {
            get => _rhof1;
            set
            {
                _rhof1 = value;
                OnPropertyChanged();
            }
        }

        public double Rhof2
        {
            get => _rhof2;
            set
            {
                _rhof2 = value;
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

        public string TypeName => nameof(InvoluteSplineParameters);

        public int VersionNumber => 1;

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
