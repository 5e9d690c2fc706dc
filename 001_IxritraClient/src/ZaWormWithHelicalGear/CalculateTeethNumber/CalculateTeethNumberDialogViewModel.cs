/*
 * View model for the tooth-count dialog. It owns the data model and exposes a command that runs
 * its search. OnLoaded restores the last input values from a JSON record file, and Dispose
 * disposes the model and then writes the inputs back to that file. The dialog calls OnLoaded after
 * construction and Dispose when it unloads.
 */
namespace Ixritra.Client.ZaWormWithHelicalGear.CalculateTeethNumber
{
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

    /// <summary>
    /// 对话框数据绑定视图模型
    /// </summary>
    public class CalculateTeethNumberDialogViewModel : IViewModel
    {
        /// <summary>
        /// RecordFilePath below is derived from the model's full type name, so each dialog type has
        /// its own record file.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        // 读写文件
        private static readonly string RecordFilePath = ConstantValues.AppDataSubRecordsDirectory + @"\" +
                                                        typeof(CalculateTeethNumberDialogModel).FullName + '.' +
                                                        ConstantValues.DefaultParametersFileExtensionString;

        #region Constructors

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public CalculateTeethNumberDialogViewModel()
        {
            // The command ignores its argument and only calls Model.Calculate.
            this.CalculateCommand = new RelayCommand(this.Calculate);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// 获取计算命令
        /// </summary>
        [Obfuscation]
        public ICommand CalculateCommand { get; }

        /// <summary>
        /// 获取数据模型
        /// </summary>
        [Obfuscation]
        public CalculateTeethNumberDialogModel Model { get; } = new CalculateTeethNumberDialogModel();

        #endregion Properties

        #region Methods

        /// <inheritdoc />
        public void Dispose()
        {
            // Disposing the model first saves UseAPrime to settings, independently of whether the
            // JSON write succeeds.
            this.Model.Dispose();

            // 记录参数
            try
            {
                // Only InputParameters is persisted; the result list is not.
                JsonFileProvider.WriteFile(RecordFilePath, this.Model.InputParameters);
            }
            catch (Exception ex)
            {
                // Write failures are logged and not rethrown, so closing the dialog is not
                // blocked.
                Logger.Error(ex, @"无法保存参数文件{0}到路径{1}", this.Model.InputParameters, RecordFilePath);
            }
        }

        /// <inheritdoc />
        public void OnLoaded()
        {
            // 读取默认路径参数
            if (!File.Exists(RecordFilePath))
            {
                // With no record file, the inputs keep their defaults of 0.
                return;
            }

            try
            {
                // Values are copied onto the existing bound instance rather than replacing it,
                // because InputParameters has no setter. A null read result is skipped.
                var parameters = JsonFileProvider.ReadFile<CalculateTeethNumberDialogInputParameters>(RecordFilePath);

                // 记录上次参数
                parameters?.CopyPublicPropertiesTo(this.Model.InputParameters);
            }
            catch (Exception ex)
            {
                // An unreadable file is logged and leaves the inputs as they were before the copy.
                Logger.Error(ex,
                    @"无法将路径{0}的文件解析为{1}格式",
                    RecordFilePath,
                    typeof(CalculateTeethNumberDialogInputParameters));
            }
        }

        /// <summary>
        /// 计算命令
        /// </summary>
        /// <param name="arg">任意参数</param>
        private void Calculate(object arg)
        {
            // The model clears and refills its result list, which updates the bound grid.
            this.Model.Calculate();
        }

        #endregion Methods
    }
}
