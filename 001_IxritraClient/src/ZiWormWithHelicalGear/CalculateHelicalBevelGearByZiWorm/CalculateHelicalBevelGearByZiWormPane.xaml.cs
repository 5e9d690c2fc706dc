/*
 * Hosts the calculation pane for a helical wheel paired with a worm. The constructor builds the
 * view model from the given parameters, and the parameterless constructor passes null. It sets the
 * view model as DataContext before InitializeComponent, so the XAML bindings find it while
 * loading.
 */
namespace Ixritra.Client.ZiWormWithHelicalGear.CalculateHelicalBevelGearByZiWorm
{
    #region 命名空间

    using System;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using Global.Enumerations;
    using Global.Interfaces;

    #endregion

    /// <inheritdoc />
    /// <summary>
    /// CalculateHelicalBevelGearByZiWormPane.xaml 的交互逻辑
    /// </summary>
    public partial class CalculateHelicalBevelGearByZiWormPane : UserControl, IPaneView
    {
        #region 构造方法

        public CalculateHelicalBevelGearByZiWormPane()
          : this(null)
        {
        }

        public CalculateHelicalBevelGearByZiWormPane(IParameters parameters)
        {
            PaneViewModel = new CalculateHelicalBevelGearByZiWormPaneViewModel(parameters);
            DataContext = PaneViewModel;
            InitializeComponent();
            // OnLoaded is queued at Input priority instead of being called directly. It therefore
            // runs after the constructor has returned and the control has been set up.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => PaneViewModel.OnLoaded()));
        }

        #endregion

        #region 公有属性

        public IPaneViewModel PaneViewModel { get; }

        #endregion

        #region 私有方法

        private void ReadOnlyTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        #endregion
    }
}
