/*
 * Hosts the pane for building a 3D model of a single cylindrical gear. The constructor creates a
 * view model from the supplied parameters and makes it the data context before the XAML loads. It
 * then queues the view model's OnLoaded to run later on the dispatcher. A separate configuration
 * class holds three input-option choices with fixed defaults, and raises PropertyChanged on each
 * assignment so that bound controls refresh.
 */
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Threading;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Properties;

namespace Ixritra.Client.ThreeD.SingleCylindricalGear3DModeling
{
    /// <summary>
    /// SingleCylindricalGear3DModelingPane.xaml 的交互逻辑
    /// </summary>
    public partial class SingleCylindricalGear3DModelingPane : UserControl, IPaneView
    {
        /// <summary>
        /// 单个圆柱齿轮生成3D面板
        /// </summary>
        public SingleCylindricalGear3DModelingPane(IParameters parameters)
        {
            // The view model is created and set as DataContext before InitializeComponent runs, so
            // the bindings declared in the XAML find it when the controls are built.
            this.PaneViewModel = new SingleCylindricalGear3DModelingPaneViewModel(parameters);
            this.DataContext = this.PaneViewModel;
            this.InitializeComponent();
            // OnLoaded is queued at Input priority rather than called here. It therefore runs
            // after the constructor returns and after any higher-priority dispatcher work already
            // queued, such as layout and rendering.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Input,
                new System.Action(() => PaneViewModel.OnLoaded()));
        }

        /// <inheritdoc />
        /// <summary>
        /// 当前面板的VM
        /// </summary>
        public IPaneViewModel PaneViewModel { get; }
    }

    /// <summary>
    /// 单个圆柱齿轮生成3D面板的配置项
    /// </summary>
    [Obfuscation]
    public sealed class SingleCylindricalGear3DModelingPaneConfigurations : INotifyPropertyChanged
    {

        /// <summary>
        /// 配置参数
        /// </summary>
        public SingleCylindricalGear3DModelingPaneConfigurations()
        {
            // These are the defaults for a new configuration: Xn, Df and Da.
            this.ModificationCoefficientInputOption = ModificationCoefficientInputOptions.Xn;
            this.RootCircleInputOption = RootCircleInputOptions.Df;
            this.TipCircleInputOption = TipCircleInputOptions.Da;
        }

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 变位系数输入选项
        /// </summary>
        public ModificationCoefficientInputOptions ModificationCoefficientInputOption
        {
            get => _modificationCoefficientInputOption;
            // The setter raises PropertyChanged even when the new value equals the old one.
            set
            {
                _modificationCoefficientInputOption = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// 齿根圆参数输入选项
        /// </summary>
        public RootCircleInputOptions RootCircleInputOption
        {
            get => _rootCircleInputOption;
            set
            {
                _rootCircleInputOption = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// 齿顶圆参数输入选项
        /// </summary>
        public TipCircleInputOptions TipCircleInputOption
        {
            get => _tipCircleInputOption;
            set
            {
                _tipCircleInputOption = value;
                OnPropertyChanged();
            }
        }

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // CallerMemberName supplies the calling property's name. When nothing has subscribed,
            // the null-conditional call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private ModificationCoefficientInputOptions _modificationCoefficientInputOption;
        private RootCircleInputOptions _rootCircleInputOption;
        private TipCircleInputOptions _tipCircleInputOption;
    }
}
