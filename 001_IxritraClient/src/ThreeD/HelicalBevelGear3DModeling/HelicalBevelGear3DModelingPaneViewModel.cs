/*
 * Backs the helical bevel gear 3D modeling pane by holding the parameter model, exposing two build
 * commands and persisting parameters. On construction it takes the parameters passed in, or else
 * reads the last saved set from RecordFilePath. Dispose writes the current set back to that path,
 * so values carry over to the next pane. Each build command validates through the model, then
 * raises Events.Build3D with a flag that selects the spherical-involute variant.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Input;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;
using Microsoft.Win32;
using NLog;

namespace Ixritra.Client.ThreeD.HelicalBevelGear3DModeling
{
    /// <summary>
    /// 3D参数的<see cref="PaneViewModel{TModel,TParameters}"/>实现。
    /// </summary>
    public class HelicalBevelGear3DModelingPaneViewModel :
        PaneViewModel<HelicalBevelGear3DModelingPaneModel, HelicalBevelGearParameters>
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Both build commands can execute only while ConnectionStates.IsConnected is true; the
        /// predicate ignores its argument.
        /// </summary>
        private static readonly Predicate<object> ConnectedPredicate = o => ConnectionStates.IsConnected;

        /// <summary>
        /// 初始化<see cref="HelicalBevelGear3DModelingPaneViewModel"/>的新实例。
        /// </summary>
        public HelicalBevelGear3DModelingPaneViewModel() : this(null) { }

        /// <summary>
        /// 使用指定的几何参数初始化<see cref="HelicalBevelGear3DModelingPaneViewModel"/>的新实例。
        /// </summary>
        /// <param name="parameters">几何参数。</param>
        public HelicalBevelGear3DModelingPaneViewModel(IParameters parameters) {
            // A missing or differently typed argument falls back to the record file. If reading it
            // fails, the error is logged, hgParameters stays null, and that null is what the model
            // receives.
            var hgParameters = parameters as HelicalBevelGearParameters;
            if (hgParameters == null && File.Exists(RecordFilePath)) {
                try {
                    hgParameters = JsonFileProvider.ReadFile<HelicalBevelGearParameters>(RecordFilePath);
                } catch (Exception ex) {
                    Logger.Error(ex, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(HelicalBevelGearParameters));
                }
            }
            Model = new HelicalBevelGear3DModelingPaneModel(hgParameters);
            Build3DCommand = new RelayCommand(Build3D, ConnectedPredicate);
            Build3DBySphericalInvoluteCommand = new RelayCommand(Build3DBySphericalInvolute, ConnectedPredicate);
        }

        /// <summary>
        /// 3D造型齿轮命令。
        /// </summary>
        [System.Reflection.Obfuscation]
        public ICommand Build3DCommand { get; }
        public ICommand Build3DBySphericalInvoluteCommand { get; }

        /// <summary>
        /// 获取是否能保存参数文件。
        /// </summary>
        public override bool CanSaveParametersFile => true;

        /// <summary>
        /// 获取<see cref="PaneViewModel{TModel,TParameters}"/>所操作的模型。
        /// </summary>
        [System.Reflection.Obfuscation]
        public HelicalBevelGear3DModelingPaneModel Model { get; }

        /// <summary>
        /// 执行释放非托管资源的操作。
        /// </summary>
        /// <param name="disposing">是否释放托管资源。</param>
        protected override void Dispose(bool disposing) {
            // Saves the current parameters to the record file the constructor reads; a write
            // failure is logged and not rethrown.
            try {
                JsonFileProvider.WriteFile(RecordFilePath, Model.Parameters);
            } catch (Exception ex) {
                Logger.Error(ex, "无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
            }
        }

        /// <summary>
        /// 执行打开参数文件的操作。
        /// </summary>
        /// <param name="parameters">斜齿锥齿轮参数。</param>
        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig) {
            // Only a HelicalBevelGearParameters value is accepted, and only after the user
            // confirms overwriting; other types are ignored silently. Values are copied into the
            // existing Model.Parameters, so the instance the model holds stays the same.
            if (parameters is HelicalBevelGearParameters hgParameters &&
                ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning))
            {
                hgParameters.CopyPublicPropertiesTo(Model.Parameters);
            }
        }

        /// <summary>
        /// 执行保存参数文件的操作。
        /// </summary>
        public override void SaveParametersFile() {
            var saveFile = new SaveFileDialog {
                Filter = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName("HelicalBevelGear")
            };
            // ShowDialog returns bool?; comparing with true treats cancel and null alike as no
            // action.
            if (saveFile.ShowDialog() == true) {
                try {
                    JsonFileProvider.WriteFile(saveFile.FileName, Model.Parameters);
                    Methods.OpenContainingFolder(saveFile.FileName);
                } catch (Exception ex) {
                    Logger.Error(ex, "无法保存参数文件{0}到路径{1}", Model.Parameters, saveFile.FileName);
                    ModalMessageBox.Show("无法保存参数文件, 请重试.", MessageLevels.Error);
                }
            }
        }
        private void Build3D(object arg)
        {
            try
            {
                // Any ArgumentException, whether from validation or from Events.Build3D, has its
                // message shown to the user; other exceptions are only logged. The false argument
                // selects the ordinary build.
                Model.CheckParameters();
                Events.Build3D(this, Model.Parameters,false);
            }
            catch (ArgumentException ex)
            {
                Logger.Error(ex, "参数校验失败.");
                ModalMessageBox.Show(ex.Message, MessageLevels.Error);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "生成3D失败.");
            }
        }
        private void Build3DBySphericalInvolute(object arg)
        {
            try
            {
                // Same flow as Build3D, with the spherical-involute check and true passed to
                // Events.Build3D.
                Model.CheckParametersBySphericalInvolute();
                Events.Build3D(this, Model.Parameters,true);
            }
            catch (ArgumentException ex)
            {
                Logger.Error(ex, "球面渐开线生成3D参数校验失败.");
                ModalMessageBox.Show(ex.Message, MessageLevels.Error);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "球面渐开线生成3D失败.");
            }
        }
    }
}
