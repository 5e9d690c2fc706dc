/*
 * Builds the view model from the given parameters and binds it as DataContext before
 * InitializeComponent, so XAML bindings resolve against it while the markup loads.
 */
using Ixritra.Client.Global.Interfaces;
using System;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Ixritra.Client.ThreeD.EqualPitchBevelGear3DModeling
{
    /// <summary>
    /// EqualPitchBevelGear3DModelingPane.xaml 的交互逻辑
    /// </summary>
    public partial class EqualPitchBevelGear3DModelingPane : UserControl, IPaneView
    {
        public EqualPitchBevelGear3DModelingPane(IParameters parameters)
        {
            PaneViewModel = new EqualPitchBevelGear3DModelingPaneViewModel(parameters);
            DataContext = PaneViewModel;
            InitializeComponent();
            // OnLoaded is queued rather than called, so it runs later on the UI thread, after the
            // constructor returns and after work queued at higher priorities such as rendering.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(PaneViewModel.OnLoaded));
        }

        public IPaneViewModel PaneViewModel { get; }
    }
}
