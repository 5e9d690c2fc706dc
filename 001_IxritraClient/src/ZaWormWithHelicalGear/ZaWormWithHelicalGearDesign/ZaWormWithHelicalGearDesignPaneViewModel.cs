/*
 * Connects the ZA worm design pane to its model. The calculate, recalculate and 3D commands go to
 * the model or to Events and are enabled only while the module is reported available. When no
 * matching parameters are handed in, the last session is restored from RecordFilePath, and Dispose
 * writes it back there. The pane also saves and opens parameter files, exports Excel or PDF
 * reports, and fills tooth counts, centre distance and helix angle from the tooth-number dialog.
 */
using System;
using System.Windows.Input;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;
using System.IO;
using Microsoft.Win32;
using NLog;
using Ixritra.Client.DataProviders;
using Ixritra.Client.ZaWormWithHelicalGear.CalculateTeethNumber;

namespace Ixritra.Client.ZaWormWithHelicalGear.ZaWormWithHelicalGearDesign
{
    public class ZaWormWithHelicalGearDesignPaneViewModel : PaneViewModel<ZaWormWithHelicalGearDesignPaneModel,
        ZaWormWithHelicalGearParameters>
    {
        public ZaWormWithHelicalGearDesignPaneViewModel() : this(null)
        {
        }

        public ICommand Open3DModelingPaneCommand { get; }

        public ZaWormWithHelicalGearDesignPaneViewModel(IParameters parameters)
        {
            var par = parameters as ZaWormWithHelicalGearParameters;
            // A wrongly typed argument counts as none and triggers the restore. If reading fails,
            // the error is logged and par stays null, so the model is built with null.
            if (par == null && File.Exists(RecordFilePath))
            {
                try
                {
                    par = JsonFileProvider.ReadFile<ZaWormWithHelicalGearParameters>(RecordFilePath);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "无法将路径{0}的文件解析为{1}格式", RecordFilePath,
                        typeof(ZaWormWithHelicalGearParameters));
                }
            }

            Model = new ZaWormWithHelicalGearDesignPaneModel(par);
            // The calculation and 3D commands share the availability predicate; the tooth-number
            // dialog command has none, so it stays enabled.
            CalculateCommand = new RelayCommand(Calculate, IsModuleAvailablePredicate);
            RecalculateCommand = new RelayCommand(Recalculate, IsModuleAvailablePredicate);
            OpenCalculateTeethNumberDialogCommand = new RelayCommand(OpenCalculateTeethNumberDialog);
            Open3DModelingPaneCommand = new RelayCommand(Open3DModelingPane, IsModuleAvailablePredicate);
        }

        private void Open3DModelingPane(object arg)
        {
            Events.Open3DModelingPane(this, Model.Parameters);
        }

        private void Recalculate(object e)
        {
            Model.Recalculate();
        }

        private void Calculate(object e)
        {
            Model.Calculate();
        }

        public ZaWormWithHelicalGearDesignPaneModel Model { get; }

        /// <summary>
        /// Saves the session parameters for the next constructor to restore, then disposes the
        /// model; save failures are only logged because dispose must not throw.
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
        public ICommand CalculateCommand { get; }
        public ICommand RecalculateCommand { get; }
        public ICommand OpenCalculateTeethNumberDialogCommand { get; }

        public override void ExportReportFile(ReportFileType fileType)
        {
            // Excel gets the xls filter and file name; any other ReportFileType falls back to the
            // PDF filter and file name.
            var saveFileDialog =
                new SaveFileDialog
                {
                    Filter = fileType == ReportFileType.Excel
                        ? ConstantValues.XlsExportFileFilter
                        : ConstantValues.PdfReportFileFilter,
                    FileName = fileType == ReportFileType.Excel
                        ? Methods.GenerateDefaultXlsReportFileName("ZaWormWithHelicalGear")
                        : Methods.GenerateDefaultPdfReportFileName("ZaWormWithHelicalGear")
                };
            // ShowDialog returns a nullable bool, so a cancelled or null result does nothing.
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    // A failure in the export or in opening the folder is logged and shown as a
                    // modal error box instead of being thrown.
                    ReportFileProvider.ExportReport(Model.Parameters, fileType, saveFileDialog.FileName,
                        "ZaWormWithHelicalGearParameters_Design");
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
            // Copies only when the object is a ZaWormWithHelicalGearParameters and the user agrees
            // to overwrite the pane's data. Values go into the existing Model.Parameters instance
            // rather than replacing it.
            if (parameters is ZaWormWithHelicalGearParameters par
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
                    FileName = Methods.GenerateDefaultParametersFileName("ZaWormWithHelicalGear")
                };
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    // The folder is opened only after the write succeeds.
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

        private void OpenCalculateTeethNumberDialog(object arg)
        {
            // Only a confirmed dialog changes the inputs, and the dialog's B output becomes
            // APrime. No calculation follows, so derived values stay stale until Calculate is run.
            var dialog = new CalculateTeethNumberDialog();
            if (dialog.ShowDialog() == true)
            {
                var output = dialog.OutputParameters;
                Model.Parameters.Z1 = output.Z1;
                Model.Parameters.Z2 = output.Z2;
                Model.Parameters.APrime = output.B;
                Model.Parameters.Beta = output.Beta;
            }
        }

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Checks ModuleNames.ZaWormWithHelicalBevelGear and ignores the command argument.
        /// </summary>
        private static readonly Predicate<object> IsModuleAvailablePredicate =
            _ => ConnectionStates.IsModuleAvailable(Shared.NetStandard.Enumerations.ModuleNames.ZaWormWithHelicalBevelGear);
    }
}
