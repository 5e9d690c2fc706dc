/*
 * Code-behind for the ZI worm and helical gear pane: it builds the view model from the given
 * parameters, or from null through the parameterless constructor, and exposes it as both
 * DataContext and PaneViewModel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.ThreeD.ZiWormWithHelicalGear3DModeling
{
    /// <inheritdoc cref="UserControl" />
    public partial class ZiWormWithHelicalGear3DModelingPane : IPaneView
    {
        public ZiWormWithHelicalGear3DModelingPane()
              : this(null)
        {
        }

        public ZiWormWithHelicalGear3DModelingPane(IParameters parameters)
        {
            PaneViewModel = new ZiWormWithHelicalGear3DModelingPaneViewModel(parameters);
            // DataContext is set before InitializeComponent, so bindings created during it already
            // find the view model.
            DataContext = PaneViewModel;
            InitializeComponent();
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(
                () =>
                {
                    PaneViewModel.OnLoaded();
                }));//当入口来自SearchPane，Dock坞尚未加载时设置Parameters会报错
        }

        public IPaneViewModel PaneViewModel { get; }
    }
}
