using System.Threading.Tasks;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.OneToothDifferenceCycloidalGear.OneToothDifferenceCycloidalGearPinForceAnalysis
{
    public class OneToothDifferenceCycloidalGearPinForceAnalysisDialogViewModel : IViewModel
    {
        /// <summary>
        /// 一齿差摆线针轮传动W机构销轴受力分析
        /// </summary>
        /// <param name="parameters">一齿差摆线针轮传动的输入参数</param>
        public OneToothDifferenceCycloidalGearPinForceAnalysisDialogViewModel(OneToothDifferenceCycloidalGearParameters parameters)
        {
            Model = new OneToothDifferenceCycloidalGearPinForceAnalysisDialogModel(parameters);
        }

        public OneToothDifferenceCycloidalGearPinForceAnalysisDialogModel Model { get; }

        /// <summary>
        /// Calculates off the UI thread; the rows are added after the await, back on the UI thread.
        /// </summary>
        public async void OnLoaded()
        {
            Model.StartBusy("正在进行销轴受力分析，请稍后。");
            var results = await Task.Run(() => Model.Calculate());
            Model.ForceResults.Clear();
            results.ForEach(Model.ForceResults.Add);
            Model.StopBusy();
        }

        public void Dispose()
        {
            Model.Dispose();
        }
    }
}
