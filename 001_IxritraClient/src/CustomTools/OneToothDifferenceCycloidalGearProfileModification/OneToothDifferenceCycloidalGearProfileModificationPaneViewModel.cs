/*
 * View model for the profile modification pane. When no matching parameters are passed in, it
 * restores the last ones from a JSON record file, and on disposal it writes the current parameters
 * back there. Its two commands are enabled only while the module is reported available. Each marks
 * the model busy, runs the calculation on a thread-pool task and then clears the busy state.
 * Opening a parameters file copies values into the existing parameters object after the user
 * confirms.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using NLog;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Shared.NetStandard.Enumerations;

namespace Ixritra.Client.CustomTools.OneToothDifferenceCycloidalGearProfileModification
{
    public class OneToothDifferenceCycloidalGearProfileModificationPaneViewModel : PaneViewModel<OneToothDifferenceCycloidalGearProfileModificationPaneModel, OneToothDifferenceCycloidalGearParameters>
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Both commands can execute only while the profile modification module is reported
        /// available.
        /// </summary>
        private static readonly Predicate<object> IsCurrentModuleAvailablePredicate =
            o => ConnectionStates.IsModuleAvailable(ModuleNames.OneToothDifferenceCycloidalGearProfileModification);

        public OneToothDifferenceCycloidalGearProfileModificationPaneViewModel() : this(null)
        {
        }

        public OneToothDifferenceCycloidalGearProfileModificationPaneViewModel(IParameters parameters)
        {
            // The record file is read only when no parameters of this type were supplied; a parse
            // failure is logged and param stays null.
            var param = parameters as OneToothDifferenceCycloidalGearParameters;
            if (param == null && File.Exists(RecordFilePath))
            {
                try
                {
                    param = JsonFileProvider.ReadFile<OneToothDifferenceCycloidalGearParameters>(RecordFilePath);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "无法将路径{0}的文件解析为{1}格式", RecordFilePath,
                        typeof(OneToothDifferenceCycloidalGearParameters));
                }
            }
            // Constructed after the file lookup, so the model and its data set are built on the
            // restored parameters, or on null when nothing was found or parsing failed.
            Model = new OneToothDifferenceCycloidalGearProfileModificationPaneModel(param);
            CalculateRecommendedSolutionsCommand = new RelayCommand(CalculateRecommendedSolutions, IsCurrentModuleAvailablePredicate);
            AnalyzeErrorsCommand = new RelayCommand(AnalyzeErrors, IsCurrentModuleAvailablePredicate);
        }

        protected override void Dispose(bool isDisposing)
        {
            try
            {
                // Save failures are logged and swallowed so that the model is still disposed
                // afterwards.
                JsonFileProvider.WriteFile(RecordFilePath, Model.Parameters);
            }
            catch (Exception e)
            {
                Logger.Error(e, "无法保存参数文件{0}到路径{1}", Model.Parameters, RecordFilePath);
            }
            Model.Dispose();
        }

        public OneToothDifferenceCycloidalGearProfileModificationPaneModel Model { get; }

        public ICommand CalculateRecommendedSolutionsCommand { get; }

        public ICommand AnalyzeErrorsCommand { get; }

        public override void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            if (parameters is OneToothDifferenceCycloidalGearParameters parameter)
            {

                if (ModalMessageBox.ShowYesOrNo("继续操作将覆盖当前界面的数据, 是否继续?", MessageLevels.Warning))
                {
                    // Values are copied into the existing parameters object instead of replacing
                    // it, because the data set and every solution keep a reference to that one
                    // instance.
                    parameter.CopyPublicPropertiesTo(Model.Parameters);
                }
            }   
        }

        /// <summary>
        /// Runs the calculation off the UI thread. After the await, the busy state is cleared and
        /// any error recorded in the parameters is shown in a modal box.
        /// </summary>
        private async void CalculateRecommendedSolutions(object arg)
        {
            Model.StartBusy("正在计算推荐方案，请稍后。");

            await Task.Run(() =>
            {
                Model.CalculateRecommendedSolutions();
            });

            Model.StopBusy();

            if (Model.Parameters.HasError)
            {
                ModalMessageBox.Show(Model.Parameters.ErrorMessage, MessageLevels.Error);
            }
        }

        private async void AnalyzeErrors(object arg)
        {
            Model.StartBusy("正在分析误差，请稍后。");
            // Unlike the recommended calculation, no error message is shown after this one
            // finishes.
            await Task.Run(() =>
            {
                Model.AnalyzeErrors();
            });
            Model.StopBusy();
        }
    }
}
