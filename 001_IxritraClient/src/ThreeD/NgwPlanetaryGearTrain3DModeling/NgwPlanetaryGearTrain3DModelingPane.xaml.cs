/*
 * Builds the planetary-train view model from the given parameters and makes it the DataContext
 * before InitializeComponent. It then queues OnLoaded at Input priority, which triggers that view
 * model's Rf calculation after pending Loaded and Render work.
 */
using System;
using System.Windows.Threading;
using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.ThreeD.NgwPlanetaryGearTrain3DModeling
{
    public partial class NgwPlanetaryGearTrain3DModelingPane : IPaneView
    {
        public NgwPlanetaryGearTrain3DModelingPane(IParameters parameters)
        {
            PaneViewModel = new NgwPlanetaryGearTrain3DModelingPaneViewModel(parameters);
            DataContext = PaneViewModel;
            InitializeComponent();
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => PaneViewModel.OnLoaded()));
        }

        #region IPaneView Members

        public IPaneViewModel PaneViewModel { get; }

        #endregion
    }
}
