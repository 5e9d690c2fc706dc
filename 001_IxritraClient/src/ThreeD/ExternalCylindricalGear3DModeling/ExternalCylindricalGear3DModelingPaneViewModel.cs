/*
 * Connects the external cylindrical gear pane to its model, files and commands. On construction
 * without usable parameters, it restores the last record and configuration from JSON files.
 * Dispose writes both back. Build3DCommand validates through the model before raising the build
 * event, and CalculateRfCommand recomputes the fillet radii. Both commands are enabled only while
 * ConnectionStates.IsConnected is true.
 */
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;
using netDxf.Entities;
using netDxf.Header;
using NLog;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Input;
using Path = System.IO.Path;

namespace Ixritra.Client.ThreeD.ExternalCylindricalGear3DModeling
{    
    public class ExternalCylindricalGear3DModelingPaneViewModel : PaneViewModel<ExternalCylindricalGear3DModelingPaneModel, ExternalCylindricalGearParameters>
    {
        /// <summary>
        /// The configuration file sits in the app-data records directory and is named after the
        /// configuration type's full name plus the default parameters extension.
        /// </summary>
        private static readonly string ConfigFilePath =  ConstantValues.AppDataSubRecordsDirectory + "\\" + 
                                                         typeof(ExternalCylindricalGear3DModelingPaneConfigurations).FullName + "." + 
                                                         ConstantValues.DefaultParametersFileExtensionString;

        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        private static readonly Predicate<object> ConnectedPredicate = o => ConnectionStates.IsConnected;
        public ExternalCylindricalGear3DModelingPaneViewModel()
            : this(null)
        {
        }
        public ExternalCylindricalGear3DModelingPaneViewModel(IParameters parameters)
        {
            var modelingParameters = parameters as ExternalCylindricalGearParameters;
            var configurations = new ExternalCylindricalGear3DModelingPaneConfigurations();

            // Files are read only when no ExternalCylindricalGearParameters are passed in. When
            // parameters are supplied, the configuration stays at its defaults. Both reads share
            // one try, so a failure reading the record skips the configuration read, and both
            // error lines are logged whichever read failed.
            if (modelingParameters == null)
            {
                try
                {
                    if (File.Exists(RecordFilePath))
                    {
                        modelingParameters = JsonFileProvider.ReadFile<ExternalCylindricalGearParameters>(RecordFilePath);
                    }
                    if (File.Exists(ConfigFilePath))
                    {
                        configurations = JsonFileProvider.ReadFile<ExternalCylindricalGear3DModelingPaneConfigurations>(ConfigFilePath);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(ExternalCylindricalGearParameters));
                    Logger.Error(e, "无法将路径{0}的文件解析为{1}格式", ConfigFilePath , typeof(ExternalCylindricalGear3DModelingPaneConfigurations));
                }
            }
            Model = new ExternalCylindricalGear3DModelingPaneModel(modelingParameters, configurations);
            Build3DCommand = new RelayCommand(Build3D, ConnectedPredicate);
            CalculateRfCommand = new RelayCommand(CalculateRf, ConnectedPredicate);
        }
        [Obfuscation]
        public ICommand Build3DCommand { get; }
        [Obfuscation]
        public ICommand CalculateRfCommand { get; }
        public override bool CanSaveParametersFile => true;
        [Obfuscation]
        public ExternalCylindricalGear3DModelingPaneModel Model { get; }
        /// <summary>
        /// Both files are written on every Dispose call, whatever the disposing flag. If the record
        /// write throws, the configuration write is skipped.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                JsonFileProvider.WriteFile(RecordFilePath, Model.Parameters);
                JsonFileProvider.WriteFile(ConfigFilePath, Model.Configurations);
            }
            catch (Exception e)
            {
                Logger.Error(e, "无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
                Logger.Error(e, "无法保存配置文件{0}到路径{1}", Model.Configurations, ConfigFilePath);
            }
        }

        /// <summary>
        /// Fillet radii are computed once when the pane loads, so the initial Rf values follow from
        /// the loaded parameters.
        /// </summary>
        public override void OnLoaded()
        {
            Model.CalculateRf();
        }

        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            // Parameters of any other type are ignored without any message.
            if (!(parameters is ExternalCylindricalGearParameters modelingParameters))
            {
                return;
            }
            // Any answer other than an explicit yes cancels the overwrite.
            if (ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning) !=true)
            {
                return;
            }
            // Values are copied into the existing Parameters instance rather than replacing it, so
            // the model keeps the same object.
            modelingParameters.CopyPublicPropertiesTo(Model.Parameters);
        }

        public override void SaveParametersFile()
        {
            var saveFileDialog = new Microsoft.Win32.SaveFileDialog
            {
                Filter = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName("ExternalCylindricalGear")
            };
            // A cancelled dialog writes nothing. After a successful save, the containing folder is
            // opened.
            var result = saveFileDialog.ShowDialog();
            if (result != true)
            {
                return;
            }
            try
            {
                JsonFileProvider.WriteFile(saveFileDialog.FileName, Model.Parameters);
                Methods.OpenContainingFolder(saveFileDialog.FileName);
            }
            catch (Exception e)
            {
                Logger.Error(e, "无法保存参数文件{0}到路径{1}", Model.Parameters, saveFileDialog.FileName);
                ModalMessageBox.Show("无法保存参数文件, 请重试.");
            }
        }

        /// <summary>
        /// CheckParameters may rewrite K and Wk or Xn through ConversionParameter before
        /// validating. Validation failures are shown to the user, while any other exception is only
        /// logged.
        /// </summary>
        private void Build3D(object arg)
        {
            try
            {
                Model.CheckParameters();
                Events.Build3D(this, Model.Parameters,false);
            }
            catch (ArgumentException e)
            {
                 Logger.Error(e,"参数校验失败.");
                ModalMessageBox.Show(e.Message);
            }
            catch (Exception e)
            {
                Logger.Error(e, "生成3D失败.");
            }
        }
        
        /// <summary>
        /// Recomputes Rf1 and Rf2 on demand, overwriting any values the user entered.
        /// </summary>
        private void CalculateRf(object arg)
        {
            Model.CalculateRf();
        }
    }
}
