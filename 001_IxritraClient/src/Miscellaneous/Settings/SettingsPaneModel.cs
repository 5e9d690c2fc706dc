/*
 * State behind the settings pane: the application settings object taken from
 * ApplicationSettingsProvider at construction, a Materials collection, and a busy flag for update
 * checks that raises PropertyChanged on every set.
 */
using System.Collections.ObjectModel;
using System.Reflection;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;

namespace Ixritra.Client.Miscellaneous.Settings
{
    [Obfuscation(Feature = "renaming", ApplyToMembers = false)]
    public sealed class SettingsPaneModel : PaneModel<NoNeedParameters>
    {
        private bool _checkingUpdateIsBusy;

        public ObservableCollection<Material> Materials { get; } = new ObservableCollection<Material>();

        public SettingsPaneModel() : base(new NoNeedParameters())
        {
            // Read once here; the property has no setter, so a later change to the provider's
            // ApplicationSettings property is not picked up by this model.
            ApplicationSettings = ApplicationSettingsProvider.ApplicationSettings;
        }

        public bool CheckingUpdateIsBusy
        {
            get => _checkingUpdateIsBusy;
            set
            {
                _checkingUpdateIsBusy = value;
                // Raised even when the value is unchanged.
                OnPropertyChanged();
            }
        }

        public ApplicationSettings ApplicationSettings { get; }
    }
}
