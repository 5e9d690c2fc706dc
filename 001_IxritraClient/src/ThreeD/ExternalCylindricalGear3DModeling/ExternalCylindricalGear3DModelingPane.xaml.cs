/*
 * Code-behind for the external cylindrical gear 3D pane, plus a notifying settings object whose
 * single switch, whether the modification coefficient is used, starts out true.
 */
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Ixritra.Client.ThreeD.ExternalCylindricalGear3DModeling
{
    using Global.Interfaces;
    using Properties;

    public partial class ExternalCylindricalGear3DModelingPane : UserControl, IPaneView
    {
        public ExternalCylindricalGear3DModelingPane(IParameters parameters)
        {
            PaneViewModel = new ExternalCylindricalGear3DModelingPaneViewModel(parameters);
            // The data context is set before InitializeComponent, so bindings created from the
            // markup resolve against the view model immediately.
            DataContext = PaneViewModel;
            InitializeComponent();
            // Queued at Input priority, so OnLoaded runs after the constructor returns and after
            // pending higher-priority work such as data binding and rendering.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new System.Action(() => PaneViewModel.OnLoaded()));
        }

        public IPaneViewModel PaneViewModel { get; }
    }

    [Obfuscation]

    public sealed class ExternalCylindricalGear3DModelingPaneConfigurations : INotifyPropertyChanged
    {
        private bool _useModificationCoefficient;

        public ExternalCylindricalGear3DModelingPaneConfigurations()
        {
            UseModificationCoefficient = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool UseModificationCoefficient
        {
            get => _useModificationCoefficient;

            set
            {
                // PropertyChanged is raised on every assignment, even when the value does not
                // change.
                _useModificationCoefficient = value;
                OnPropertyChanged();
            }
        }

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
