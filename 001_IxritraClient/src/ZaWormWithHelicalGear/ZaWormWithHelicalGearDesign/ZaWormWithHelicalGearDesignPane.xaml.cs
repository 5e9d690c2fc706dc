/*
 * Hosts the ZA worm design pane: it builds the view model from the given parameters, makes it the
 * binding context, and then queues the view model's load step on the dispatcher.
 */
using Ixritra.Client.Global.Interfaces;
using Ixritra.Shared.NetStandard.Enumerations;
using System.Windows;
using System.Windows.Controls;
using System;
using System.Windows.Threading;

namespace Ixritra.Client.ZaWormWithHelicalGear.ZaWormWithHelicalGearDesign
{
    public partial class ZaWormWithHelicalGearDesignPane : UserControl, IPaneView
    {
        public ZaWormWithHelicalGearDesignPane() : this(null)
        {
        }

        public ZaWormWithHelicalGearDesignPane(IParameters parameters)
        {
            PaneViewModel = new ZaWormWithHelicalGearDesignPaneViewModel(parameters);
            DataContext = PaneViewModel;
            InitializeComponent();
            // Queued at Input priority, so OnLoaded runs after the constructor has returned and
            // the XAML has been initialized.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
            {
                PaneViewModel.OnLoaded();
            }));
        }

        public IPaneViewModel PaneViewModel { get; }
    }
}
