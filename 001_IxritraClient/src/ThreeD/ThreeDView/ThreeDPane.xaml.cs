/*
 * Creates and binds the 3D pane's view model, then, from queued work, places the model's host in
 * the grid and notifies the view model.
 */
using Ixritra.Client.Global.Interfaces;
using System.Windows.Controls;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.ThreeD.ThreeDView
{
    /// <summary>
    /// Interaction logic for ThreeDPane.xaml
    /// </summary>
    public partial class ThreeDPane : UserControl, IPaneView
    {
        public ThreeDPane(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
           
            // DataContext is set before InitializeComponent so XAML bindings resolve against the
            // view model at once.
            PaneViewModel = new ThreeDPaneViewModel(parameters, extraConfig);

            this.DataContext = PaneViewModel;
            InitializeComponent();

   
            // Input priority defers OnLoaded until after the constructor returns.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, (System.Action)(() => OnLoaded()));

            ExecuteTestButton.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void OnLoaded()
        {
            // Host is added before the view model's OnLoaded runs.
            Grid.Children.Add(((ThreeDPaneViewModel)this.PaneViewModel).Model.Host);

            PaneViewModel.OnLoaded();
        }

        public IPaneViewModel PaneViewModel { get; }
    }
}
