/*
 * Hosts a pane whose view model is built from optional parameters, set as the data context, and
 * told it has loaded once the dispatcher reaches input priority.
 */
using Ixritra.Client.Global.Interfaces;
using System.Windows;
using System.Windows.Controls;

namespace Ixritra.Client.CustomTools.CalculateExternalCylindricalGearCenterDistance
{
    /// <summary>
    /// Interaction logic for CalculateExternalCylindricalGearCenterDistancePane.xaml
    /// </summary>
    public partial class CalculateExternalCylindricalGearCenterDistancePane : UserControl, IPaneView
    {
        /// <summary>
        /// Forwards null, so the view model is created without parameters.
        /// </summary>
        public CalculateExternalCylindricalGearCenterDistancePane() : this(null!)
        {
        }

        public CalculateExternalCylindricalGearCenterDistancePane(IParameters? parameters)
        {
            PaneViewModel = new CalculateExternalCylindricalGearCenterDistancePaneViewModel(parameters);
            // Set before InitializeComponent so bindings in the markup already have their source
            // when the markup is loaded.
            DataContext = PaneViewModel;

            InitializeComponent();

            // Queued rather than called directly, so OnLoaded runs after the constructor returns
            // and after dispatcher work of higher priority than input.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input,
                new System.Action(() =>
                {
                    PaneViewModel.OnLoaded();
                }));
        }

        public IPaneViewModel PaneViewModel { get; }
    }
}
