/*
 * Connects the straight bevel gear pane to its model and to files. The constructor restores the
 * parameters last written to RecordFilePath, and Dispose writes them back, so closing and
 * reopening the pane keeps its inputs. Commands run the model's calculations or open the 3D
 * modeling and force analysis panes with the same parameters. Export, save and open go through
 * dialogs, and failures are logged and shown to the user rather than thrown.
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

namespace Ixritra.Client.BevelGear.StraightBevelGear
{
    public class StraightBevelGearPaneViewModel : PaneViewModel<StraightBevelGearPaneModel, Global.Models.StraightBevelGearParameters>
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Used by Calculate and the two pane-opening commands, which stay disabled while
        /// ConnectionStates.IsConnected is false. Recalculate does not use it.
        /// </summary>
        private static readonly Predicate<object> ConnectedPredicate = o => ConnectionStates.IsConnected;

        public StraightBevelGearPaneViewModel()
            : this(null)
        {
        }

        public StraightBevelGearPaneViewModel(IParameters parameters)
        {
            // A null argument or one of another type falls back to the record file. If that file
            // is absent or cannot be read, p stays null and is passed on as is.
            var p = parameters as Global.Models.StraightBevelGearParameters;
            if (p == null && File.Exists(this.RecordFilePath))
            {
                try
                {
                    p = JsonFileProvider.ReadFile<Global.Models.StraightBevelGearParameters>(this.RecordFilePath);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "无法将路径{0}的文件解析为{1}格式", this.RecordFilePath, typeof(Global.Models.StraightBevelGearParameters));
                }
            }

            this.Model = new StraightBevelGearPaneModel(p);

            // Built after Model is assigned, since each handler calls into it.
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
        public StraightBevelGearPaneModel Model { get; }

        [Obfuscation]
        public ICommand Open3DModelingPaneCommand { get; }

        [Obfuscation]
        public ICommand OpenBevelGearForceAnalysisPaneCommand { get; }

        [Obfuscation]
        public ICommand RecalculateCommand { get; }

        /// <summary>
        /// Writes the record file before disposing. A save error is logged and swallowed so the
        /// model and base class are still disposed.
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

        public override void ExportReportFile(ReportFileType fileType)
        {
            // The dialog filter and default file name both follow the chosen report format; any
            // type other than Excel is treated as PDF.
            var dlgSfv = new SaveFileDialog
            {
                Filter = fileType == ReportFileType.Excel ? ConstantValues.XlsExportFileFilter : ConstantValues.PdfReportFileFilter,
                FileName = fileType == ReportFileType.Excel
                    ? Methods.GenerateDefaultXlsReportFileName(nameof(StraightBevelGear))
                    : Methods.GenerateDefaultPdfReportFileName(nameof(StraightBevelGear)),
            };

            var dlgSfvResult = dlgSfv.ShowDialog();
            // Only an explicit true from the nullable ShowDialog result continues, so a cancelled
            // dialog exports nothing.
            if (dlgSfvResult == true)
            {
                try
                {
                    ReportFileProvider.ExportReport(
                        this.Model.Parameters,
                        fileType,
                        dlgSfv.FileName);

                    // Reached only when the export succeeded. An exception from either call is
                    // logged with the format, parameters and path, then shown in an error box.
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
            // Skipped when the type does not match or the user says no to the overwrite warning.
            // Otherwise the values go into the existing Parameters object, which stays the same
            // instance.
            if (parameters is Global.Models.StraightBevelGearParameters p &&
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
                FileName = Methods.GenerateDefaultParametersFileName(nameof(StraightBevelGear))
            };

            var dlgSfvResult = dlgSfv.ShowDialog();
            if (dlgSfvResult == true)
            {
                try
                {
                    // Writes with the same JsonFileProvider used for the record file, and opens
                    // the folder only if the write succeeds.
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
        /// Calculate resets Beta, AlphaN, HaStar and HfStar and rederives B and the modification
        /// values. Recalculate keeps them.
        /// </summary>
        private void Calcualte(object arg) => this.Model.Calculate();

        /// <summary>
        /// Both pane-opening handlers hand over this pane's live Parameters object.
        /// </summary>
        private void Open3DModelingPane(object arg) => Events.Open3DModelingPane(this, this.Model.Parameters);

        private void OpenBevelGearForceAnalysisPane(object arg) => Events.OpenBevelGearForceAnalysisPane(this, this.Model.Parameters);

        private void Recalculate(object arg) => this.Model.Recalculate();
    }
}
