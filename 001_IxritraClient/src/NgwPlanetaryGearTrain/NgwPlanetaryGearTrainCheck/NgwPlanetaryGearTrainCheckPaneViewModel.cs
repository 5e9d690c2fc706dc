/*
 * Backs the NGW planetary gear train check pane: it owns a model built from parameters and pane
 * configurations, exposes the commands the view binds to, and handles the parameter-file and
 * report actions its base class defines. When the constructor gets no suitable parameters it
 * restores the last session from RecordFilePath and ConfigFilePath, and Dispose writes both back,
 * so the pair forms a save and restore cycle across pane instances. Commands either forward to a
 * Model calculation or open a selection dialog whose result is written into Model.Parameters. Save
 * and export ask for a path and write through a provider. On success they open the containing
 * folder; on failure they log the error and show a message.
 */
using System;
using System.IO;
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
using Ixritra.Client.Toolkit;
using Ixritra.Shared.NetStandard.Enumerations;
using JetBrains.Annotations;
using Microsoft.Win32;
using NLog;
using DataProvider = Ixritra.Client.DataProviders.JsonFileProvider;

namespace Ixritra.Client.NgwPlanetaryGearTrain.NgwPlanetaryGearTrainCheck
{
    /// <summary>
    ///     NGW行星齿轮传动校核 - 面板ViewModel.
    /// </summary>
    public class NgwPlanetaryGearTrainCheckPaneViewModel
        : PaneViewModel<NgwPlanetaryGearTrainCheckPaneModel, NgwPlanetaryGearTrainParameters>
    {
        /// <summary>
        ///     用于保存面板的配置文件的路径.
        /// </summary>
        private static readonly string ConfigFilePath =
            $@"{ConstantValues.AppDataSubRecordsDirectory}\{typeof(NgwPlanetaryGearTrainCheckPaneConfigurations).FullName}.{ConstantValues.DefaultParametersFileExtensionString}";

        /// <summary>
        ///     模块是否在线有效的断言.
        /// </summary>
        private static readonly Predicate<object>
            IsModuleAvailablePredicate = o => ConnectionStates.IsModuleAvailable(ModuleNames.NgwPlanetaryGearTrain);

        /// <summary>
        ///     日志记录器.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        ///     客户端是否已连接的断言
        /// </summary>
        private static readonly Predicate<object> ConnectedPredicate = o => ConnectionStates.IsConnected;

        /// <summary>
        /// Used when the pane is created without input; passing null sends the other constructor
        /// down the path that restores the previous session from disk.
        /// </summary>
        public NgwPlanetaryGearTrainCheckPaneViewModel() : this(null)
        {
        }

        public NgwPlanetaryGearTrainCheckPaneViewModel(IParameters parameters)
        {
            //从参数中初始化数据.
            var ngwPlanetaryGeartrainParameters = parameters as NgwPlanetaryGearTrainParameters;
            // Default configurations stay in place in three cases: parameters were supplied, no
            // config file exists, or a read fails before the config file is reached.
            var configurations = new NgwPlanetaryGearTrainCheckPaneConfigurations();
            // The as-cast yields null both for null and for parameters of another type, so both
            // cases load from disk. Supplied NGW parameters skip the disk entirely, including the
            // saved configurations.
            if (ngwPlanetaryGeartrainParameters == null)
                try
                {
                    // The two reads share one try block. If the record file throws, the config
                    // file is never read and configurations keeps its default. If the config read
                    // fails, the parameters already read are kept.
                    if (File.Exists(RecordFilePath))
                        ngwPlanetaryGeartrainParameters = DataProvider.ReadFile<NgwPlanetaryGearTrainParameters>(RecordFilePath);
                    if (File.Exists(ConfigFilePath))
                        configurations = DataProvider.ReadFile<NgwPlanetaryGearTrainCheckPaneConfigurations>(ConfigFilePath);
                }
                catch (Exception e)
                {
                    // Both messages are logged with the same exception whichever read failed, so
                    // the log alone does not show which file was bad.
                    Logger.Error(e, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(NgwPlanetaryGearTrainParameters));
                    Logger.Error(e, "无法将路径{0}的文件解析为{1}格式", ConfigFilePath, typeof(NgwPlanetaryGearTrainCheckPaneConfigurations));
                }

            // Parameters can still be null here, when nothing was passed and the record file is
            // absent or failed to parse; the model receives that null as is.
            Model = new NgwPlanetaryGearTrainCheckPaneModel(ngwPlanetaryGeartrainParameters, configurations);

            // Most commands are enabled only while the client is connected; the two deviation
            // commands below instead require the NGW module to be available.
            CalculateGeometricParametersCommand = new RelayCommand(CalculateGeometricParameters, ConnectedPredicate);
            Open3DModelingPaneCommand = new RelayCommand(Open3DModelingPane, ConnectedPredicate);
            OpenSettingsPaneCommand = new RelayCommand(OpenSettingsPane, ConnectedPredicate);
            RecommendTipCircleCommand = new RelayCommand(RecommendTipCircle, ConnectedPredicate);
            SelectPlanetGearHardnessCommand = new RelayCommand(SelectPlanetGearHardness, ConnectedPredicate);
            SelectPlanetGearMaterialCommand = new RelayCommand(SelectPlanetGearMaterial, ConnectedPredicate);
            SelectRingGearHardnessCommand = new RelayCommand(SelectRingGearHardness, ConnectedPredicate);
            SelectRingGearMaterialCommand = new RelayCommand(SelectRingGearMaterial, ConnectedPredicate);
            SelectSunGearHardnessCommand = new RelayCommand(SelectSunGearHardness, ConnectedPredicate);
            SelectSunGearMaterialCommand = new RelayCommand(SelectSunGearMaterial, ConnectedPredicate);
            // Resetting or zeroing deviations depends on the NGW module being online, not
            // merely on a connection.
            SetDeviationsToDefaultCommand = new RelayCommand(SetDeviationsToDefaut, IsModuleAvailablePredicate);
            SetDeviationsToZeroCommand = new RelayCommand(SetDeviationsToZero, IsModuleAvailablePredicate);
            SetStrengthToDefaultCommand = new RelayCommand(SetStrengthToDefault, ConnectedPredicate);
        }

        /// <summary>
        ///     计算几何参数的指令.
        /// </summary>
        // ReSharper disable once MemberCanBePrivate.Global
        [UsedImplicitly, Obfuscation]
        public ICommand CalculateGeometricParametersCommand { get; }

        /// <summary>
        /// Export and save are offered unconditionally; unlike the commands, they do not depend on
        /// connection or module state.
        /// </summary>
        public override bool CanExportReportFile => true;

        public override bool CanSaveParametersFile => true;

        /// <summary>
        ///     数据模型.
        /// </summary>
        // ReSharper disable once MemberCanBePrivate.Global
        [UsedImplicitly, Obfuscation]
        public NgwPlanetaryGearTrainCheckPaneModel Model { get; }

        /// <summary>
        ///     打开三维建模面板的指令.
        /// </summary>
        // ReSharper disable once MemberCanBePrivate.Global
        [UsedImplicitly, Obfuscation]
        public ICommand Open3DModelingPaneCommand { get; }

        /// <summary>
        ///     打开设置面板的指令.
        /// </summary>
        // ReSharper disable once MemberCanBePrivate.Global
        [UsedImplicitly, Obfuscation]
        public ICommand OpenSettingsPaneCommand { get; }

        /// <summary>
        ///     推荐齿根圆半径的指令.
        /// </summary>
        // ReSharper disable once MemberCanBePrivate.Global
        [UsedImplicitly, Obfuscation]
        public ICommand RecommendTipCircleCommand { get; }

        /// <summary>
        ///     选择行星齿轮硬度的指令.
        /// </summary>
        // ReSharper disable once MemberCanBePrivate.Global
        [UsedImplicitly, Obfuscation]
        public ICommand SelectPlanetGearHardnessCommand { get; }

        /// <summary>
        ///     选择行星齿轮材料的指令.
        /// </summary>
        // ReSharper disable once MemberCanBePrivate.Global
        [UsedImplicitly, Obfuscation]
        public ICommand SelectPlanetGearMaterialCommand { get; }

        /// <summary>
        ///     选择内齿圈硬度的指令.
        /// </summary>
        // ReSharper disable once MemberCanBePrivate.Global
        [UsedImplicitly, Obfuscation]
        public ICommand SelectRingGearHardnessCommand { get; }

        /// <summary>
        ///     选择内齿圈材料的指令.
        /// </summary>
        // ReSharper disable once MemberCanBePrivate.Global
        [UsedImplicitly, Obfuscation]
        public ICommand SelectRingGearMaterialCommand { get; }

        /// <summary>
        ///     选择太阳齿轮硬度的指令.
        /// </summary>
        // ReSharper disable once MemberCanBePrivate.Global
        [UsedImplicitly, Obfuscation]
        public ICommand SelectSunGearHardnessCommand { get; }

        /// <summary>
        ///     选择太阳齿轮材料的指令.
        /// </summary>
        // ReSharper disable once MemberCanBePrivate.Global
        [UsedImplicitly, Obfuscation]
        public ICommand SelectSunGearMaterialCommand { get; }

        /// <summary>
        ///     将所有齿轮偏差重置为默认的指令.
        /// </summary>
        // ReSharper disable once MemberCanBePrivate.Global
        [UsedImplicitly, Obfuscation]
        public ICommand SetDeviationsToDefaultCommand { get; }

        /// <summary>
        ///     将所有齿轮偏差设置为0的指令.
        /// </summary>
        // ReSharper disable once MemberCanBePrivate.Global
        [UsedImplicitly, Obfuscation]
        public ICommand SetDeviationsToZeroCommand { get; }

        /// <summary>
        ///     将齿轮的强度重置为默认的指令.
        /// </summary>
        // ReSharper disable once MemberCanBePrivate.Global
        [UsedImplicitly, Obfuscation]
        public ICommand SetStrengthToDefaultCommand { get; }

        /// <summary>
        /// Persists the current parameters and configurations to the same paths the parameterless
        /// constructor reads, so reopening the pane restores this state. The disposing flag is not
        /// checked, so every call writes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // If the record write throws, the configurations write is skipped, yet both error
                // lines are logged with that one exception.
                DataProvider.WriteFile(RecordFilePath, Model.Parameters);
                DataProvider.WriteFile(ConfigFilePath, Model.Configurations);
            }
            catch (Exception e)
            {
                Logger.Error(e, "无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
                Logger.Error(e, "无法保存配置文件{0}到路径{1}", Model.Configurations, ConfigFilePath);
            }
        }

        /// <summary>
        /// Excel selects the spreadsheet filter and default name. Every other ReportFileType falls
        /// through to the PDF filter and name, so the dialog offers only the one format fileType
        /// picked.
        /// </summary>
        public override void ExportReportFile(ReportFileType fileType)
        {
            var dialog = new SaveFileDialog
            {
                Filter = fileType == ReportFileType.Excel ? ConstantValues.XlsExportFileFilter : ConstantValues.PdfReportFileFilter,
                FileName = fileType == ReportFileType.Excel ? Methods.GenerateDefaultXlsReportFileName("NgwPlanetaryGearTrain") :
                    Methods.GenerateDefaultPdfReportFileName("NgwPlanetaryGearTrain"),
            };
            // ShowDialog returns a nullable bool; cancel or close, meaning false or null, returns
            // without exporting or showing any message.
            if (dialog.ShowDialog() != true) return;
            try
            {
                ReportFileProvider.ExportReport(Model.Parameters, fileType, dialog.FileName,
                    "NgwPlanetaryGearTrainParameters_Check");
                // Reached only after ExportReport returns normally, so the folder opens only for a
                // completed export.
                Methods.OpenContainingFolder(dialog.FileName);
            }
            catch (Exception e)
            {
                Logger.Error(e, "无法以{0}文件格式导出报告文件{1}到路径{2}", fileType, Model.Parameters, dialog.FileName);
                ModalMessageBox.Show("无法导出报告文件, 请重试.", MessageLevels.Error);
            }
        }

        /// <summary>
        /// Accepts only NGW parameters, and only after the user confirms the overwrite; anything
        /// else is ignored silently. Values are copied into the existing Model.Parameters instance
        /// instead of replacing it, so references to that object held elsewhere stay valid.
        /// extraConfig is not read.
        /// </summary>
        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            if (parameters is NgwPlanetaryGearTrainParameters
                   && ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning))
                parameters.CopyPublicPropertiesTo(Model.Parameters);
        }

        public override void SaveParametersFile()
        {
            var dialog = new SaveFileDialog
            {
                Filter = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName("NgwPlanetaryGearTrain"),
            };
            // Same cancel handling as export: anything but true leaves without writing.
            if (dialog.ShowDialog() != true) return;
            try
            {
                // Writes Model.Parameters only; the pane configurations are not part of a saved
                // parameters file.
                DataProvider.WriteFile(dialog.FileName, Model.Parameters);
                Methods.OpenContainingFolder(dialog.FileName);
            }
            catch (Exception e)
            {
                Logger.Error(e, "无法保存参数文件{0}到路径{1}", Model.Parameters, dialog.FileName);
                ModalMessageBox.Show("无法保存参数文件, 请重试.", MessageLevels.Error);
            }
        }

        /// <summary>
        ///     计算几何参数.
        /// </summary>
        /// <param name="arg"></param>
        private void CalculateGeometricParameters(object arg)
        {
            Model.CalculateGeometricParameters();
        }

        /// <summary>
        ///     打开三维建模面板.
        /// </summary>
        /// <param name="arg"></param>
        private void Open3DModelingPane(object arg)
        {
            // Geometry is recalculated first, so the parameters handed to the 3D modeling pane
            // carry derived values that match the current inputs rather than the last manual
            // calculation.
            Model.CalculateGeometricParameters();
            Events.Open3DModelingPane(this, Model.Parameters);
        }

        /// <summary>
        ///     打开设置面板.
        /// </summary>
        /// <param name="arg"></param>
        private void OpenSettingsPane(object arg)
        {
            Events.OpenSettingsPane(this);
        }

        /// <summary>
        ///     推荐齿根圆半径.
        /// </summary>
        /// <param name="arg"></param>
        private void RecommendTipCircle(object arg)
        {
            // Delegates entirely to Model.CalculateRf.
            Model.CalculateRf();
        }

        /// <summary>
        ///     选择行星齿轮硬度.
        /// </summary>
        /// <param name="arg"></param>
        private void SelectPlanetGearHardness(object arg)
        {
            var dialog = new SelectHardnessDialog();
            // A null dialog result counts as cancel. A confirmed selection whose HB is null stores
            // 0 rather than leaving Hb2 unchanged; picking an entry with no HB value, for example,
            // sets Hb2 to 0. In these handlers index 1 is the sun gear, 2 the planet gear and 3
            // the ring gear.
            if (dialog.ShowDialog() ?? false)
                Model.Parameters.Hb2 = dialog.SelectedHardness.HB ?? default(double);
        }

        /// <summary>
        ///     选择行星齿轮材料.
        /// </summary>
        /// <param name="arg"></param>
        private void SelectPlanetGearMaterial(object arg)
        {
            var dialog = new SelectMaterialDialog();
            // Assigns the selected material object to Material2, the planet gear slot; cancelling
            // keeps the current material.
            if (dialog.ShowDialog() ?? false)
                Model.Parameters.Material2 = dialog.SelectedMaterial;
        }

        /// <summary>
        ///     选择内齿圈齿轮硬度.
        /// </summary>
        /// <param name="arg"></param>
        private void SelectRingGearHardness(object arg)
        {
            var dialog = new SelectHardnessDialog();
            // Same null-to-0 rule as for the planet gear, here written to the ring gear's Hb3.
            if (dialog.ShowDialog() ?? false)
                Model.Parameters.Hb3 = dialog.SelectedHardness.HB ?? default(double);
        }

        /// <summary>
        ///     选择内齿圈齿轮材料.
        /// </summary>
        /// <param name="arg"></param>
        private void SelectRingGearMaterial(object arg)
        {
            var dialog = new SelectMaterialDialog();
            // Ring gear material goes into Material3.
            if (dialog.ShowDialog() ?? false)
                Model.Parameters.Material3 = dialog.SelectedMaterial;
        }

        /// <summary>
        ///     选择太阳齿轮硬度.
        /// </summary>
        /// <param name="arg"></param>
        private void SelectSunGearHardness(object arg)
        {
            var dialog = new SelectHardnessDialog();
            // Sun gear hardness goes into Hb1, with a missing HB becoming 0.
            if (dialog.ShowDialog() ?? false)
                Model.Parameters.Hb1 = dialog.SelectedHardness.HB ?? default(double);
        }

        /// <summary>
        ///     选择太阳齿轮材料.
        /// </summary>
        /// <param name="obj"></param>
        private void SelectSunGearMaterial(object obj)
        {
            var dialog = new SelectMaterialDialog();
            // Sun gear material goes into Material1.
            if (dialog.ShowDialog() ?? false)
                Model.Parameters.Material1 = dialog.SelectedMaterial;
        }

        /// <summary>
        ///     将所有齿轮的偏差重置为默认.
        /// </summary>
        /// <param name="arg"></param>
        private void SetDeviationsToDefaut(object arg)
        {
            // Runs only while the NGW module is available, per its command's predicate; the model
            // performs the reset itself.
            Model.SetDeviationsToDefault();
        }

        /// <summary>
        ///     将所有齿轮的偏差设置为0.
        /// </summary>
        /// <param name="arg"></param>
        private void SetDeviationsToZero(object arg)
        {
            // Gated by the same module-availability predicate as the reset; the model does the
            // zeroing.
            Model.SetDeviationsToZero();
        }

        /// <summary>
        ///     将所有齿轮的强度重置为默认.
        /// </summary>
        /// <param name="arg"></param>
        private void SetStrengthToDefault(object arg)
        {
            // Gated only on the connection, unlike the two deviation commands; the model restores
            // the strength defaults.
            Model.SetStrengthToDefault();
        }
    }
}
