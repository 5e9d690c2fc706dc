/*
 * Shows the about pane; its pane view model is whatever InitializeComponent set as DataContext, or
 * null when that is not an IPaneViewModel.
 */
using System.Windows.Controls;
using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.Miscellaneous.About
{
    /// <summary>
    /// AboutPane.xaml 的交互逻辑
    /// </summary>
    public partial class AboutPane : UserControl, IPaneView
    {
        public AboutPane()
        {
            InitializeComponent();
            PaneViewModel = DataContext as IPaneViewModel;
        }

        public IPaneViewModel PaneViewModel { get; }
    }
}
