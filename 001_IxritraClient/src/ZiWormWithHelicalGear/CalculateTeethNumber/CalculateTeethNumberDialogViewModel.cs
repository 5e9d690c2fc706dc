/*
 * Binds the tooth-number dialog to its model and exposes Calculate as a command. OnLoaded restores
 * the input values from a JSON record file if one exists. Dispose first saves the model's own
 * setting and then writes the inputs back to that file. Read and write failures are logged and
 * otherwise ignored.
 */
namespace Ixritra.Client.ZiWormWithHelicalGear.CalculateTeethNumber
{
    #region 命名空间

    using System;
    using System.IO;
    using System.Reflection;
    using System.Windows.Input;
    using DataProviders;
    using Global;
    using Global.Extensions;
    using Global.Interfaces;
    using Global.Models;
    using NLog;

    #endregion

    /// <inheritdoc />
    /// <summary>
    /// 计算涡轮齿数对话框视图模型
    /// </summary>
    public class CalculateTeethNumberDialogViewModel : IViewModel, IDisposable
    {
        #region 私有字段

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The path is built from the records directory, the model's full type name and the default
        /// extension. Every instance of this dialog therefore shares one file.
        /// </summary>
        private static readonly string RecordFilePath = ConstantValues.AppDataSubRecordsDirectory
                                                      + @"\" + typeof(CalculateTeethNumberDialogModel).FullName + "." + ConstantValues.DefaultParametersFileExtensionString;

        #endregion

        #region 属性

        [Obfuscation]
        public CalculateTeethNumberDialogModel Model { get; } = new CalculateTeethNumberDialogModel();

        /// <inheritdoc />
        [Obfuscation]
        public ICommand CalculateCommand { get; }

        #endregion

        #region 构造方法

        /// <inheritdoc />
        public CalculateTeethNumberDialogViewModel() => CalculateCommand = new RelayCommand(Calculate);

        #endregion

        #region 私有方法

        /// <summary>
        /// 计算命令调用方法
        /// </summary>
        /// <param name="arg">参数对象</param>
        private void Calculate(object arg) => Model.Calculate();

        #endregion

        #region 公有方法

        /// <inheritdoc />
        public void Dispose()
        {
            // Model.Dispose runs first, so UseAPrime is saved even when writing the input file
            // fails.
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

        /// <inheritdoc />
        public void OnLoaded()
        {
            // With no record file, the model keeps its default inputs.
            if (File.Exists(RecordFilePath))
            {
                try
                {
                    // A null result from ReadFile is skipped, leaving the defaults in place.
                    var inputParameters = JsonFileProvider.ReadFile<CalculateTeethNumberDialogInputParameters>(RecordFilePath);
                    inputParameters?.CopyPublicPropertiesTo(Model.InputParameters);
                    inputParameters?.CopyPublicPropertiesTo(Model.InputParameters);
                }
                catch (Exception exception)
                {
                    Logger.Error(exception, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(CalculateTeethNumberDialogInputParameters));
                }
            }
        }

        #endregion
    }
}
