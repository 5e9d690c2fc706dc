/*
 * Computes the meshing force distribution of a one-tooth-difference cycloidal pin gear for a
 * dialog, using a parameters object that is set once in the constructor. Calculate clears two line
 * series, refills them through CalculateCore and refits the plot axes. The same loop builds table
 * rows, which are handed to the UI dispatcher to replace ForceResults. The view model runs
 * Calculate inside Task.Run, so the collection update is marshalled to the dispatcher while the
 * series points are written directly. The busy properties let the view show progress during that
 * work.
 */
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Properties;
using NLog;
using OxyPlot;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Interfaces;
using Application = System.Windows.Application;
using Ixritra.Client.Annotations;

namespace Ixritra.Client.OneToothDifferenceCycloidalGear.OneToothDifferenceCycloidalGearForceAnalysis
{
    public sealed partial class OneToothDifferenceCycloidalGearForceAnalysisDialogModel :
        IDisposable, INotifyPropertyChanged
    {
        #region 方法

        #region 构造函数

        /// <summary>
        /// 初始化 针摆传动受力分析对话框模型 类的实例
        /// </summary>
        /// <param name="parameters">一齿差摆线针轮传动的输入参数</param>
        public OneToothDifferenceCycloidalGearForceAnalysisDialogModel(
            OneToothDifferenceCycloidalGearParameters parameters)
        {
            Parameters = parameters;
            // The plot and both series are created once here; later calculations only replace
            // their points.
            CreatePlotModel();
            ForceResults = new ObservableCollection<OTDCG_ForceResult>();
        }

        #endregion //构造函数 

        #region 构建图表

        private void CreatePlotModel()
        {
            PlotModel = new PlotModel { Title = "初始啮合间隙Δ(φ)i和变形量δi分布图" };
            // Both series draw Catmull-Rom splines through the points, and tracker interpolation
            // is off, so readouts show only actual data points.
            DeltaPhiCurve = new LineSeries
            {
                Title = "初始啮合间隙Δ(φ)i",
                TrackerFormatString = "{0}\n{1}: {2:0.####}\n{3}: {4:0.####}",
                InterpolationAlgorithm = InterpolationAlgorithms.CatmullRomSpline,
                CanTrackerInterpolatePoints = false,
                MarkerType = MarkerType.Circle,
                MarkerSize = 4
            };

            DeltaICurve = new LineSeries
            {
                Title = "变形量δi",
                TrackerFormatString = "{0}\n{1}: {2:0.####}\n{3}: {4:0.####}",
                InterpolationAlgorithm = InterpolationAlgorithms.CatmullRomSpline,
                CanTrackerInterpolatePoints = false,
                MarkerType = MarkerType.Circle,
                MarkerSize = 4
            };

            PlotModel.Series.Add(DeltaPhiCurve);
            PlotModel.Series.Add(DeltaICurve);
        }

        #endregion //构建图表

        #region 忙碌状态

        private bool _isBusy;
        private string _busyMessage;

        /// <summary>
        /// 忙碌(或操作中)状态信息，当有后台任务正在进行，忙碌信息显示
        /// </summary>
        public string BusyMessage
        {
            get { return _busyMessage; }
            set
            {
                _busyMessage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 方法是否忙碌(繁忙)，跟BusyMessage一起使用,
        /// 当IsBusy=true的时候，可在界面中显示此方法正在运行中
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 设置方法为忙碌状态，并在界面上显示busyMessage
        /// </summary>
        /// <param name="busyMessage">界面中提示的文字. </param>
        public void StartBusy(string busyMessage)
        {
            // There is no disposable helper here, so callers must pair StartBusy with StopBusy
            // themselves.
            BusyMessage = busyMessage;
            IsBusy = true;
        }

        /// <summary>
        /// 设置方法为空闲状态
        /// </summary>
        public void StopBusy()
        {
            IsBusy = false;
            BusyMessage = "";
        }

        #endregion //忙碌状态

        #region IDisposable 成员

        /// <summary>
        /// 执行与释放或重置非托管资源相关的应用程序定义的任务。
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region 计算一齿差摆线针轮啮合过程的受力情况

        public void Calculate()
        {
            // Old points are cleared first so a repeated run does not append to the previous
            // curves.
            DeltaPhiCurve.Points.Clear();
            DeltaICurve.Points.Clear();
            CalculateCore();
            RescaleLineSeries(DeltaPhiCurve);
            RescaleLineSeries(DeltaICurve);
        }

        private void CalculateCore()
        {
            int zc = Parameters.ZC;
            int zp = Parameters.ZP;
            double a = Parameters.A;
            double rp = Parameters.RP;
            double rrp = Parameters.RRP;
            // Same fixed μ and e values as the design pane model.
            double μ = 0.3;
            double e = 206000.0;
            double bc = Parameters.BC;
            double dsp = Parameters.DSP;
            // Torque passed to the algorithm is input torque times ZC, as in the design steps.
            double t0 = Parameters.InputTorque * zc;
            double deltaRp = Parameters.DeltaRP;
            double deltaRrp = Parameters.DeltaRRP;
            // The division on ZP is integer division: ZP = 12 gives 6 + 1 + 0 = 7 points (i = 0 to
            // 6), and ZP = 13 gives 6 + 1 + 1 = 8.
            double step = zp / 2 + 1 + (zp % 2) * 1.0;
            // Results are collected in local lists first, so ForceResults is changed only inside
            // the dispatcher callback below.
            List<OTDCG_ForceResult> forceResults = new List<OTDCG_ForceResult>((int)step);
            List<DataPoint> deltaPhiDataPoints = new List<DataPoint>((int)step);
            List<DataPoint> deltaIDataPoints = new List<DataPoint>((int)step);

            for (int i = 0; i < step; ++i)
            {
                double phi, deltaI, deltaPhi, fi;
                Algorithm.CycloidalWheelFCalculation(i, t0, a, zp, zc, rp, μ,
                    e, rrp, bc, dsp, deltaRrp, deltaRp, out phi, out deltaI, out deltaPhi, out fi);
                // Phi arrives in radians and is converted to degrees for both the table and the x
                // axis; for example, π/6 becomes 30.
                forceResults.Add(new OTDCG_ForceResult
                {
                    Number = i,
                    DeltaI = deltaI,
                    DeltaPhi = deltaPhi,
                    Fi = fi,
                    Phi = (phi / Math.PI * 180.0)
                });
                deltaPhiDataPoints.Add(new DataPoint(phi / Math.PI * 180.0, deltaPhi));
                deltaIDataPoints.Add(new DataPoint(phi / Math.PI * 180.0, deltaI));
            }

            // Series points are added on the calling thread, not through the dispatcher; the
            // redraw follows in RescaleLineSeries.
            DeltaPhiCurve.Points.AddRange(deltaPhiDataPoints);
            DeltaICurve.Points.AddRange(deltaIDataPoints);

            // BeginInvoke queues the swap without waiting, so Calculate can return before
            // ForceResults holds the new rows.
            Application.Current.Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    ForceResults.Clear();
                    forceResults.ForEach(ForceResults.Add);
                }));
        }

        private void RefreshLineSeries(LineSeries lineSeries)
        {
            lineSeries.PlotModel.InvalidatePlot(true);
        }

        /// <summary>
        /// Fits the axes to the new points (any zoom is dropped) and redraws with the data re-read.
        /// </summary>
        private void RescaleLineSeries(LineSeries lineSeries)
        {
            // Axes are reset while holding the plot's SyncRoot, the lock OxyPlot also takes while
            // rendering.
            lock (lineSeries.PlotModel.SyncRoot)
            {
                lineSeries.PlotModel.ResetAllAxes();
            }

            RefreshLineSeries(lineSeries);
        }

        #endregion // 计算一齿差摆线针轮啮合过程的受力情况

        #endregion //方法

        #region 属性

        #region 从主程序中传入的设计参数

        /// <summary>
        /// 封装了一齿差摆线针轮传动所需的输入参数
        /// </summary>
        public OneToothDifferenceCycloidalGearParameters Parameters { get; }

        #endregion //从主程序中传入的设计参数

        #region 图表相关参数

        /// <summary>
        /// 获取或设置包含摆线轮初始啮合间隙和变形量的数据模型，
        /// 这是图形控件所使用的数据源。
        /// </summary>
        public PlotModel PlotModel { get; private set; }

        /// <summary>
        /// 编号、齿廓啮合角、初始啮合间隙、变形量、法向力
        /// </summary>
        public ObservableCollection<OTDCG_ForceResult> ForceResults { get; }

        /// <summary>
        /// Both series belong to the same PlotModel, so rescaling either one resets and redraws the
        /// whole plot.
        /// </summary>
        public LineSeries DeltaPhiCurve { get; private set; }

        public LineSeries DeltaICurve { get; private set; }

        #endregion //图表相关参数

        #endregion //属性

        #region INotifyPropertyChangedementation

        /// <summary>
        /// 属性更改时发生
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
