/*
 * Hosts the intelligent NGW pane: it builds its view model from the given parameters, binds it as
 * the data context, loads the XAML, then queues the view model's load step on the dispatcher.
 */
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Ixritra.Client.NgwPlanetaryGearTrain.NgwPlanetaryGearTrainIntelligent
{
    /// <summary>
    /// NgwPlanetaryGearTrainIntelligentPane.xaml 的交互逻辑
    /// </summary>
    public partial class NgwPlanetaryGearTrainIntelligentPane : UserControl, IPaneView
    {
        public NgwPlanetaryGearTrainIntelligentPane() : this(null) { }

        public NgwPlanetaryGearTrainIntelligentPane(IParameters parameters)
        {
            PaneViewModel = new NgwPlanetaryGearTrainIntelligentPaneViewModel(parameters);
            // The data context is set before InitializeComponent so XAML bindings resolve against
            // the view model as soon as the elements are created.
            DataContext = PaneViewModel;
            InitializeComponent();
            // BeginInvoke returns at once, so OnLoaded runs only after the constructor finishes
            // and after queued higher-priority work such as layout and rendering.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new System.Action(() =>
            {
                PaneViewModel.OnLoaded();
            }));
        }

        public IPaneViewModel PaneViewModel { get; }
    }
}
