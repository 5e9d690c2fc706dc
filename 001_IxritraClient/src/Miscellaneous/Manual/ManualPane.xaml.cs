/*
 * Code-behind for the manual pane. It takes its view model from the XAML DataContext and queues
 * OnLoaded at input priority, so loading runs after construction.
 */
using Ixritra.Client.Global.Interfaces;
using System;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Ixritra.Client.Miscellaneous.Manual
{
    /// <summary>
    /// ??????<see cref="UserControl"/>???
    /// </summary>
    public partial class ManualPane : IPaneView
    {
        /// <summary>
        /// ???????
        /// </summary>
        public ManualPane()
        {
            InitializeComponent();
            // This is null when the DataContext is not an IPaneViewModel, and the queued call
            // would then fail.
            PaneViewModel = DataContext as IPaneViewModel;

            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
            {
                PaneViewModel.OnLoaded();
            }));
        }

        /// <summary>
        /// ?????<see cref="IPaneViewModel"/>?
        /// </summary>
        public IPaneViewModel PaneViewModel { get; }
    }
}
