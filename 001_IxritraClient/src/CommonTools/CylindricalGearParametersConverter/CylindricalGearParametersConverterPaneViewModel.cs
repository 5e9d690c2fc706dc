/*
 * View model that loads the converter parameters from a JSON record file, wraps them in the pane
 * model and exposes a command that runs its Calculate; on Dispose it writes the parameters back to
 * the same file.
 */
using Ixritra.Client.CommonTools.Models;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;
using NLog;
using System;
using System.IO;
using System.Windows.Input;

namespace Ixritra.Client.CommonTools.CylindricalGearParametersConverter
{
    public class CylindricalGearParametersConverterPaneViewModel : PaneViewModel<CylindricalGearParametersConverterPaneModel, CommonToolsConversionParameters>
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public CylindricalGearParametersConverterPaneViewModel()
        {
            CommonToolsConversionParameters commonToolsConversionParameters = new CommonToolsConversionParameters();
            // A missing or unreadable file leaves the freshly built default parameters in use;
            // read errors are logged, not rethrown.
            if (File.Exists(RecordFilePath))
            {
                try
                {
                    commonToolsConversionParameters = JsonFileProvider.ReadFile<CommonToolsConversionParameters>(RecordFilePath);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(CommonToolsConversionParameters));
                }
            }
            Model = new CylindricalGearParametersConverterPaneModel(commonToolsConversionParameters);
            CalculateCommand = new RelayCommand(Calculate);
        }

        [System.Reflection.Obfuscation]
        public ICommand CalculateCommand { get; }

        [System.Reflection.Obfuscation]
        public CylindricalGearParametersConverterPaneModel Model { get; }

        protected override void Dispose(bool isDisposing)
        {
            // Model.Dispose, which saves the option settings, runs only after the file write
            // succeeds; an exception from either is logged and not rethrown.
            try
            {
                JsonFileProvider.WriteFile(RecordFilePath, Model.Parameters);
                Model.Dispose();
            }
            catch (Exception e)
            {
                Logger.Error(e, "无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
            }
        }

        /// <summary>
        /// The command argument is ignored.
        /// </summary>
        private void Calculate(object arg)
        {
            Model.Calculate();
        }
    }
}
