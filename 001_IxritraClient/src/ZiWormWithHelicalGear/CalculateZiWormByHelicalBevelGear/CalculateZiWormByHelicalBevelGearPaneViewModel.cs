/*
 * Connects the pane that computes a ZI worm from a helical gear to its model. Calculating,
 * applying the standard Sn1 value and opening the 3D pane are forwarded to the model or to Events,
 * and none of these commands checks module availability. Parameters come from the caller, or else
 * from the last session stored at RecordFilePath, and Dispose saves them back there before
 * disposing the model. Saving and opening parameter files and Excel or PDF report export follow
 * the same pattern as the ZA worm design pane.
 */
using System;
using System.IO;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;
using Microsoft.Win32;
using NLog;

namespace Ixritra.Client.ZiWormWithHelicalGear.CalculateZiWormByHelicalBevelGear
{
    public class CalculateZiWormByHelicalBevelGearPaneViewModel : PaneViewModel<CalculateZiWormByHelicalBevelGearPaneModel,
        ZiWormWithHelicalGearParameters>
    {
        public CalculateZiWormByHelicalBevelGearPaneViewModel() : this(null)
        {

        }

        public CalculateZiWormByHelicalBevelGearPaneViewModel(IParameters parameters)
        {
            // A missing or wrongly typed argument triggers the restore; if reading fails, the
            // error is logged and the model receives null.
            var par = parameters as ZiWormWithHelicalGearParameters;
            if (par == null && File.Exists(RecordFilePath))
            {
                try
                {
                    par = JsonFileProvider.ReadFile<ZiWormWithHelicalGearParameters>(RecordFilePath);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "无法将路径{0}的文件解析为{1}格式", RecordFilePath,
                        typeof(ZiWormWithHelicalGearParameters));
                }
            }

            Model = new CalculateZiWormByHelicalBevelGearPaneModel(par);
            // These commands take no predicate, so they stay enabled whatever the connection
            // state.
            CalculateCommand = new RelayCommand(Calculate);
            Open3DModelingPaneCommand = new RelayCommand(Open3DModelingPane);
            UseStandardSn1Command = new RelayCommand(UseStandardSn1);
        }

        /// <summary>
        /// Only forwards to the model, which decides the Sn1 value that gets applied.
        /// </summary>
        private void UseStandardSn1(object obj)
        {
            Model.UseStandardSn1();
        }

        private void Open3DModelingPane(object arg)
        {
            Events.Open3DModelingPane(this, Model.Parameters);
        }

        public CalculateZiWormByHelicalBevelGearPaneModel Model { get; }

        public System.Windows.Input.ICommand CalculateCommand { get; }

        private void Calculate(object e)
        {
            this.Model.Calculate();
        }

        /// <summary>
        /// Writes Model.Parameters to RecordFilePath for the next constructor to restore; a failed
        /// write is only logged, so Model.Dispose still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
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
        public System.Windows.Input.ICommand Open3DModelingPaneCommand { get; }
        public System.Windows.Input.ICommand UseStandardSn1Command { get; }

        public override void ExportReportFile(ReportFileType fileType)
        {
            // Excel selects the xls filter and name; every other ReportFileType uses the PDF ones.
            var saveFileDialog =
                new SaveFileDialog
                {
                    Filter = fileType == ReportFileType.Excel
                        ? ConstantValues.XlsExportFileFilter
                        : ConstantValues.PdfReportFileFilter,
                    FileName = fileType == ReportFileType.Excel
                        ? Methods.GenerateDefaultXlsReportFileName("ZiWormWithHelicalGear")
                        : Methods.GenerateDefaultPdfReportFileName("ZiWormWithHelicalGear")
                };
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    // Passes ZiWormWithHelicalGearParameters as the report key; a failure here or
                    // in opening the folder ends in a log entry and an error box.
                    ReportFileProvider.ExportReport(Model.Parameters, fileType, saveFileDialog.FileName,
                        "ZiWormWithHelicalGearParameters");
                    Methods.OpenContainingFolder(saveFileDialog.FileName);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "无法以{0}文件格式导出报告文件{1}到路径{2}", fileType, Model.Parameters,
                        saveFileDialog.FileName);
                    ModalMessageBox.Show("无法导出报告文件, 请重试.", MessageLevels.Error);
                }
            }
        }

        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            // Overwrites only after a type match and the user's confirmation, copying values into
            // the existing Model.Parameters instance.
            if (parameters is ZiWormWithHelicalGearParameters par
                && ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning))
            {
                par.CopyPublicPropertiesTo(Model.Parameters);
            }
        }

        public override void SaveParametersFile()
        {
            var saveFileDialog =
                new SaveFileDialog
                {
                    Filter = ConstantValues.ParametersFileFilter,
                    FileName = Methods.GenerateDefaultParametersFileName("ZiWormWithHelicalGear")
                };
            // A cancelled dialog writes nothing; a failed write is logged and shown as an error
            // box.
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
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

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
    }
}
