using System.Windows.Controls;
using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.ExternalCylindricalGear.ExternalCylindricalGearCheck
{
    /// <summary>
    /// Interaction logic for ExternalCylindricalGearCheckPane.xaml
    /// </summary>
    public partial class ExternalCylindricalGearCheckPane : UserControl, IPaneView
    {
        public ExternalCylindricalGearCheckPane() : this(null)
        {
        }

        /// <summary>
        /// The advanced pane passes its own parameters object, so both panes edit the same pair.
        /// </summary>
        public ExternalCylindricalGearCheckPane(IParameters parameters)
        {
            PaneViewModel = new ExternalCylindricalGearCheckPaneViewModel(parameters);
            DataContext = PaneViewModel;

            InitializeComponent();

            // Queued at Input priority so OnLoaded runs after the constructor returns.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input,
                new System.Action(() =>
                {
                    PaneViewModel.OnLoaded();
                }));
        }

        public IPaneViewModel PaneViewModel { get; }
    }
}
