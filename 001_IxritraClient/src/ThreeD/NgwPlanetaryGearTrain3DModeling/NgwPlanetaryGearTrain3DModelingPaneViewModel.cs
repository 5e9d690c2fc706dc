/*
 * View model for the planetary-train pane. Besides restoring parameters from RecordFilePath, it
 * restores the Configurations switch from a second JSON file, and Dispose writes both files back.
 * OnLoaded and CalculateRfCommand both call the model's CalculateRf, which rewrites Rf1–Rf3 and
 * the converted K/Wk or Xn values. Build3DCommand runs CheckParameters, shows its first
 * ArgumentException to the user, and raises Events.Build3D only when no rule fails. Both commands
 * are enabled only while ConnectionStates.IsConnected.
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
using System.Reflection;
using System.Windows.Input;

namespace Ixritra.Client.ThreeD.NgwPlanetaryGearTrain3DModeling
{
    public class NgwPlanetaryGearTrain3DModelingPaneViewModel : PaneViewModel<NgwPlanetaryGearTrain3DModelingPaneModel, NgwPlanetaryGearTrainParameters>
    {
        #region Constants

        /// <summary>
        /// One fixed path per configuration type, built from the records directory, the type's full
        /// name and the default parameters extension.
        /// </summary>
        private static readonly string ConfigFilePath = $@"{ConstantValues.AppDataSubRecordsDirectory}\{typeof(NgwPlanetaryGearTrain3DModelingPaneConfigurations).FullName}.{ConstantValues.DefaultParametersFileExtensionString}";
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private static readonly Predicate<object> ConnectedPredicate = o => ConnectionStates.IsConnected;

        #endregion

        #region Constructors

        public NgwPlanetaryGearTrain3DModelingPaneViewModel() : this(null)
        {
        }

        public NgwPlanetaryGearTrain3DModelingPaneViewModel(IParameters parameters)
        {
            var inputParameters = parameters as NgwPlanetaryGearTrainParameters;
            // Starts from defaults. When parameters are passed in, these defaults are kept and the
            // saved configuration file is not read.
            var configurations = new NgwPlanetaryGearTrain3DModelingPaneConfigurations();
            if (inputParameters is null)
            {
                try
                {
                    // Both files are read inside one try, so a failure reading the record skips
                    // the configuration read and keeps the defaults.
                    if (File.Exists(RecordFilePath))
                    {
                        inputParameters = JsonFileProvider.ReadFile<NgwPlanetaryGearTrainParameters>(RecordFilePath);
                    }

                    if (File.Exists(ConfigFilePath))
                    {
                        configurations = JsonFileProvider.ReadFile<NgwPlanetaryGearTrain3DModelingPaneConfigurations>(ConfigFilePath);
                    }
                }
                catch (Exception ex)
                {
                    // Both lines are logged whichever read failed, since one catch covers both
                    // reads.
                    Logger.Error(ex, @"无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(NgwPlanetaryGearTrainParameters));
                    Logger.Error(ex, @"无法将路径{0}的文件解析为{1}格式", ConfigFilePath, typeof(NgwPlanetaryGearTrain3DModelingPaneConfigurations));
                    //ignore exception here
                }
            }

            // A null configuration read from the file is replaced by defaults inside the model
            // constructor.
            Model = new NgwPlanetaryGearTrain3DModelingPaneModel(inputParameters, configurations);
            Build3DCommand = new RelayCommand(Build3D, ConnectedPredicate);
            CalculateRfCommand = new RelayCommand(CalculateRf, ConnectedPredicate);
        }
        #endregion

        #region Commands

        [Obfuscation]
        public ICommand Build3DCommand { get; }

        [Obfuscation]
        public ICommand CalculateRfCommand { get; }

        #endregion

        #region Model

        [Obfuscation]
        public NgwPlanetaryGearTrain3DModelingPaneModel Model { get; }

        #endregion

        #region Overrides of PaneViewModel

        public override void OnLoaded()
        {
            base.OnLoaded();
            // Runs after the base step so that Rf1–Rf3 reflect the loaded parameters as soon as
            // the pane appears. This overwrites any Rf values restored from the record file.
            Model.CalculateRf();
        }

        public override bool CanSaveParametersFile => true;

        protected override void Dispose(bool disposing)
        {
            try
            {
                JsonFileProvider.WriteFile(RecordFilePath, Model.Parameters);
                // If the parameters write throws, the configuration write is skipped; both log
                // lines are written and the exception is swallowed.
                JsonFileProvider.WriteFile(ConfigFilePath, Model.Configurations);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, @"无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
                Logger.Error(ex, @"无法保存配置文件{0}到路径{1}", Model.Configurations, ConfigFilePath);
                //ignore exception here
            }
        }

        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            if (parameters is NgwPlanetaryGearTrainParameters inputParameters)
            {
                if (ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?"))
                {
                    // Copies into the existing Parameters object. Rf1–Rf3 keep the copied values
                    // until CalculateRf runs again.
                    inputParameters.CopyPublicPropertiesTo(Model.Parameters);
                }
            }
        }

        public override void SaveParametersFile()
        {
            var saveFileDialog = new SaveFileDialog
            {
                Filter = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName("NgwPlanetaryGearTrain")
            };
            // Only a true result saves, and only Parameters are written, not Configurations.
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    JsonFileProvider.WriteFile(saveFileDialog.FileName, Model.Parameters);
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
                // CheckParameters may rewrite the converted values before it returns, so
                // Events.Build3D receives the synced parameters.
                Model.CheckParameters();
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

        private void CalculateRf(object arg)
        {
            // The command argument is ignored, and exceptions from CalculateRf are not caught
            // here.
            Model.CalculateRf();
        }
        #endregion
    }
}
