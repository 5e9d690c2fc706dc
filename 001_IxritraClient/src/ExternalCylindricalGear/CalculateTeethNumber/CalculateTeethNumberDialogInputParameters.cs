/*
 * Bindable inputs of the tooth-number calculation. Every setter stores the value and raises
 * PropertyChanged with the property's own name, even when the value is unchanged.
 * CalculateTeethNumberDialogModel reads these values in Calculate, and the dialog's view model
 * saves them to and restores them from a JSON record file.
 */
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Properties;

namespace Ixritra.Client.ExternalCylindricalGear.CalculateTeethNumber
{
    [Obfuscation]
    public sealed class CalculateTeethNumberDialogInputParameters : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        public CalculateTeethNumberDialogInputParameters()
        {
            // Set through the property, but no handler can be attached yet, so no event fires;
            // every other field starts at zero.
            GearRatioErrorGrade = GearRatioErrorGrades.FivePercent;
        }

        #endregion

        #region Properties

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
        /// In degrees; Calculate converts it to radians before taking the cosine.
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
        /// Calculate turns this into the ratio tolerance 0.05 + 0.05 × the enum's integer value.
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
        /// Starting value for the Z1 column; Calculate raises it by one on each pass.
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

        #endregion

        #region Methods

        /// <summary>
        /// CallerMemberName supplies the calling property's name, so the setters pass no argument.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Private Fields

        private double _aPrime;
        private double _beta;
        private double _gearRatio;
        private GearRatioErrorGrades _gearRatioErrorGrade;
        private double _minMn;
        private int _minZ;

        #endregion
    }
}
