/*
 * Holds the user inputs of the tooth-number search as bindable properties. Every setter stores its
 * value and raises PropertyChanged with its own name. It does not compare with the old value, so
 * setting an equal value still notifies.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Properties;

namespace Ixritra.Client.NgwPlanetaryGearTrain.CalculateTeethNumber
{
    [System.Reflection.Obfuscation]
    public sealed class CalculateTeethNumberDialogInputParameters : INotifyPropertyChanged
    {
        private double _aPrime;
        private double _beta;
        private double _gearRatio;
        private GearRatioErrorGrades _gearRatioErrorGrade;
        private double _minMn;
        private int _minZ;

        public CalculateTeethNumberDialogInputParameters()
        {
            // Starts on the five-percent grade; the other inputs start at zero.
            GearRatioErrorGrade = GearRatioErrorGrades.FivePercent;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Center distance; the search reads it only when UseAPrime is set.
        /// </summary>
        public double APrime
        {
            get => _aPrime;
            set
            {
                _aPrime = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Helix angle in degrees; the search converts it to radians with PI/180.
        /// </summary>
        public double Beta
        {
            get => _beta;
            set
            {
                _beta = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Total ratio; the search aims the third tooth count at sun count × (GearRatio − 1).
        /// </summary>
        public double GearRatio
        {
            get => _gearRatio;
            set
            {
                _gearRatio = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Turned into a tolerance as 0.05 + 0.05 × the enum's integer value.
        /// </summary>
        public GearRatioErrorGrades GearRatioErrorGrade
        {
            get => _gearRatioErrorGrade;
            set
            {
                _gearRatioErrorGrade = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Lower bound for the normal module; when APrime is not used, the search raises a rounded
        /// module to at least this value.
        /// </summary>
        public double MinMn
        {
            get => _minMn;
            set
            {
                _minMn = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// First sun tooth count tried; the search then steps upward by one.
        /// </summary>
        public int MinZ
        {
            get => _minZ;
            set
            {
                _minZ = value;
                OnPropertyChanged();
            }
        }

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call means raising the event with no subscribers does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
