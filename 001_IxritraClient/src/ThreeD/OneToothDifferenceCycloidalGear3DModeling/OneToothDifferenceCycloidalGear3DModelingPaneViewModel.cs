/*
 * Connects the cycloidal gear pane to its model. When no parameters are passed, it restores the
 * last ones from RecordFilePath, and it writes them back there on Dispose. It imports and exports
 * parameter files through dialogs. Build3D calls the model's CheckParameters, stops on critical
 * errors and asks the user about warnings; only then does it raise Events.Build3D.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Properties;
using Microsoft.Win32;
using NLog;
using Path = System.IO.Path;

namespace Ixritra.Client.ThreeD.OneToothDifferenceCycloidalGear3DModeling
{
    public class OneToothDifferenceCycloidalGear3DModelingPaneViewModel : PaneViewModel<OneToothDifferenceCycloidalGear3DModelingPaneModel, OneToothDifferenceCycloidalGearParameters>
    {
        public OneToothDifferenceCycloidalGear3DModelingPaneViewModel() : this(null)
        { }

        /// <summary>
        /// Any argument that is not OneToothDifferenceCycloidalGearParameters, including null,
        /// falls back to the record file. If that file is missing or unreadable, _params stays null
        /// and is passed to the model as it is.
        /// </summary>
        public OneToothDifferenceCycloidalGear3DModelingPaneViewModel(IParameters parameters)
        {
            var _params = parameters as OneToothDifferenceCycloidalGearParameters;
            if (_params == null)
            {
                try
                {
                    if (File.Exists(RecordFilePath))
                    {
                        _params = JsonFileProvider.ReadFile<OneToothDifferenceCycloidalGearParameters>(RecordFilePath);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "无法将路径{0}的文件解析为{1}格式", RecordFilePath, typeof(OneToothDifferenceCycloidalGearParameters));
                }
            }
            Model = new OneToothDifferenceCycloidalGear3DModelingPaneModel(_params);
            // The command can execute only while ConnectionStates.IsConnected is true.
            Build3DCommand = new RelayCommand(Build3D, ConnectedPredicate);
        }

        private static readonly Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        private static readonly Predicate<object> ConnectedPredicate = o => ConnectionStates.IsConnected;
        [System.Reflection.Obfuscation]
        public ICommand Build3DCommand { get; }

        public override bool CanSaveParametersFile => true;

        [System.Reflection.Obfuscation]
        public OneToothDifferenceCycloidalGear3DModelingPaneModel Model { get; }

        /// <summary>
        /// The constructor's fallback reads what is saved here when the pane is next created; a
        /// failed write is only logged.
        /// </summary>
        protected override void Dispose(bool disposing)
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
        /// Parameters of any other type are ignored without a message. On confirmation, the values
        /// are copied into the existing Model.Parameters object rather than replacing it.
        /// </summary>
        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            var _vms = parameters as OneToothDifferenceCycloidalGearParameters;
            if (_vms != null)
            {
                if (ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?"))
                {
                    _vms.CopyPublicPropertiesTo(Model.Parameters);
                }
            }
        }

        public override void SaveParametersFile()
        {
            var _fileSaveLocationGetter = new SaveFileDialog
            {
                Filter = ConstantValues.ParametersFileFilter,
                FileName = Methods.GenerateDefaultParametersFileName("OneToothDifferenceCycloidalGear")
            };

            var _dialogResult = _fileSaveLocationGetter.ShowDialog();
            // ShowDialog returns a nullable bool, so both false and null end here without writing
            // anything.
            if (_dialogResult != true)
                return;
            try
            {
                JsonFileProvider.WriteFile(_fileSaveLocationGetter.FileName, Model.Parameters);
                Methods.OpenContainingFolder(_fileSaveLocationGetter.FileName);
            }
            catch (Exception e)
            {
                Logger.Error(e, "无法保存参数文件{0}到路径{1}", Model.Parameters, _fileSaveLocationGetter.FileName);
                ModalMessageBox.Show("无法保存参数文件, 请重试.", MessageLevels.Error);
            }
        }

        private void Build3D(object arg)
        {
            try
            {
                // 执行参数检查，
                // 本函数返回两个集合，
                // 第一个表示检测到的可能导致生成失败的错误信息，
                // 第二个表示检测到的可能导致生成出的3D模型有错的警告信息，
                // 其他错误，由外层捕获并处理
                var (criticalErrors, warnings) = Model.CheckParameters();
                // Any critical error aborts before the warnings prompt, so the user is never asked
                // to confirm warnings for a build that cannot run.
                if (criticalErrors.Any())
                {
                    ModalMessageBox.Show("检测到以下错误，无法构建3D模型，请更正参数后重试。" + Environment.NewLine
                        + string.Join(Environment.NewLine, criticalErrors), MessageLevels.Error);
                    return;
                }

                // Answering No cancels the build; with no warnings the prompt is skipped.
                if (warnings.Any() && (!ModalMessageBox.ShowYesOrNo("检测到以下警告，可能导致3D模型有误，是否继续？" + Environment.NewLine
                                                         + string.Join(Environment.NewLine, warnings))))
                {
                    return;
                }

                Events.Build3D(this, Model.Parameters, false);
            }
            catch (ArgumentException ex)
            {
                Logger.Error(ex, "参数校验失败.");
                ModalMessageBox.Show(ex.Message, MessageLevels.Error);
                return;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "生成3D失败.");
            }
        }
    }
}
