/*
 * Hosts a WPF pane that builds its view model from optional parameters, binds it as the data
 * context, loads the XAML and then queues the view model's load hook on the dispatcher.
 */
using System.Windows;
using System.Windows.Controls;
using Ixritra.Client.Global.Interfaces;
using Application = System.Windows.Application;

namespace Ixritra.Client.NgwPlanetaryGearTrain.NgwPlanetaryGearTrainCheck
{
    /// <summary>
    /// NgwPlanetaryGearTrainCheckPane.xaml 的交互逻辑
    /// </summary>
    public partial class NgwPlanetaryGearTrainCheckPane : UserControl,IPaneView
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public NgwPlanetaryGearTrainCheckPane():this(null)
        {

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public NgwPlanetaryGearTrainCheckPane(IParameters parameters)
        {
            PaneViewModel = new NgwPlanetaryGearTrainCheckPaneViewModel(parameters);
            // Assigned before InitializeComponent so bindings declared in the XAML resolve against
            // this view model while it loads.
            DataContext = PaneViewModel;
    
            InitializeComponent();

            // Queued at Input priority, so OnLoaded runs only after the constructor returns and
            // after pending work of higher priority, such as rendering.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, (System.Action)(() =>
            {
                PaneViewModel.OnLoaded();
            }));
        }

        /// <summary>
        /// 视图模型
        /// </summary>
        public IPaneViewModel PaneViewModel { get; }
    }
}
