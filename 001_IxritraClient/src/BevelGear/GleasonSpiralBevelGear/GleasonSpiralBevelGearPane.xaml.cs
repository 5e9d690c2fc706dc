/*
 * Hosts the Gleason spiral bevel gear pane around a new GleasonSpiralBevelGearPaneViewModel, also
 * exposed as PaneViewModel. DataContext is set before InitializeComponent, and OnLoaded is posted
 * at Input priority so it runs after the constructor returns.
 */
using System.Windows.Controls;
using System.Windows.Threading;
using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.BevelGear.GleasonSpiralBevelGear
{
    public partial class GleasonSpiralBevelGearPane : UserControl, IPaneView
    {
        public GleasonSpiralBevelGearPane()
            : this(null)
        {
        }

        public GleasonSpiralBevelGearPane(IParameters parameters)
        {
            PaneViewModel = new GleasonSpiralBevelGearPaneViewModel(parameters);
            this.DataContext = PaneViewModel;
            this.InitializeComponent();

            // Input the Loaded event
            this.Dispatcher.BeginInvoke(DispatcherPriority.Input, new System.Action(() => PaneViewModel.OnLoaded()));
        }

        public IPaneViewModel PaneViewModel { get; }
    }
}
