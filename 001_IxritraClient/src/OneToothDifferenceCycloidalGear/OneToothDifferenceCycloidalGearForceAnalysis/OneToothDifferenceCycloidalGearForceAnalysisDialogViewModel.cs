/*
 * Wraps the force-analysis model for a dialog and starts its calculation when the view calls
 * OnLoaded. The busy state is set before the work goes to the thread pool and cleared after it
 * completes.
 */
using System;
using System.Windows.Controls;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using System.Threading.Tasks;

namespace Ixritra.Client.OneToothDifferenceCycloidalGear.OneToothDifferenceCycloidalGearForceAnalysis
{
    public class OneToothDifferenceCycloidalGearForceAnalysisDialogViewModel : IViewModel, IDisposable
    {
        #region 构造函数和属性

        /// <summary>
        /// 一齿差摆线针轮传动D集受力分析
        /// </summary>
        public OneToothDifferenceCycloidalGearForceAnalysisDialogViewModel()
            : this(null)
        {
        }

        /// <summary>
        /// 一齿差摆线针轮传动D集受力分析
        /// </summary>
        /// <param name="parameters">一齿差摆线针轮传动的输入参数</param>
        public OneToothDifferenceCycloidalGearForceAnalysisDialogViewModel(OneToothDifferenceCycloidalGearParameters parameters)
        {
            // A null from the parameterless constructor is passed on as is; Calculate reads
            // Parameters directly, so it needs a non-null object.
            Model = new OneToothDifferenceCycloidalGearForceAnalysisDialogModel(parameters);
        }

        /// <summary>
        /// 一齿差摆线针轮传动D集受力分析模型
        /// </summary>
        public OneToothDifferenceCycloidalGearForceAnalysisDialogModel Model { get; }

        #endregion

        #region 方法

        /// <summary>
        /// 计算
        /// </summary>
        public async void OnLoaded()
        {
            Model.StartBusy("正在进行一齿差摆线针轮受力分析，请稍后。");

            // ReSharper disable once AssignNullToNotNullAttribute
            await Task.Run(() =>
            {
                // Calculate runs on a thread-pool thread; the model marshals its ForceResults
                // update to the UI dispatcher itself.
                Model.Calculate();
            });

            // After the await, StopBusy runs on the context OnLoaded was called from. If Calculate
            // throws, the exception leaves this async void method and StopBusy is not reached.
            Model.StopBusy();
        }

        #endregion

        #region IDisposable member

        /// <summary>
        /// 执行与释放或重置非托管资源相关的应用程序定义的任务。
        /// </summary>
        public void Dispose()
        {
            Model.Dispose();
        }

        #endregion //IDisposable member
    }
}
