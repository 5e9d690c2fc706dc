/*
 * Builds the check screen. The constructor creates the pane view model from the given parameters
 * and makes it the data context before the XAML loads. It then queues the view model's OnLoaded
 * call on the dispatcher.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Ixritra.Client.Properties;
using System;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Global.Interfaces;
using NLog;
using ModuleNames = Ixritra.Shared.NetStandard.Enumerations.ModuleNames;
using Ixritra.Client.Global;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;

namespace Ixritra.Client.ZaWormWithHelicalGear.ZaWormWithHelicalGearCheck
{
    public partial class ZaWormWithHelicalGearCheckPane : UserControl, IPaneView
    {
        /// <summary>
        /// Passing null makes the view model fall back to its saved record file.
        /// </summary>
        public ZaWormWithHelicalGearCheckPane() : this(null) { }

        public ZaWormWithHelicalGearCheckPane(IParameters parameters)
        {
            PaneViewModel = new ZaWormWithHelicalGearCheckPaneViewModel(parameters);
            DataContext = PaneViewModel;
            InitializeComponent();
            // Input priority defers OnLoaded until after the constructor has returned and the XAML
            // tree exists.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(() =>
            {
                PaneViewModel.OnLoaded();
            }));
        }

        public IPaneViewModel PaneViewModel { get; }
    }
}
