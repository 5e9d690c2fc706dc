/*
 * View model of the advanced NGW planetary gear train pane. The constructor takes its parameters
 * from the argument or, failing that, from the JSON record file, builds the model around them and
 * wires each command to a handler and an availability predicate. Most handlers forward to one
 * model method. Others open the tooth-number and pin-diameter dialogs and apply their results, or
 * raise events that open the check, settings and 3D panes. Dispose writes the parameters back to
 * the record file, and the file overrides export reports and open or save parameter files.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.NgwPlanetaryGearTrain.CalculateTeethNumber;
using Ixritra.Client.NgwPlanetaryGearTrain.NgwPlanetaryGearTrainCheck;
using Ixritra.Shared.NetStandard.Enumerations;
using Microsoft.Win32;
using NLog;

namespace Ixritra.Client.NgwPlanetaryGearTrain.NgwPlanetaryGearTrainAdvanced
{
    public class NgwPlanetaryGearTrainAdvancedPaneViewModel : PaneViewModel<NgwPlanetaryGearTrainAdvancedPaneModel,
        NgwPlanetaryGearTrainParameters>
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The profile-shift and deviation commands need the NGW module. The other
        /// commands only need a connection.
        /// </summary>
        private static readonly Predicate<object> IsModuleAvailablePredicate =
            o => ConnectionStates.IsModuleAvailable(ModuleNames.NgwPlanetaryGearTrain);

        /// <summary>
        /// Like the module predicate, it ignores the command argument and reads the static
        /// connection state every time it is asked.
        /// </summary>
        private static readonly Predicate<object> ConnectedPredicate = o => ConnectionStates.IsConnected;

        /// <summary>
        /// Passing null makes the main constructor fall back to the record file.
        /// </summary>
        public NgwPlanetaryGearTrainAdvancedPaneViewModel() : this(null)
        {
        }

        public NgwPlanetaryGearTrainAdvancedPaneViewModel(IParameters parameters)
        {
            // An argument of any other type is treated like null.
            var parametersFromFile = parameters as NgwPlanetaryGearTrainParameters;
            if (parametersFromFile == null && System.IO.File.Exists(RecordFilePath))
                try
                {
                    // A read failure is logged, and the model is then built with null.
                    parametersFromFile = JsonFileProvider.ReadFile<NgwPlanetaryGearTrainParameters>(RecordFilePath);
                }
                catch (Exception exception)
                {
                    Logger.Error(exception, "无法将路径{0}的文件解析为{1}格式", RecordFilePath,
                        typeof(NgwPlanetaryGearTrainParameters));
                }

            // From here on, Model.Parameters is the object that every handler, dialog and event
            // below reads or writes.
            Model = new NgwPlanetaryGearTrainAdvancedPaneModel(parametersFromFile);

            CalculateGeometricParametersCommand =
                new RelayCommand(CalculateGeometricParameters, ConnectedPredicate);
            CalculateXn1Xn2FromXn3Command = new RelayCommand(CalculateXn1Xn2FromXn3, IsModuleAvailablePredicate);
            CalculateXn1Xn2Xn3Command = new RelayCommand(CalculateXn1Xn2Xn3, IsModuleAvailablePredicate);
            CalculateXn1Xn3FromXn2Command = new RelayCommand(CalculateXn1Xn3FromXn2, IsModuleAvailablePredicate);
            CalculateXn2Xn3FromXn1Command = new RelayCommand(CalculateXn2Xn3FromXn1, IsModuleAvailablePredicate);
            Open3DModelingPaneCommand = new RelayCommand(Open3DModelingPane, ConnectedPredicate);
            OpenCalculateTeethNumberDialogCommand =
                new RelayCommand(OpenCalculateTeethNumberDialog, ConnectedPredicate);
            OpenCheckPaneCommand = new RelayCommand(OpenCheckPane, ConnectedPredicate);
            OpenSetPinDiameterDialogCommand = new RelayCommand(OpenSetPinDiameterDialog, ConnectedPredicate);
            OpenSettingsPaneCommand = new RelayCommand(OpenSettingsPane, ConnectedPredicate);
            RecommendCenterDistanceCommand = new RelayCommand(RecommendCenterDistance, ConnectedPredicate);
            RecommendGeometricalParametersCommand =
                new RelayCommand(RecommendGeometricalParameters, ConnectedPredicate);
            SetDeviationsToDefaultCommand = new RelayCommand(SetDeviationsToDefaut, IsModuleAvailablePredicate);
            SetDeviationsToZeroCommand = new RelayCommand(SetDeviationsToZero, IsModuleAvailablePredicate);
        }

        [Obfuscation]
        public ICommand CalculateGeometricParametersCommand { get; }

        [Obfuscation]
        public ICommand CalculateXn1Xn2FromXn3Command { get; }

        [Obfuscation]
        public ICommand CalculateXn1Xn2Xn3Command { get; }

        [Obfuscation]
        public ICommand CalculateXn1Xn3FromXn2Command { get; }

        [Obfuscation]
        public ICommand CalculateXn2Xn3FromXn1Command { get; }

        /// <summary>
        /// Both file actions are always offered for this pane.
        /// </summary>
        public override bool CanExportReportFile => true;

        public override bool CanSaveParametersFile => true;

        /// <summary>
        /// Owned for the pane's lifetime; its Parameters are what the record file, reports and
        /// parameter files hold.
        /// </summary>
        [Obfuscation]
        public NgwPlanetaryGearTrainAdvancedPaneModel Model { get; }

        [Obfuscation]
        public ICommand Open3DModelingPaneCommand { get; }

        [Obfuscation]
        public ICommand OpenCalculateTeethNumberDialogCommand { get; }

        [Obfuscation]
        public ICommand OpenCheckPaneCommand { get; }

        [Obfuscation]
        public ICommand OpenSetPinDiameterDialogCommand { get; }

        [Obfuscation]
        public ICommand OpenSettingsPaneCommand { get; }

        [Obfuscation]
        public ICommand RecommendCenterDistanceCommand { get; }

        [Obfuscation]
        public ICommand RecommendGeometricalParametersCommand { get; }

        [Obfuscation]
        public ICommand SetDeviationsToDefaultCommand { get; }

        [Obfuscation]
        public ICommand SetDeviationsToZeroCommand { get; }

        /// <summary>
        /// Writes the current parameters to the record file whenever it is called, regardless of
        /// disposing, so the next pane created without parameters reopens them. A failed write is
        /// only logged.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                JsonFileProvider.WriteFile(RecordFilePath, Model.Parameters);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
            }
        }

        /// <summary>
        /// Excel selects the xls filter and default name; every other report type takes the PDF
        /// filter and name.
        /// </summary>
        public override void ExportReportFile(ReportFileType fileType)
        {
            var saveFileDialog = new SaveFileDialog
            {
                Filter = fileType == ReportFileType.Excel ? ConstantValues.XlsExportFileFilter : ConstantValues.PdfReportFileFilter,
                FileName = fileType == ReportFileType.Excel
                    ? Methods.GenerateDefaultXlsReportFileName("NgwPlanetaryGearTrain")
                    : Methods.GenerateDefaultPdfReportFileName("NgwPlanetaryGearTrain")
            };
            // ShowDialog returns a nullable bool, so cancelling or closing the dialog means no
            // export.
            if (saveFileDialog.ShowDialog() != true) return;
            try
            {
                // The last argument is a fixed name passed to the report provider for this pane.
                ReportFileProvider.ExportReport(Model.Parameters, fileType, saveFileDialog.FileName,
                    "NgwPlanetaryGearTrainParameters_Advanced");
                // Opening the folder is inside the try, so a failure there also shows the export
                // error message.
                Methods.OpenContainingFolder(saveFileDialog.FileName);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "无法以{0}文件格式导出报告文件{1}到路径{2}", fileType, Model.Parameters,
                    saveFileDialog.FileName);
                ModalMessageBox.Show("无法导出报告文件, 请重试.", MessageLevels.Error);
            }
        }

        /// <summary>
        /// Parameters of other types are ignored silently. Otherwise the user must confirm, and the
        /// values are copied into the existing Model.Parameters object rather than replacing it, so
        /// references held to that object see the new values.
        /// </summary>
        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            var parametersFromFile = parameters as NgwPlanetaryGearTrainParameters;
            if (parametersFromFile == null) return;
            if (!ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning)) return;
            parametersFromFile.CopyPublicPropertiesTo(Model.Parameters);
        }

        /// <summary>
        /// Suggests a default file name and does nothing if the dialog is cancelled.
        /// </summary>
        public override void SaveParametersFile()
        {
            var saveFileDialog = new SaveFileDialog
            {
                Filter = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName("NgwPlanetaryGearTrain")
            };
            if (saveFileDialog.ShowDialog() != true) return;
            try
            {
                // Same pattern as the export: write the file, then open its folder, with any
                // failure logged and reported once.
                JsonFileProvider.WriteFile(saveFileDialog.FileName, Model.Parameters);
                Methods.OpenContainingFolder(saveFileDialog.FileName);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "无法保存参数文件{0}到路径{1}", Model.Parameters, saveFileDialog.FileName);
                ModalMessageBox.Show("无法保存参数文件, 请重试.", MessageLevels.Error);
            }
        }

        /// <summary>
        /// This handler and the four Xn handlers below ignore the command argument and forward
        /// straight to the model.
        /// </summary>
        private void CalculateGeometricParameters(object arg)
        {
            Model.CalculateGeometricParameters();
        }

        private void CalculateXn1Xn2FromXn3(object arg)
        {
            Model.CalculateXn1Xn2FromXn3();
        }

        private void CalculateXn1Xn2Xn3(object arg)
        {
            Model.CalculateXn1Xn2Xn3();
        }

        private void CalculateXn1Xn3FromXn2(object arg)
        {
            Model.CalculateXn1Xn3FromXn2();
        }

        private void CalculateXn2Xn3FromXn1(object arg)
        {
            Model.CalculateXn2Xn3FromXn1();
        }

        /// <summary>
        /// The model changes only when the user confirms a row in the dialog; cancelling or closing
        /// leaves it untouched.
        /// </summary>
        private void OpenCalculateTeethNumberDialog(object arg)
        {
            var dialog = new CalculateTeethNumberDialog();
            var result = dialog.ShowDialog();
            if (result != true) return;
            // ApplyTeethNumber receives the row that the dialog exposed as OutputParameters.
            Model.ApplyTeethNumber(dialog.OutputParameters);
        }

        private void OpenCheckPane(object arg)
        {
            // Asks the host through Events to open the check pane with this pane's
            // Model.Parameters.
            Events.OpenPane(this,
                new OpenPaneEventArgs(typeof(NgwPlanetaryGearTrainCheckPane), Model.Parameters));
        }

        private void OpenSetPinDiameterDialog(object arg)
        {
            // The dialog works on its own copy; only the chosen pins come back.
            var dialog = new SetPinDiameterDialog(Model.Parameters);
            // Only a confirmed dialog applies its three pin diameters, through
            // Model.SetPinDiameters.
            if (dialog.ShowDialog() == true)
            {
                // NgwPlanetaryGearTrain here is the dialog's own result object, which holds Dp1,
                // Dp2 and Dp3.
                var pins = dialog.NgwPlanetaryGearTrain;
                Model.SetPinDiameters(pins.Dp1, pins.Dp2, pins.Dp3);
            }
        }

        private void OpenSettingsPane(object arg)
        {
            // Opens the settings pane through the shared event, with this pane as the sender.
            Events.OpenSettingsPane(this);
        }

        /// <summary>
        /// These two handlers and the two deviation handlers below likewise forward to the model
        /// with no argument.
        /// </summary>
        private void RecommendCenterDistance(object arg)
        {
            Model.RecommendCenterDistance();
        }

        private void RecommendGeometricalParameters(object arg)
        {
            Model.RecommendGeometricalParameters();
        }

        private void SetDeviationsToDefaut(object arg)
        {
            Model.SetDeviationsToDefault();
        }

        private void SetDeviationsToZero(object arg)
        {
            Model.SetDeviationsToZero();
        }

        private void Open3DModelingPane(object arg)
        {
            // Geometry is recalculated first, so the event carries parameters from a fresh
            // geometry calculation.
            Model.CalculateGeometricParameters();
            Events.Open3DModelingPane(this, Model.Parameters);
        }
    }
}
