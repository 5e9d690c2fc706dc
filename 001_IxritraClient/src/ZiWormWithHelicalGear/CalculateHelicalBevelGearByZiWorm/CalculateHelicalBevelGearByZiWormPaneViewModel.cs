/*
 * Builds the view-model side of the pane that calculates from the ZiWorm data. The constructor
 * takes the parameters it is given, or else loads the last record from RecordFilePath, wraps them
 * in the pane model and wires three commands to model or global actions. Dispose writes the
 * parameters back to RecordFilePath, so a later parameterless construction resumes from them.
 * Report export and parameter saving each ask for a target path in a save dialog, log any failure
 * and tell the user. Opening a parameter file copies its values into the model's existing
 * parameters after a yes/no prompt.
 */
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.DataProviders;
using NLog;
using System;
using System.IO;
using System.Windows.Input;
using Microsoft.Win32;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.ZiWormWithHelicalGear.CalculateTeethNumber;

namespace Ixritra.Client.ZiWormWithHelicalGear.CalculateHelicalBevelGearByZiWorm
{
    public class CalculateHelicalBevelGearByZiWormPaneViewModel : PaneViewModel<CalculateHelicalBevelGearByZiWormPaneModel, ZiWormWithHelicalGearParameters>
    {
        private static readonly Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        public CalculateHelicalBevelGearByZiWormPaneViewModel() : this(null) { }

        public CalculateHelicalBevelGearByZiWormPaneViewModel(IParameters parameters)
        {
            // "as" yields null both for null and for other parameter types, and both fall back to
            // the record file; if that file is missing or unreadable, tempParameters stays null
            // and the model is built from null.
            var tempParameters = parameters as ZiWormWithHelicalGearParameters;
            if (tempParameters == null && File.Exists(RecordFilePath))
            {
                try
                {
                    tempParameters =
                        JsonFileProvider.ReadFile<ZiWormWithHelicalGearParameters>(RecordFilePath);
                }
                catch (Exception e)
                {
                    // The failure is only logged, so an unreadable record file does not stop the
                    // pane from opening.
                    Logger.Error(e, "无法将路径{0}的文件解析为{1}格式",RecordFilePath,typeof(ZiWormWithHelicalGearParameters));
                }
            }

            Model = new CalculateHelicalBevelGearByZiWormPaneModel(tempParameters);

            CalculateCommand = new RelayCommand(Calculate);
            Open3DModelingPaneCommand = new RelayCommand(Open3DModelingPane);
            // The tooth-number dialog only proposes inputs, so it opens without the module.
            OpenCalculateTeethNumberDialogCommand = new RelayCommand(OpenCalculateTeethNumberDialog);
        }

        private void OpenCalculateTeethNumberDialog(object arg)
        {
            var dialog = new CalculateTeethNumberDialog();
            // ShowDialog returns bool?, so only an explicit true applies the dialog's output;
            // cancel or close leaves the model untouched.
            if (dialog.ShowDialog() == true)
            {
                Model.UseTeethNumber(dialog.OutputParameters);
            }
        }

        private void Open3DModelingPane(object arg)
        {
            // Passes this view model as sender along with the current Model.Parameters object.
            Ixritra.Client.Global.Events.Open3DModelingPane(this, this.Model.Parameters);
        }

        public CalculateHelicalBevelGearByZiWormPaneModel Model { get; }

        public ICommand CalculateCommand { get; }

        private void Calculate(object e)
        {
            Model.Calculate();
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Runs whatever the disposing flag is, so the next parameterless construction
                // reloads these values; a failed write is only logged and model disposal still
                // goes ahead.
                JsonFileProvider.WriteFile(RecordFilePath, Model.Parameters);
            }
            catch (Exception e)
            {
                Logger.Error(e, "无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
            }

            Model.Dispose();
        }

        public override bool CanSaveParametersFile => true;

        public override bool CanExportReportFile => true;
        public ICommand Open3DModelingPaneCommand { get; }

        public ICommand OpenCalculateTeethNumberDialogCommand { get; }

        public override void ExportReportFile(ReportFileType fileType)
        {
            // Excel selects the xls filter and default name; every other fileType falls to the PDF
            // ones.
            var saveFileDialog = new SaveFileDialog()
            {
                Filter = fileType == ReportFileType.Excel ? ConstantValues.XlsExportFileFilter : ConstantValues.PdfReportFileFilter,
                FileName = fileType == ReportFileType.Excel ? Methods.GenerateDefaultXlsReportFileName("ZiWormWithHelicalGear") :
                    Methods.GenerateDefaultPdfReportFileName("ZiWormWithHelicalGear"),
            };
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    ReportFileProvider.ExportReport(Model.Parameters, fileType, saveFileDialog.FileName, "ZiWormWithHelicalGearParameters");
                    // The folder opens only after the export returns; if either call throws, the
                    // error is logged and shown in an error box.
                    Methods.OpenContainingFolder(saveFileDialog.FileName);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "无法以{0}文件格式导出报告文件{1}到路径{2}", fileType, Model.Parameters, saveFileDialog.FileName);
                    ModalMessageBox.Show("无法导出报告文件, 请重试.", MessageLevels.Error);
                }
            }
        }

        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            // && short-circuits, so other parameter types are ignored without a prompt, and
            // answering no keeps the current data.
            if (parameters is ZiWormWithHelicalGearParameters tempParameters &&
                ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning))
            {
                tempParameters.CopyPublicPropertiesTo(Model.Parameters);
            }
        }

        public override void SaveParametersFile()
        {
            var saveFileDialog = new SaveFileDialog()
            {
                Filter = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName("ZiWormWithHelicalGear"),
            };
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    // Cancelling the dialog writes nothing, and the folder opens only after a
                    // successful write.
                    JsonFileProvider.WriteFile(saveFileDialog.FileName, Model.Parameters);
                    Methods.OpenContainingFolder(saveFileDialog.FileName);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "无法保存参数文件{0}到路径{1}", Model.Parameters, saveFileDialog.FileName);
                    ModalMessageBox.Show("无法保存参数文件, 请重试.", MessageLevels.Error);
                }
            }
        }
    }
}
