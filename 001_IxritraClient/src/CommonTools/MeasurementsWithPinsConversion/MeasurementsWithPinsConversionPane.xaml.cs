/*
 * Code-behind for a pane that creates its own view model and sets it as DataContext before
 * InitializeComponent, so the XAML bindings resolve against it. The IParameters overload ignores
 * its argument and delegates to the parameterless constructor.
 */
using System;
using System.Windows.Controls;
using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.CommonTools.MeasurementsWithPinsConversion
{
    /// <summary>
    /// 量棒测量计算
    /// </summary>
    public partial class MeasurementsWithPinsConversionPane : UserControl, IPaneView
    {
        /// <inheritdoc />
        public MeasurementsWithPinsConversionPane(IParameters parameters) : this()
        {
        }

        /// <inheritdoc />
        public MeasurementsWithPinsConversionPane()
        {
            PaneViewModel = new MeasurementsWithPinsConversionPaneViewModel();
            DataContext = PaneViewModel;
            InitializeComponent();
            // Input priority queues OnLoaded to run after this constructor returns and after
            // queued higher-priority work such as rendering.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(() => { PaneViewModel.OnLoaded(); }));
        }

        /// <inheritdoc />
        public IPaneViewModel PaneViewModel { get; }
    }
}
