/*
 * Hosts the helical bevel gear pane. It builds its view model from optional parameters and makes
 * it the binding source. It then queues the view model's OnLoaded to run after construction.
 */
using Ixritra.Client.Global.Interfaces;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Ixritra.Client.BevelGear.HelicalBevelGear
{
    public partial class HelicalBevelGearPane : UserControl, IPaneView
    {
        public HelicalBevelGearPane() : this(null)
        {
        }

        public HelicalBevelGearPane(IParameters parameters)
        {
            this.PaneViewModel = new HelicalBevelGearPaneViewModel(parameters);
            this.DataContext = this.PaneViewModel;
            this.InitializeComponent();
            // Input priority defers OnLoaded until after this constructor returns, once any
            // higher-priority work already queued has run.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Input,
                new System.Action(() => { this.PaneViewModel.OnLoaded(); }));
        }

        public IPaneViewModel PaneViewModel { get; }
    }
}
