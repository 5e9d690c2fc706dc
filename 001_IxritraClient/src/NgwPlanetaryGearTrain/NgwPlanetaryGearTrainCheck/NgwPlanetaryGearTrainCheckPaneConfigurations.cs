/*
 * Holds one option for the check pane, whether input power is used, which starts as true. Every
 * assignment raises PropertyChanged so bound views refresh.
 */
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Properties;
using System.ComponentModel;
using System.Reflection;

namespace Ixritra.Client.NgwPlanetaryGearTrain.NgwPlanetaryGearTrainCheck
{
    [Obfuscation]
    public sealed class NgwPlanetaryGearTrainCheckPaneConfigurations : INotifyPropertyChanged
    {
        private bool _useInputPower;
        public NgwPlanetaryGearTrainCheckPaneConfigurations()
        {
            // Set through the property rather than the field, so the notification path runs even
            // though no handler can be attached yet.
            UseInputPower = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties

        public bool UseInputPower
        {
            get { return _useInputPower; }
            set
            {
                // The event is raised even when the new value equals the old one.
                _useInputPower = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Methods

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // CallerMemberName supplies the calling property's name, for example "UseInputPower",
            // and the null-conditional skips raising when nothing is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
