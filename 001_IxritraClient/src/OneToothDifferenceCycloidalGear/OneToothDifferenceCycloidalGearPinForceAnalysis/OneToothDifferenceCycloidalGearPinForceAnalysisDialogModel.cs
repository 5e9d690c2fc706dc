/*
 * Holds the pin force dialog's state: the input parameters, a plot with clearance and deformation
 * curves, the table rows and the busy message. Calculate walks the pins through
 * Algorithm.CycloidalWheelQCalculation, swaps the curve points under the plot's lock and hands the
 * rows back, so that the caller can fill ForceResults. StartBusy and StopBusy bracket that work.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models;
using Ixritra.Client.OneToothDifferenceCycloidalGear.OneToothDifferenceCycloidalGearForceAnalysis;
using Ixritra.Client.Properties;
using OxyPlot;
using OxyPlot.Series;

namespace Ixritra.Client.OneToothDifferenceCycloidalGear.OneToothDifferenceCycloidalGearPinForceAnalysis
{
    /// <summary>
    /// Forces on the output (W mechanism) pins of the design: clearance, deformation and force of
    /// each pin from its angle, with the largest force MaxQ that the design pane calculated.
    /// </summary>
    public sealed class OneToothDifferenceCycloidalGearPinForceAnalysisDialogModel : IDisposable, INotifyPropertyChanged
    {
        private bool _isBusy;
        private string _busyMessage;

        public OneToothDifferenceCycloidalGearPinForceAnalysisDialogModel(OneToothDifferenceCycloidalGearParameters parameters)
        {
            Parameters = parameters;
            PlotModel = new PlotModel { Title = "销轴初始间隙Δwi和变形量δi分布图" };
            DeltaWCurve = CreateLineSeries("初始间隙Δwi");
            DeltaICurve = CreateLineSeries("变形量δi");
            // The series are attached once here, so Calculate only replaces their points.
            PlotModel.Series.Add(DeltaWCurve);
            PlotModel.Series.Add(DeltaICurve);
            // Calculate does not fill this collection; its caller does.
            ForceResults = new ObservableCollection<OTDCG_ForceResult>();
        }

        public OneToothDifferenceCycloidalGearParameters Parameters { get; }

        public PlotModel PlotModel { get; }

        public LineSeries DeltaWCurve { get; }

        public LineSeries DeltaICurve { get; }

        /// <summary>
        /// 编号、销轴相位角、初始间隙、变形量、作用力
        /// </summary>
        public ObservableCollection<OTDCG_ForceResult> ForceResults { get; }

        public string BusyMessage
        {
            get => _busyMessage;
            set
            {
                _busyMessage = value;
                OnPropertyChanged();
            }
        }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                OnPropertyChanged();
            }
        }

        public void StartBusy(string busyMessage)
        {
            BusyMessage = busyMessage;
            IsBusy = true;
        }

        /// <summary>
        /// IsBusy is cleared before the message, so the text does not vanish while the indicator is
        /// still shown.
        /// </summary>
        public void StopBusy()
        {
            IsBusy = false;
            BusyMessage = "";
        }

        private static LineSeries CreateLineSeries(string title)
        {
            return new LineSeries
            {
                Title = title,
                TrackerFormatString = "{0}\n{1}: {2:0.####}\n{3}: {4:0.####}",
                InterpolationAlgorithm = InterpolationAlgorithms.CatmullRomSpline,
                CanTrackerInterpolatePoints = false,
                MarkerType = MarkerType.Circle,
                MarkerSize = 4
            };
        }

        /// <summary>
        /// Refills both curves (pin angle in degrees as x) and returns the table rows, for pins 0
        /// to zw/2 (one more when zw is odd), so half a turn of the pin circle. May run on a worker
        /// thread: the rows are returned for the caller to add on the UI thread.
        /// </summary>
        public List<OTDCG_ForceResult> Calculate()
        {
            const double μ = 0.3;
            const double E = 206000;
            int zw = Parameters.ZW;
            // Example: zw = 10 gives 5 + 1 + 0 = 6 rows (pins 0 to 5); zw = 11 gives 5 + 1 + 1 = 7
            // rows (pins 0 to 6).
            int count = zw / 2 + 1 + zw % 2;
            var results = new List<OTDCG_ForceResult>(count);
            var deltaWPoints = new List<DataPoint>(count);
            var deltaIPoints = new List<DataPoint>(count);
            for (int i = 0; i < count; ++i)
            {
                Algorithm.CycloidalWheelQCalculation(i, zw, μ, E, Parameters.MaxQ, Parameters.DRW, Parameters.CapitalDW,
                    Parameters.BC, Parameters.A, Parameters.DSW, Parameters.DeltaW, out var alpha, out var deltaW, out var deltaI, out var q);
                // alpha comes back in radians; π/2 becomes 90.
                var degrees = alpha / Math.PI * 180.0;
                // DeltaPhi receives the clearance deltaW, and Fi receives the force q.
                results.Add(new OTDCG_ForceResult { Number = i, Phi = degrees, DeltaPhi = deltaW, DeltaI = deltaI, Fi = q });
                deltaWPoints.Add(new DataPoint(degrees, deltaW));
                deltaIPoints.Add(new DataPoint(degrees, deltaI));
            }

            // The plot reads its series under SyncRoot while rendering; because the points are
            // built beforehand, the lock only covers the swap.
            lock (PlotModel.SyncRoot)
            {
                DeltaWCurve.Points.Clear();
                DeltaICurve.Points.Clear();
                DeltaWCurve.Points.AddRange(deltaWPoints);
                DeltaICurve.Points.AddRange(deltaIPoints);
                // The axes fit the new data range instead of keeping an earlier zoom.
                PlotModel.ResetAllAxes();
            }

            // Passing true makes the plot re-read the series data before it redraws.
            PlotModel.InvalidatePlot(true);
            return results;
        }

        public void Dispose()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
