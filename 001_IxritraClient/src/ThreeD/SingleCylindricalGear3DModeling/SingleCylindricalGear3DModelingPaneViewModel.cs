/*
 * Connects the single cylindrical gear pane to its model. When no parameters are passed, it
 * restores the last parameters and pane configuration from two record files, and it saves both
 * back on Dispose. It imports and exports parameter files, and its Build3D and CalculateRf
 * commands are enabled only while connected. Build3D runs the model's CheckParameters, which
 * throws on the first bad value, and raises Events.Build3D only if that passes.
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
using Ixritra.Client.Properties;
using Microsoft.Win32;
using NLog;

namespace Ixritra.Client.ThreeD.SingleCylindricalGear3DModeling
{
    public class SingleCylindricalGear3DModelingPaneViewModel : PaneViewModel<SingleCylindricalGear3DModelingPaneModel, SingleCylindricalGearParameters>
    {
        public SingleCylindricalGear3DModelingPaneViewModel() : this(null)
        { }

        public SingleCylindricalGear3DModelingPaneViewModel(IParameters parameters)
        {
            var _params = parameters as SingleCylindricalGearParameters;
            // Configurations start as defaults and are read from ConfigFilePath only when no
            // usable parameters are passed, so a pane opened with explicit parameters uses the
            // default input options.
            var _configs = new SingleCylindricalGear3DModelingPaneConfigurations();
            if (_params == null)
            {
                try
                {
                    // One try covers both reads. If reading the record file throws, the config
                    // file is not read and the default configuration stays; if the config file
                    // fails, the parameters already loaded are kept. Both paths are logged
                    // whichever read failed.
                    if (File.Exists(RecordFilePath))
                    {
                        _params = JsonFileProvider.ReadFile<SingleCylindricalGearParameters>(RecordFilePath);
                    }

                    if (File.Exists(ConfigFilePath))
                    {
                        _configs = JsonFileProvider.ReadFile<SingleCylindricalGear3DModelingPaneConfigurations>(ConfigFilePath);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(SingleCylindricalGearParameters));
                    Logger.Error(ex, "无法将路径{0}的文件解析为{1}格式", ConfigFilePath, typeof(SingleCylindricalGear3DModelingPaneConfigurations));
                }
            }
            Model = new SingleCylindricalGear3DModelingPaneModel(_params, _configs);
            Build3DCommand = new RelayCommand(Build3D, ConnectedPredicate);
            CalculateRfCommand = new RelayCommand(CalculateRf, ConnectedPredicate);
        }
        /// <summary>
        /// The file name is the configuration type's full name plus the default parameters
        /// extension, inside AppDataSubRecordsDirectory.
        /// </summary>
        private static readonly string ConfigFilePath = ConstantValues.AppDataSubRecordsDirectory + "\\" + typeof(SingleCylindricalGear3DModelingPaneConfigurations).FullName + "." + ConstantValues.DefaultParametersFileExtensionString;
        private static readonly Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        private static readonly Predicate<object> ConnectedPredicate = o => ConnectionStates.IsConnected;
        [System.Reflection.Obfuscation]
        public ICommand Build3DCommand { get; }

        [System.Reflection.Obfuscation]
        public ICommand CalculateRfCommand { get; }

        public override bool CanSaveParametersFile => true;

        [System.Reflection.Obfuscation]
        public SingleCylindricalGear3DModelingPaneModel Model { get; }

        /// <summary>
        /// Both writes share one try, so if writing the parameters throws, the configuration is not
        /// saved.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                JsonFileProvider.WriteFile(RecordFilePath, Model.Parameters);
                JsonFileProvider.WriteFile(ConfigFilePath, Model.Configurations);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
                Logger.Error(ex, "无法保存配置文件{0}到路径{1}", Model.Configurations, ConfigFilePath);
            }
        }

        /// <summary>
        /// Only the parameters are replaced from the file. Model.Configurations keeps its current
        /// options, so ConversionParameter treats the same fields as authoritative afterwards.
        /// </summary>
        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            var _vms = parameters as SingleCylindricalGearParameters;
            if (_vms != null)
            {
                if (ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?"))
                {
                    _vms.CopyPublicPropertiesTo(Model.Parameters);
                }
            }
        }

        public override void SaveParametersFile()
        {
            var _fileSaveLocationGetter = new SaveFileDialog
            {
                Filter = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName("SingleCylindricalGear")
            };

            var _dialogResult = _fileSaveLocationGetter.ShowDialog();
            if (_dialogResult != true)
                return;
            try
            {
                JsonFileProvider.WriteFile(_fileSaveLocationGetter.FileName, Model.Parameters);
                Methods.OpenContainingFolder(_fileSaveLocationGetter.FileName);
            }
            catch (Exception e)
            {
                Logger.Error(e, "无法保存参数文件{0}到路径{1}", Model.Parameters, _fileSaveLocationGetter.FileName);
                ModalMessageBox.Show("无法保存参数文件, 请重试.", MessageLevels.Error);
            }
        }

        private void Build3D(object arg)
        {
            try
            {
                // CheckParameters first writes converted values into Model.Parameters, so even a
                // rejected build leaves the pane showing them.
                Model.CheckParameters();
                Events.Build3D(this, Model.Parameters, false);
            }
            catch (ArgumentException ex)
            {
                Logger.Error(ex, "参数校验失败.");
                ModalMessageBox.Show(ex.Message, MessageLevels.Error);
                return;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "生成3D失败.");
            }
        }

        private void CalculateRf(object arg)
        {
            // There is no catch here, so an exception from the conversion or from
            // CalculatedSnatool propagates out of the command handler.
            Model.CalculateRf();
        }
    }
}
