/*
 * Creates the pane's view model from the given parameters and sets it as DataContext before
 * InitializeComponent, so bindings resolve from the start. It then queues OnLoaded at Input
 * priority, which runs after pending Loaded and Render work.
 */
using System;
using System.Windows.Threading;
using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.ThreeD.InvoluteSpline3DModeling
{
    public partial class InvoluteSpline3DModelingPane : IPaneView
    {
        public InvoluteSpline3DModelingPane(IParameters parameters)
        {
            PaneViewModel = new InvoluteSpline3DModelingPaneViewModel(parameters);
            DataContext = PaneViewModel;
            InitializeComponent();
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => PaneViewModel.OnLoaded()));
        }

        #region IPaneView Members

        public IPaneViewModel PaneViewModel { get; }

        #endregion
    }
}
