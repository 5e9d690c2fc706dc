/*
 * Connects the equal-pitch bevel gear model to the pane's commands and files. The constructor
 * takes the parameters passed in; failing that, it loads the ones saved in the record file.
 * Dispose writes the current parameters back to that file, so the next construction without
 * parameters resumes from them. Commands either forward to the model's two calculation chains or
 * raise events that open related panes with Model.Parameters, and every command shares one
 * connection predicate. Report export and parameter save both go through a save dialog; failures
 * are logged and shown to the user rather than thrown.
 */
using System;
using Microsoft.Win32;
using NLog;
using System.Reflection;
using System.Windows.Input;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using System.IO;
using Ixritra.Client.Gui.Mvvm;

namespace Ixritra.Client.BevelGear.EqualPitchBevelGear
{
    public class EqualPitchBevelGearPaneViewModel : PaneViewModel<EqualPitchBevelGearPaneModel, EqualPitchBevelGearParameters>
    {
        /// <summary>
        /// Shared by all four commands as their enabling condition, so none can run while
        /// ConnectionStates reports no connection.
        /// </summary>
        private static readonly Predicate<object> ConnectedPredicate = o => ConnectionStates.IsConnected;

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Passes null, so construction falls back to the record file.
        /// </summary>
        public EqualPitchBevelGearPaneViewModel() : this(null)
        {
        }

        [Obfuscation]
        public ICommand CalculateCommand { get; }

        public override bool CanExportReportFile => true;

        public override bool CanSaveParametersFile => true;

        [Obfuscation]
        public EqualPitchBevelGearPaneModel Model { get; }

        [Obfuscation]
        public ICommand Open3DModelingPaneCommand { get; }

        [Obfuscation]
        public ICommand OpenBevelGearForceAnalysisPaneCommand { get; }

        [Obfuscation]
        public ICommand RecalculateCommand { get; }

        /// <summary>
        /// A parameters object of any other type is treated the same as null.
        /// </summary>
        public EqualPitchBevelGearPaneViewModel(IParameters parameters)
        {
            EqualPitchBevelGearParameters equalPitchBevelGearparameters = parameters as EqualPitchBevelGearParameters;

            // The record file is read only when no matching parameters were passed. A parse
            // failure is logged and leaves the variable null, so the model starts from the object
            // its base class supplies.
            if (equalPitchBevelGearparameters == null && File.Exists(RecordFilePath))
            {
                try
                {
                    equalPitchBevelGearparameters = JsonFileProvider.ReadFile<EqualPitchBevelGearParameters>(RecordFilePath);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(EqualPitchBevelGearParameters));
                }
            }

            Model = new EqualPitchBevelGearPaneModel(equalPitchBevelGearparameters);
            // Calcualte and Recalculate map to the model's full and partial chains. The two
            // pane-opening commands pass Model.Parameters on.
            CalculateCommand = new RelayCommand(Calcualte, ConnectedPredicate);
            Open3DModelingPaneCommand = new RelayCommand(Open3DModelingPane, ConnectedPredicate);
            OpenBevelGearForceAnalysisPaneCommand =new RelayCommand(OpenBevelGearForceAnalysisPane, ConnectedPredicate);
            RecalculateCommand = new RelayCommand(Recalculate, ConnectedPredicate);
        }

        /// <summary>
        /// Saves before Model.Dispose runs. A failed write is logged and swallowed, so
        /// Model.Dispose and base.Dispose still run.
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                try
                {
                    JsonFileProvider.WriteFile(RecordFilePath, Model.Parameters);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
                }

                Model.Dispose();
            }

            base.Dispose(isDisposing);
        }

        /// <summary>
        /// Excel gets the xls filter and default name; any other fileType gets the PDF ones.
        /// ShowDialog returns a nullable bool, so both cancel and null skip the export. If the
        /// export throws, the folder is not opened.
        /// </summary>
        public override void ExportReportFile(ReportFileType fileType)
        {
            var saveFileDialog = new SaveFileDialog
            {
                Filter = fileType == ReportFileType.Excel
                    ? ConstantValues.XlsExportFileFilter
                    : ConstantValues.PdfReportFileFilter,
                FileName = fileType == ReportFileType.Excel
                    ? Methods.GenerateDefaultXlsReportFileName("EqualPitchBevelGear")
                    : Methods.GenerateDefaultPdfReportFileName("EqualPitchBevelGear")
            };
            var result = saveFileDialog.ShowDialog();
            if (result == true)
            {
                try
                {
                    ReportFileProvider.ExportReport(Model.Parameters, fileType, saveFileDialog.FileName);
                    Methods.OpenContainingFolder(saveFileDialog.FileName);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "无法以{0}文件格式导出报告文件{1}到路径{2}", fileType, Model.Parameters,
                        saveFileDialog.FileName);
                    ModalMessageBox.Show("无法导出报告文件, 请重试.", MessageLevels.Error);
                }
            }
        }

        /// <summary>
        /// extraConfig is unused. Parameters of another type are ignored without a prompt. On a yes
        /// answer, values are copied into the existing Model.Parameters instead of replacing it,
        /// which keeps the instance the model already listens to.
        /// </summary>
        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            EqualPitchBevelGearParameters equalPitchBevelGearparameters = parameters as EqualPitchBevelGearParameters;

            if (equalPitchBevelGearparameters != null
                && ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning))
            {
                equalPitchBevelGearparameters.CopyPublicPropertiesTo(Model.Parameters);
            }
        }

        /// <summary>
        /// Follows the same dialog pattern as ExportReportFile, writing the parameters through
        /// JsonFileProvider to the chosen path.
        /// </summary>
        public override void SaveParametersFile()
        {
            var saveFileDialog = new SaveFileDialog()
            {
                Filter = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName("EqualPitchBevelGear")
            };
            var result = saveFileDialog.ShowDialog();
            if (result == true)
            {
                try
                {
                    JsonFileProvider.WriteFile(saveFileDialog.FileName, Model.Parameters);
                    Methods.OpenContainingFolder(saveFileDialog.FileName);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "无法保存参数文件{0}到路径{1}", Model.Parameters, saveFileDialog.FileName);
                    ModalMessageBox.Show("无法保存参数文件, 请重试.", MessageLevels.Error);
                }
            }
        }

        /// <summary>
        /// The command argument is unused in this handler and the three below.
        /// </summary>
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
    }
}
