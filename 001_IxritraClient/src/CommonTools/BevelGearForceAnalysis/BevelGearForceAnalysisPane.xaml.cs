using System;
using System.Windows.Controls;
using System.Windows.Threading;
using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.CommonTools.BevelGearForceAnalysis
{
    /// <summary>
    /// Bevel gear force analysis pane.
    /// </summary>
    public partial class BevelGearForceAnalysisPane : UserControl, IPaneView
    {
        public BevelGearForceAnalysisPane() : this(null)
        {
        }

        /// <summary>
        /// Opens with the given bevel gear's or force analysis parameters, else with the last
        /// record.
        /// </summary>
        public BevelGearForceAnalysisPane(IParameters parameters)
        {
            PaneViewModel = new BevelGearForceAnalysisPaneViewModel(parameters);
            DataContext = PaneViewModel;
            InitializeComponent();
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => PaneViewModel.OnLoaded()));
        }

        public IPaneViewModel PaneViewModel { get; }
    }
}
