/*
 * Backs the Gleason spiral bevel gear pane. It builds the model from the passed parameters or,
 * failing that, from a local record file. It exposes commands that run the model's calculations or
 * raise events that open related panes, and it handles opening and saving parameter files and
 * exporting reports through save dialogs. Every command is enabled only while
 * ConnectionStates.IsConnected is true. Disposal writes the current parameters to the record file,
 * so a pane later created without parameters can start from them.
 */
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
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global.Models;
using Methods = Ixritra.Client.Global.Methods;

namespace Ixritra.Client.BevelGear.GleasonSpiralBevelGear
{
    public class GleasonSpiralBevelGearPaneViewModel : PaneViewModel<GleasonSpiralBevelGearPaneModel, GleasonSpiralBevelGearParameters>
    {
        #region Constructors

        public GleasonSpiralBevelGearPaneViewModel()
            : this(null)
        {
        }

        public GleasonSpiralBevelGearPaneViewModel(IParameters parameters)
        {
            var oldParameters = parameters as GleasonSpiralBevelGearParameters;
            // Falls back to the record file only when no parameters of this type were given. A
            // parse failure is logged and leaves oldParameters null, which goes to the model as
            // is.
            if (oldParameters == null && System.IO.File.Exists(RecordFilePath))
            {
                try
                {
                    oldParameters = JsonFileProvider.ReadFile<GleasonSpiralBevelGearParameters>(RecordFilePath);
                }
                catch (Exception exception)
                {
                    Logger.Error(exception, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(GleasonSpiralBevelGearParameters));
                }
            }
            Model = new GleasonSpiralBevelGearPaneModel(oldParameters);
            CalculateCommand = new RelayCommand(Calculate, ConnectedPredicate);
            RecalculateCommand = new RelayCommand(Recalculate, ConnectedPredicate);
            Open3DModelingPaneCommand = new RelayCommand(Open3DModelingPane, ConnectedPredicate);
            OpenBevelGearForceAnalysisPaneCommand = new RelayCommand(OpenBevelGearForceAnalysisPane, ConnectedPredicate);
        }

        #endregion

        #region Commands

        [Obfuscation]
        public ICommand CalculateCommand { get; }

        public override bool CanExportReportFile => true;

        public override bool CanSaveParametersFile => true;

        [Obfuscation]
        public GleasonSpiralBevelGearPaneModel Model { get; }

        [Obfuscation]
        public ICommand Open3DModelingPaneCommand { get; }

        [Obfuscation]
        public ICommand OpenBevelGearForceAnalysisPaneCommand { get; }

        [Obfuscation]
        public ICommand RecalculateCommand { get; }

        #endregion

        #region Public Methods

        protected override void Dispose(bool isDisposing)
        {
            // Save parameters to local
            try
            {
                // Saved before the model is disposed; a write failure is only logged, so disposal
                // still continues.
                JsonFileProvider.WriteFile(RecordFilePath, Model.Parameters);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
            }

            Model.Dispose();
            base.Dispose(isDisposing);
        }

        public override void ExportReportFile(ReportFileType fileType)
        {
            // Any file type other than Excel gets the PDF filter and the PDF default name.
            var dialog = new SaveFileDialog
            {
                Filter = fileType == ReportFileType.Excel ? ConstantValues.XlsExportFileFilter : ConstantValues.PdfReportFileFilter,
                FileName = fileType == ReportFileType.Excel ? Methods.GenerateDefaultXlsReportFileName(nameof(GleasonSpiralBevelGear)) : Methods.GenerateDefaultPdfReportFileName(nameof(GleasonSpiralBevelGear))
            };
            // ShowDialog returns a nullable bool, so cancelling or closing the dialog (false or
            // null) does nothing.
            if (dialog.ShowDialog() == true)
            {
                try
                {
                    ReportFileProvider.ExportReport(Model.Parameters, fileType, dialog.FileName);
                    Methods.OpenContainingFolder(dialog.FileName);
                }
                catch (Exception exception)
                {
                    Logger.Error(exception, "无法以{0}文件格式导出报告文件{1}到路径{2}", fileType, Model.Parameters, dialog.FileName);
                    ModalMessageBox.Show("无法导出报告文件, 请重试.", MessageLevels.Error);
                }
            }
        }

        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            var input = parameters as GleasonSpiralBevelGearParameters;
            // Parameters of another type are ignored without a prompt. On confirmation the values
            // go into the existing Model.Parameters instance rather than replacing it, so holders
            // of that object keep the same reference.
            if (input != null && ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning))
            {
                input.CopyPublicPropertiesTo(Model.Parameters);
            }
        }

        public override void SaveParametersFile()
        {
            var dialog = new SaveFileDialog
            {
                Filter = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName(nameof(GleasonSpiralBevelGear))
            };
            if (dialog.ShowDialog() == true)
            {
                try
                {
                    // Writes to the chosen path; the record file written on dispose is separate.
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

        #endregion

        #region Private Methods

        /// <summary>
        /// Calculate and Recalculate ignore the command argument and delegate to the model.
        /// </summary>
        private void Calculate(object arg)
        {
            Model.Calculate();
        }

        private void Open3DModelingPane(object arg)
        {
            // Passes the Model.Parameters reference to the event along with this view model as
            // sender.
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

        #endregion

        #region Private Fields

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Ignores its argument and reads the static connection flag each time it is evaluated, so
        /// command availability follows the connection state.
        /// </summary>
        private static readonly Predicate<object> ConnectedPredicate = o => ConnectionStates.IsConnected;

        #endregion
    }
}
