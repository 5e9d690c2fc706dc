/*
 * Loads the pane's CommonToolsConversionParameters from RecordFilePath when constructed and hands
 * them to the model. If the file is missing, or reading it throws, it falls back to a new default
 * instance. The three commands delegate directly to the model. Dispose saves the same Parameters
 * object, including calculated results, back to that path.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Ixritra.Client.CommonTools.Models;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Global.Models;
using NLog;

namespace Ixritra.Client.CommonTools.MeasurementsWithPinsConversion
{
    public class MeasurementsWithPinsConversionPaneViewModel : PaneViewModel<MeasurementsWithPinsConversionPaneModel, CommonToolsConversionParameters>
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        [Obfuscation]
        public ICommand CalculateCommand { get; }
      
        [Obfuscation]
        public MeasurementsWithPinsConversionPaneModel Model { get; }
        [Obfuscation]
        public ICommand SetAsRoofCuttingHobCommand { get; }
        [Obfuscation]
        public ICommand SetAsStandardHobCommand { get; }
        public MeasurementsWithPinsConversionPaneViewModel()
        {
            var parameters = new CommonToolsConversionParameters();
            // A read failure is logged and the default parameters are kept, so construction still
            // succeeds.
            if (File.Exists(RecordFilePath))
            {
                try
                {
                    parameters = JsonFileProvider.ReadFile<CommonToolsConversionParameters>(RecordFilePath);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(CommonToolsConversionParameters));
                }
            }
            Model = new MeasurementsWithPinsConversionPaneModel(parameters);
            CalculateCommand = new RelayCommand(Calcualte);
            SetAsRoofCuttingHobCommand = new RelayCommand(SetAsRoofCuttingHob);
            SetAsStandardHobCommand = new RelayCommand(SetAsStandardHob);
        }

        /// <summary>
        /// Saving runs regardless of isDisposing, and a write error is only logged.
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            try
            {
                JsonFileProvider.WriteFile(RecordFilePath, Model.Parameters);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
            }
        }

        /// <summary>
        /// Handlers ignore the command argument and act on the model's shared Parameters.
        /// </summary>
        private void Calcualte(object arg)
        {
            this.Model.Calculate();
        }
        private void SetAsRoofCuttingHob(object arg)
        {
            
            this.Model.SetAsRoofCuttingHob();
        }

        private void SetAsStandardHob(object arg)
        {
            this.Model.SetAsStandardHob();
        }
    }
}
