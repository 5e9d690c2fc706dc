using System.Windows;
using System.Windows.Threading;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using NLog;

namespace Ixritra.Client
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Many handlers are async void: an error they let through is logged and shown here and the
        /// program goes on.
        /// </summary>
        private void App_OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Logger.Error(e.Exception, "未处理的异常.");
            ModalMessageBox.Show(e.Exception.Message, MessageLevels.Error);
            e.Handled = true;
        }
    }
}
