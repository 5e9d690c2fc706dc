/*
 * Holds one switch, UseModificationCoefficient, which picks the direction in which the
 * planetary-train model's ConversionParameter converts values. It raises PropertyChanged so bound
 * views see changes, and the view model saves it to and reads it from its own JSON file.
 */
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ixritra.Client.Properties;

namespace Ixritra.Client.ThreeD.NgwPlanetaryGearTrain3DModeling
{
    [Obfuscation]
    public sealed class NgwPlanetaryGearTrain3DModelingPaneConfigurations : INotifyPropertyChanged
    {
        public NgwPlanetaryGearTrain3DModelingPaneConfigurations()
        {
            // Defaults to true, so a fresh instance derives K and Wk from the Xn values.
            UseModificationCoefficient = true;
        }

        #region Fields

        private bool _useModificationCoefficient;

        #endregion

        #region Properties

        public bool UseModificationCoefficient
        {
            get => _useModificationCoefficient;
            // Raises PropertyChanged on every assignment, even when the value is unchanged.
            set
            {
                _useModificationCoefficient = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
