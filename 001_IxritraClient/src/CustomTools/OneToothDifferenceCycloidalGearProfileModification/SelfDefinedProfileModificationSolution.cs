/*
 * Computes a profile modification from modification amounts set from outside, DeltaRRP and
 * DeltaRP, and plots the resulting tooth curve and its error curve. Both the reshape pass and the
 * 100-point sampling run inside CalculateToothCurveCore, so unlike the recommended solution it
 * needs no earlier call. It starts disabled, and changing IsEnabled shows or hides its two line
 * series.
 */
using System;
using System.ComponentModel;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models;
using OxyPlot;
using OxyPlot.Series;
using Point = Ixritra.Client.Global.Models.Point;

namespace Ixritra.Client.CustomTools.OneToothDifferenceCycloidalGearProfileModification
{
    public class SelfDefinedProfileModificationSolution : ProfileModificationSolution
    {
        public SelfDefinedProfileModificationSolution(
            OneToothDifferenceCycloidalGearParameters parameters,
            LineSeries toothCurveLineSeries,
            LineSeries toothCurveErrorLineSeries)
            : base(parameters, toothCurveLineSeries, toothCurveErrorLineSeries)
        {
            // Attached before the IsEnabled assignment, so any change notification from that
            // assignment reaches the handler.
            PropertyChanged += SelfDefinedProfileModificationSolutionWithLineSeries_PropertyChanged;
            IsEnabled = false;
        }

        protected override void CalculateToothCurveCore()
        {
            var zp = Parameters.ZP;
            var zc = Parameters.ZC;
            var a = Parameters.A;
            var rp = Parameters.RP;
            var rrp = Parameters.RRP;
            var inputShaftSpeed = Parameters.JN / 60 * Math.PI / 180;
            var outputAngle = Parameters.CN;

            //初值 rrp = 73
            Algorithm.CycloidalWheelReShapeCalculate(inputShaftSpeed,
                rp, zp, zc, a, rrp,
                out var cn, DeltaRRP, DeltaRP,
                out var feic,
                out var theta, out var averageError, out var maxError, out var standardError, out var feis, out var tflc,
                out var reshapedCenterCurveFindResult);

            // cn and feic come from the reshape pass above, which runs with whatever DeltaRRP and
            // DeltaRP currently hold; nothing in this class computes those values.
            CNError = Algorithm.CalculationAccuracyFunction(outputAngle - cn);

            // Both terms are in JN units: the speed is converted back, and feic is converted the
            // same way.
            JNError = Algorithm.CalculationAccuracyFunction(-inputShaftSpeed * 180 / Math.PI * 60 +
                                                            feic * 180 / Math.PI * 60);

            AverageError = averageError;
            MaxError = maxError;
            StandardError = standardError;

            // Uses the same sampling as the recommended solution: 100 angles from 0 to π in steps
            // of 2π/198.
            for (var i = 0; i < 100; i++)
            {
                var psi = 2 * Math.PI / 198 * i;
                Algorithm.CycloidalWheelShapePointValue(rp, 0, rrp, 0, a, zp, psi, zc, inputShaftSpeed,
                    out var xrc, out var yrc);

                Algorithm.CycloidalWheelShapeCoordinatePoint(xrc, yrc, rp, DeltaRP, rrp, DeltaRRP, a, zp, psi, zc, feic,
                    out var x0,
                    out var y0, out var xi0, out var yi0);

                var point = new Point(-yrc, y0);
                ToothCurve.Add(point);

                ToothCurveError.Add(new Point(-yrc, yi0));
            }
        }

        private void
            SelfDefinedProfileModificationSolutionWithLineSeries_PropertyChanged(object? sender,
                PropertyChangedEventArgs e)
        {
            // Only IsEnabled changes affect the plot; each series is hidden or shown and then
            // passed to RefreshLineSeries.
            if (e.PropertyName == nameof(IsEnabled))
            {
                _toothCurveLineSeries.IsVisible = IsEnabled;
                RefreshLineSeries(_toothCurveLineSeries);
                
                _toothCurveErrorLineSeries.IsVisible = IsEnabled;
                RefreshLineSeries(_toothCurveErrorLineSeries);
            }
        }
    }
}
