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

        public string TypeName => nameof(ZiWormWithHelicalGearParameters);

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
