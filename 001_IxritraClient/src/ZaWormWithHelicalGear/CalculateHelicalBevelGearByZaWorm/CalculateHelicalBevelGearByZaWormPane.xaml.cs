/*
 * Hosts the helical bevel gear calculation view and leaves all of its behavior to the view model.
 * The view model is built from the optional parameters and set as DataContext before
 * InitializeComponent, so bindings resolve against it from the start. Its OnLoaded is queued on
 * the dispatcher at Input priority and runs after the constructor has finished.
 */
namespace Ixritra.Client.ZaWormWithHelicalGear.CalculateHelicalBevelGearByZaWorm
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Threading;

    using Ixritra.Client.Gui.Mvvm;
    using Ixritra.Client.Global.Interfaces;
    using Ixritra.Client.Global.Models;

    /// <summary>
    /// CalculateHelicalBevelGearByZaWormPane.xaml 的交互逻辑
    /// </summary>
    public partial class CalculateHelicalBevelGearByZaWormPane : UserControl, IPaneView
    {
        #region Constructors

        /// <inheritdoc />
        public CalculateHelicalBevelGearByZaWormPane()
            : this(null)
        {
        }

        /// <inheritdoc />
        public CalculateHelicalBevelGearByZaWormPane(IParameters parameters)
        {
            // A null argument, as the parameterless constructor passes, lets the view model fall
            // back to its saved record file.
            this.PaneViewModel = new CalculateHelicalBevelGearByZaWormPaneViewModel(parameters);
            this.DataContext = this.PaneViewModel;

            this.InitializeComponent();

            // 响应窗体加载后的操作
            this.Dispatcher.BeginInvoke(DispatcherPriority.Input, (Action)(() => this.PaneViewModel.OnLoaded()));
        }

        #endregion Constructors

        #region Properties

        /// <inheritdoc />
        public IPaneViewModel PaneViewModel { get; }

        #endregion Properties
    }
}
