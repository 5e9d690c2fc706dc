/*
 * Settings pane view that takes its view model from the DataContext set during
 * InitializeComponent, and calls OnLoaded once queued work at higher dispatcher priority has run.
 */
using System;
using System.Windows.Threading;
using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.Miscellaneous.Settings
{
    public partial class SettingsPane : IPaneView
    {
        public SettingsPane(IParameters parameters) : this()
        {
        }

        public SettingsPane()
        {
            InitializeComponent();

            // Requires the XAML to set DataContext to an IPaneViewModel; otherwise this is null
            // and the queued OnLoaded call throws.
            PaneViewModel = DataContext as IPaneViewModel;

            // Input priority is below Loaded and Render, so OnLoaded runs after the constructor
            // returns and after the pending layout work.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, (Action)(() => { PaneViewModel.OnLoaded(); }));
        }

        public IPaneViewModel PaneViewModel { get; }
    }
}
