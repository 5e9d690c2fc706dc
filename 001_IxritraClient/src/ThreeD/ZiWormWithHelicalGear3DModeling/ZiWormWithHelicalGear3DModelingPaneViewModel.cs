/*
 * Connects the worm and helical gear pane model to the user interface. The constructor takes the
 * supplied parameters, or else the last session's values read from the JSON record file, and
 * builds the model from them. Disposal writes the parameters back to that file before disposing
 * the model, which also saves the option selectors. The class also exports reports, saves and
 * opens parameter files, and builds the 3D model only after CheckParameters passes.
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
using Microsoft.Win32;
using NLog;
using Events = Ixritra.Client.Global.Events;
using ZiWormWithHelicalGearParameters = Ixritra.Client.Global.Models.ZiWormWithHelicalGearParameters;

namespace Ixritra.Client.ThreeD.ZiWormWithHelicalGear3DModeling
{
    public class ZiWormWithHelicalGear3DModelingPaneViewModel : PaneViewModel<ZiWormWithHelicalGear3DModelingPaneModel, ZiWormWithHelicalGearParameters>
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        public ZiWormWithHelicalGear3DModelingPaneViewModel( ) : this(null)
        {
        }
        /// <summary>
        /// Parameters of any other type count as null. If the record file is missing or cannot be
        /// parsed, the error is logged and null is passed to the model.
        /// </summary>
        public ZiWormWithHelicalGear3DModelingPaneViewModel( IParameters parameters )
        {
            ZiWormWithHelicalGearParameters localParameters = parameters as ZiWormWithHelicalGearParameters;
            if (localParameters == null && File.Exists(RecordFilePath))
            {
                try
                {
                    localParameters = JsonFileProvider.ReadFile<ZiWormWithHelicalGearParameters>(RecordFilePath);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(ZiWormWithHelicalGearParameters));
                }
            }
            Model = new ZiWormWithHelicalGear3DModelingPaneModel(localParameters);
            Build3DCommand = new RelayCommand(Build3D);
        }

        public ZiWormWithHelicalGear3DModelingPaneModel Model { get; }

        /// <summary>
        /// A failed write is only logged, so Model.Dispose still runs and the option selectors are
        /// still saved.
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

        public ICommand Build3DCommand { get; }

        /// <summary>
        /// Excel gets the spreadsheet filter and default name, and every other file type gets the
        /// PDF ones. The export runs only if the dialog is confirmed, and a failure is logged and
        /// shown to the user.
        /// </summary>
        public override void ExportReportFile( ReportFileType fileType )
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Filter = fileType == ReportFileType.Excel ? ConstantValues.XlsExportFileFilter : ConstantValues.PdfReportFileFilter,
                FileName = fileType == ReportFileType.Excel ? Methods.GenerateDefaultXlsReportFileName("ZiWormWithHelicalGear") : Methods.GenerateDefaultPdfReportFileName("ZiWormWithHelicalGear")
            };
            // ReSharper disable once PossibleInvalidOperationException
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    ReportFileProvider.ExportReport(Model.Parameters, fileType, saveFileDialog.FileName, "ZiWormWithHelicalGearParameters_Design");
                    Methods.OpenContainingFolder(saveFileDialog.FileName);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "无法以{0}文件格式导出报告文件{1}到路径{2}", fileType, Model.Parameters, saveFileDialog.FileName);
                    ModalMessageBox.Show("无法导出报告文件, 请重试.", MessageLevels.Error);
                }
            }
        }

        /// <summary>
        /// After the user confirms the overwrite, the values are copied into the existing
        /// Model.Parameters object, so the model keeps the same instance. Parameters of any other
        /// type are ignored.
        /// </summary>
        public override void OpenParametersFile( IParameters parameters, OpenParametersExtraConfig extraConfig )
        {
            ZiWormWithHelicalGearParameters localParameters = (parameters as ZiWormWithHelicalGearParameters);
            if (localParameters != null && ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning))
            {
                localParameters.CopyPublicPropertiesTo(Model.Parameters);
            }
        }

        public override void SaveParametersFile()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Filter = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName("ZiWormWithHelicalGear")
            };
            // ReSharper disable once PossibleInvalidOperationException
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
        /// <summary>
        /// An ArgumentException from the checks is logged and its message shown to the user. Any
        /// other exception is only logged. The 3D build event is raised only when every check has
        /// passed.
        /// </summary>
        private void Build3D( object arg)
        {
            try
            {
                Model.CheckParameters();
                Events.Build3D( this, Model.Parameters, false );
            }
            catch (ArgumentException exception)
            {
                Logger.Error(exception, "参数校验失败.");
                ModalMessageBox.Show(exception.Message, MessageLevels.Error);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "生成3D失败.");
            }
        }
    }
}
