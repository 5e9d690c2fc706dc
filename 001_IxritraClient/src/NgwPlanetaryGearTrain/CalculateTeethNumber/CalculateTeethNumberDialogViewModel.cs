/*
 * View model of the tooth-number dialog; it owns the model, exposes its search as CalculateCommand
 * and keeps the last inputs in a JSON record file. OnLoaded restores the inputs from that file and
 * Dispose saves them back.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using NLog;

namespace Ixritra.Client.NgwPlanetaryGearTrain.CalculateTeethNumber
{
    public class CalculateTeethNumberDialogViewModel : IViewModel
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// One fixed path per model type, built from the model's full type name inside the app-data
        /// records directory.
        /// </summary>
        private static readonly string RecordFilePath =
            ConstantValues.AppDataSubRecordsDirectory + @"\" + typeof(CalculateTeethNumberDialogModel).FullName + "." +
            ConstantValues.DefaultParametersFileExtensionString;

        [Obfuscation]
        public CalculateTeethNumberDialogModel Model { get; } = new CalculateTeethNumberDialogModel();

        public CalculateTeethNumberDialogViewModel()
        {
            CalculateCommand = new RelayCommand(Calculate, null);
        }

        [Obfuscation]
        public ICommand CalculateCommand { get; }

        public void Dispose()
        {
            // Model.Dispose runs first, so the UseAPrime setting is saved even when the JSON write
            // throws; a failed write is only logged.
            Model.Dispose();
            try
            {
                JsonFileProvider.WriteFile(RecordFilePath, Model.InputParameters);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "无法保存参数文件{0}到路径{1}", Model.InputParameters, RecordFilePath);
            }
        }

        public void OnLoaded()
        {
            // With no file, the default inputs stay in place.
            if (!System.IO.File.Exists(RecordFilePath)) return;
            try
            {
                var p = JsonFileProvider.ReadFile<CalculateTeethNumberDialogInputParameters>(RecordFilePath);
                if (p == null)
                    return;
                // Copies into the existing InputParameters object, which is get-only and owned by
                // the model, so the search uses the restored values.
                p.CopyPublicPropertiesTo(Model.InputParameters);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "无法将路径{0}的文件解析为{1}格式", RecordFilePath,
                    typeof(CalculateTeethNumberDialogInputParameters));
            }
        }

        private void Calculate(object arg)
        {
            Model.Calculate();
        }
    }
}
