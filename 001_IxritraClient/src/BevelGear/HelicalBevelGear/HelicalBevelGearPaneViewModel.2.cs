using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using NLog;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Methods = Ixritra.Client.Global.Methods;

namespace Ixritra.Client.BevelGear.HelicalBevelGear
{
    /// <summary>
    /// View model for the helical bevel gear pane; it loads the last session's parameters, runs
    /// calculations through the model and saves parameter files or exports reports.
    /// </summary>
    public class HelicalBevelGearPaneViewModel : PaneViewModel<HelicalBevelGearPaneModel, HelicalBevelGearParameters>
    {
        public HelicalBevelGearPaneViewModel()
            : this(null)
        {
        }

        [Obfuscation]
        public ICommand CalculateCommand { get; }
        public override bool CanExportReportFile => true;

        public override bool CanSaveParametersFile => true;

        [Obfuscation]
        public HelicalBevelGearPaneModel Model { get; }

        [Obfuscation]
        public ICommand Open3DModelingPaneCommand { get; }

        [Obfuscation]
        public ICommand OpenBevelGearForceAnalysisPaneCommand { get; }

        [Obfuscation]
        public ICommand RecalculateCommand { get; }

        /// <summary>
        /// When no parameters of this type are passed in, the last saved record file is used. If
        /// that file is missing or can't be read, null goes to the model and only a log entry is
        /// left.
        /// </summary>
        public HelicalBevelGearPaneViewModel(IParameters parameters)
        {
            var oldParameters = parameters as HelicalBevelGearParameters;
            // Parameters passed in take precedence over the record file, so a pane opened with
            // given data never shows the stored session.
            if (oldParameters == null && System.IO.File.Exists(RecordFilePath))
            {
                try
                {
                    oldParameters = JsonFileProvider.ReadFile<HelicalBevelGearParameters>(RecordFilePath);
                }
                catch (Exception exception)
                {
                    Logger.Error(exception, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(HelicalBevelGearParameters));
                }
            }
            Model = new HelicalBevelGearPaneModel(oldParameters);
            // Calculate and the two pane-opening commands are enabled only while
            // ConnectionStates.IsConnected is true.
            CalculateCommand = new RelayCommand(Calcualte, ConnectedPredicate);
            Open3DModelingPaneCommand = new RelayCommand(Open3DModelingPane, ConnectedPredicate);
            OpenBevelGearForceAnalysisPaneCommand = new RelayCommand(OpenBevelGearForceAnalysisPane, ConnectedPredicate);
            // Recalculate has no predicate here, so it stays enabled when disconnected, unlike in
            // the Gleason pane.
            RecalculateCommand = new RelayCommand(Recalculate);
        }

        /// <summary>
        /// Writes the current parameters to the record file so the next pane starts from them. The
        /// write is tried whatever isDisposing is, and a failure is only logged so that disposal
        /// still finishes.
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            // Save parameters to local
            try
            {
                JsonFileProvider.WriteFile(RecordFilePath, Model.Parameters);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
            }
        }

        /// <summary>
        /// Any file type other than Xlsx gets the PDF filter and default PDF name.
        /// </summary>
        public override void ExportReportFile(ReportFileType fileType)
        {
            var dialog = new SaveFileDialog
            {
                Filter = fileType == ReportFileType.Excel ? ConstantValues.XlsExportFileFilter : ConstantValues.PdfReportFileFilter,
                FileName = fileType == ReportFileType.Excel ? Methods.GenerateDefaultXlsReportFileName(nameof(HelicalBevelGear)) : Methods.GenerateDefaultPdfReportFileName(nameof(HelicalBevelGear))
            };
            // ShowDialog returns a nullable bool, so cancelling or closing the dialog skips the
            // export.
            if (dialog.ShowDialog() == true)
            {
                try
                {
                    ReportFileProvider.ExportReport(Model.Parameters, fileType, dialog.FileName);
                    // The containing folder is opened only after the export returns without
                    // throwing.
                    Methods.OpenContainingFolder(dialog.FileName);
                }
                catch (Exception exception)
                {
                    Logger.Error(exception, "无法以{0}文件格式导出报告文件{1}到路径{2}", fileType, Model.Parameters, dialog.FileName);
                    ModalMessageBox.Show("无法导出报告文件, 请重试.", MessageLevels.Error);
                }
            }
        }

        /// <summary>
        /// Parameters of another pane type are ignored without a message. Values are copied into
        /// the existing Parameters object instead of replacing it, so bindings to Model.Parameters
        /// stay attached.
        /// </summary>
        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            var input = parameters as HelicalBevelGearParameters;
            if (input != null && ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning))
            {
                input.CopyPublicPropertiesTo(Model.Parameters);
            }
        }

        /// <summary>
        /// A failed write is logged and reported to the user, and no folder is opened.
        /// </summary>
        public override void SaveParametersFile()
        {
            var dialog = new SaveFileDialog
            {
                Filter = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName(nameof(HelicalBevelGear))
            };
            if (dialog.ShowDialog() == true)
            {
                try
                {
                    JsonFileProvider.WriteFile(dialog.FileName, Model.Parameters);
                    Methods.OpenContainingFolder(dialog.FileName);
                }
                catch (Exception exception)
                {
                    Logger.Error(exception, "无法保存参数文件{0}到路径{1}", Model.Parameters, dialog.FileName);
                    ModalMessageBox.Show("无法保存参数文件, 请重试.", MessageLevels.Error);
                }
            }
        }

        private void Calcualte(object arg)
        {
            Model.Calculate();
        }

        private void Open3DModelingPane(object arg)
        {
            Events.Open3DModelingPane(this, Model.Parameters);
        }

        private void OpenBevelGearForceAnalysisPane(object arg)
        {
            Events.OpenBevelGearForceAnalysisPane(this, Model.Parameters);
        }

        private void Recalculate(object arg)
        {
            Model.Recalculate();
        }

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Read each time a command's CanExecute is asked, so enablement follows the current
        /// connection state.
        /// </summary>
        private static readonly Predicate<object> ConnectedPredicate = o => ConnectionStates.IsConnected;
    }
}
