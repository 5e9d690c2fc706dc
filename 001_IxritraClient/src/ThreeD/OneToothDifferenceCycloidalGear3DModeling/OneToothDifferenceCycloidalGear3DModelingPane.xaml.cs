/*
 * Builds the view model from the incoming parameters and sets it as DataContext before
 * InitializeComponent, so XAML bindings resolve against it. It then queues OnLoaded on the
 * dispatcher at Input priority, so it runs after construction returns.
 */
using System.Windows.Controls;
using System.Windows.Threading;
using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.ThreeD.OneToothDifferenceCycloidalGear3DModeling
{
    public partial class OneToothDifferenceCycloidalGear3DModelingPane : UserControl, IPaneView
    {
        public OneToothDifferenceCycloidalGear3DModelingPane(IParameters parameters)
        {
            PaneViewModel = new OneToothDifferenceCycloidalGear3DModelingPaneViewModel(parameters);
            DataContext = PaneViewModel;
            InitializeComponent();
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new System.Action(() => PaneViewModel.OnLoaded()));
        }

        public IPaneViewModel PaneViewModel { get; }
    }
}
