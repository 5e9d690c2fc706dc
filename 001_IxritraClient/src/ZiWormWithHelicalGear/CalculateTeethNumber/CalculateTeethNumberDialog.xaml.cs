/*
 * Code-behind for a modal dialog in which the user picks one row of computed results from a data
 * grid and gets it back as OutputParameters with DialogResult set to true. The view model in
 * DataContext is started after construction and disposed when the dialog unloads. Cancelling, or
 * confirming without a valid selection, leaves OutputParameters null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.ZiWormWithHelicalGear.CalculateTeethNumber
{
    [System.Reflection.Obfuscation]
    public partial class CalculateTeethNumberDialog
    {
        public CalculateTeethNumberDialog()
        {
            InitializeComponent();

            // Read after InitializeComponent; the cast throws if the DataContext is not an
            // IViewModel.
            var viewModel = (IViewModel) DataContext;
            // OnLoaded is queued at Input priority, so it runs after the constructor returns
            // rather than inside it.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new System.Action(() => { viewModel.OnLoaded(); }));
            Unloaded += (sender, args) => { viewModel.Dispose(); };

            Owner = Application.Current.MainWindow;
        }

        public CalculateTeethNumberDialogOutputParameters OutputParameters { get; private set; }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ConfirmButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Both guards show an error and return without closing, so the user can calculate or
            // select and confirm again.
            if (OutputParametersCollectionDataGrid.HasItems is false)
            {
                ModalMessageBox.Show("请输入参数后点击\"计算方案\"按钮!", MessageLevels.Error);
                return;
            }

            if (OutputParametersCollectionDataGrid.SelectedItem is null)
            {
                ModalMessageBox.Show("请选择一组结果!", MessageLevels.Error);
                return;
            }

            this.OutputParameters = OutputParametersCollectionDataGrid.SelectedItem as CalculateTeethNumberDialogOutputParameters;
            this.DialogResult = true;
            this.Close();
        }

        private void DataGridRow_OnDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A row double-click goes through the same checks as the confirm button; the null
            // event args are not read there.
            this.ConfirmButton_OnClick(this, null);
        }
    }
}
