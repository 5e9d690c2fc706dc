using System;
using System.Windows;
using System.Windows.Threading;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.OneToothDifferenceCycloidalGear.OneToothDifferenceCycloidalGearForceAnalysis
{
    /// <summary>
    /// Shows the pin forces of the design: the clearance and deformation curves and the table of
    /// pins. The analysis starts once the dialog is laid out and its model is disposed on unload.
    /// </summary>
    public partial class OneToothDifferenceCycloidalGearForceAnalysisDialog : Window
    {
        public OneToothDifferenceCycloidalGearForceAnalysisDialog(OneToothDifferenceCycloidalGearParameters parameters)
        {
            var viewModel = new OneToothDifferenceCycloidalGearForceAnalysisDialogViewModel(parameters);
            DataContext = viewModel;
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            // Input priority runs after layout and Loaded, so the busy indicator is shown first.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(viewModel.OnLoaded));
            Unloaded += (sender, e) => viewModel.Dispose();
        }
    }
}
