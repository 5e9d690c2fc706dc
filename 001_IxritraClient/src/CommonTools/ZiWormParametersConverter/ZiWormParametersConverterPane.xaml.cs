/*
 * Pane view that always creates a fresh view model, binds it as its data context before the XAML
 * loads, and queues the view model's OnLoaded to run after construction. The constructor that
 * takes parameters ignores them and uses the same path.
 */
using System;
using System.Windows.Controls;

using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.CommonTools.ZiWormParametersConverter
{
    /// <summary>
    /// Interaction logic for ZiWormParametersConverterPane.xaml
    /// </summary>
    public partial class ZiWormParametersConverterPane : UserControl, IPaneView
    {
        /// <summary>
        /// The parameters are discarded, and the pane starts with whatever its view model creates
        /// for itself.
        /// </summary>
        public ZiWormParametersConverterPane(IParameters parameters):this()
        {
        }

        public ZiWormParametersConverterPane()
        {
            PaneViewModel = new ZiWormParametersConverterPaneViewModel();
            this.DataContext = PaneViewModel;
            InitializeComponent();
            // Input priority lets the constructor and InitializeComponent finish before OnLoaded
            // runs.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(() => PaneViewModel.OnLoaded()));
        }

        public IPaneViewModel PaneViewModel { get; }
    }
}
