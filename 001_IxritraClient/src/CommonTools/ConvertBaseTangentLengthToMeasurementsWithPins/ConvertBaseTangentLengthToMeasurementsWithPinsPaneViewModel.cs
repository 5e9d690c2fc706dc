/*
 * Loads the conversion inputs from the record file, lets the user run the conversion or apply one
 * of two hob presets, and writes the inputs back when the pane is disposed. The constructor reads
 * the record file if it exists and falls back to default parameters when it is missing or cannot
 * be parsed. The three commands only forward to the model, and the model owns every value. Read
 * and write failures are both logged and swallowed, so neither opening nor closing the pane fails
 * because of the file.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Input;
using Ixritra.Client.CommonTools.Models;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Global.Models;
using NLog;

namespace Ixritra.Client.CommonTools.ConvertBaseTangentLengthToMeasurementsWithPins
{
    /// <summary>
    /// View model for converting a base tangent length into a measurement over pins; inputs persist
    /// through the record file between sessions.
    /// </summary>
    public class ConvertBaseTangentLengthToMeasurementsWithPinsPaneViewModel : PaneViewModel<ConvertBaseTangentLengthToMeasurementsWithPinsPaneModel, CommonToolsConversionParameters>
    {
        /// <summary>
        /// One logger for the class; it only records the two file failures, which are caught here
        /// and never reach the user.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        [Obfuscation]
        public ICommand CalculateCommand { get; }

        [Obfuscation]
        public ConvertBaseTangentLengthToMeasurementsWithPinsPaneModel Model { get; }

        [Obfuscation]
        public ICommand SetAsRoofCuttingHobCommand { get; }

        [Obfuscation]
        public ICommand SetAsStandardHobCommand { get; }

        public ConvertBaseTangentLengthToMeasurementsWithPinsPaneViewModel()
        {
            // These defaults are what the model gets when there is no record file yet or the file
            // cannot be read.
            var parameters = new CommonToolsConversionParameters();
            if (File.Exists(RecordFilePath))
            {
                try
                {
                    // Any exception from reading or parsing is caught below, and the defaults from
                    // the line above are kept. A damaged record therefore opens the pane with
                    // fresh inputs rather than stopping it.
                    parameters = JsonFileProvider.ReadFile<CommonToolsConversionParameters>(RecordFilePath);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(CommonToolsConversionParameters));
                }
            }
            Model = new ConvertBaseTangentLengthToMeasurementsWithPinsPaneModel(parameters);
            // Each command ignores its argument and calls the matching model method, so the model
            // holds all the state the commands act on.
            CalculateCommand = new RelayCommand(Calculate);
            SetAsRoofCuttingHobCommand = new RelayCommand(SetAsRoofCuttingHob);
            SetAsStandardHobCommand = new RelayCommand(SetAsStandardHob);
        }

        protected override void Dispose(bool isDisposing)
        {
            try
            {
                // Saves whatever the model's parameters hold at this moment; the next construction
                // reads them back from the same path.
                JsonFileProvider.WriteFile(RecordFilePath, Model.Parameters);
            }
            catch (Exception ex)
            {
                // A failed save is only logged, so disposing the pane does not throw because of
                // the record file.
                Logger.Error(ex, "无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
            }
        }

        private void Calculate(object arg)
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
