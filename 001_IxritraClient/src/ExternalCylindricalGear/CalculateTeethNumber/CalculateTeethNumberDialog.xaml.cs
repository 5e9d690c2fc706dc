/*
 * Code-behind of the modal tooth-number dialog: it starts and disposes the view model taken from
 * its DataContext, and on confirmation exposes the selected grid row as OutputParameters with
 * DialogResult true.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.ExternalCylindricalGear.CalculateTeethNumber
{
    [Obfuscation]
    public partial class CalculateTeethNumberDialog
    {
        public CalculateTeethNumberDialog()
        {
            InitializeComponent();

            // DataContext must already be an IViewModel after InitializeComponent, otherwise this
            // cast throws.
            var viewModel = (IViewModel)DataContext;
            // Queued at Input priority, so OnLoaded runs only after the constructor has returned.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => viewModel.OnLoaded()));
            // Disposing on Unloaded lets the view model save its settings and inputs when the
            // dialog goes away.
            Unloaded += (sender, args) => viewModel.Dispose();

            Owner = Application.Current.MainWindow;
        }

        public CalculateTeethNumberDialogOutputParameters OutputParameters { get; private set; }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ConfirmButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (!OutputParametersCollectionDataGrid.HasItems)
            {
                ModalMessageBox.Show("请输入参数后点击\"计算方案\"按钮!", Global.Enumerations.MessageLevels.Error);
                return;
            }

            if (OutputParametersCollectionDataGrid.SelectedItem == null)
            {
                ModalMessageBox.Show("请选择一组结果!", Global.Enumerations.MessageLevels.Error);
                return;
            }

            // Reached only when the grid has rows and one is selected.
            OutputParameters = OutputParametersCollectionDataGrid.SelectedItem as CalculateTeethNumberDialogOutputParameters;
            DialogResult = true;
            Close();
        }

        private void DataGridRow_OnDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-clicked row goes through the same checks as the Confirm button; the null
            // event args are never read.
            ConfirmButton_OnClick(this, null);
        }
    }
}
