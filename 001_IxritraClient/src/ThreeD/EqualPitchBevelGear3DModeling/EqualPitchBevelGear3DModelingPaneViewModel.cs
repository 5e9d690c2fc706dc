/*
 * Backs the equal-pitch bevel gear 3D pane. The constructor takes the parameters passed in, or
 * else reloads those last written to RecordFilePath; Dispose writes the current ones back there so
 * the next construction can reload them. Two commands, enabled only while
 * ConnectionStates.IsConnected, run a model check and on success raise Events.Build3D, with false
 * for the standard build and true for the spherical involute build. Parameter files can also be
 * opened into, or saved from, the same Parameters object.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Input;

using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;

using JsonFileProvider = Ixritra.Client.DataProviders.JsonFileProvider;

#pragma warning disable 1591

namespace Ixritra.Client.ThreeD.EqualPitchBevelGear3DModeling
{
    public class EqualPitchBevelGear3DModelingPaneViewModel : PaneViewModel<EqualPitchBevelGear3DModelingPaneModel, EqualPitchBevelGearParameters>
    {
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The argument is ignored; CanExecute reads the static ConnectionStates.IsConnected at
        /// each query, so both build commands follow the connection state.
        /// </summary>
        private static readonly Predicate<object> ConnectedPredicate = o => ConnectionStates.IsConnected;

        public EqualPitchBevelGear3DModelingPaneViewModel() : this(null)
        {
        }

        public EqualPitchBevelGear3DModelingPaneViewModel(IParameters parameters)
        {
            // The as-cast yields null for a null argument, which the parameterless constructor
            // passes, or for any other IParameters type; only then is the record file read.
            var parameters2 = parameters as EqualPitchBevelGearParameters;
            if (parameters2 == null && File.Exists(RecordFilePath))
            {
                try
                {
                    parameters2 = JsonFileProvider.ReadFile<EqualPitchBevelGearParameters>(RecordFilePath);
                }
                catch (Exception e)
                {
                    // Read errors are logged and swallowed, leaving parameters2 null.
                    Logger.Error(e, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(EqualPitchBevelGearParameters));
                }
            }

            // parameters2 is still null here when nothing matching was passed and the record file
            // is missing or unreadable.
            Model = new EqualPitchBevelGear3DModelingPaneModel(parameters2);

            Build3DCommand = new RelayCommand(Build3D, ConnectedPredicate);
            Build3DBySphericalInvoluteCommand = new RelayCommand(Build3DBySphericalInvolute, ConnectedPredicate);
        }

        [Obfuscation]
        public ICommand Build3DCommand { get; }
        public ICommand Build3DBySphericalInvoluteCommand { get; }

        public override bool CanSaveParametersFile => true;

        [Obfuscation]
        public EqualPitchBevelGear3DModelingPaneModel Model { get; }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Writes the current parameters to RecordFilePath for the next construction to
                // reload; a failure is only logged and nothing is shown to the user.
                JsonFileProvider.WriteFile(RecordFilePath, Model.Parameters);
            }
            catch (Exception e)
            {
                Logger.Error(e, "无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
            }
        }

        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            // Because of &&, the confirmation box appears only when the file holds equal-pitch
            // bevel gear parameters. The values are copied into the existing Parameters object
            // because Model has no setter.
            if (parameters is EqualPitchBevelGearParameters parameters2 && ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Error, default))
            {
                parameters2.CopyPublicPropertiesTo(Model.Parameters);
            }
        }

        public override void SaveParametersFile()
        {
            var sfd = new Microsoft.Win32.SaveFileDialog
            {
                Filter = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName("EqualPitchBevelGear")
            };

            // ShowDialog returns bool?, so == true skips both cancel and null.
            if (sfd.ShowDialog() == true)
            {
                try
                {
                    JsonFileProvider.WriteFile(sfd.FileName, Model.Parameters);
                    // The folder opens only after a successful write; a failure in either step is
                    // logged and reported.
                    Methods.OpenContainingFolder(sfd.FileName);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "无法保存参数文件{0}到路径{1}", Model.Parameters, sfd.FileName);
                    ModalMessageBox.Show("无法保存参数文件, 请重试.", MessageLevels.Error, default);
                }
            }
        }

        /// <summary>
        /// 生成3D
        /// </summary>
        /// <param name="arg"></param>
        private void Build3D(object arg)
        {
            try
            {
                // CheckParameters signals rule violations with ArgumentException, whose message is
                // shown to the user; any other exception is only logged. Build3D is raised only
                // after every check passes, with false marking the standard build.
                Model.CheckParameters();
                Events.Build3D(this, Model.Parameters, false);
            }
            catch (ArgumentException ex)
            {
                Logger.Error(ex, "参数校验失败.");
                ModalMessageBox.Show(ex.Message, MessageLevels.Error, default);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "生成3D失败.");

            }
        }

        /// <summary>
        /// 生成3D球面渐开线
        /// </summary>
        /// <param name="arg"></param>
        private void Build3DBySphericalInvolute(object arg)
        {
            try
            {
                // Same flow as Build3D, but with the spherical check and true passed to
                // Events.Build3D.
                Model.CheckParametersBySphericalInvolute();
                Events.Build3D(this, Model.Parameters, true);
            }
            catch (ArgumentException ex)
            {
                Logger.Error(ex, "球面渐开线生成3D参数校验失败.");
                ModalMessageBox.Show(ex.Message, MessageLevels.Error, default);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "球面渐开线生成3D失败.");
            }
        }
    }
}
