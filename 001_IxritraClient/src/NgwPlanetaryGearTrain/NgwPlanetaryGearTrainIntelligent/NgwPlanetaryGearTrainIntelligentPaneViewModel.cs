/*
 * View model for the intelligent NGW planetary gear train pane. It builds its pane model from the
 * parameters it is given, or else from a record file on disk, and writes the parameters back to
 * that same file on Dispose, so the last inputs carry over to the next parameterless construction.
 * All commands are gated on the connection state; they either call the model's calculations or
 * raise events that open the advanced, check or 3D modeling panes with the current parameters
 * object. It also exports reports, saves and opens parameter files, and copies results from the
 * teeth-number dialog into the parameters.
 */
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using System;
using System.Windows.Input;
using Ixritra.Client.Gui.Mvvm;
using NLog;
using System.Reflection;
using Ixritra.Client.DataProviders;
using Microsoft.Win32;
using Ixritra.Client.NgwPlanetaryGearTrain.NgwPlanetaryGearTrainAdvanced;
using Ixritra.Client.NgwPlanetaryGearTrain.NgwPlanetaryGearTrainCheck;
using Ixritra.Client.Global;

namespace Ixritra.Client.NgwPlanetaryGearTrain.NgwPlanetaryGearTrainIntelligent
{
    public class NgwPlanetaryGearTrainIntelligentPaneViewModel : PaneViewModel<NgwPlanetaryGearTrainIntelligentPaneModel, NgwPlanetaryGearTrainParameters>
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Shared by every command, so all of them are disabled while ConnectionStates.IsConnected
        /// is false; the command argument is ignored.
        /// </summary>
        private static readonly Predicate<object> ConnectedPredicate = o => ConnectionStates.IsConnected;

        /// <summary>
        /// Passes null, which sends construction down the record-file path.
        /// </summary>
        public NgwPlanetaryGearTrainIntelligentPaneViewModel() : this(null) { }

        public NgwPlanetaryGearTrainIntelligentPaneViewModel(IParameters parameters)
        {
            // The `as` cast yields null both for null input and for any other IParameters type, so
            // both cases fall back to the record file.
            var model = parameters as NgwPlanetaryGearTrainParameters;

            if (model == null)
            {
                // If the file is absent or fails to parse, model stays null and the pane model is
                // constructed with null.
                if (System.IO.File.Exists(RecordFilePath))
                {
                    try
                    {
                        model = JsonFileProvider.ReadFile<NgwPlanetaryGearTrainParameters>(RecordFilePath);
                    }
                    catch (Exception e)
                    {
                        // The parse failure is only logged, so a corrupt record file does not stop
                        // the pane from opening.
                        Logger.Error(e, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(NgwPlanetaryGearTrainParameters));
                    }
                }
            }

            Model = new NgwPlanetaryGearTrainIntelligentPaneModel(model);
            CalculateCommand = new RelayCommand(Calcualte, ConnectedPredicate);
            Open3DModelingPaneCommand = new RelayCommand(Open3DModelingPane, ConnectedPredicate);
            OpenAdvancedPaneCommand = new RelayCommand(OpenAdvancedPane, ConnectedPredicate);
            OpenCalculateTeethNumberDialogCommand = new RelayCommand(OpenCalculateTeethNumberDialog, ConnectedPredicate);
            OpenCheckPaneCommand = new RelayCommand(OpenCheckPane, ConnectedPredicate);
            RecalculateCommand = new RelayCommand(Recalculate, ConnectedPredicate);
        }

        #region Properties

        /// <summary>
        /// These report to the base pane that this pane supports both report export and
        /// parameter-file saving.
        /// </summary>
        public override bool CanExportReportFile => true;
        public override bool CanSaveParametersFile => true;

        [Obfuscation]
        public ICommand CalculateCommand { get; }

        [Obfuscation]
        public NgwPlanetaryGearTrainIntelligentPaneModel Model { get; }

        [Obfuscation]
        public ICommand Open3DModelingPaneCommand { get; }

        [Obfuscation]
        public ICommand OpenAdvancedPaneCommand { get; }

        [Obfuscation]
        public ICommand OpenCalculateTeethNumberDialogCommand { get; }

        [Obfuscation]
        public ICommand OpenCheckPaneCommand { get; }

        [Obfuscation]
        public ICommand RecalculateCommand { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Persists Model.Parameters to RecordFilePath, the file the constructor reads; a write
        /// failure is logged and not rethrown.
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
        }

        public override void ExportReportFile(ReportFileType fileType)
        {
            // Excel selects the spreadsheet filter and file name; any other value selects PDF.
            var dialog = new SaveFileDialog()
            {
                Filter = fileType == ReportFileType.Excel ? ConstantValues.XlsExportFileFilter : ConstantValues.PdfReportFileFilter,
                FileName = fileType == ReportFileType.Excel ? Global.Methods.GenerateDefaultXlsReportFileName("NgwPlanetaryGearTrain") : Global.Methods.GenerateDefaultPdfReportFileName("NgwPlanetaryGearTrain")
            };

            // ShowDialog returns a nullable bool, and only an explicit true (user confirmed)
            // proceeds; a cancel does nothing.
            if (dialog.ShowDialog() == true)
            {
                try
                {
                    // The last argument is a fixed string identifier passed along with the chosen
                    // format and path.
                    ReportFileProvider.ExportReport(Model.Parameters, fileType, dialog.FileName, "NgwPlanetaryGearTrainParameters_Intelligent");
                    Global.Methods.OpenContainingFolder(dialog.FileName);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "无法以{0}文件格式导出报告文件{1}到路径{2}", fileType, Model.Parameters, dialog.FileName);
                    // The failure is logged with its details, and the user gets a short retry
                    // message instead of an exception.
                    ModalMessageBox.Show("无法导出报告文件, 请重试.", MessageLevels.Error);
                }
            }
        }

        /// <summary>
        /// Acts only when the parameters are of this pane's type and the user agrees to overwrite;
        /// otherwise the call is silently ignored.
        /// </summary>
        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            if (parameters is NgwPlanetaryGearTrainParameters model && ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning))
            {
                // Copies into the existing Model.Parameters object instead of replacing it, so the
                // instance the view binds to stays the same.
                model.CopyPublicPropertiesTo(Model.Parameters);
            }
        }

        public override void SaveParametersFile()
        {
            var dialog = new SaveFileDialog()
            {
                Filter = ConstantValues.ParametersFileFilter,
                FileName = Global.Methods.GenerateDefaultParametersFileName("NgwPlanetaryGearTrain")
            };

            if (dialog.ShowDialog() == true)
            {
                try
                {
                    JsonFileProvider.WriteFile(dialog.FileName, Model.Parameters);
                    Global.Methods.OpenContainingFolder(dialog.FileName);
                }
                catch (Exception e)
                {
                    // As with export, errors are logged and shown to the user, and the pane stays
                    // usable.
                    Logger.Error(e, "无法保存参数文件{0}到路径{1}", Model.Parameters, dialog.FileName);
                    ModalMessageBox.Show("无法保存参数文件, 请重试.", MessageLevels.Error);
                }
            }
        }

        private void Calcualte(object arg)
        {
            Model.Calculate();
        }

        private void Open3DModelingPane(object arg)
        {
            // Geometry is computed first so the 3D modeling pane receives up-to-date geometric
            // values in the parameters it is handed.
            Model.CalculateGeometricParameters();
            Events.Open3DModelingPane(this, Model.Parameters);
        }

        private void OpenAdvancedPane(object arg)
        {
            // Model.Parameters itself is passed as the event argument, together with the pane type
            // to open.
            Events.OpenPane(this, new OpenPaneEventArgs(typeof(NgwPlanetaryGearTrainAdvancedPane), Model.Parameters));
        }

        private void OpenCalculateTeethNumberDialog(object arg)
        {
            var dialog = new CalculateTeethNumber.CalculateTeethNumberDialog();

            // The parameters change only when the dialog is confirmed.
            if (dialog.ShowDialog() == true)
            {
                var outputParameters = dialog.OutputParameters;
                Model.Parameters.Mn = outputParameters.Mn;
                Model.Parameters.Beta = outputParameters.Beta;
                Model.Parameters.Z1 = outputParameters.Z1;
                Model.Parameters.Z2 = outputParameters.Z2;
                Model.Parameters.Z3 = outputParameters.Z3;
                // The dialog's planet gear count is stored in Cs.
                Model.Parameters.Cs = outputParameters.PlanetGearNumber;
                Model.Parameters.AlphaN = outputParameters.An;
                // One Hax value from the dialog sets the addendum coefficient of all three gears,
                // and the next lines do the same with Hfx for the dedendum coefficients.
                Model.Parameters.HaStar1 = outputParameters.Hax;
                Model.Parameters.HaStar2 = outputParameters.Hax;
                Model.Parameters.HaStar3 = outputParameters.Hax;
                Model.Parameters.HfStar1 = outputParameters.Hfx;
                Model.Parameters.HfStar2 = outputParameters.Hfx;
                Model.Parameters.HfStar3 = outputParameters.Hfx;
            }
        }

        private void OpenCheckPane(object arg)
        {
            Events.OpenPane(this, new OpenPaneEventArgs(typeof(NgwPlanetaryGearTrainCheckPane), Model.Parameters));
        }

        private void Recalculate(object arg)
        {
            Model.Recalculate();
        }

        #endregion
    }
}
