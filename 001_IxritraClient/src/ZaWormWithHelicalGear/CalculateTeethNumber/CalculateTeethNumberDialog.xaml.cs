/*
 * Code-behind for a modal dialog that lists candidate tooth-count schemes. It ties the
 * XAML-created view model's OnLoaded and Dispose to the window's lifetime. On confirm it hands the
 * selected row back through OutputParameters and sets DialogResult to true; cancel closes the
 * dialog and leaves OutputParameters null.
 */
namespace Ixritra.Client.ZaWormWithHelicalGear.CalculateTeethNumber
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Ixritra.Client.Global.Controls;
    using Ixritra.Client.Global.Enumerations;
    using Ixritra.Client.Global.Interfaces;

    /// <summary>
    /// CalculateTeethNumberDialog.xaml 的交互逻辑
    /// </summary>
    [System.Reflection.Obfuscation]
    public partial class CalculateTeethNumberDialog : Window
    {
        #region Constructors

        /// <inheritdoc />
        public CalculateTeethNumberDialog()
        {
            this.InitializeComponent();

            // DataContext is created by InitializeComponent, so the cast must come after it. A
            // DataContext that does not implement IViewModel throws InvalidCastException. The
            // BeginInvoke that follows runs OnLoaded at Input priority, after the constructor has
            // returned.
            var viewModel = (IViewModel)this.DataContext;

            // 响应窗体加载后的操作
            this.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => viewModel.OnLoaded()));

            // 页面卸载时释放资源时，自动保存参数
            this.Unloaded += (sender, args) => viewModel.Dispose();

            // This makes the application's main window the dialog's owner.
            this.Owner = Application.Current.MainWindow;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// 用于数据传递的输出参数
        /// </summary>
        public CalculateTeethNumberDialogOutputParameters OutputParameters { get; private set; }

        #endregion Properties

        #region Event Handlers

        /// <summary>
        ///  取消按钮事件
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件参数</param>
        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            // 响应取消按钮
            this.Close();
        }

        /// <summary>
        ///  确定按钮事件
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件参数</param>
        private void ConfirmButton_OnClick(object sender, RoutedEventArgs e)
        {
            // 响应点击确认按钮后的操作
            if (!this.OutputParametersCollectionDataGrid.HasItems)
            {
                // An empty grid means Calculate has not run yet, or no candidate passed the
                // profile-shift filter.
                ModalMessageBox.Show(@"请输入参数后点击""计算方案""按钮!", MessageLevels.Error);
                return;
            }

            if (this.OutputParametersCollectionDataGrid.SelectedItem == null)
            {
                ModalMessageBox.Show(@"请选择一组结果!", MessageLevels.Error);
                return;
            }

            // The as cast yields null if the selected item is not an output row.
            this.OutputParameters =
                this.OutputParametersCollectionDataGrid.SelectedItem as CalculateTeethNumberDialogOutputParameters;

            // Callers read DialogResult true to know that OutputParameters holds a selection.
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// 数据列表双击行事件
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">鼠标事件参数</param>
        private void DataGridRow_OnDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // 触发确认按钮操作
            this.ConfirmButton_OnClick(this, null);
        }

        #endregion Event Handlers
    }
}
