/*
 * View model for the internal-to-external spline pane. On construction it takes the supplied
 * parameters, or else restores those from the record file. It wraps them in a model and exposes
 * four commands that share one module-availability check. Dispose writes the current parameters
 * back to that record file, so a later instance created without parameters picks them up. Saving
 * and exporting go through save dialogs; failures there are logged and shown in a message box.
 * Opening a parameters file copies values into the existing Model.Parameters object instead of
 * replacing it.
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
using Ixritra.Client.InvoluteSpline.InvoluteSplineCheck;
using Ixritra.Shared.NetStandard.Enumerations;
using Microsoft.Win32;
using NLog;

namespace Ixritra.Client.InvoluteSpline.InternalSplineToExternalSpline
{
    public class InternalSplineToExternalSplinePaneViewModel : PaneViewModel<InternalSplineToExternalSplinePaneModel,
        InvoluteSplineParameters>
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The command argument is ignored. Availability depends only on whether the InvoluteSpline
        /// module is reported available.
        /// </summary>
        private static readonly Predicate<object> IsModuleAvailablePredicate =
            o => ConnectionStates.IsModuleAvailable(ModuleNames.InvoluteSpline);

        public InternalSplineToExternalSplinePaneViewModel() : this(null)
        {
        }

        public InternalSplineToExternalSplinePaneViewModel(IParameters parameters)
        {
            // Any argument that is not InvoluteSplineParameters, including the null from the
            // parameterless constructor, gives null here and falls back to the record file.
            var involuteSplineParameters = parameters as InvoluteSplineParameters;
            if (involuteSplineParameters == null && File.Exists(RecordFilePath))
            {
                try
                {
                    involuteSplineParameters = JsonFileProvider.ReadFile<InvoluteSplineParameters>(RecordFilePath);
                }
                catch (Exception e)
                {
                    // When the record file cannot be parsed, the error is only logged and
                    // involuteSplineParameters stays null, so the model below still gets created,
                    // with null.
                    Logger.Error(e, "无法将路径{0}的文件解析为{1}格式", RecordFilePath,
                        typeof(InvoluteSplineParameters));
                }
            }

            Model = new InternalSplineToExternalSplinePaneModel(involuteSplineParameters);
            CalculateCommand = new RelayCommand(Calculate, IsModuleAvailablePredicate);
            RecalculateCommand = new RelayCommand(Recalculate, IsModuleAvailablePredicate);
            OpenCheckPaneCommand = new RelayCommand(OpenCheckPane, IsModuleAvailablePredicate);
            Open3DModelingPaneCommand = new RelayCommand(Open3DModelingPane, IsModuleAvailablePredicate);
        }

        public InternalSplineToExternalSplinePaneModel Model { get; }

        public ICommand CalculateCommand { get; }

        public ICommand RecalculateCommand { get; }

        public ICommand OpenCheckPaneCommand { get; }

        public ICommand Open3DModelingPaneCommand { get; }

        public override bool CanSaveParametersFile => true;

        public override bool CanExportReportFile => true;

        /// <summary>
        /// Persists the parameters to the same record file that the constructor reads. A write
        /// failure is only logged, with no message box.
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
            // Filter and default file name both follow fileType: Excel gets the xls pair, and any
            // other value gets the PDF pair.
            var saveFileDialog = new SaveFileDialog
            {
                Filter = fileType == ReportFileType.Excel
                    ? ConstantValues.XlsExportFileFilter
                    : ConstantValues.PdfReportFileFilter,
                FileName = fileType == ReportFileType.Excel
                    ? Methods.GenerateDefaultXlsReportFileName("InvoluteSpline")
                    : Methods.GenerateDefaultPdfReportFileName("InvoluteSpline")
            };
            // ShowDialog returns bool?, so this comparison treats both cancel (false) and null as
            // "do nothing".
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    ReportFileProvider.ExportReport(Model.Parameters, fileType, saveFileDialog.FileName,
                        "InvoluteSplineDesign");
                    // Reached only if the export did not throw; an exception from either call is
                    // logged and reported to the user.
                    Methods.OpenContainingFolder(saveFileDialog.FileName);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "无法以{0}文件格式导出报告文件{1}到路径{2}", fileType, Model.Parameters,
                        saveFileDialog.FileName);
                    ModalMessageBox.Show("无法导出报告文件, 请重试.", MessageLevels.Error);
                }
            }
        }

        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            // Parameters of any other type are ignored silently, and nothing changes if the user
            // declines. Copying keeps the same Parameters instance that the commands and Dispose
            // use.
            if (parameters is InvoluteSplineParameters involuteSplineParameters &&
                ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning))
                involuteSplineParameters.CopyPublicPropertiesTo(Model.Parameters);
        }

        public override void SaveParametersFile()
        {
            var saveFileDialog = new SaveFileDialog
            {
                Filter = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName("InvoluteSpline")
            };
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    // Uses the same JSON provider and parameters type that the constructor reads
                    // from the record file.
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
        /// The argument is ignored; the work is delegated entirely to the model.
        /// </summary>
        private void Calculate(object arg)
        {
            Model.Calculate();
        }

        private void Recalculate(object arg)
        {
            Model.Recalculate();
        }

        private void OpenCheckPane(object arg)
        {
            // Passes the Model.Parameters instance itself, so the check pane receives this pane's
            // current values.
            Events.OpenPane(this, new OpenPaneEventArgs(typeof(InvoluteSplineCheckPane), Model.Parameters));
        }

        private void Open3DModelingPane(object arg)
        {
            // Hands the same Model.Parameters instance to the 3D modelling pane.
            Events.Open3DModelingPane(this, Model.Parameters);
        }
    }
}
