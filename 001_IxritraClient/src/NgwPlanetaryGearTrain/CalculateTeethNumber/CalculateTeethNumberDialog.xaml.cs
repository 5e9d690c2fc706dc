/*
 * Code-behind of a modal dialog that searches tooth-number schemes and returns the one the user
 * picks. The constructor takes the view model from DataContext, queues its OnLoaded on the
 * dispatcher and disposes it on Unloaded. Confirming, by button or by row double-click, needs a
 * filled grid and a selected row, and then exposes that row as OutputParameters.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.NgwPlanetaryGearTrain.CalculateTeethNumber
{
    /// <summary>
    ///     CalculateTeethNumberDialog.xaml 的交互逻辑
    /// </summary>
    [System.Reflection.Obfuscation]
    public partial class CalculateTeethNumberDialog : Window
    {
        public CalculateTeethNumberDialog()
        {
            {
                InitializeComponent();
                // The cast throws if DataContext is not an IViewModel once InitializeComponent has
                // run.
                var viewModel = (IViewModel)DataContext;
                // Input priority runs OnLoaded after the constructor returns, behind pending work
                // of higher priority such as loading and rendering.
                Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => viewModel.OnLoaded()));
                Unloaded += (sender, args) => { viewModel.Dispose(); };
            }

            Owner = Application.Current.MainWindow;
        }

        /// <summary>
        /// Stays null unless confirm succeeds, so read it only when ShowDialog returned true.
        /// </summary>
        public CalculateTeethNumberDialogOutputParameters OutputParameters { get; private set; }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ConfirmButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (!OutputParametersCollectionDataGrid.HasItems)
            {
                ModalMessageBox.Show("请输入参数后点击\"计算方案\"按钮!", MessageLevels.Error);
                return;
            }

            if (OutputParametersCollectionDataGrid.SelectedItem == null)
            {
                ModalMessageBox.Show("请选择一组结果!", MessageLevels.Error);
                return;
            }

            OutputParameters = OutputParametersCollectionDataGrid.SelectedItem as CalculateTeethNumberDialogOutputParameters;
            DialogResult = true;
            Close();
        }

        private void DataGridRow_OnDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ConfirmButton_OnClick(this, null);
        }
    }
}
