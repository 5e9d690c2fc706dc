/*
 * Builds the worm converter model from a JSON record file, exposes a command that runs its
 * calculation, and writes the parameters back when disposed. If the file is missing or cannot be
 * parsed, the constructor uses default parameters; a parse failure is logged.
 */
using System;
using System.Windows.Input;
using System.IO;

using NLog;

using Ixritra.Client.DataProviders;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Global.Models;
using System.Reflection;

namespace Ixritra.Client.CommonTools.ZiWormParametersConverter
{
    public class ZiWormParametersConverterPaneViewModel : PaneViewModel<ZiWormParametersConverterPaneModel, ZiWormWithHelicalGearParameters>
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        #region Constructors
        public ZiWormParametersConverterPaneViewModel() : base()
        {
            var parameters = new ZiWormWithHelicalGearParameters();
            if (File.Exists(RecordFilePath))
            {
                try
                {
                    parameters = JsonFileProvider.ReadFile<ZiWormWithHelicalGearParameters>(RecordFilePath);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(ZiWormWithHelicalGearParameters));
                }
            }

            Model = new ZiWormParametersConverterPaneModel(parameters);
            this.CalculateCommand = new RelayCommand(Calculate);
        }
        #endregion

        #region Commands
        [Obfuscation(Exclude = true)]
        public ICommand CalculateCommand { get; }
        #endregion

        #region Public Properties
        [Obfuscation(Exclude = true)]
        public ZiWormParametersConverterPaneModel Model { get; }
        #endregion

        #region Protected Methods

        /// <summary>
        /// The record is written before the model is disposed. If writing throws, the model's
        /// Dispose, which saves the option settings, is skipped and the error is only logged.
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            try
            {
                JsonFileProvider.WriteFile(RecordFilePath, this.Model.Parameters);
                this.Model.Dispose();
            }
            catch (Exception e)
            {
                Logger.Error(e, "无法保存参数文件{0}到路径{1}", this.Model.Parameters, RecordFilePath);
            }
        }
        /// <summary>
        /// Model.Calculate updates Model.Parameters in place, and those are the values the record
        /// file receives on disposal.
        /// </summary>
        private void Calculate(object arg)
        {
            this.Model.Calculate();
        }

        #endregion
    }
}
