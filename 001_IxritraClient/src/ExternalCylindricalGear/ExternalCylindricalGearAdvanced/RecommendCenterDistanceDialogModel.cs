using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Properties;

namespace Ixritra.Client.ExternalCylindricalGear.ExternalCylindricalGearAdvanced
{
    /// <summary>
    /// Recommends a centre distance for the pair in Parameters (read only): the standard one, or
    /// the one for a chosen working pressure angle, rounded up, with the recommended minimum
    /// backlash and the profile shifts for it. An edited APrime is kept and only the shifts follow.
    /// </summary>
    [Obfuscation]
    public sealed class RecommendCenterDistanceDialogModel : INotifyPropertyChanged
    {
        private readonly ExternalCylindricalGearParameters _parameters;
        private double _a;
        private double _alphaTPrime = 22;
        private double _aPrime;
        private double _recommendedMinJn;
        private bool _useAlphaTPrime;
        private double _xn1;
        private double _xn2;

        public RecommendCenterDistanceDialogModel(ExternalCylindricalGearParameters parameters)
        {
            _parameters = parameters;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Standard centre distance, mn·(z1 + z2)/(2·cos β).
        /// </summary>
        public double A
        {
            get => _a;
            private set
            {
                _a = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Working transverse pressure angle αt' in degrees the centre distance aims at when
        /// UseAlphaTPrime is set.
        /// </summary>
        public double AlphaTPrime
        {
            get => _alphaTPrime;
            set
            {
                _alphaTPrime = value;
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

        public double RecommendedMinJn
        {
            get => _recommendedMinJn;
            private set
            {
                _recommendedMinJn = value;
                OnPropertyChanged();
            }
        }

        public bool UseAlphaTPrime
        {
            get => _useAlphaTPrime;
            set
            {
                _useAlphaTPrime = value;
                OnPropertyChanged();
            }
        }

        public double Xn1
        {
            get => _xn1;
            private set
            {
                _xn1 = value;
                OnPropertyChanged();
            }
        }

        public double Xn2
        {
            get => _xn2;
            private set
            {
                _xn2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Recommends APrime and everything that follows from it.
        /// </summary>
        public void Calculate()
        {
            Algorithm.ExternalCylindricalGearCenterDistanceCalculation(AlphaTPrime, UseAlphaTPrime, _parameters.Z1, _parameters.Z2,
                _parameters.AlphaN, _parameters.Beta, _parameters.Mn, _parameters.HaStar1, out double aPrime, out double a,
                out double recommendedMinJn, out _, out double xn1, out double xn2, out _);
            A = a;
            APrime = aPrime;
            RecommendedMinJn = recommendedMinJn;
            Xn1 = xn1;
            Xn2 = xn2;
        }

        /// <summary>
        /// Keeps the APrime the user typed: the recommended minimum backlash stays, the shifts are
        /// solved for that centre distance.
        /// </summary>
        public void CalculateModificationCoefficients()
        {
            A = Algorithm.CalculatedModificationCoefficients(_parameters.Z1, _parameters.Z2, _parameters.AlphaN, _parameters.Beta,
                _parameters.Mn, _parameters.HaStar1, APrime, RecommendedMinJn, out double xn1, out double xn2, out _, out _);
            Xn1 = xn1;
            Xn2 = xn2;
        }

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
