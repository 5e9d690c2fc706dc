/*
 * Base for one profile modification solution. It keeps the shared gear parameters, the two line
 * series it draws into, observable point collections for its profile and error curves, and
 * notifying fields for its error statistics and modification amounts. CalculateToothCurve clears
 * everything and, when the parameters report no error, lets the subclass fill both collections
 * through CalculateToothCurveCore. It then copies the points into the series and refits the axes.
 * Subclasses can override the two JN properties to use a different JN value for each curve.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Ixritra.Client.Properties;
using Ixritra.Client.Global.Models;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace Ixritra.Client.CustomTools.OneToothDifferenceCycloidalGearProfileModification
{
    public abstract partial class ProfileModificationSolution : INotifyPropertyChanged
    {
        /// <summary>
        /// Shared with the data set and the other solutions, so changes made elsewhere are seen
        /// here.
        /// </summary>
        protected readonly OneToothDifferenceCycloidalGearParameters Parameters;

        /// <summary>
        /// These series belong to plot models created by the data set; this class only replaces
        /// their points and rescales them.
        /// </summary>
        protected readonly LineSeries _toothCurveLineSeries;

        protected readonly LineSeries _toothCurveErrorLineSeries;

        private const double MinimumRangeOfLeftAxis = 0.001;

        private double _averageError;

        private double _cnError;

        private double _deltaRp;

        private double _deltaRrp;

        private double _jnError;

        private double _standardError;

        private double _maxError;

        private bool _enable;

        /// <summary>
        /// Both collections start empty and stay so until CalculateToothCurve runs.
        /// </summary>
        public ProfileModificationSolution(OneToothDifferenceCycloidalGearParameters parameters,
            LineSeries toothCurveLineSeries, LineSeries toothCurveErrorLineSeries)
        {
            Parameters = parameters;
            ToothCurve = new ObservableCollection<Point>();
            ToothCurveError = new ObservableCollection<Point>();
            _toothCurveLineSeries = toothCurveLineSeries;
            _toothCurveErrorLineSeries = toothCurveErrorLineSeries;
        }
        
        /// <summary>
        /// 计算齿廓偏差所使用的法向侧隙.
        /// </summary>
        protected virtual double JNForToothCurve => Parameters.JN;

        /// <summary>
        /// 计算齿形误差所使用的法向侧隙.
        /// </summary>
        protected virtual double JNForToothCurveError => Parameters.JN;
        
        public double DeltaRRP
        {
            get => _deltaRrp;
            set
            {
                _deltaRrp = value;
                OnPropertyChanged(nameof(DeltaRRP));
            }
        }

        public double DeltaRP
        {
            get => _deltaRp;
            set
            {
                _deltaRp = value;
                OnPropertyChanged(nameof(DeltaRP));
            }
        }

        public double CNError
        {
            get => _cnError;
            set
            {
                _cnError = value;
                OnPropertyChanged(nameof(CNError));
            }
        }

        public double JNError
        {
            get => _jnError;
            set
            {
                _jnError = value;
                OnPropertyChanged(nameof(JNError));
            }
        }

        public double AverageError
        {
            get => _averageError;
            set
            {
                _averageError = value;
                OnPropertyChanged(nameof(AverageError));
            }
        }

        public double MaxError
        {
            get => _maxError;
            set
            {
                _maxError = value;
                OnPropertyChanged(nameof(MaxError));
            }
        }

        public double StandardError
        {
            get => _standardError;
            set
            {
                _standardError = value;
                OnPropertyChanged(nameof(StandardError));
            }
        }

        public bool IsEnabled
        {
            get => _enable;
            set
            {
                _enable = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        public ObservableCollection<Point> ToothCurve { get; }

        public ObservableCollection<Point> ToothCurveError { get; }
        
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void CalculateToothCurve()
        {
            // Everything is cleared before the error check, so a parameter set with an error
            // leaves empty plots rather than the previous curves.
            ToothCurve.Clear();
            ToothCurveError.Clear();
            _toothCurveLineSeries.Points.Clear();
            _toothCurveErrorLineSeries.Points.Clear();

            if (!Parameters.HasError)
            {
                // The subclass core must fill ToothCurve and ToothCurveError; their points are
                // then converted to OxyPlot data points in the same order.
                CalculateToothCurveCore();
                _toothCurveLineSeries.Points.AddRange(ToothCurve.Select(p => new OxyPlot.DataPoint(p.X, p.Y)));
                _toothCurveErrorLineSeries.Points.AddRange(ToothCurveError.Select(p => new OxyPlot.DataPoint(p.X, p.Y)));
            }

            // Rescaling runs even when the series are empty.
            RescaleLineSeries(_toothCurveLineSeries);
            RescaleLineSeries(_toothCurveErrorLineSeries);
        }

        protected abstract void CalculateToothCurveCore();

        /// <summary>
        /// 属性变更通知方法
        /// </summary>
        /// <param name="propertyName">属性名称</param>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Redraws with updated data but, unlike RescaleLineSeries, keeps the current axis ranges.
        /// </summary>
        protected void RefreshLineSeries(LineSeries lineSeries)
        {
            lineSeries.PlotModel.InvalidatePlot(true);
        }

        /// <summary>
        /// Fits the axes to the new points and redraws. The left axis spans at least
        /// MinimumRangeOfLeftAxis, so an almost flat error curve is not blown up to full height.
        /// </summary>
        private void RescaleLineSeries(LineSeries lineSeries)
        {
            var plotModel = lineSeries.PlotModel;
            // The plot is locked while its axes change because CalculateToothCurve is reached from
            // a thread-pool task in the view model while the plot may be rendering.
            lock (plotModel.SyncRoot)
            {
                // A left axis is added only on the first rescale; later calls find it and reuse
                // it.
                if (!plotModel.Axes.Any(axis => axis.Position == AxisPosition.Left))
                {
                    plotModel.Axes.Add(new LinearAxis { Position = AxisPosition.Left, MinimumRange = MinimumRangeOfLeftAxis });
                }

                // Drops any zoom or pan so the axes refit to the new points.
                plotModel.ResetAllAxes();
            }

            plotModel.InvalidatePlot(true);
        }
    }
}
