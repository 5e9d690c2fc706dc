/*
 * Holds the shared inputs and results of the cylindrical gear conversion tools as bindable
 * properties. Each setter stores its value and raises PropertyChanged with no equality check and
 * no cross-property update, so changing Mn, for example, leaves D, Da and Df as they were. Only
 * GearType validates its input, ignoring values that are not CylindricalGearCategories members.
 * The constructor seeds most properties through their setters.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ixritra.Client.Global.Attributes;
using Ixritra.Client.Global.Converters;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Properties;

namespace Ixritra.Client.CommonTools.Models
{
    /// <summary>
    /// Every private field is read and written only by its matching property.
    /// </summary>
    [Obfuscation]
    public sealed class CommonToolsConversionParameters : IParameters, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields correspond one to one with the public properties; K1, K2 and Z are int,
        /// and apart from the enum all others are double.
        /// </summary>
        private double _an;
        private double _bety;
        private double _cutans;
        private double _d;
        private double _da;
        private double _df;
        private double _dp1;
        private double _dp2;
        private CylindricalGearCategories _gearType;
        private double _hax;
        private double _hfx;
        private int _k1;
        private int _k2;
        private double _m1;
        private double _m2;
        private double _mn;
        private double _sa;
        private double _sn;
        private double _st;
        private double _wk1;
        private double _wk2;
        private double _xn;
        private int _z;
        private double _mt;
        private double _alphaT;
        private double _ha;
        private double _hf;
        private double _db;

        public CommonToolsConversionParameters()
        {
            // Seeding goes through the setters, so each assignment raises PropertyChanged, though
            // no handler can be attached yet. The order has no effect because no setter here
            // touches another property.
            GearType = CylindricalGearCategories.ExternalGear;
            An = 20;
            Bety = 10;
            Cutans = 0.39;
            D = 36.56;
            Da = 40.56;
            Df = 31.56;
            Dp1 = 3.5;
            Dp2 = 3.8;
            Hax = 1;
            Hfx = 1.25;
            K1 = 3;
            K2 = 4;
            M1 = 41.48;
            M2 = 42.46;
            Mn = 2;
            Sa = 1.4;
            Sn = 3.14;
            St = 3.19;
            Wk1 = 15.29;
            Wk2 = 21.19;
            Xn = 0;
            Z = 18;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public double An
        {
            get => _an;
            set
            {
                _an = value;
                OnPropertyChanged(nameof(An));
            }
        }

        public double Bety
        {
            get => _bety;
            set
            {
                _bety = value;
                OnPropertyChanged(nameof(Bety));
            }
        }

        public double Cutans
        {
            get => _cutans;
            set
            {
                _cutans = value;
                OnPropertyChanged(nameof(Cutans));
            }
        }

        public double D
        {
            get => _d;
            set
            {
                _d = value;
                OnPropertyChanged(nameof(D));
            }
        }

        public double Da
        {
            get => _da;
            set
            {
                _da = value;
                OnPropertyChanged(nameof(Da));
            }
        }

        public double Df
        {
            get => _df;
            set
            {
                _df = value;
                OnPropertyChanged(nameof(Df));
            }
        }

        public double Dp1
        {
            get => _dp1;
            set
            {
                _dp1 = value;
                OnPropertyChanged(nameof(Dp1));
            }
        }

        public double Dp2
        {
            get => _dp2;
            set
            {
                _dp2 = value;
                OnPropertyChanged(nameof(Dp2));
            }
        }

        /// <summary>
        /// Ties the property to EnumToDisplayNameConverter for CylindricalGearCategories, the same
        /// pattern the bevel gear parameters use for their enums.
        /// </summary>
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(CylindricalGearCategories))]
        public CylindricalGearCategories GearType
        {
            get => _gearType;
            set
            {
                // A cast integer outside the enum, such as (CylindricalGearCategories)99, fails
                // this check and leaves both the field and listeners untouched.
                if (Enum.IsDefined(typeof(CylindricalGearCategories), value))
                {
                    _gearType = value;
                    OnPropertyChanged(nameof(GearType));
                }
            }
        }

        public double Hax
        {
            get => _hax;
            set
            {
                _hax = value;
                OnPropertyChanged(nameof(Hax));
            }
        }

        public double Hfx
        {
            get => _hfx;
            set
            {
                _hfx = value;
                OnPropertyChanged(nameof(Hfx));
            }
        }

        /// <summary>
        /// Stored as int with no range check, so zero or negative counts are accepted as given; K2
        /// behaves the same way.
        /// </summary>
        public int K1
        {
            get => _k1;
            set
            {
                _k1 = value;
                OnPropertyChanged(nameof(K1));
            }
        }

        public int K2
        {
            get => _k2;
            set
            {
                _k2 = value;
                OnPropertyChanged(nameof(K2));
            }
        }

        public double M1
        {
            get => _m1;
            set
            {
                _m1 = value;
                OnPropertyChanged(nameof(M1));
            }
        }

        public double M2
        {
            get => _m2;
            set
            {
                _m2 = value;
                OnPropertyChanged(nameof(M2));
            }
        }

        public double Mn
        {
            get => _mn;
            set
            {
                _mn = value;
                OnPropertyChanged(nameof(Mn));
            }
        }

        public double Sa
        {
            get => _sa;
            set
            {
                _sa = value;
                OnPropertyChanged(nameof(Sa));
            }
        }

        public double Sn
        {
            get => _sn;
            set
            {
                _sn = value;
                OnPropertyChanged(nameof(Sn));
            }
        }

        public double St
        {
            get => _st;
            set
            {
                _st = value;
                OnPropertyChanged(nameof(St));
            }
        }

        public double Wk1
        {
            get => _wk1;
            set
            {
                _wk1 = value;
                OnPropertyChanged(nameof(Wk1));
            }
        }

        public double Wk2
        {
            get => _wk2;
            set
            {
                _wk2 = value;
                OnPropertyChanged(nameof(Wk2));
            }
        }

        public double Xn
        {
            get => _xn;
            set
            {
                _xn = value;
                OnPropertyChanged(nameof(Xn));
            }
        }

        /// <summary>
        /// Int like K1 and K2; a caller holding a fractional value must cast explicitly, and that
        /// cast truncates toward zero, so 18.9 becomes 18.
        /// </summary>
        public int Z
        {
            get => _z;
            set
            {
                _z = value;
                OnPropertyChanged(nameof(Z));
            }
        }

        /// <summary>
        /// The constructor does not assign this property, nor AlphaT, Ha, Hf or Db, so any of them
        /// read 0 until a caller sets it.
        /// </summary>
        public double Mt
        {
            get => _mt;
            set
            {
                _mt = value;
                OnPropertyChanged(nameof(Mt));
            }
        }

        public double AlphaT
        {
            get => _alphaT;
            set
            {
                _alphaT = value;
                OnPropertyChanged(nameof(AlphaT));
            }
        }

        public double Ha
        {
            get => _ha;
            set
            {
                _ha = value;
                OnPropertyChanged(nameof(Ha));
            }
        }

        public double Hf
        {
            get => _hf;
            set
            {
                _hf = value;
                OnPropertyChanged(nameof(Hf));
            }
        }

        public double Db
        {
            get => _db;
            set
            {
                _db = value;
                OnPropertyChanged(nameof(Db));
            }
        }

        /// <summary>
        /// Every setter passes its name explicitly with nameof, so the name here never comes from
        /// the CallerMemberName default.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The ?. call skips the raise when no handler is attached; each raise allocates a new
            // PropertyChangedEventArgs.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region ImplementationOfIProducableParameters

        /// <summary>
        /// TypeName matches the class name and VersionNumber is fixed at 1; both are the same for
        /// every instance.
        /// </summary>
        public string TypeName => "CommonToolsConversionParameters";

        public int VersionNumber => 1;

        #endregion
    }
}
