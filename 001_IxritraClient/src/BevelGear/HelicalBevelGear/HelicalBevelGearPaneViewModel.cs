/*
 * Connects the helical bevel gear pane to its model and to files. On construction it restores the
 * last used parameters from the record file at RecordFilePath, and on disposal it writes them
 * back, so the two steps form a pair that carries state between sessions. Its commands run
 * Calculate or Recalculate on the model or open related panes with the same parameters. Report
 * export, parameter saving and parameter loading go through dialogs. Errors there are logged and
 * shown in a message box instead of being thrown.
 */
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
using System;
using System.IO;
using System.Reflection;
using System.Windows.Input;

namespace Ixritra.Client.BevelGear.HelicalBevelGear
{
    public class HelicalBevelGearPaneViewModel : PaneViewModel<HelicalBevelGearPaneModel, Global.Models.HelicalBevelGearParameters>
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Shared by Calculate and both pane-opening commands, so they are enabled only while
        /// ConnectionStates.IsConnected is true. Recalculate is created without it.
        /// </summary>
        private static readonly Predicate<object> ConnectedPredicate = o => ConnectionStates.IsConnected;

        public HelicalBevelGearPaneViewModel() : this(null)
        {
        }

        public HelicalBevelGearPaneViewModel(IParameters parameters)
        {
            // Parameters of another type count as none. In that case the record file is tried, and
            // a missing file or a read error leaves p null, which is still passed to the model.
            var p = parameters as Global.Models.HelicalBevelGearParameters;
            if (p == null &&
                 File.Exists(this.RecordFilePath))
            {
                try
                {
                    p = JsonFileProvider.ReadFile<Global.Models.HelicalBevelGearParameters>(this.RecordFilePath);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "无法将路径{0}的文件解析为{1}格式", this.RecordFilePath, typeof(Global.Models.HelicalBevelGearParameters));
                }
            }

            this.Model = new HelicalBevelGearPaneModel(p);

            // These commands are built after Model is assigned, because their handlers call into
            // it.
            this.CalculateCommand = new RelayCommand(this.Calcualte, ConnectedPredicate);
            this.Open3DModelingPaneCommand = new RelayCommand(this.Open3DModelingPane, ConnectedPredicate);
            this.OpenBevelGearForceAnalysisPaneCommand = new RelayCommand(this.OpenBevelGearForceAnalysisPane, ConnectedPredicate);
            this.RecalculateCommand = new RelayCommand(this.Recalculate);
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
        /// Saving comes first, and a write error is only logged, so the model and base class are
        /// disposed either way.
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            try
            {
                JsonFileProvider.WriteFile(this.RecordFilePath, this.Model.Parameters);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "无法保存参数文件{0}到路径{1}", this.Model.Parameters, this.RecordFilePath);
            }

            this.Model.Dispose();
            base.Dispose(isDisposing);
        }

        /// <summary>
        /// Any type other than Excel falls back to the PDF filter and default name.
        /// </summary>
        public override void ExportReportFile(ReportFileType fileType)
        {
            var dlgSfv = new SaveFileDialog
            {
                Filter = fileType == ReportFileType.Excel ? ConstantValues.XlsExportFileFilter : ConstantValues.PdfReportFileFilter,
                FileName = fileType == ReportFileType.Excel
                    ? Methods.GenerateDefaultXlsReportFileName(nameof(HelicalBevelGear))
                    : Methods.GenerateDefaultPdfReportFileName(nameof(HelicalBevelGear)),
            };

            var dlgSfvResult = dlgSfv.ShowDialog();
            // ShowDialog returns a nullable bool. Only an explicit true continues, so cancelling
            // or closing the dialog does nothing.
            if (dlgSfvResult == true)
            {
                try
                {
                    ReportFileProvider.ExportReport(
                        this.Model.Parameters,
                        fileType,
                        dlgSfv.FileName);

                    // The folder is opened only after the export succeeds. A failure in either
                    // call logs the format, parameters and path, then shows an error box.
                    Methods.OpenContainingFolder(dlgSfv.FileName);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "无法以{0}文件格式导出报告文件{1}到路径{2}", fileType,
                        this.Model.Parameters, dlgSfv.FileName);

                    ModalMessageBox.Show("无法导出报告文件, 请重试.", MessageLevels.Error);
                }
            }
        }

        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            // Does nothing when the parameters are of another type or the user declines the
            // overwrite warning. Otherwise values are copied into the existing Parameters
            // instance, and Model.Parameters itself is never replaced.
            if (parameters is Global.Models.HelicalBevelGearParameters p &&
                ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning))
            {
                p.CopyPublicPropertiesTo(this.Model.Parameters);
            }
        }

        public override void SaveParametersFile()
        {
            var dlgSfv = new SaveFileDialog()
            {
                Filter = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName(nameof(HelicalBevelGear))
            };

            var dlgSfvResult = dlgSfv.ShowDialog();
            if (dlgSfvResult == true)
            {
                try
                {
                    // Uses the same JsonFileProvider as the record file, and the folder opens only
                    // after a successful write.
                    JsonFileProvider.WriteFile(dlgSfv.FileName, this.Model.Parameters);
                    Methods.OpenContainingFolder(dlgSfv.FileName);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "无法保存参数文件{0}到路径{1}", this.Model.Parameters, dlgSfv.FileName);
                    ModalMessageBox.Show("无法保存参数文件, 请重试.", MessageLevels.Error);
                }
            }
        }

        /// <summary>
        /// Calculate resets AlphaN, HaStar and HfStar and rederives Beta, B and the modification
        /// values. Recalculate keeps them.
        /// </summary>
        private void Calcualte(object arg) => this.Model.Calculate();

        /// <summary>
        /// Both pane-opening handlers pass the live Parameters object of this pane.
        /// </summary>
        private void Open3DModelingPane(object arg) => Events.Open3DModelingPane(this, this.Model.Parameters);

        private void OpenBevelGearForceAnalysisPane(object arg) => Events.OpenBevelGearForceAnalysisPane(this, this.Model.Parameters);

        private void Recalculate(object arg) => this.Model.Recalculate();
    }
}
