/*
 * Holds the plotted data for one gear: two plot models, tooth profile and profile error, each with
 * four line series. It also holds four solutions (theoretical, recommended and two self-defined),
 * each writing into the series at its own index in both plots. Error analysis runs three steps in
 * order: geometric results are computed and written back into the shared parameters object, the
 * error-analysis start and end points are derived, and then every solution recalculates its
 * curves. The recommended calculation only updates the recommended solution; its curves change on
 * the next analysis.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models;
using System;
using System.Runtime.CompilerServices;
using Ixritra.Client.Properties;
using OxyPlot;
using OxyPlot.Series;

namespace Ixritra.Client.CustomTools.OneToothDifferenceCycloidalGearProfileModification
{
    // 修形数据集.
    public class ProfileModificationDataSet : INotifyPropertyChanged
    {
        private readonly OneToothDifferenceCycloidalGearParameters _parameters;
        private double _errorAnalysisEndPoint;
        private double _errorAnalysisStartPoint;
        /// <summary>
        /// Eleven colors, picked by series index modulo the count. The four series in each plot
        /// take the first four entries, and a twelfth series would reuse the first.
        /// </summary>
        private readonly List<OxyColor> _defaultColors = new List<OxyColor>
        {
            OxyColor.FromRgb(0x4e, 0x9a, 0x06), 
            OxyColor.FromRgb(0xc8, 0x8d, 0x00), 
            OxyColor.FromRgb(0xcc, 0x00, 0x00), 
            OxyColor.FromRgb(0x20, 0x4a, 0x87), 
            OxyColors.Red,
            OxyColors.Orange,
            OxyColors.Yellow,
            OxyColors.Green,
            OxyColors.Blue,
            OxyColors.Indigo,
            OxyColors.Violet
        };

        /// <summary>
        /// Both plot models must exist before the solutions are built. The casts rely on
        /// AddLineSeries having added LineSeries in title order: index 0 theoretical, 1
        /// recommended, 2 and 3 self-defined.
        /// </summary>
        public ProfileModificationDataSet(OneToothDifferenceCycloidalGearParameters parameters)
        {
            _parameters = parameters;
            ToothCurvePlotModel = CreateToothCurvePlotModel();
            ToothCurveErrorPlotModel = CreateToothCurveErrorPlotModel();
            TheoreticalSolution = new TheoreticalProfileModificationSolution(_parameters,
                (LineSeries) ToothCurvePlotModel.Series[0], (LineSeries) ToothCurveErrorPlotModel.Series[0]);
            RecommendedSolution = new RecommendedProfileModificationSolution(_parameters,
                (LineSeries) ToothCurvePlotModel.Series[1], (LineSeries) ToothCurveErrorPlotModel.Series[1]);
            FirstSelfDefinedSolution = new SelfDefinedProfileModificationSolution(_parameters,
                (LineSeries) ToothCurvePlotModel.Series[2], (LineSeries) ToothCurveErrorPlotModel.Series[2]);
            SecondSelfDefinedSolution = new SelfDefinedProfileModificationSolution(_parameters,
                (LineSeries) ToothCurvePlotModel.Series[3], (LineSeries) ToothCurveErrorPlotModel.Series[3]);
        }

        public PlotModel ToothCurvePlotModel { get; }

        public PlotModel ToothCurveErrorPlotModel { get; }

        public TheoreticalProfileModificationSolution TheoreticalSolution { get; }

        public RecommendedProfileModificationSolution RecommendedSolution { get; }

        public SelfDefinedProfileModificationSolution FirstSelfDefinedSolution { get; }

        public SelfDefinedProfileModificationSolution SecondSelfDefinedSolution { get; }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is unchanged;
        /// ErrorAnalysisEndPoint behaves the same way.
        /// </summary>
        public double ErrorAnalysisStartPoint
        {
            get => _errorAnalysisStartPoint;
            set
            {
                _errorAnalysisStartPoint = value;
                OnPropertyChanged(nameof(ErrorAnalysisStartPoint));
            }
        }

        public double ErrorAnalysisEndPoint
        {
            get => _errorAnalysisEndPoint;
            set
            {
                _errorAnalysisEndPoint = value;
                OnPropertyChanged(nameof(ErrorAnalysisEndPoint));
            }
        }

        /// <summary>
        /// Only the recommended solution is recalculated here; the plots are refreshed later by
        /// AnalyzeErrors.
        /// </summary>
        public void CalculateRecommendedSolution()
        {
            RecommendedSolution.CalculateRecommendedSolution();
        }

        public void AnalyzeErrors()
        {
            // Geometric results are written into the shared parameters before any solution
            // recomputes its curves.
            CalculateGeometricParameters();
            CalculateErrorAnalysisInterval();
            CalculateToothCurve();
        }

        private void CalculateGeometricParameters()
        {
            double torque = _parameters.InputTorque;
            int zp = _parameters.ZP;
            int zc = _parameters.ZC;
            double rp = _parameters.RP;
            double a = _parameters.A;
            double rrp = _parameters.RRP;
            double deltaRp = _parameters.DeltaRP;
            double deltaRrp = _parameters.DeltaRRP;
            // Poisson's ratio and the elastic modulus are fixed constants here rather than values
            // read from the parameters.
            double possionRatio = 0.3;
            double elasticityModulus = 206000;
            double bc = _parameters.BC;
            double dsp = _parameters.DSP;

            // Of the many outputs, only K1, K2, their maxima and minima, PhiRho0 and MinRho0 are
            // written back to the parameters; the rest are discarded.
            Algorithm.CycloidalWheelGeometricParameter(torque, zp, zc, a, rp, rrp, deltaRp, deltaRrp,
                possionRatio, elasticityModulus, bc, dsp, out var k1, out var k2, out var hmin, out var hmax, out var hmid, out var rho,
                out var brmin, out var qpbmax, out var cons, out var paraphi,
                out var maxk1, out var mink1, out var maxk2, out var mink2, out var phiRho0, out var minRho0, out var qpqps, out var pointCount,
                out var pimin, out var pimax, out var wpcmin, out var wpcmax);
            
            // 回写到参数对象.
            _parameters.K1 = k1;
            _parameters.K2 = k2;
            _parameters.MaxK1 = maxk1;
            _parameters.MinK1 = mink1;
            _parameters.MaxK2 = maxk2;
            _parameters.MinK2 = mink2;
            _parameters.PhiRho0 = phiRho0;
            _parameters.MinRho0 = minRho0;
        }

        private void CalculateErrorAnalysisInterval()
        {
            int zp = _parameters.ZP;
            int zc = _parameters.ZC;
            double a = _parameters.A;
            double rp = _parameters.RP;
            double rrp = _parameters.RRP;

            // Called with zero for the first input and for the two inputs after cn; only zetaxa
            // and zetaxe are used from its outputs.
            Algorithm.CycloidalWheelReShapeCalculate(0, rp, zp, zc, a, rrp, out var cn, 0, 0, out var jn, out var rho, 
                out var rho1, out var rho2, out var zetax, out var zetaxa, out var zetaxe, out var cons);
            // zetaxa is in radians and is converted to degrees before CalculationAccuracyFunction;
            // for example, 0.5236 rad becomes about 30 degrees. Each assignment raises a change
            // notification.
            ErrorAnalysisStartPoint =
                Algorithm.CalculationAccuracyFunction(zetaxa * 180 / Math.PI);
            ErrorAnalysisEndPoint =
                Algorithm.CalculationAccuracyFunction(zetaxe * 180 / Math.PI);
        }

        private void CalculateToothCurve()
        {
            // Each solution clears and refills its own series; if the parameters report an error,
            // the series stay empty.
            TheoreticalSolution.CalculateToothCurve();
            RecommendedSolution.CalculateToothCurve();
            FirstSelfDefinedSolution.CalculateToothCurve();
            SecondSelfDefinedSolution.CalculateToothCurve();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 属性变更通知方法
        /// </summary>
        /// <param name="propertyName">属性名称</param>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            // Null-conditional, so raising the event with no subscribers does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private PlotModel CreateToothCurvePlotModel()
        {
            var toothCurvePlotModel = new PlotModel
            {
                Title = "修形齿形图",
            };
            // Title order sets the series indices the constructor relies on. Both plots use the
            // same four titles, so index i means the same solution in each plot.
            AddLineSeries(toothCurvePlotModel, "理论齿形", "推荐方案", "自定义方案一", "自定义方案二");
            return toothCurvePlotModel;
        }

        private PlotModel CreateToothCurveErrorPlotModel()
        {
            var toothCurveErrorPlotModel = new PlotModel
            {
                Title = "齿形误差图",
            };
            AddLineSeries(toothCurveErrorPlotModel, "理论齿形", "推荐方案", "自定义方案一", "自定义方案二");
            return toothCurveErrorPlotModel;
        }

        private void AddLineSeries(PlotModel plotModel, params string[] titles)
        {
            for (int i = 0; i < titles.Length; i++)
            {
                var title = titles[i];
                // The tracker shows the series title, then each axis title with its value to at
                // most four decimals, trailing zeros dropped (1.23456 shows as 1.2346). Points are
                // joined with a Catmull-Rom spline.
                plotModel.Series.Add(new LineSeries
                {
                    Title = title,
                    TrackerFormatString = "{0}\n{1}: {2:0.####}\n{3}: {4:0.####}",
                    InterpolationAlgorithm = OxyPlot.InterpolationAlgorithms.CatmullRomSpline,
                    Color = _defaultColors[i % _defaultColors.Count]
                });
            }
        }
    }
}
