/*
 * WPF pane that builds its view model from optional parameters, binds it as the data context, and
 * then queues the view model's load hook.
 */
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.ExternalCylindricalGear.ExternalCylindricalGearAdvanced;
using System.Windows.Controls;

namespace Ixritra.Client.ExternalCylindricalGear.ExternalCylindricalGearAdvanced {
    /// <summary>
    /// Interaction logic for ExternalCylindricalGearAdvancedPane.xaml
    /// </summary>
    public partial class ExternalCylindricalGearAdvancedPane : UserControl, IPaneView {
        /// <summary>
        /// Forwards null as the parameters.
        /// </summary>
        public ExternalCylindricalGearAdvancedPane() : this(null) { }
        public ExternalCylindricalGearAdvancedPane(IParameters parameters) {
            PaneViewModel = new ExternalCylindricalGearAdvancedPaneViewModel(parameters);
            // Set before InitializeComponent so the XAML bindings resolve against this view model.
            DataContext = PaneViewModel;
            InitializeComponent();

            // Queued at Input priority, so OnLoaded runs after the constructor returns and after
            // any pending higher-priority work such as layout and rendering.
            this.Dispatcher.BeginInvoke(
                System.Windows.Threading.DispatcherPriority.Input,
                new System.Action(() => {
                    PaneViewModel.OnLoaded();
                }));
        }

        public IPaneViewModel PaneViewModel { get; }
    }
}
