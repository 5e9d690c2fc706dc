/*
 * Drives the straight bevel gear 3D pane. The constructor uses the parameters passed in, or
 * otherwise restores the last saved set from the record file. It wraps them in the pane model and
 * creates two build commands that are enabled only while connected. Each command first runs the
 * model's validation and then raises the Build3D event, passing a flag for the spherical involute
 * method. Disposal writes the current parameters back to the record file, and open/save copy
 * parameters in from, or out to, a user-chosen file.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Input;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Gui.Mvvm;
using Microsoft.Win32;
using NLog;

namespace Ixritra.Client.ThreeD.StraightBevelGear3DModeling
{
    /// <inheritdoc />
    /// <summary>
    /// 直齿锥齿轮生成3D的面板VM
    /// </summary>
    public class StraightBevelGear3DModelingPaneViewModel : PaneViewModel<StraightBevelGear3DModelingPaneModel, StraightBevelGearParameters>
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The predicate ignores its argument and reads the shared connection state each time it is
        /// queried.
        /// </summary>
        private static readonly Predicate<object> ConnectedPredicate = o => ConnectionStates.IsConnected;

        /// <summary>
        /// 设计 : VM无参
        /// </summary>
        public StraightBevelGear3DModelingPaneViewModel() : this(null)
        {
        }

        /// <inheritdoc />
        /// <summary>
        /// 直齿锥齿轮生成3D的面板VM
        /// </summary>
        public StraightBevelGear3DModelingPaneViewModel(IParameters parameters)
        {
            // 把外部传进的合法参数转化为面板的参数Model
            var castParameters = parameters as StraightBevelGearParameters;
            // Falls back to the record file only when no straight bevel gear parameters were
            // passed. A read failure is logged and castParameters stays null.
            if (castParameters == null && File.Exists(RecordFilePath))
            {
                try
                {
                    castParameters = JsonFileProvider.ReadFile<StraightBevelGearParameters>(RecordFilePath);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(StraightBevelGearParameters));
                }
            }
            Model = new StraightBevelGear3DModelingPaneModel(castParameters);
            // Both commands share the same predicate and differ only in the handler they call.
            this.Build3DCommand = new RelayCommand(Build3D, ConnectedPredicate);
            this.Build3DBySphericalInvoluteCommand = new RelayCommand(Build3DBySphericalInvolute, ConnectedPredicate);
        }

        /// <summary>
        /// 生成3D的命令
        /// </summary>
        [Obfuscation]
        public ICommand Build3DCommand { get; }
        /// <summary>
        /// 基于球面渐开线算法生成3D的命令
        /// </summary>
        public ICommand Build3DBySphericalInvoluteCommand { get; }

        /// <inheritdoc />
        /// <summary>
        /// 能保存参数文件
        /// </summary>
        public override bool CanSaveParametersFile => true;

        /// <summary>
        /// 当前的模型
        /// </summary>
        [Obfuscation]
        public StraightBevelGear3DModelingPaneModel Model { get; }

        /// <inheritdoc />
        /// <summary>
        /// 关闭文档时
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Saves to the same record file the constructor reads, so the next pane opened
                // without parameters restores these values. Failures are only logged.
                JsonFileProvider.WriteFile(RecordFilePath, this.Model.Parameters);
            }
            catch (Exception e)
            {
                Logger.Error(e, "无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// 打开参数文件
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="extraConfig"></param>
        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            // Other parameter types, or answering no, leave the pane unchanged. Values are copied
            // into the existing Parameters object rather than replacing it, so the Model keeps the
            // same instance.
            if (parameters is StraightBevelGearParameters castParameters
                && ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning, null))
            {
                castParameters.CopyPublicPropertiesTo(Model.Parameters);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// 保存参数文件
        /// </summary>
        public override void SaveParametersFile()
        {
            var dlg = new SaveFileDialog { Filter = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName("StraightBevelGear") };
            var dlgResult = dlg.ShowDialog();
            // ShowDialog returns a nullable bool, and only true proceeds to the write.
            if (dlgResult == true)
            {
                try
                {
                    JsonFileProvider.WriteFile(dlg.FileName, Model.Parameters);
                    Methods.OpenContainingFolder(dlg.FileName);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "无法保存参数文件{0}到路径{1}", Model.Parameters, dlg.FileName);
                    ModalMessageBox.Show("无法保存参数文件, 请重试.", MessageLevels.Error, null);
                }
            }
        }

        /// <summary>
        /// 生成3D
        /// </summary>
        private void Build3D(object arg)
        {
            try
            {
                // Validation runs first. An ArgumentException from it stops the build before
                // Events.Build3D is raised, and its message is shown to the user. The false
                // argument selects the build without the spherical involute method.
                Model.CheckParameters();
                Events.Build3D(this, Model.Parameters, false);
            }
            catch (ArgumentException e)
            {
                Logger.Error(e, "参数校验失败.");
                ModalMessageBox.Show(e.Message, MessageLevels.Error, null);
            }
            catch (Exception e)
            {
                // Any other failure is only logged; no message box is shown.
                Logger.Error(e, "生成3D失败.");
            }
        }

        /// <summary>
        /// 基于球面渐开线算法生成3D
        /// </summary>
        /// <param name="arg"></param>
        private void Build3DBySphericalInvolute(object arg)
        {
            try
            {
                Model.CheckParametersBySphericalInvolute();
                // true marks this build as using the spherical involute method.
                Events.Build3D(this, Model.Parameters, true);
            }
            catch (ArgumentException e)
            {
                Logger.Error(e, "球面渐开线生成3D参数校验失败.");
                ModalMessageBox.Show(e.Message, MessageLevels.Error, null);
            }
            catch (Exception e)
            {
                Logger.Error(e, "球面渐开线生成3D失败.");
            }
        }
    }
}
