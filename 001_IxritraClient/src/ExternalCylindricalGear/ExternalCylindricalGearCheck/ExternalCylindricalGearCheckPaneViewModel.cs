/*
 * Backs the check pane for an external gear pair: it builds an
 * ExternalCylindricalGearCheckPaneModel over one ExternalCylindricalGearParameters object and
 * exposes commands. Their handlers either call into the model or write a dialog's selection into
 * Model.Parameters. Every command shares one enable check tied to whether the
 * ExternalCylindricalGear module is available. The host-facing overrides load, save and export
 * through Model.Parameters, so calculations, dialogs, files and the 3D pane all read and write
 * that same object.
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
using Ixritra.Client.Toolkit;
using Ixritra.Shared.NetStandard.Enumerations;
using Microsoft.Win32;
using NLog;

namespace Ixritra.Client.ExternalCylindricalGear.ExternalCylindricalGearCheck
{
    /// <summary>
    /// View model for the check pane of an external gear pair. The advanced pane opens it with its
    /// own parameters object, so both panes show the same pair; opened on its own it restores the
    /// last parameters from RecordFilePath and writes them back there when disposed.
    /// </summary>
    public class ExternalCylindricalGearCheckPaneViewModel : PaneViewModel<ExternalCylindricalGearCheckPaneModel, ExternalCylindricalGearParameters>
    {
        /// <summary>
        /// File read and write failures are logged here. Only those from export and save also show
        /// a message box; failures in the constructor and in Dispose are not reported to the user.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Shared by all twelve commands built in the constructor. It ignores the command parameter
        /// and asks ConnectionStates on each evaluation, so the commands follow the module's
        /// current availability rather than a value captured at construction.
        /// </summary>
        private static readonly Predicate<object> IsModuleAvailablePredicate = o => ConnectionStates.IsModuleAvailable(ModuleNames.ExternalCylindricalGear);

        /// <inheritdoc />
        public ExternalCylindricalGearCheckPaneViewModel() : this(null)
        {
        }

        /// <inheritdoc />
        public ExternalCylindricalGearCheckPaneViewModel(IParameters parameters)
        {
            // The as cast turns a parameters object of any other type into null, so it is treated
            // exactly like no parameters and the record file is tried instead.
            ExternalCylindricalGearParameters _parameters = parameters as ExternalCylindricalGearParameters;
            // Parameters passed in take priority. The record file is read only when nothing usable
            // came in and the file exists, so a first run with no record skips the read.
            if (_parameters == null && File.Exists(RecordFilePath))
            {
                try
                {
                    // A corrupt or mismatched file is logged and leaves _parameters null, so a bad
                    // record does not stop the pane from opening.
                    _parameters = JsonFileProvider.ReadFile<ExternalCylindricalGearParameters>(RecordFilePath);
                }
                catch (Exception exception)
                {
                    Logger.Error(exception, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(ExternalCylindricalGearParameters));
                }
            }

            // _parameters reaches the model as null when nothing usable was passed and the record
            // was missing or unreadable.
            Model = new ExternalCylindricalGearCheckPaneModel(_parameters);
            CalculateGeometricParametersCommand = new RelayCommand(CalculateGeometricParameters, IsModuleAvailablePredicate);
            Open3DModelingPaneCommand = new RelayCommand(Open3DModelingPane, IsModuleAvailablePredicate);
            OpenSettingsPaneCommand = new RelayCommand(OpenSettingsPane, IsModuleAvailablePredicate);
            RecommendTipCircleCommand = new RelayCommand(RecommendTipCircle, IsModuleAvailablePredicate);
            SelectDrivenGearHardnessCommand = new RelayCommand(SelectDrivenGearHardness, IsModuleAvailablePredicate);
            SelectDrivenGearMaterialCommand = new RelayCommand(SelectDrivenGearMaterial, IsModuleAvailablePredicate);
            SelectDrivingGearHardnessCommand = new RelayCommand(SelectDrivingGearHardness, IsModuleAvailablePredicate);
            SelectDrivingGearMaterialCommand = new RelayCommand(SelectDrivingGearMaterial, IsModuleAvailablePredicate);
            SelectStructureCoefficientCommand = new RelayCommand(SelectStructureCoefficient, IsModuleAvailablePredicate);
            SetDeviationsToDefaultCommand = new RelayCommand(SetDeviationsToDefaut, IsModuleAvailablePredicate);
            SetDeviationsToZeroCommand = new RelayCommand(SetDeviationsToZero, IsModuleAvailablePredicate);
            SetStrengthToDefaultCommand = new RelayCommand(SetStrengthToDefault, IsModuleAvailablePredicate);
        }

        /// <summary>
        /// isDisposing is not checked, so the record is written on either path. The write comes
        /// before Model.Dispose so Model.Parameters is saved while the model is still whole. A
        /// write failure is only logged and does not stop the model from being disposed.
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            try
            {
                JsonFileProvider.WriteFile(RecordFilePath, Model.Parameters);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
            }

            Model.Dispose();
        }

        /// <summary>
        /// Set once in the constructor and never replaced, so the view can bind to Model.Parameters
        /// for the pane's lifetime; the overrides below change its contents rather than swapping
        /// it.
        /// </summary>
        public ExternalCylindricalGearCheckPaneModel Model { get; }

        public ICommand Open3DModelingPaneCommand { get; }

        public ICommand OpenSettingsPaneCommand { get; }

        public ICommand RecommendTipCircleCommand { get; }

        public ICommand SelectDrivenGearHardnessCommand { get; }

        public ICommand SelectDrivenGearMaterialCommand { get; }

        public ICommand SelectDrivingGearHardnessCommand { get; }

        public ICommand SelectDrivingGearMaterialCommand { get; }

        public ICommand SelectStructureCoefficientCommand { get; }

        public ICommand SetDeviationsToDefaultCommand { get; }

        public ICommand SetDeviationsToZeroCommand { get; }

        public ICommand SetStrengthToDefaultCommand { get; }

        #region ImplementationOfIPaneViewModel

        /// <summary>
        /// Both flags are fixed to true, reporting that saving and exporting are always possible
        /// with no check on the state of the parameters.
        /// </summary>
        public override bool CanSaveParametersFile => true;

        public override bool CanExportReportFile => true;

        public ICommand CalculateGeometricParametersCommand { get; }

        /// <summary>
        /// Any file type other than Excel falls through to the PDF filter and file name. Cancelling
        /// the dialog does nothing; a failed export is logged and then shown to the user in an
        /// error box.
        /// </summary>
        public override void ExportReportFile(ReportFileType fileType)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Filter = fileType == ReportFileType.Excel ? ConstantValues.XlsExportFileFilter : ConstantValues.PdfReportFileFilter,
                FileName = fileType == ReportFileType.Excel
                    ? Methods.GenerateDefaultXlsReportFileName("ExternalCylindricalGear")
                    : Methods.GenerateDefaultPdfReportFileName("ExternalCylindricalGear")
            };
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    ReportFileProvider.ExportReport(Model.Parameters, fileType, saveFileDialog.FileName, "ExternalCylindricalGearParameters_Check");
                    // Only reached when ExportReport returned without throwing, so the folder is
                    // opened only after a report was written.
                    Methods.OpenContainingFolder(saveFileDialog.FileName);
                }
                catch (Exception exception)
                {
                    Logger.Error(exception, "无法以{0}文件格式导出报告文件{1}到路径{2}", fileType, Model.Parameters, saveFileDialog.FileName);
                    ModalMessageBox.Show("无法导出报告文件, 请重试.", MessageLevels.Error);
                }
            }
        }

        /// <summary>
        /// extraConfig is not used. A parameters object of another type, or a No from the user,
        /// leaves the pane unchanged.
        /// </summary>
        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            ExternalCylindricalGearParameters _parameters = parameters as ExternalCylindricalGearParameters;
            if (_parameters != null && ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning))
            {
                // Values are copied into the existing Model.Parameters instead of replacing it.
                // The object shared with the advanced pane and bound by the view stays the same
                // instance, and both see the loaded values.
                _parameters.CopyPublicPropertiesTo(Model.Parameters);
            }
        }

        /// <summary>
        /// Writes the same JSON as the record file but to a user-chosen path. RecordFilePath is
        /// untouched, so the record is still refreshed only on Dispose.
        /// </summary>
        public override void SaveParametersFile()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Filter = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName("ExternalCylindricalGear")
            };
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    JsonFileProvider.WriteFile(saveFileDialog.FileName, Model.Parameters);
                    Methods.OpenContainingFolder(saveFileDialog.FileName);
                }
                catch (Exception exception)
                {
                    Logger.Error(exception, "无法保存参数文件{0}到路径{1}", Model.Parameters, saveFileDialog.FileName);
                    ModalMessageBox.Show("无法保存参数文件, 请重试.", MessageLevels.Error);
                }
            }
        }

        #endregion

        #region PrivateMethods

        /// <summary>
        /// A missing material stops the strength step with a message; the geometry is already
        /// checked then.
        /// </summary>
        private void CalculateGeometricParameters(object arg)
        {
            try
            {
                // Only ArgumentException is turned into a message box; an exception of any other
                // type from the calculation propagates to whoever executed the command.
                Model.CalculateGeometricParameters();
            }
            catch (ArgumentException e)
            {
                ModalMessageBox.Show(e.Message, MessageLevels.Error);
            }
        }

        private void Open3DModelingPane(object arg)
        {
            // Passes this pane's own Model.Parameters as the data for the 3D pane.
            Events.Open3DModelingPane(this, Model.Parameters);
        }

        private void OpenSettingsPane(object arg)
        {
            Events.OpenSettingsPane(this);
        }

        private void RecommendTipCircle(object arg)
        {
            Model.CalculateRf();
        }

        private void SelectDrivenGearHardness(object arg)
        {
            SelectHardnessDialog selectHardnessDialog = new SelectHardnessDialog();
            if (selectHardnessDialog.ShowDialog() == true)
            {
                // A hardness entry without an HB value writes 0 rather than leaving Hb2 alone;
                // cancelling the dialog keeps Hb2 as it was.
                Model.Parameters.Hb2 = selectHardnessDialog.SelectedHardness.HB ?? 0;
            }
        }

        private void SelectDrivenGearMaterial(object arg)
        {
            SelectMaterialDialog selectMaterialDialog = new SelectMaterialDialog();
            if (selectMaterialDialog.ShowDialog() == true)
            {
                // The dialog's selection replaces Material2 as a whole; a cancelled dialog keeps
                // the current material.
                Model.Parameters.Material2 = selectMaterialDialog.SelectedMaterial;
            }
        }

        private void SelectDrivingGearHardness(object arg)
        {
            SelectHardnessDialog selectHardnessDialog = new SelectHardnessDialog();
            if (selectHardnessDialog.ShowDialog() == true)
            {
                // Same as the driven gear handler, including the 0 fallback, but writes Hb1.
                Model.Parameters.Hb1 = selectHardnessDialog.SelectedHardness.HB ?? 0;
            }
        }

        private void SelectDrivingGearMaterial(object arg)
        {
            SelectMaterialDialog selectMaterialDialog = new SelectMaterialDialog();
            if (selectMaterialDialog.ShowDialog() == true)
            {
                Model.Parameters.Material1 = selectMaterialDialog.SelectedMaterial;
            }
        }

        private void SelectStructureCoefficient(object arg)
        {
            SelectStructureCoefficientDialog selectStructureCoefficientDialog = new SelectStructureCoefficientDialog();
            if (selectStructureCoefficientDialog.ShowDialog() == true)
            {
                Model.Parameters.KPrime = (int)selectStructureCoefficientDialog.SelectedStructureCoefficient;
            }
        }

        private void SetDeviationsToDefaut(object arg)
        {
            // Bound as SetDeviationsToDefaultCommand. Like the other two reset handlers it only
            // delegates, so which fields change is up to the model.
            Model.SetDeviationsToDefault();
        }

        private void SetDeviationsToZero(object arg)
        {
            Model.SetDeviationsToZero();
        }

        private void SetStrengthToDefault(object arg)
        {
            Model.SetStrengthToDefault();
        }

        #endregion
    }
}
