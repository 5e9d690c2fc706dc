/*
 * View model for the Gleason spiral bevel gear 3D pane. Parameters come from the caller, or from
 * the record file when the caller supplies none of the matching type, and are written back to that
 * file on disposal. Two commands, enabled only while connected, validate through the model and
 * then raise Global.Events.Build3D, one with the spherical involute flag set. Parameter files can
 * also be opened into the current model or saved from it.
 */
using System;
using System.IO;
using System.Windows.Input;
using Microsoft.Win32;
using NLog;

namespace Ixritra.Client.ThreeD.GleasonSpiralBevelGear3DModeling
{
    using Gui.Mvvm;
    using Global;
    using Global.Controls;
    using Global.Enumerations;
    using Global.Extensions;
    using Global.Interfaces;
    using Global.Models;
    using DataProviders;

    public class GleasonSpiralBevelGear3DModelingPaneViewModel : PaneViewModel<GleasonSpiralBevelGear3DModelingPaneModel, GleasonSpiralBevelGearParameters>
    {
        #region Construction

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private static readonly Predicate<object> ConnectedPredicate = O => ConnectionStates.IsConnected;

        public GleasonSpiralBevelGear3DModelingPaneViewModel() : this(null)
        {
        }

        public GleasonSpiralBevelGear3DModelingPaneViewModel(IParameters parameters)
        {
            var gearParameters = parameters as GleasonSpiralBevelGearParameters;
            // A failed read is logged, and gearParameters stays null when it is handed to the
            // model.
            if (gearParameters == null &&
                File.Exists(RecordFilePath))
            {
                try
                {
                    gearParameters = JsonFileProvider.ReadFile<GleasonSpiralBevelGearParameters>(RecordFilePath);
                }
                catch (Exception exception)
                {
                    Logger.Error(exception, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(GleasonSpiralBevelGearParameters));
                }
            }

            Model = new GleasonSpiralBevelGear3DModelingPaneModel(gearParameters);
            // The predicate ignores its argument, so CanExecute depends only on
            // ConnectionStates.IsConnected.
            Build3DCommand = new RelayCommand(Build3D, ConnectedPredicate);
            Build3DBySphericalInvoluteCommand = new RelayCommand(Build3DBySphericalInvolute, ConnectedPredicate);
        }
        #endregion
        #region Commands

        [System.Reflection.Obfuscation]
        public ICommand Build3DCommand { get; }

        public ICommand Build3DBySphericalInvoluteCommand { get; }
        #endregion


        #region Properties

        public override bool CanSaveParametersFile => true;

        [System.Reflection.Obfuscation]
        public GleasonSpiralBevelGear3DModelingPaneModel Model { get; }
        #endregion
        /// <summary>  
        /// 保存缓存的参数值
        /// </summary>  
        protected override void Dispose(bool disposing)
        {
            try
            {
                // This write runs whatever the value of disposing, so the constructor later reads
                // back the pane's last state. Write errors are logged, not thrown.
                JsonFileProvider.WriteFile(RecordFilePath, Model.Parameters);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
            }
        }

        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            // Nothing changes unless the file holds this parameter type and the user confirms.
            // Values are copied into the existing Model.Parameters object, so the model keeps the
            // same reference.
            if (parameters is GleasonSpiralBevelGearParameters data &&
                ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning, null))
            {
                data.CopyPublicPropertiesTo(Model.Parameters);
            }
        }

        public override void SaveParametersFile()
        {
            var saveFileDialog = new SaveFileDialog
            {
                Filter = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName("GleasonSpiralBevelGear")
            };

            // ShowDialog returns bool?, so a cancel or a null result skips saving.
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    JsonFileProvider.WriteFile(saveFileDialog.FileName, Model.Parameters);
                    // An exception from writing the file or from opening the folder reaches the
                    // catch below.
                    Methods.OpenContainingFolder(saveFileDialog.FileName);
                }
                catch (Exception exception)
                {
                    Logger.Error(exception, "无法保存参数文件{0}到路径{1}", Model.Parameters, saveFileDialog.FileName);
                    ModalMessageBox.Show("无法保存参数文件, 请重试.", MessageLevels.Error, null);
                }
            }
        }

        private void Build3D(object arg)
        {
            try
            {
                // The build event is raised only if validation returns without throwing, and false
                // requests the non-spherical build.
                Model.CheckParameters();
                Global.Events.Build3D(this, Model.Parameters, false);

            }
            catch (ArgumentException exception)
            {
                // Only an ArgumentException is shown to the user. Any other exception, including
                // one thrown from the build handler, is only logged.
                Logger.Error(exception, "参数校验失败.");
                ModalMessageBox.Show(exception.Message, MessageLevels.Error, null);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "生成3D失败.");
            }
        }

        private void Build3DBySphericalInvolute(object arg)
        {
            try
            {
                // This validation mirrors CheckParameters; on success, Build3D is raised with true
                // to request a spherical involute model.
                Model.CheckParametersBySphericalInvolute();
                Global.Events.Build3D(this, Model.Parameters, true);//这里使用球面渐开线
            }
            catch (ArgumentException exception)
            {
                Logger.Error(exception, "球面渐开线生成3D参数校验失败.");
                ModalMessageBox.Show(exception.Message, MessageLevels.Error, null);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "球面渐开线生成3D失败.");
            }
        }
    }
}
