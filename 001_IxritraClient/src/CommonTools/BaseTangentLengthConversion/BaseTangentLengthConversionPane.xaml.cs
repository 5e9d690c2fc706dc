/*
 * Shows the base tangent length conversion view. It builds its own view model, which starts from
 * the last saved inputs, binds that view model as DataContext, and then queues OnLoaded.
 */
using System;
using System.Windows.Controls;
using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.CommonTools.BaseTangentLengthConversion
{
    public partial class BaseTangentLengthConversionPane : UserControl, IPaneView
    {
        public IPaneViewModel PaneViewModel { get; }

        public BaseTangentLengthConversionPane(IParameters parameters) : this()
        {
        }

        public BaseTangentLengthConversionPane()
        {
            this.PaneViewModel = new BaseTangentLengthConversionPaneViewModel();
            this.DataContext = this.PaneViewModel;
            InitializeComponent();
            // Input priority is below Render and Loaded, so OnLoaded runs only after the
            // constructor returns and pending work at those priorities is done.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input,
                new Action(() =>
                {
                    PaneViewModel.OnLoaded();
                }));
        }
    }
}
