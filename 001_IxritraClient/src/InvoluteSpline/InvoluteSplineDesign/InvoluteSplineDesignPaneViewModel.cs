/*
 * View model for the involute spline design pane. It forwards user commands to the model, opens
 * related panes and reads and writes parameter files. On construction it uses the parameters
 * passed in, or else falls back to a JSON record file, before building the model. On Dispose it
 * writes the model's parameters back to that same record file, so the next instance can start from
 * them. Calculate, the check pane and 3D modeling need only a connection, while the other commands
 * need the InvoluteSpline module to be available.
 */
using System;
using System.IO;
using System.Windows;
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

namespace Ixritra.Client.InvoluteSpline.InvoluteSplineDesign
{
    public class InvoluteSplineDesignPaneViewModel : PaneViewModel<InvoluteSplineDesignPaneModel, InvoluteSplineParameters>
    {
        #region Fields

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Both predicates ignore their argument and read the static ConnectionStates each time
        /// they are evaluated.
        /// </summary>
        private static readonly Predicate<object> ConnectedPredicate = o => ConnectionStates.IsConnected;

        private static readonly Predicate<object> IsModuleAvailablePredicate = o => ConnectionStates.IsModuleAvailable(ModuleNames.InvoluteSpline);

        #endregion


        #region Constructors

        public InvoluteSplineDesignPaneViewModel() : this(null)
        {
        }

        public InvoluteSplineDesignPaneViewModel(IParameters parameters)
        {
            // Parameters of any other type become null here and are treated as if none were
            // passed.
            var iParameters = parameters as InvoluteSplineParameters;
            // The record file is read only when no usable parameters were passed in. A read or
            // parse failure is logged and leaves iParameters null.
            if (iParameters == null && File.Exists(RecordFilePath))
            {
                try
                {
                    iParameters = JsonFileProvider.ReadFile<InvoluteSplineParameters>(RecordFilePath);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(InvoluteSplineParameters));
                }
            }

            // iParameters can still be null here, when nothing was passed and the record file is
            // missing or unreadable.
            Model = new InvoluteSplineDesignPaneModel(iParameters);
            CalculateCommand = new RelayCommand(Calculate, ConnectedPredicate);
            RecalculateCommand = new RelayCommand(Recalculate, IsModuleAvailablePredicate);
            FinallyCalculateCommand = new RelayCommand(FinallyCalculate, IsModuleAvailablePredicate);
            SetDeviationsToZeroCommand = new RelayCommand(SetDeviationsToZero, IsModuleAvailablePredicate);
            SetDeviationsToDefaultCommand = new RelayCommand(SetDeviationsToDefault, IsModuleAvailablePredicate);
            OpenSettingsPaneCommand = new RelayCommand(OpenSettingsPane, IsModuleAvailablePredicate);
            OpenCheckPaneCommand = new RelayCommand(OpenCheckPane, ConnectedPredicate);
            Open3DModelingPaneCommand = new RelayCommand(Open3DModelingPane, ConnectedPredicate);
        }

        #endregion


        #region Properties

        public InvoluteSplineDesignPaneModel Model { get; }

        public ICommand CalculateCommand { get; }

        public ICommand RecalculateCommand { get; }

        public ICommand FinallyCalculateCommand { get; }

        public ICommand SetDeviationsToZeroCommand { get; }

        public ICommand SetDeviationsToDefaultCommand { get; }

        public ICommand OpenSettingsPaneCommand { get; }

        public ICommand OpenCheckPaneCommand { get; }

        public ICommand Open3DModelingPaneCommand { get; }

        /// <summary>
        /// Both flags are constant, so saving parameters and exporting reports are always reported
        /// as supported for this pane.
        /// </summary>
        public override bool CanSaveParametersFile => true;

        public override bool CanExportReportFile => true;

        #endregion


        #region Methods

        /// <summary>
        /// This writes to the record file that the constructor reads, so a later instance restarts
        /// from these values. A write failure is only logged.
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

        #region ICommand methods

        /// <summary>
        /// Each calculation and deviation command delegates to the model method of the same name
        /// and ignores the command argument.
        /// </summary>
        private void Calculate(object arg)
        {
            Model.Calculate();
        }

        private void Recalculate(object arg)
        {
            Model.Recalculate();
        }

        private void FinallyCalculate(object arg)
        {
            Model.FinallyCalculate();
        }

        private void SetDeviationsToZero(object arg)
        {
            Model.SetDeviationsToZero();
        }

        private void SetDeviationsToDefault(object arg)
        {
            Model.SetDeviationsToDefault();
        }

        private void OpenSettingsPane(object arg)
        {
            Events.OpenSettingsPane(this);
        }

        private void OpenCheckPane(object arg)
        {
            // Requests the check pane by type and passes the model's current parameters object
            // along with it.
            Events.OpenPane(this, new OpenPaneEventArgs(typeof(InvoluteSplineCheckPane), Model.Parameters));
        }

        private void Open3DModelingPane(object arg)
        {
            Events.Open3DModelingPane(this, Model.Parameters);
        }

        #endregion


        #region IPaneViewModel imp

        public override void ExportReportFile(ReportFileType fileType)
        {
            // Excel selects the xls filter and default name. Any other ReportFileType falls
            // through to the PDF filter and name.
            var saveFileDialog = new SaveFileDialog
            {
                Filter = fileType == ReportFileType.Excel ? ConstantValues.XlsExportFileFilter : ConstantValues.PdfReportFileFilter,
                FileName = fileType == ReportFileType.Excel ? Methods.GenerateDefaultXlsReportFileName("InvoluteSpline") : Methods.GenerateDefaultPdfReportFileName("InvoluteSpline")
            };

            // ShowDialog returns bool?, so comparing with true excludes both a cancel (false) and
            // null.
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    ReportFileProvider.ExportReport(Model.Parameters, fileType, saveFileDialog.FileName, "InvoluteSplineDesign");
                    // The folder opens only after the export succeeds. An exception from either
                    // call is logged and shown to the user.
                    saveFileDialog.FileName.OpenContainingFolder();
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
            // Parameters of another type are ignored without a message. A match still needs the
            // user to confirm the overwrite.
            if (parameters is InvoluteSplineParameters input)
            {
                if (!ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning)) return;
                // Values are copied into the existing Model.Parameters instance rather than
                // replacing it, so anything holding that object keeps the same reference.
                input.CopyPublicPropertiesTo(Model.Parameters);
            }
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
                    // Unlike Dispose, which only logs, a failure here also shows an error message
                    // to the user.
                    JsonFileProvider.WriteFile(saveFileDialog.FileName, Model.Parameters);
                    saveFileDialog.FileName.OpenContainingFolder();
                }
                catch (Exception e)
                {
                    Logger.Error(e, "无法保存参数文件{0}到路径{1}", Model.Parameters, saveFileDialog.FileName);
                    ModalMessageBox.Show("无法保存参数文件, 请重试.", MessageLevels.Error);
                }
            }
        }

        #endregion

        #endregion
    }
}
