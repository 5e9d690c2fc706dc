/*
 * Shows the view that converts a base tangent length into a measurement over pins. It builds its
 * view model, which loads the saved inputs, sets it as DataContext, and then queues OnLoaded.
 */
using System;
using System.Windows.Controls;
using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.CommonTools.ConvertBaseTangentLengthToMeasurementsWithPins
{
    public partial class ConvertBaseTangentLengthToMeasurementsWithPinsPane : UserControl, IPaneView
    {
        public IPaneViewModel PaneViewModel { get; }

        public ConvertBaseTangentLengthToMeasurementsWithPinsPane(IParameters parameters) : this()
        {
        }

        public ConvertBaseTangentLengthToMeasurementsWithPinsPane()
        {
            this.PaneViewModel = new ConvertBaseTangentLengthToMeasurementsWithPinsPaneViewModel();
            this.DataContext = this.PaneViewModel;
            InitializeComponent();
            // Queued at Input priority, so OnLoaded runs after the constructor returns and after
            // pending Render and Loaded work.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input,
                new Action(() =>
                {
                    PaneViewModel.OnLoaded();
                }));
        }
    }
}
