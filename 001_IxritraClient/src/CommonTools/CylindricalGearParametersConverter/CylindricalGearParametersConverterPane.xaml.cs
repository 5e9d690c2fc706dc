/*
 * Hosts the cylindrical gear converter view: it creates the view model and sets it as the data
 * context before the XAML content is loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.CommonTools.CylindricalGearParametersConverter
{
    /// <summary>
    /// Interaction logic for CylindricalGearParametersConverterPane.xaml
    /// </summary>
    public partial class CylindricalGearParametersConverterPane : UserControl, IPaneView
    {
        public CylindricalGearParametersConverterPane(IParameters parameters):this()
        {
        }

        public CylindricalGearParametersConverterPane()
        {
            PaneViewModel = new CylindricalGearParametersConverterPaneViewModel();
            this.DataContext = PaneViewModel;
            InitializeComponent();
            // Queued at Input priority, which is below Loaded and Render, so OnLoaded runs after
            // the constructor has returned rather than inside it.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(() => PaneViewModel.OnLoaded()));
        }

        public IPaneViewModel PaneViewModel { get; }
    }
}
