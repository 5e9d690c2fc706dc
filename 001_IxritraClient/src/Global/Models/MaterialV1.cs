/*
 * Holds a material's name, heat-treatment text, numeric values and a set of enum-coded choices as
 * a bindable model. Every property except Id stores into its own backing field and then calls
 * OnPropertyChanged, which raises PropertyChanged with the calling property's name so bound views
 * refresh. Each enum property also carries a ValueConverter attribute that pairs
 * EnumToDisplayNameConverter with that enum type. ToString joins the name and heat treatment for
 * display.
 */
using Ixritra.Client.Global.Attributes;
using Ixritra.Client.Global.Converters;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Properties;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Ixritra.Client.Global.Models
{
    /// <summary>
    /// No defaults are set here, so on a bare instance the strings are null, the doubles 0 and each
    /// enum holds its zero value; Material's constructor supplies real defaults.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public class MaterialV1 : INotifyPropertyChanged
    {
        private double _density;
        private double _elasticModulus;
        private string _heatTreatment;
        private string _name;
        private double _poissonsRatio;
        private double _sigma02;
        private double _sigmaFlim;
        private double _sigmaHlim;
        private double _sigmaS;
        private YaOptions _ya;
        private YDeltaRelTOptions _yDeltaRelT;
        private YntOptions _ynt;
        private YRrelTOptions _yRrelT;
        private YxOptions _yx;
        private ZntOptions _znt;
        private ZxOptions _zx;

        /// <summary>
        /// Setters never compare with the old value, so assigning the same value again still raises
        /// this event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Setters accept any value with no range check, and Required cannot reject a double, since
        /// a non-nullable value type always has a value; a 0 passes validation.
        /// </summary>
        [Required]
        public double Density
        {
            get => _density;
            set
            {
                _density = value;
                OnPropertyChanged();
            }
        }

        [Required]
        public double ElasticModulus
        {
            get => _elasticModulus;
            set
            {
                _elasticModulus = value;
                OnPropertyChanged();
            }
        }

        [Required]
        public string HeatTreatment
        {
            get => _heatTreatment;
            set
            {
                _heatTreatment = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Auto-property with no notification, so changing Id does not raise PropertyChanged and
        /// bound views will not see the change.
        /// </summary>
        [Required]
        public int Id { get; set; }

        [Required]
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged();
            }
        }

        [Required]
        public double PoissonsRatio
        {
            get => _poissonsRatio;
            set
            {
                _poissonsRatio = value;
                OnPropertyChanged();
            }
        }

        [Required]
        public double Sigma02
        {
            get => _sigma02;
            set
            {
                _sigma02 = value;
                OnPropertyChanged();
            }
        }

        [Required]
        public double SigmaFlim
        {
            get => _sigmaFlim;
            set
            {
                _sigmaFlim = value;
                OnPropertyChanged();
            }
        }

        [Required]
        public double SigmaHlim
        {
            get => _sigmaHlim;
            set
            {
                _sigmaHlim = value;
                OnPropertyChanged();
            }
        }

        [Required]
        public double SigmaS
        {
            get => _sigmaS;
            set
            {
                _sigmaS = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Pairs EnumToDisplayNameConverter with YaOptions so the value can be shown by display
        /// name; the same pairing repeats on each enum property below with its own enum type.
        /// </summary>
        [Required]
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(YaOptions))]
        public YaOptions Ya
        {
            get => _ya;
            set
            {
                _ya = value;
                OnPropertyChanged();
            }
        }

        [Required]
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(YDeltaRelTOptions))]
        public YDeltaRelTOptions YDeltaRelT
        {
            get => _yDeltaRelT;
            set
            {
                _yDeltaRelT = value;
                OnPropertyChanged();
            }
        }

        [Required]
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(YntOptions))]
        public YntOptions Ynt
        {
            get => _ynt;
            set
            {
                _ynt = value;
                OnPropertyChanged();
            }
        }

        [Required]
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(YRrelTOptions))]
        public YRrelTOptions YRrelT
        {
            get => _yRrelT;
            set
            {
                _yRrelT = value;
                OnPropertyChanged();
            }
        }

        [Required]
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(YxOptions))]
        public YxOptions Yx
        {
            get => _yx;
            set
            {
                _yx = value;
                OnPropertyChanged();
            }
        }

        [Required]
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(ZntOptions))]
        public ZntOptions Znt
        {
            get => _znt;
            set
            {
                _znt = value;
                OnPropertyChanged();
            }
        }

        [Required]
        [ValueConverter(typeof(EnumToDisplayNameConverter), typeof(ZxOptions))]
        public ZxOptions Zx
        {
            get => _zx;
            set
            {
                _zx = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Called with no argument, CallerMemberName passes the calling property's name: the
        /// Density setter raises the event for "Density". The null-conditional skips raising when
        /// no handler is subscribed. Material's added setters use this same method, so overriding
        /// it changes notification for both classes.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        /// <summary>
        /// With Material's defaults this yields "40Cr-" followed by the heat-treatment text. A null
        /// Name or HeatTreatment interpolates as an empty string, so a bare MaterialV1 gives "-".
        /// </summary>
        public override string ToString() => $"{Name}-{HeatTreatment}";
    }
}
