/*
 * Hosts the straight bevel gear pane. It creates its view model from optional parameters and sets
 * it as DataContext before the XAML loads. It then defers the view model's OnLoaded until after
 * construction.
 */
using Ixritra.Client.Global.Interfaces;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Ixritra.Client.BevelGear.StraightBevelGear
{
    public partial class StraightBevelGearPane : UserControl, IPaneView
    {
        public StraightBevelGearPane() : this(null)
        {
        }

        public StraightBevelGearPane(IParameters parameters)
        {
            this.PaneViewModel = new StraightBevelGearPaneViewModel(parameters);
            this.DataContext = this.PaneViewModel;
            this.InitializeComponent();
            // Queued at Input priority, so OnLoaded runs after the constructor returns and after
            // any higher-priority dispatcher work already waiting.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Input,
                new System.Action(() => { this.PaneViewModel.OnLoaded(); }));
        }

        public IPaneViewModel PaneViewModel { get; }
    }
}
