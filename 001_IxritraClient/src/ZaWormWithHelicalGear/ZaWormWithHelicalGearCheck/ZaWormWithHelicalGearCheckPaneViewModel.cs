/*
 * Connects the check pane to its model. On creation it uses the passed parameters if they are
 * ZaWormWithHelicalGearParameters; otherwise it tries the record file at RecordFilePath. On
 * dispose it writes the current parameters back there before disposing the model. It exposes the
 * Check and 3D modeling commands, both gated on module availability. It saves and opens parameter
 * files and exports Excel or PDF reports through save dialogs, logging failures and showing an
 * error box instead of throwing.
 */
using System;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Gui.Mvvm;
using System.Windows.Input;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Global.Controls;
using System.IO;
using System.Dynamic;
using Ixritra.Client.DataProviders;
using Newtonsoft.Json;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using ModuleNames = Ixritra.Shared.NetStandard.Enumerations.ModuleNames;
using Microsoft.Win32;
using NLog;

namespace Ixritra.Client.ZaWormWithHelicalGear.ZaWormWithHelicalGearCheck
{
    public class ZaWormWithHelicalGearCheckPaneViewModel : PaneViewModel<ZaWormWithHelicalGearCheckPaneModel, ZaWormWithHelicalGearParameters>
    {
        public ZaWormWithHelicalGearCheckPaneViewModel() : this(null) { }
        public ICommand Open3DModelingPaneCommand { get; }
        public ZaWormWithHelicalGearCheckPaneViewModel(IParameters parameters)
        {
            // Any other parameter type, or null, triggers the fallback; a missing or unreadable
            // file leaves null, which is passed on to the model.
            var zawwhgcparameters = parameters as ZaWormWithHelicalGearParameters;
            if (zawwhgcparameters == null && File.Exists(RecordFilePath))
            {
                try
                {
                    zawwhgcparameters = JsonFileProvider.ReadFile<ZaWormWithHelicalGearParameters>(RecordFilePath);
                }
                catch (Exception e)
                {
                    Logger.Error(e, @"无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(ZaWormWithHelicalGearParameters));
                }
            }

            Model = new ZaWormWithHelicalGearCheckPaneModel(zawwhgcparameters);
            // Both commands share one predicate, so they are enabled only while ConnectionStates
            // reports the module as available.
            CheckCommand = new RelayCommand(Check, IsModuleAvailablePredicate);
            Open3DModelingPaneCommand = new RelayCommand(Open3DModelingPane, IsModuleAvailablePredicate);
        }

        private static readonly NLog.Logger Logger = LogManager.GetCurrentClassLogger();
        private static readonly Predicate<object> IsModuleAvailablePredicate = o => ConnectionStates.IsModuleAvailable(ModuleNames.ZaWormWithHelicalBevelGear);

        private void Open3DModelingPane(object arg) => Events.Open3DModelingPane(this, Model.Parameters);

        public ICommand CheckCommand { get; }
        private void Check(object e)
        {
            // Check rewrites Model.Parameters in place.
            Model.Check();
        }

        public override bool CanSaveParametersFile => true;

        public override bool CanExportReportFile => true;

        public override void ExportReportFile(ReportFileType fileType)
        {
            // The filter and default file name both follow the chosen report type.
            var saveFileDialog = new SaveFileDialog
            {
                Filter = fileType == ReportFileType.Excel
                    ? ConstantValues.XlsExportFileFilter
                    : ConstantValues.PdfReportFileFilter,
                FileName = fileType == ReportFileType.Excel
                    ? Methods.GenerateDefaultXlsReportFileName("ZaWormWithHelicalGear")
                    : Methods.GenerateDefaultPdfReportFileName("ZaWormWithHelicalGear")
            };
            
            // A cancelled dialog exports nothing.
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    ReportFileProvider.ExportReport(Model.Parameters, fileType, saveFileDialog.FileName, "ZaWormWithHelicalGearParameters");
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
            // A mismatched type or a "no" answer leaves the screen untouched; otherwise the values
            // are copied into the existing Parameters object rather than replacing it.
            if (parameters is ZaWormWithHelicalGearParameters zaWormWithHelicalGearParameters && ModalMessageBox.ShowYesOrNo(@"继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning))
            {
                zaWormWithHelicalGearParameters.CopyPublicPropertiesTo(Model.Parameters);
            }
        }

        public override void SaveParametersFile()
        {
            var saveFileDialog = new SaveFileDialog
            {
                Filter = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName("ZaWormWithHelicalGear")
            };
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

        public ZaWormWithHelicalGearCheckPaneModel Model { get; }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Saving here is what lets a later construction without parameters restore the
                // same inputs; a write failure is only logged, so disposal goes on and the model
                // still saves its options.
                JsonFileProvider.WriteFile(RecordFilePath, Model.Parameters);
            }
            catch (Exception e)
            {
                Logger.Error(e, "无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
            }

            Model.Dispose();
        }
    }
}
