/*
 * Creates the pane's view model from the given parameters, or from null when built without
 * arguments. It sets the view model as DataContext before InitializeComponent, so the XAML
 * controls bind to it as they are created.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.ZiWormWithHelicalGear.CalculateZiWormByHelicalBevelGear
{
    /// <summary>
    /// CalculateZiWormByHelicalBevelGearPane.xaml 的交互逻辑
    /// </summary>
    public partial class CalculateZiWormByHelicalBevelGearPane : UserControl, IPaneView
    {
        public CalculateZiWormByHelicalBevelGearPane() : this(null)
        {
        }

        public CalculateZiWormByHelicalBevelGearPane(IParameters parameters)
        {
            PaneViewModel = new CalculateZiWormByHelicalBevelGearPaneViewModel(parameters);
            DataContext = PaneViewModel;
            InitializeComponent();
            // OnLoaded is queued at Input priority rather than called directly, so it runs after
            // the constructor has returned and the dispatcher reaches that priority.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, (Action)(() => { PaneViewModel.OnLoaded(); }));
        }

        public IPaneViewModel PaneViewModel { get; }

        private void ReadOnlyTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            
        }
    }
}
