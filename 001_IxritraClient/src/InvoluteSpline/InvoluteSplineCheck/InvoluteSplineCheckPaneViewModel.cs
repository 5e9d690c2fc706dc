/*
 * Backs the involute spline check pane by taking parameters from the caller or, failing that, from
 * a record file, and wrapping them in a model. Its commands forward to the model or raise pane
 * events, and each is enabled only while a connection exists or the spline module is available.
 * Saving, exporting and material selection each open a modal dialog first. Every path works on the
 * one Model.Parameters object: it is edited in place, saved, exported, overwritten by an opened
 * file, and written back to the record file on dispose.
 */
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Toolkit;
using Ixritra.Shared.NetStandard.Enumerations;
using System;
using System.IO;
using System.Windows.Input;
using Microsoft.Win32;
using NLog;
using static Ixritra.Client.Global.ConnectionStates;
using static Ixritra.Client.Global.ConstantValues;
using static Ixritra.Client.Global.Methods;

namespace Ixritra.Client.InvoluteSpline.InvoluteSplineCheck
{
    public class InvoluteSplineCheckPaneViewModel : PaneViewModel<InvoluteSplineCheckPaneModel, InvoluteSplineParameters>
    {
        public InvoluteSplineCheckPaneViewModel() : this(parameters: null)
        {
        }

        public InvoluteSplineCheckPaneViewModel(IParameters parameters)
        {
            // The cast yields null both for null input and for parameters of another type, and
            // either case falls back to the record file.
            var involuteSplineParameters = parameters as InvoluteSplineParameters;

            if (involuteSplineParameters is null && File.Exists(RecordFilePath))
            {
                try
                {
                    // If the file is missing or cannot be parsed, the model receives null
                    // parameters.
                    involuteSplineParameters = JsonFileProvider.ReadFile<InvoluteSplineParameters>(RecordFilePath);
                }
                catch (Exception exception)
                {
                    // A parse failure is only logged, and construction goes on with null
                    // parameters.
                    Logger.Error(exception, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(InvoluteSplineParameters));
                }
            }

            Model = new InvoluteSplineCheckPaneModel(involuteSplineParameters);
            // Calculate, 3D modeling and material selection need only a connection, while the
            // zero, default and settings commands also require the spline module.
            CalculateCommand = new RelayCommand(Calculate, ConnectedPredicate);
            SetDeviationsToZeroCommand = new RelayCommand(SetDeviationsToZero, IsModuleAvailablePredicate);
            SetDeviationsToDefaultCommand = new RelayCommand(SetDeviationsToDefault, IsModuleAvailablePredicate);
            OpenSettingsPaneCommand = new RelayCommand(OpenSettingsPane, IsModuleAvailablePredicate);
            Open3DModelingPaneCommand = new RelayCommand(Open3DModelingPane, ConnectedPredicate);
            SelectMaterialCommand = new RelayCommand(SelectMaterial, ConnectedPredicate);
        }

        public InvoluteSplineCheckPaneModel Model { get; }

        public ICommand CalculateCommand { get; }

        public ICommand SetDeviationsToZeroCommand { get; }

        public ICommand SetDeviationsToDefaultCommand { get; }

        public ICommand OpenSettingsPaneCommand { get; }

        public ICommand Open3DModelingPaneCommand { get; }

        public ICommand SelectMaterialCommand { get; }

        public override bool CanSaveParametersFile { get; } = true;

        public override bool CanExportReportFile { get; } = true;

        protected override void Dispose(bool disposing)
        {
            // The current parameters are written back to the record file, so a later construction
            // without parameters restores them. A write failure is logged and swallowed.
            try
            {
                JsonFileProvider.WriteFile(RecordFilePath, Model.Parameters);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
            }
        }

        public override void ExportReportFile(ReportFileType fileType)
        {
            // Excel selects the xls filter and file name, and any other report type gets the PDF
            // ones.
            var dialog = new SaveFileDialog
            {
                Filter = (fileType == ReportFileType.Excel) ? XlsExportFileFilter : PdfReportFileFilter,
                FileName = (fileType == ReportFileType.Excel) ? GenerateDefaultXlsReportFileName("InvoluteSpline")
                    : GenerateDefaultPdfReportFileName("InvoluteSpline"),
            };

            // ShowDialog returns a nullable bool, so both cancel and null leave the file
            // untouched.
            if (dialog.ShowDialog() == true)
            {
                try
                {
                    ReportFileProvider.ExportReport(Model.Parameters, fileType, dialog.FileName, "InvoluteSplineCheck");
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
            // If the parameters are of another type or the user declines, nothing changes.
            if (parameters is InvoluteSplineParameters involuteSplineParameters &&
                ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning))
            {
                // Values are copied into the existing Parameters object rather than replacing it,
                // so the model and the later save and export paths keep using the same instance.
                involuteSplineParameters.CopyPublicPropertiesTo(Model.Parameters);
            }
        }

        public override void SaveParametersFile()
        {
            var dialog = new SaveFileDialog
            {
                Filter = ParametersFileFilter,
                FileName = GenerateDefaultParametersFileName("InvoluteSpline"),
            };

            if (dialog.ShowDialog() == true)
            {
                try
                {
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

        private void Calculate(object arg) => Model.Calculate();

        private void SetDeviationsToZero(object arg) => Model.SetDeviationsToZero();

        private void SetDeviationsToDefault(object arg) => Model.SetDeviationsToDefault();

        private void OpenSettingsPane(object arg) => Events.OpenSettingsPane(this);

        private void Open3DModelingPane(object arg) => Events.Open3DModelingPane(this, Model.Parameters);

        private void SelectMaterial(object arg)
        {
            var dialog = new SelectMaterialDialog();

            if (dialog.ShowDialog() == true)
            {
                // Only Material1 is set, and a cancelled dialog leaves it unchanged.
                Model.Parameters.Material1 = dialog.SelectedMaterial;
            }
        }

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// These predicates are static and read global connection state each time a command checks
        /// whether it can execute.
        /// </summary>
        private static readonly Predicate<object> ConnectedPredicate = o => IsConnected;

        private static readonly Predicate<object> IsModuleAvailablePredicate = o => ConnectionStates.IsModuleAvailable(ModuleNames.InvoluteSpline);
    }
}
