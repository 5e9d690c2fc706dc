/*
 * View model of the tooth-number dialog: CalculateCommand runs the model's Calculate, OnLoaded
 * restores the last inputs from a JSON record file, and Dispose saves UseAPrime through the model
 * and then writes the inputs back. Read and write failures are logged and swallowed.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Input;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using NLog;
using RelayCommand = Ixritra.Client.Global.Models.RelayCommand;

namespace Ixritra.Client.ExternalCylindricalGear.CalculateTeethNumber
{
    public class CalculateTeethNumberDialogViewModel : IViewModel
    {
        #region Constants and Fields

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// One record file per model type, built from the records directory, the model's full type
        /// name and the default parameters extension.
        /// </summary>
        private static readonly string RecordFilePath = ConstantValues.AppDataSubRecordsDirectory + "\\" + typeof(CalculateTeethNumberDialogModel).FullName + "." + ConstantValues.DefaultParametersFileExtensionString;
        #endregion

        #region Constructors

        public CalculateTeethNumberDialogViewModel()
        {
            CalculateCommand = new RelayCommand(Calculate, null);
        }

        #endregion

        [Obfuscation]
        public ICommand CalculateCommand { get; }

        [Obfuscation]
        public CalculateTeethNumberDialogModel Model { get; } = new CalculateTeethNumberDialogModel();

        public void Dispose()
        {
            // Runs before the JSON write, so a failed write still keeps the UseAPrime setting.
            Model.Dispose();
            try
            {
                JsonFileProvider.WriteFile(RecordFilePath, Model.InputParameters);
            }
            catch (Exception e)
            {
                Logger.Error(e, "无法保存参数文件{0}到路径{1}", Model.InputParameters, RecordFilePath);
            }
        }

        public void OnLoaded()
        {
            if (File.Exists(RecordFilePath))
            {
                try
                {
                    var parameters = JsonFileProvider.ReadFile<CalculateTeethNumberDialogInputParameters>(RecordFilePath);
                    // InputParameters has no setter, so restored values are copied onto the
                    // existing instance the view is bound to; a null result leaves the defaults.
                    parameters?.CopyPublicPropertiesTo(Model.InputParameters);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(CalculateTeethNumberDialogInputParameters));
                }
            }
        }

        private void Calculate(object arg)
        {
            Model.Calculate();
        }
    }
}
