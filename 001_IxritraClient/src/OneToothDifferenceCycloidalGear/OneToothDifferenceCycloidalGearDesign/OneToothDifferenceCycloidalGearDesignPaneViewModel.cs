/*
 * View model of the one-tooth-difference cycloidal gear design pane. When it is given no
 * parameters, it restores them from the record file, then builds the model and wires each command
 * to a handler and, for most of them, a CanExecute predicate based on connection state, module
 * availability or edition. The recommendation and one-click actions run the model's computation on
 * a background task inside a busy scope. The other calculations run directly on the UI thread.
 * Saving, opening and exporting go through file dialogs and JsonFileProvider or
 * ReportFileProvider. Dispose writes the current parameters back to the record file before
 * disposing the model.
 */
using System;
using System.IO;
using System.Threading.Tasks;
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

namespace Ixritra.Client.OneToothDifferenceCycloidalGear.OneToothDifferenceCycloidalGearDesign
{
    public class OneToothDifferenceCycloidalGearDesignPaneViewModel : PaneViewModel<OneToothDifferenceCycloidalGearDesignPaneModel, OneToothDifferenceCycloidalGearParameters>
    {
        /// <summary>
        /// Image opened by OpenParameterSpecificationInStep2Command; the path is built once from
        /// the resources directory when the type is initialized.
        /// </summary>
        private static readonly string ParameterSpecificationInStep2 =
            ConstantValues.CurrentResourcesDirectory + @"\Images\OneToothDifferenceCycloidalGear\ParameterSpecificationInStep2.png";

        private static readonly string ParameterSpecificationInStep3 =
            ConstantValues.CurrentResourcesDirectory + @"\Images\OneToothDifferenceCycloidalGear\ParameterSpecificationInStep3.png";

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Gates this pane's commands on the cycloidal gear module specifically; the predicate is
        /// re-evaluated each time a command's CanExecute is queried.
        /// </summary>
        private static readonly Predicate<object> IsCurrentModuleAvailablePredicate =
                o => ConnectionStates.IsModuleAvailable(ModuleNames.OneToothDifferenceCycloidalGear);

        /// <summary>
        /// Checks only the connection, not any module, so the settings pane and specification
        /// images stay reachable without the gear module.
        /// </summary>
        private static readonly Predicate<object> ConnectedPredicate = o => ConnectionStates.IsConnected;

        #region Generator code

        /// <summary>
        /// Captures the given module so the returned predicate checks it afresh on every CanExecute
        /// query.
        /// </summary>
        private static Predicate<object> IsModuleAvailablePredicate(ModuleNames module)
        {
            return o => ConnectionStates.IsModuleAvailable(module);
        }

        /// <summary>
        /// Both conditions are required: for example, an available module on any edition other than
        /// Professional or Enterprise still yields false.
        /// </summary>
        private static Predicate<object> IsModuleAvailableAndEditionIsProfessionalOrEnterprisePredicate(ModuleNames module)
        {
            return o => ConnectionStates.IsModuleAvailable(module) &&
                        (ConnectionStates.Edition == ApplicationEditions.Professional ||
                         ConnectionStates.Edition == ApplicationEditions.Enterprise);
        }

        #endregion

        /// <summary>
        /// Passes null, so the parameters come from the record file if it exists and parses, and
        /// otherwise the model receives null.
        /// </summary>
        public OneToothDifferenceCycloidalGearDesignPaneViewModel() : this(null)
        {
        }

        public ICommand Open3DModelingPaneCommand { get; }

        public ICommand OpenProfileModificationPaneCommand { get; }

        public OneToothDifferenceCycloidalGearDesignPaneViewModel(IParameters parameters)
        {
            // The as cast also yields null for a parameters object of another type, which then
            // falls back to the record file just like a missing argument.
            var parametersCache = parameters as OneToothDifferenceCycloidalGearParameters;
            // The record file is consulted only when no usable parameters were passed; a parse
            // failure is logged and leaves parametersCache null.
            if (parametersCache == null && File.Exists(RecordFilePath))
                try
                {
                    parametersCache = JsonFileProvider.ReadFile<OneToothDifferenceCycloidalGearParameters>(RecordFilePath);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "无法将路径{0}的文件解析为{1}格式", RecordFilePath,
                        typeof(OneToothDifferenceCycloidalGearParameters));
                }

            // The model must exist before the commands are built, because their handlers and some
            // predicates read Model.Parameters.
            Model = new OneToothDifferenceCycloidalGearDesignPaneModel(parametersCache);
            // This command, CalculateParametersCommand and CalculateWStructureParametersCommand
            // are built without a CanExecute predicate, unlike the gated commands below.
            Open3DModelingPaneCommand          = new RelayCommand(Open3DModelingPane);
            OpenForceAnalysisDialogCommand     = new RelayCommand(OpenForceAnalysisDialog, IsCurrentModuleAvailablePredicate);
            OpenPinForceAnalysisDialogCommand  = new RelayCommand(OpenPinForceAnalysisDialog, IsCurrentModuleAvailablePredicate);
            OpenSettingsPaneCommand            = new RelayCommand(OpenSettingsPane, ConnectedPredicate);
            OpenProfileModificationPaneCommand = new RelayCommand(OpenProfileModificationPane, IsCurrentModuleAvailablePredicate);
            RecommendRPCommand                 = new RelayCommand(RecommendRP, IsCurrentModuleAvailablePredicate);
            RecommendBCCommand                 = new RelayCommand(RecommendBC, IsCurrentModuleAvailablePredicate);
            RecommendK1Command                 = new RelayCommand(RecommendK1, IsCurrentModuleAvailablePredicate);
            RecommendK2Command                 = new RelayCommand(RecommendK2, IsCurrentModuleAvailablePredicate);
            RecommendACommand                  = new RelayCommand(RecommendA, IsCurrentModuleAvailablePredicate);
            RecommendRRPCommand                = new RelayCommand(RecommendRRP, IsCurrentModuleAvailablePredicate);
            // Gated on the profile-modification module rather than the gear module, and
            // additionally on the edition.
            RecommendProfileModificationCommand = new RelayCommand(RecommendProfileModification,
                IsModuleAvailableAndEditionIsProfessionalOrEnterprisePredicate(ModuleNames
                    .OneToothDifferenceCycloidalGearProfileModification));
            CalculateParametersWithOneClickCommand = new RelayCommand(CalculateParametersWithOneClick,
                IsCurrentModuleAvailablePredicate);
            CalculateParametersCommand               = new RelayCommand(CalculateParameters);
            CalculateWStructureParametersCommand     = new RelayCommand(CalculateWStructureParameters);
            OpenParameterSpecificationInStep2Command = new RelayCommand(OpenParameterSpecificationInStep2, ConnectedPredicate);
            OpenParameterSpecificationInStep3Command = new RelayCommand(OpenParameterSpecificationInStep3, ConnectedPredicate);
            CalculateWStructureParametersByD1Command =
                new RelayCommand(CalculateWStructureParametersByD1, IsCurrentModuleAvailablePredicate);
        }

        private void Open3DModelingPane(object arg)
        {
            // Hands the current parameters to whoever handles the event that opens the 3D modeling
            // pane.
            Events.Open3DModelingPane(this, Model.Parameters);
        }

        private void OpenProfileModificationPane(object arg)
        {
            Events.OpenPane(this, new OpenPaneEventArgs(typeof(CustomTools.OneToothDifferenceCycloidalGearProfileModification.
                OneToothDifferenceCycloidalGearProfileModificationPane), Model.Parameters));
        }

        private void OpenForceAnalysisDialog(object arg)
        {
            // ShowDialog is modal, so this handler returns only after the user closes the force
            // analysis dialog.
            var dialog = new OneToothDifferenceCycloidalGearForceAnalysis.OneToothDifferenceCycloidalGearForceAnalysisDialog(
                Model.Parameters);
            dialog.ShowDialog();
        }

        private void OpenPinForceAnalysisDialog(object arg)
        {
            var dialog = new OneToothDifferenceCycloidalGearPinForceAnalysis.OneToothDifferenceCycloidalGearPinForceAnalysisDialog(
                Model.Parameters);
            dialog.ShowDialog();
        }

        private void OpenSettingsPane(object arg)
        {
            Events.OpenSettingsPane(this);
        }

        public OneToothDifferenceCycloidalGearDesignPaneModel Model { get; }

        /// <summary>
        /// The parameters are written before Model.Dispose runs, so the model is still intact when
        /// they are serialized; a write failure is logged and disposal still proceeds.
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

        public override bool CanSaveParametersFile   => true;

        public override bool CanExportReportFile     => true;

        public ICommand OpenForceAnalysisDialogCommand { get; }

        public ICommand OpenPinForceAnalysisDialogCommand { get; }

        public ICommand OpenSettingsPaneCommand { get; }


        public ICommand RecommendRPCommand { get; }

        public ICommand RecommendBCCommand { get; }

        public ICommand RecommendK1Command { get; }

        public ICommand RecommendK2Command { get; }

        public ICommand RecommendACommand { get; }

        public ICommand RecommendRRPCommand { get; }

        public ICommand RecommendProfileModificationCommand { get; }


        public ICommand CalculateParametersWithOneClickCommand { get; }

        public ICommand CalculateParametersCommand { get; }

        public ICommand CalculateWStructureParametersCommand { get; }


        public ICommand OpenParameterSpecificationInStep2Command { get; }

        public ICommand OpenParameterSpecificationInStep3Command { get; }

        public ICommand CalculateWStructureParametersByD1Command { get; }

        public override void ExportReportFile(ReportFileType fileType)
        {
            // Excel gets the xls filter and default name; any other ReportFileType value falls
            // through to the PDF filter and name.
            var dialog = new SaveFileDialog
            {
                Filter   = fileType == ReportFileType.Excel ? ConstantValues.XlsExportFileFilter : ConstantValues.PdfReportFileFilter,
                FileName = fileType == ReportFileType.Excel ? Methods.GenerateDefaultXlsReportFileName("OneToothDifferenceCycloidalGear") : Methods.GenerateDefaultPdfReportFileName("OneToothDifferenceCycloidalGear")
            };

            // ShowDialog returns a nullable bool, so both false and null count as cancellation and
            // skip the export.
            if (dialog.ShowDialog() == true)
                try
                {
                    ReportFileProvider.ExportReport(Model.Parameters, fileType, dialog.FileName, "OneToothDifferenceCycloidalGearParameters_Design");
                    // The containing folder is opened only after the export call returns without
                    // throwing.
                    Methods.OpenContainingFolder(dialog.FileName);
                }
                catch (Exception e)
                {
                    // The full details go to the log, while the user sees only a generic retry
                    // message.
                    Logger.Error(e, "无法以{0}文件格式导出报告文件{1}到路径{2}", fileType, Model.Parameters, dialog.FileName);
                    ModalMessageBox.Show("无法导出报告文件, 请重试.", MessageLevels.Error);
                }
        }

        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            // The confirmation is shown only for the matching parameter type, because &&
            // short-circuits; other types are ignored silently. Values are copied into the
            // existing Model.Parameters object instead of replacing it, so anything already
            // holding that object sees the new values.
            if (parameters is OneToothDifferenceCycloidalGearParameters parameters1 && ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning))
                parameters1.CopyPublicPropertiesTo(Model.Parameters);
        }

        public override void SaveParametersFile()
        {
            var dialog = new SaveFileDialog
            {
                Filter   = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName("OneToothDifferenceCycloidalGear")
            };

            if (dialog.ShowDialog() == true)
                try
                {
                    // Uses the same JSON writer as the record file saved in Dispose.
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
        /// Async void lets the method serve as a RelayCommand action. The using scope ends only
        /// after the awaited background computation completes or throws, so the busy state covers
        /// the whole run.
        /// </summary>
        private async void RecommendRP(object arg)
        {
            using (Model.StartBusyAction("正在计算推荐针齿中心圆半径，请稍后。"))
            {
                await Task.Run(() => Model.RecommendRP());
            }
        }

        private async void RecommendBC(object arg)
        {
            using (Model.StartBusyAction("正在计算推荐齿宽，请稍后。"))
            {
                await Task.Run(() => Model.RecommendBC());
            }
        }

        private async void RecommendK1(object arg)
        {
            using (Model.StartBusyAction("正在计算推荐短副系数，请稍后。"))
            {
                await Task.Run(() => Model.RecommendK1());
            }
        }

        private async void RecommendK2(object arg)
        {
            using (Model.StartBusyAction("正在计算推荐针径系数，请稍后。"))
            {
                await Task.Run(() => Model.RecommendK2());
            }
        }

        private async void RecommendA(object arg)
        {
            using (Model.StartBusyAction("正在计算推荐中心距，请稍后。"))
            {
                await Task.Run(() => Model.RecommendA());
            }
        }

        private async void RecommendRRP(object arg)
        {
            using (Model.StartBusyAction("正在计算推荐针齿套半径，请稍后。"))
            {
                await Task.Run(() => Model.RecommendRRP());
            }
        }

        /// <summary>
        /// Same busy pattern as the other recommendations, but its command's predicate also checks
        /// the edition.
        /// </summary>
        private async void RecommendProfileModification(object arg)
        {
            using (Model.StartBusyAction("正在计算推荐修形量，请稍后。"))
            {
                await Task.Run(() => Model.RecommendProfileModification());
            }
        }


        /// <summary>
        /// One-click calculation also runs off the UI thread inside a busy scope, like the
        /// recommendations.
        /// </summary>
        private async void CalculateParametersWithOneClick(object arg)
        {
            using (Model.StartBusyAction("正在进行一键计算，请稍后。"))
            {
                await Task.Run(() => Model.CalculateParametersWithOneClick());
            }
        }

        /// <summary>
        /// Runs synchronously on the UI thread with no busy scope, so the UI waits until the model
        /// finishes.
        /// </summary>
        private void CalculateParameters(object arg)
        {
            Model.CalculateParameters();
        }

        private void CalculateWStructureParameters(object arg)
        {
            Model.CalculateWStructureParameters();
        }

        private void OpenParameterSpecificationInStep2(object arg)
        {
            // Hands the image path to Methods.OpenFile; this command is gated only on the
            // connection.
            Methods.OpenFile(ParameterSpecificationInStep2);
        }

        private void OpenParameterSpecificationInStep3(object arg)
        {
            Methods.OpenFile(ParameterSpecificationInStep3);
        }

        /// <summary>
        /// Gated on module availability, whereas CalculateWStructureParametersCommand has no
        /// predicate.
        /// </summary>
        private void CalculateWStructureParametersByD1(object obj)
        {
            Model.CalculateWStructureParametersByD1();
        }
    }
}
