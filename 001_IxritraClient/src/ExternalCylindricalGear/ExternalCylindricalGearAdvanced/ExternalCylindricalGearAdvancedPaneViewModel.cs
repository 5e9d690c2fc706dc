/*
 * View model of the advanced external cylindrical gear pane. It builds the pane model from the
 * parameters passed in, or else from the pane's JSON record file, and exposes twelve commands,
 * most of which forward to a single model method. The tooth-number and pin-diameter dialogs feed
 * their results back into the model, while the 3D, check and settings panes are opened through
 * Events. Parameters can be saved to a chosen file, exported as an Excel or PDF report, or loaded
 * over the current data after confirmation, and Dispose writes them to the record file.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Ixritra.Client.DataProviders;
using Ixritra.Client.ExternalCylindricalGear.CalculateTeethNumber;
using Ixritra.Client.ExternalCylindricalGear.ExternalCylindricalGearCheck;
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

namespace Ixritra.Client.ExternalCylindricalGear.ExternalCylindricalGearAdvanced
{
    public class ExternalCylindricalGearAdvancedPaneViewModel : PaneViewModel<ExternalCylindricalGearAdvancedPaneModel, ExternalCylindricalGearParameters>
    {
        #region Constants and Fields

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Commands that change modification coefficients or deviations require the
        /// ExternalCylindricalGear module. The other commands only need a connection. Both
        /// predicates ignore the command argument.
        /// </summary>
        private static readonly Predicate<object> IsModuleAvailablePredicate = o => ConnectionStates.IsModuleAvailable(ModuleNames.ExternalCylindricalGear);

        /// <summary>
        /// Reads ConnectionStates on every call instead of caching a value.
        /// </summary>
        private static readonly Predicate<object> ConnectedPredicate = o => ConnectionStates.IsConnected;

        #endregion

        #region Constructors

        /// <summary>
        /// Without parameters, the model is built from the record file when one exists.
        /// </summary>
        public ExternalCylindricalGearAdvancedPaneViewModel() : this(null)
        {
        }

        public ExternalCylindricalGearAdvancedPaneViewModel(IParameters parameters)
        {
            // An argument of another type is treated like null; when the record file is missing or
            // fails to parse, parametersImpl stays null and the model is created with null.
            var parametersImpl = parameters as ExternalCylindricalGearParameters;
            if (parametersImpl == null && File.Exists(RecordFilePath))
            {
                try
                {
                    parametersImpl = JsonFileProvider.ReadFile<ExternalCylindricalGearParameters>(RecordFilePath);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(ExternalCylindricalGearParameters));
                }
            }

            Model = new ExternalCylindricalGearAdvancedPaneModel(parametersImpl);

            // Each command pairs a private handler with one of the two predicates; every handler
            // ignores its argument.
            CalculateDrivenGearModificationCoefficientCommand = new RelayCommand(
                CalculateDrivenGearModificationCoefficient, IsModuleAvailablePredicate);
            CalculateGeometricParametersCommand = new RelayCommand(
                CalculateGeometricParameters, ConnectedPredicate);
            Open3DModelingPaneCommand = new RelayCommand(
                Open3DModelingPane, ConnectedPredicate);
            OpenCalculateTeethNumberDialogCommand = new RelayCommand(
                OpenCalculateTeethNumberDialog, ConnectedPredicate);
            OpenSetPinDiameterDialogCommand = new RelayCommand(
                OpenSetPinDiameterDialog, ConnectedPredicate);
            OpenCheckPaneCommand = new RelayCommand(
                OpenCheckPane, ConnectedPredicate);
            OpenSettingsPaneCommand = new RelayCommand(
                OpenSettingsPane, ConnectedPredicate);
            RecommendCenterDistanceCommand = new RelayCommand(
                RecommendCenterDistance, ConnectedPredicate);
            RecommendGeometricalParametersCommand = new RelayCommand(
                RecommendGeometricalParameters, ConnectedPredicate);
            RecommendModificationCoefficientCommand = new RelayCommand(
                RecommendModificationCoefficient, IsModuleAvailablePredicate);
            SetDeviationsToDefaultCommand = new RelayCommand(
                SetDeviationsToDefaut, IsModuleAvailablePredicate);
            SetDeviationsToZeroCommand = new RelayCommand(
                SetDeviationsToZero, IsModuleAvailablePredicate);
        }

        #endregion

        [Obfuscation]
        public ICommand CalculateDrivenGearModificationCoefficientCommand { get; }
        [Obfuscation]
        public ICommand CalculateGeometricParametersCommand { get; }

        /// <summary>
        /// Both are always true, so report export and parameter saving are offered for this pane.
        /// </summary>
        public override bool CanExportReportFile => true;

        public override bool CanSaveParametersFile => true;

        [Obfuscation]
        public ExternalCylindricalGearAdvancedPaneModel Model { get; }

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
        public ICommand RecommendModificationCoefficientCommand { get; }
        [Obfuscation]
        public ICommand SetDeviationsToDefaultCommand { get; }
        [Obfuscation]
        public ICommand SetDeviationsToZeroCommand { get; }

        /// <summary>
        /// Persists the parameters to the record file, then disposes the model. A write failure is
        /// logged and never thrown, so closing the pane cannot fail here.
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            try
            {
                // Written before Model.Dispose, so the parameters are saved while the model is
                // still intact.
                JsonFileProvider.WriteFile(RecordFilePath, Model.Parameters);
            }
            catch (Exception e)
            {
                Logger.Error(e, "无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
            }

            // The model is disposed even when the write failed, because the catch swallows the
            // error.
            Model.Dispose();
        }

        public override void ExportReportFile(ReportFileType fileType)
        {
            // The same fileType chooses both the filter and the default file name: Excel gets the
            // xls ones, any other type the PDF ones.
            var saveFileDialog = new SaveFileDialog { Filter = (fileType == ReportFileType.Excel ? ConstantValues.XlsExportFileFilter : ConstantValues.PdfReportFileFilter), FileName = (fileType == ReportFileType.Excel ? Methods.GenerateDefaultXlsReportFileName("ExternalCylindricalGear") : Methods.GenerateDefaultPdfReportFileName("ExternalCylindricalGear")) };
            // ShowDialog returns a nullable bool, so only an explicit true goes on to export.
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    // The containing folder opens only after the export returns; any exception is
                    // logged and shown as an error message instead.
                    ReportFileProvider.ExportReport(Model.Parameters, fileType, saveFileDialog.FileName, "ExternalCylindricalGearParameters_Advanced");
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
            var parametersImpl = parameters as ExternalCylindricalGearParameters;
            // Parameters of another type are ignored without a message; the overwrite happens only
            // after the user answers yes.
            if (parametersImpl != null && ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning))
            {
                // Copied onto the existing Model.Parameters object, so the model keeps the same
                // instance.
                parametersImpl.CopyPublicPropertiesTo(Model.Parameters);
            }
        }

        public override void SaveParametersFile()
        {
            // Cancelling the dialog writes nothing; a failed write is logged and reported, and the
            // folder opens only on success.
            var saveFileDialog = new SaveFileDialog { Filter = ConstantValues.ParametersFileFilter, FileName = Methods.GenerateDefaultParametersFileName("ExternalCylindricalGear") };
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
        /// Needs the ExternalCylindricalGear module, unlike the geometric calculation below, which
        /// only needs a connection.
        /// </summary>
        private void CalculateDrivenGearModificationCoefficient(object arg)
        {
            Model.CalculateDrivenGearModificationCoefficient();
        }

        private void CalculateGeometricParameters(object arg)
        {
            Model.CalculateGeometricParameters();
        }

        private void Open3DModelingPane(object arg)
        {
            // Geometry is recalculated first so the 3D pane receives current results in the same
            // Parameters object.
            Model.CalculateGeometricParameters();
            Events.Open3DModelingPane(this, Model.Parameters);
        }

        private void OpenCalculateTeethNumberDialog(object arg)
        {
            // The dialog is modal; only a confirmed result, which carries the selected row, is
            // applied through ApplyTeethNumber.
            var dialog = new CalculateTeethNumberDialog();
            if (dialog.ShowDialog() == true)
            {
                Model.ApplyTeethNumber(dialog.OutputParameters);
            }
        }

        private void OpenSetPinDiameterDialog(object arg)
        {
            // The dialog works on its own copy; only the chosen pins come back.
            var dialog = new SetPinDiameterDialog(Model.Parameters);
            if (dialog.ShowDialog() == true)
            {
                Model.SetPinDiameters(dialog.ExternalCylindricalGear.Dp1, dialog.ExternalCylindricalGear.Dp2);
            }
        }

        private void OpenCheckPane(object arg)
        {
            // The check pane is opened with this pane's own Parameters object.
            Events.OpenPane(this, new OpenPaneEventArgs(typeof(ExternalCylindricalGearCheckPane), Model.Parameters));
        }

        private void OpenSettingsPane(object arg)
        {
            Events.OpenSettingsPane(this);
        }

        private void RecommendCenterDistance(object arg)
        {
            Model.RecommendCenterDistance();
        }

        private void RecommendGeometricalParameters(object arg)
        {
            Model.RecommendGeometricalParameters();
        }

        /// <summary>
        /// Like the driven-gear coefficient and both deviation commands, this is enabled only when
        /// the module is available.
        /// </summary>
        private void RecommendModificationCoefficient(object arg)
        {
            Model.RecommendModificationCoefficient();
        }

        private void SetDeviationsToDefaut(object arg)
        {
            Model.SetDeviationsToDefault();
        }

        /// <summary>
        /// Both deviation commands forward directly; the model decides what the default and zero
        /// values are.
        /// </summary>
        private void SetDeviationsToZero(object arg)
        {
            Model.SetDeviationsToZero();
        }
    }
}
