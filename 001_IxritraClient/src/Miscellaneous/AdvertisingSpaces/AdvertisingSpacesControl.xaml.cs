/*
 * Code-behind for a user control. It takes its view model from the DataContext set in XAML and
 * queues the model's OnLoaded at input priority, so loading runs after the constructor returns. It
 * disposes the model when the control unloads and opens clicked hyperlinks through the shell.
 */
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Shared.NetStandard.Models;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Threading;

namespace Ixritra.Client.Miscellaneous.AdvertisingSpaces
{
    /// <summary>
    /// 广??位??<see cref="UserControl"/>???
    /// </summary>
    public partial class AdvertisingSpacesControl
    {
        /// <summary>
        /// ???<see cref="AdvertisingSpacesControlViewModel"/>????.
        /// </summary>
        public AdvertisingSpacesControl()
        {
            InitializeComponent();
            // The cast fails during construction if the DataContext is not an IViewModel.
            var model = (IViewModel)DataContext;
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(model.OnLoaded));
            Unloaded += (sender, args) => model.Dispose();
        }

        private void Hyperlink_OnRequestNavigate(Object sender, RequestNavigateEventArgs e)
        {
            // UseShellExecute lets the operating system choose the program that opens the link.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.ToString()) { UseShellExecute = true });
        }
    }
}
