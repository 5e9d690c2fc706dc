/*
 * View model for the spline pane. When no parameters are passed in, it restores the last-used ones
 * from RecordFilePath, wraps them in the pane model, and writes them back to the same file on
 * Dispose. Build3DCommand is enabled only while ConnectionStates.IsConnected. It runs the model's
 * CheckParameters, stops on any error, asks before going on past warnings, and then raises
 * Events.Build3D. Opening a parameter file copies its values into the existing Parameters object
 * instead of replacing it.
 */
using Ixritra.Client.DataProviders;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Microsoft.Win32;
using NLog;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Input;

namespace Ixritra.Client.ThreeD.InvoluteSpline3DModeling
{
    public class InvoluteSpline3DModelingPaneViewModel : PaneViewModel<InvoluteSpline3DModelingPaneModel, InvoluteSplineParameters>
    {
        #region Constants

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// This is the shared canExecute for the commands: the argument is ignored and only the
        /// global connection state decides.
        /// </summary>
        private static readonly Predicate<object> ConnectedPredicate = o => ConnectionStates.IsConnected;
        #endregion

        #region Constructors

        public InvoluteSpline3DModelingPaneViewModel() : this(null)
        {
        }

        public InvoluteSpline3DModelingPaneViewModel(IParameters parameters)
        {
            var inputParameters = parameters as InvoluteSplineParameters;
            // The record file is read only when the argument is null or not an
            // InvoluteSplineParameters, so a passed-in set always takes precedence over the
            // record.
            if (inputParameters is null && File.Exists(RecordFilePath))
            {
                try
                {
                    inputParameters = JsonFileProvider.ReadFile<InvoluteSplineParameters>(RecordFilePath);
                }
                catch (Exception ex)
                {
                    // A read failure is only logged, which leaves inputParameters null for the
                    // model constructor.
                    Logger.Error(ex, @"无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(InvoluteSplineParameters));

                    //ignore exception here
                }
            }

            Model = new InvoluteSpline3DModelingPaneModel(inputParameters);
            Build3DCommand = new RelayCommand(Build3D, ConnectedPredicate);
        }

        #endregion

        #region Commands

        [Obfuscation]
        public ICommand Build3DCommand { get; }

        #endregion

        #region Model

        [Obfuscation]
        public InvoluteSpline3DModelingPaneModel Model { get; }

        #endregion

        #region Overrides of PaneViewModel

        public override bool CanSaveParametersFile => true;

        /// <summary>
        /// Persists the current parameters so the next construction without arguments reads them
        /// back. A write failure is logged and swallowed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                JsonFileProvider.WriteFile(RecordFilePath, Model.Parameters);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, @"无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
                //ignore exception here
            }
        }

        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            if (parameters is InvoluteSplineParameters inputParameters)
            {
                if (ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?"))
                {
                    // Copies into the existing Model.Parameters instance, so Model keeps the same
                    // object. Declining the prompt, or passing another parameter type, leaves
                    // everything unchanged.
                    inputParameters.CopyPublicPropertiesTo(Model.Parameters);
                }
            }
        }

        public override void SaveParametersFile()
        {
            var saveFileDialog = new SaveFileDialog
            {
                Filter = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName("InvoluteSpline")
            };
            // ShowDialog returns a nullable bool. Comparing with true treats both false and null
            // as no save.
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    JsonFileProvider.WriteFile(saveFileDialog.FileName, Model.Parameters);
                    // The folder is opened only after the write succeeds, because a throwing write
                    // jumps straight to the catch.
                    Methods.OpenContainingFolder(saveFileDialog.FileName);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, @"无法保存参数文件{0}到路径{1}", Model.Parameters, saveFileDialog.FileName);
                    ModalMessageBox.Show(@"无法保存参数文件, 请重试.");
                }
            }
        }
        #endregion

        #region Methods

        private void Build3D(object arg)
        {
            try
            {
                var (errors, warnings) = Model.CheckParameters();
                // Materializes errors once so that Any and Join do not enumerate it twice; an
                // existing string[] is used as is.
                var enumerable = errors as string[] ?? errors.ToArray();
                if (enumerable.Any())
                {
                    // All error lines are shown together, one per line, and the build stops here.
                    ModalMessageBox.Show("检测到以下错误，无法构建3D模型，请更正参数后重试。" + Environment.NewLine + string.Join(Environment.NewLine, enumerable));
                    return;
                }

                var warningList = warnings as string[] ?? warnings.ToArray();
                // Warnings need an explicit Yes: No returns without building, and an empty list
                // skips the prompt.
                if (warningList.Any() && !ModalMessageBox.ShowYesOrNo("检测到以下警告，可能导致3D模型有误，是否继续？" + Environment.NewLine + string.Join(Environment.NewLine, warningList)))
                {
                    return;
                }

                Events.Build3D(this, Model.Parameters, false);
            }
            catch (ArgumentException ex)
            {
                Logger.Error(ex, @"参数校验失败.");
                ModalMessageBox.Show(ex.Message);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, @"生成3D失败.");
            }
        }
        #endregion
    }
}
