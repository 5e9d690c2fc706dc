using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Ixritra.Client.Global;
using NLog;

namespace Ixritra.Client.MainWindow
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set once the panes agreed and the usage was sent; the next Closing then goes through.
        /// </summary>
        private bool _readyToClose;

        public MainWindow()
        {
            InitializeComponent();
            DataContext = new MainWindowViewModel();
        }

        public MainWindowViewModel ViewModel => (MainWindowViewModel)DataContext;

        private void Window_OnLoaded(object sender, RoutedEventArgs e)
        {
            ViewModel.OnLoaded();
        }

        /// <summary>
        /// A pane that declines keeps the window open. Otherwise this close is cancelled, the usage
        /// is sent, and the window closes again.
        /// </summary>
        private async void Window_OnClosing(object sender, CancelEventArgs e)
        {
            if (_readyToClose)
            {
                return;
            }

            e.Cancel = true;
            if (ViewModel.Model.Panes.Any(x => !x.PaneViewModel.PreviewClose()))
            {
                return;
            }

            _readyToClose = true;
            try
            {
                await Instances.EditionManager.OnClosingAsync();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "无法发送软件使用情况.");
            }

            // Queued, because Close may not be called while the window is still closing.
            await Dispatcher.BeginInvoke(new Action(Close));
        }

        private void Window_OnClosed(object sender, EventArgs e)
        {
            ViewModel.Dispose();
            foreach (var pane in ViewModel.Model.Panes)
            {
                pane.PaneViewModel.Dispose();
            }
        }

        private void ClosePaneButton_OnClick(object sender, RoutedEventArgs e)
        {
            ViewModel.Model.ClosePane((OpenedPane)((FrameworkElement)sender).DataContext);
        }
    }
}
