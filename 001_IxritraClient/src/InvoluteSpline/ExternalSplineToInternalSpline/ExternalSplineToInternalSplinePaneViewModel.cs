/*
 * View model of the involute spline pane: it builds a parameters set, hands it to
 * ExternalSplineToInternalSplinePaneModel and exposes commands for calculation, the check pane and
 * 3D modeling. Parameters come from the caller when they are InvoluteSplineParameters, otherwise
 * from the JSON record file when it exists; failing both, the model receives null. Saving and
 * report export go through a SaveFileDialog and reveal the written file in Explorer. Failures
 * there are logged and shown in a message box.
 */
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Models;
using Ixritra.Client.InvoluteSpline.InvoluteSplineCheck;
using Microsoft.Win32;
using NLog;
using System;
using System.Windows.Input;
using ModuleNames = Ixritra.Shared.NetStandard.Enumerations.ModuleNames;

namespace Ixritra.Client.InvoluteSpline.ExternalSplineToInternalSpline
{
    /// <summary>
    /// Pane that edits one InvoluteSplineParameters set. Every command depends on the
    /// InvoluteSpline module. The parameters are written to this pane's record file
    /// on dispose and read back on construction.
    /// </summary>
    public class ExternalSplineToInternalSplinePaneViewModel : Gui.Mvvm.PaneViewModel<ExternalSplineToInternalSplinePaneModel, InvoluteSplineParameters>
    {
        /// <summary>
        /// Passing null makes the constructor fall back to the record file.
        /// </summary>
        public ExternalSplineToInternalSplinePaneViewModel() : this(null)
        {
        }

        public ExternalSplineToInternalSplinePaneViewModel(Global.Interfaces.IParameters parameters)
        {
            // The 'as' cast turns any other IParameters type into null, which also sends it down
            // the record-file path.
            var parametersCopy = parameters as InvoluteSplineParameters;
            if (parametersCopy == null && System.IO.File.Exists(RecordFilePath))
            {
                try
                {
                    // A corrupt or unreadable record is logged and leaves parametersCopy null, so
                    // construction still succeeds.
                    parametersCopy = JsonFileProvider.ReadFile<InvoluteSplineParameters>(RecordFilePath);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(InvoluteSplineParameters));
                }
            }

            Model = new ExternalSplineToInternalSplinePaneModel(parametersCopy);
            // All four commands share one CanExecute predicate, so they are enabled or disabled
            // together.
            CalculateCommand = new RelayCommand(Calculate, IsModuleAvailablePredicate);
            RecalculateCommand = new RelayCommand(Recalculate, IsModuleAvailablePredicate);
            OpenCheckPaneCommand = new RelayCommand(OpenCheckPane, IsModuleAvailablePredicate);
            Open3DModelingPaneCommand = new RelayCommand(Open3DModelingPane, IsModuleAvailablePredicate);
        }

        public ExternalSplineToInternalSplinePaneModel Model { get; }

        public ICommand CalculateCommand { get; }

        public ICommand RecalculateCommand { get; }

        public ICommand OpenCheckPaneCommand { get; }

        public ICommand Open3DModelingPaneCommand { get; }

        public override bool CanSaveParametersFile => true;

        public override bool CanExportReportFile => true;

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Errors are logged and not rethrown, so a failed write does not stop disposal.
                JsonFileProvider.WriteFile(RecordFilePath, Model.Parameters);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
            }
        }

        public override void ExportReportFile(Global.Enumerations.ReportFileType fileType)
        {
            // Excel selects the .xls filter and name, and every other ReportFileType falls through
            // to the PDF ones. For example, Pdf gives InvoluteSpline followed by the timestamp and
            // .pdf.
            var saveFileDialog = new SaveFileDialog
            {
                Filter = fileType == Global.Enumerations.ReportFileType.Excel ? ConstantValues.XlsExportFileFilter : ConstantValues.PdfReportFileFilter,
                FileName = fileType == Global.Enumerations.ReportFileType.Excel ? Methods.GenerateDefaultXlsReportFileName("InvoluteSpline") : Methods.GenerateDefaultPdfReportFileName("InvoluteSpline")
            };

            // ShowDialog returns a nullable bool; comparing with true treats both cancel and null
            // as no action.
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    ReportFileProvider.ExportReport(Model.Parameters, fileType, saveFileDialog.FileName, "InvoluteSplineDesign");
                    Methods.OpenContainingFolder(saveFileDialog.FileName);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "无法以{0}文件格式导出报告文件{1}到路径{2}", fileType, Model.Parameters, saveFileDialog.FileName);
                    Global.Controls.ModalMessageBox.Show("无法导出报告文件, 请重试.", Global.Enumerations.MessageLevels.Error);
                }
            }
        }

        public override void OpenParametersFile(Global.Interfaces.IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            // Parameters of any other type are ignored silently, without a prompt.
            if (!(parameters is InvoluteSplineParameters involuteSplineParameters)) return;

            if (Global.Controls.ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", Global.Enumerations.MessageLevels.Warning))
            {
                // Values are copied into the existing Model.Parameters instead of replacing it, so
                // the model's PropertyChanged subscription stays on the same object.
                involuteSplineParameters.CopyPublicPropertiesTo(Model.Parameters);
            }
        }

        public override void SaveParametersFile()
        {
            var saveFileDialog = new SaveFileDialog
            {
                Filter = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName("InvoluteSpline")
            };

            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    JsonFileProvider.WriteFile(saveFileDialog.FileName, Model.Parameters);
                    Methods.OpenContainingFolder(saveFileDialog.FileName);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "无法保存参数文件{0}到路径{1}", Model.Parameters, saveFileDialog.FileName);
                    Global.Controls.ModalMessageBox.Show("无法保存参数文件, 请重试.", Global.Enumerations.MessageLevels.Error);
                }
            }
        }

        private void Calculate(object arg)
        {
            Model.Calculate();
        }

        private void Recalculate(object arg)
        {
            Model.Recalculate();
        }

        private void OpenCheckPane(object arg)
        {
            Events.OpenPane(this, new OpenPaneEventArgs(typeof(InvoluteSplineCheckPane), Model.Parameters));
        }

        private void Open3DModelingPane(object arg)
        {
            Events.Open3DModelingPane(this, Model.Parameters);
        }

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The predicate ignores its argument and reads ConnectionStates on each evaluation, so the
        /// module list from the last SetAvailableModules call decides. Before any such call, every
        /// command is disabled.
        /// </summary>
        private static readonly Predicate<object> IsModuleAvailablePredicate =
            o => ConnectionStates.IsModuleAvailable(ModuleNames.InvoluteSpline);
    }
}
