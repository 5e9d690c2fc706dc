/*
 * Connects the ZA worm and helical gear modelling pane to the user. It loads the last-used
 * parameters from a record file when none are passed in, writes them back on dispose, and offers
 * building the 3D model, saving and opening parameter files, and exporting reports. Build3D runs
 * the model's CheckParameters before raising the build event, so only converted and validated
 * parameters reach the 3D step.
 */
using System;
using System.IO;
using System.Windows.Input;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Shared.NetStandard.Enumerations;
using Microsoft.Win32;
using NLog;

namespace Ixritra.Client.ThreeD.ZaWormWithHelicalGear3DModeling
{
    public class ZaWormWithHelicalGear3DModelingPaneViewModel : PaneViewModel<ZaWormWithHelicalGear3DModelingPaneModel, ZaWormWithHelicalGearParameters>
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// This is the build command's can-execute check. It ignores its argument and asks
        /// ConnectionStates whether the named module is available.
        /// </summary>
        private static readonly Predicate<object> IsModuleAvailablePredicate =
            o => ConnectionStates.IsModuleAvailable(ModuleNames.ZaWormWithHelicalBevelGear);

        public ZaWormWithHelicalGear3DModelingPaneViewModel() : this(null)
        {

        }

        /// <summary>
        /// Parameters of another type, or null, fall back to the record file. If reading that file
        /// fails, the error is logged, model stays null and it is passed to the pane model as is.
        /// </summary>
        public ZaWormWithHelicalGear3DModelingPaneViewModel(IParameters parameters)
        {
            var model = parameters as ZaWormWithHelicalGearParameters;
            if (model == null && File.Exists(RecordFilePath))
                try
                {
                    model = JsonFileProvider.ReadFile<ZaWormWithHelicalGearParameters>(RecordFilePath);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(ZaWormWithHelicalGearParameters));
                }

            Model = new ZaWormWithHelicalGear3DModelingPaneModel(model);

            Build3DCommand = new RelayCommand(Build3D, IsModuleAvailablePredicate);
        }

        public ZaWormWithHelicalGear3DModelingPaneModel Model { get; }


        /// <summary>
        /// The record file written here is the one the constructor reads next time. A write failure
        /// is only logged, so Model.Dispose still runs and still saves the options.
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

        #region Build3DCommand

        public ICommand Build3DCommand { get; }

        #endregion

        /// <summary>
        /// The file type picks both the filter and the default name: Excel gets the xls filter and
        /// name, and any other type gets the PDF ones.
        /// </summary>
        public override void ExportReportFile(ReportFileType fileType)
        {
            var dialog = new SaveFileDialog
            {
                Filter = fileType == ReportFileType.Excel ? ConstantValues.XlsExportFileFilter : ConstantValues.PdfReportFileFilter,
                FileName = fileType == ReportFileType.Excel 
                    ? Methods.GenerateDefaultXlsReportFileName("ZaWormWithHelicalGear") 
                    : Methods.GenerateDefaultPdfReportFileName("ZaWormWithHelicalGear")
            };

            // ShowDialog returns a nullable bool, so a cancelled or null result ends the export
            // without writing anything.
            if (dialog.ShowDialog() != true)
                return;

            try
            {
                ReportFileProvider.ExportReport(Model.Parameters, fileType, dialog.FileName,"ZaWormWithHelicalGearParameters_Design");
                Methods.OpenContainingFolder(dialog.FileName);
            }
            catch (Exception e)
            {
                Logger.Error(e, "无法以{0}文件格式导出报告文件{1}到路径{2}", fileType, Model.Parameters, dialog.FileName);
                ModalMessageBox.Show("无法导出报告文件, 请重试.", MessageLevels.Error);
            }
        }

        /// <summary>
        /// The data is copied into the existing Parameters object instead of replacing it, so the
        /// model keeps the same instance. A wrong type or a "no" answer leaves the current data
        /// unchanged.
        /// </summary>
        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            if (!(parameters is ZaWormWithHelicalGearParameters model) ||
                !ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning))
                return;

            model.CopyPublicPropertiesTo(Model.Parameters);
        }

        public override void SaveParametersFile()
        {
            var dialog = new SaveFileDialog
            {
                Filter = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName("ZaWormWithHelicalGear")
            };

            if (dialog.ShowDialog() != true)
                return;

            try
            {
                JsonFileProvider.WriteFile(dialog.FileName, Model.Parameters);
                Methods.OpenContainingFolder(dialog.FileName);
            }
            catch (Exception e)
            {
                Logger.Error(e, "无法保存参数文件{0}到路径{1}", Model.Parameters, dialog.FileName);
                ModalMessageBox.Show("无法保存参数文件, 请重试.", MessageLevels.Error);
            }
        }

        /// <summary>
        /// ArgumentOutOfRangeException from an unknown option derives from ArgumentException, so it
        /// is shown to the user as well. Any other exception is only logged.
        /// </summary>
        private void Build3D(object arg)
        {
            try
            {
                Model.CheckParameters();
                Events.Build3D(this, Model.Parameters, false);
            }
            catch (ArgumentException e)
            {
                Logger.Error(e, "参数校验失败.");
                ModalMessageBox.Show(e.Message, MessageLevels.Error);
            }
            catch (Exception e)
            {
                Logger.Error(e, "生成3D失败.");
            }
        }
    }
}
