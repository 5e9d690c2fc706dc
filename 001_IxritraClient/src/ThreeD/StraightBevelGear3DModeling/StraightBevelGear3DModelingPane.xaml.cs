using System;
using System.Windows.Controls;
using System.Windows.Threading;
using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.ThreeD.StraightBevelGear3DModeling
{
    public partial class StraightBevelGear3DModelingPane : UserControl, IPaneView
    {
        public StraightBevelGear3DModelingPane(IParameters parameters)
        {
            // DataContext is set before InitializeComponent so bindings never resolve against
            // null.
            PaneViewModel = new StraightBevelGear3DModelingPaneViewModel(parameters);
            // Set DataContext before InitializeComponent to avoid binding data context null problem
            DataContext = PaneViewModel;

            InitializeComponent();

            // Ensure that all the elements is sure to be rendered before actions bound on the Loaded event.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
            {
                PaneViewModel.OnLoaded();
            }));
        }

        public IPaneViewModel PaneViewModel { get; }
    }
}
