/*
 * Plots the theoretical tooth curve of the cycloidal gear alongside the error curve of the
 * modified one. CalculateToothCurveCore runs the reshape pass with the current DeltaRRP and
 * DeltaRP to obtain feic and the error statistics. It then samples 100 points with zero
 * modification amounts.
 */
using System;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models;
using OxyPlot;
using OxyPlot.Series;
using Point = Ixritra.Client.Global.Models.Point;

namespace Ixritra.Client.CustomTools.OneToothDifferenceCycloidalGearProfileModification
{
    public class TheoreticalProfileModificationSolution : ProfileModificationSolution
    {
        public TheoreticalProfileModificationSolution(
            OneToothDifferenceCycloidalGearParameters parameters,
            LineSeries toothCurveLineSeries,
            LineSeries toothCurveErrorLineSeries)
            : base(parameters, toothCurveLineSeries, toothCurveErrorLineSeries)
        {
            IsEnabled = true;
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

            // cn, feic and the statistics still reflect DeltaRRP and DeltaRP, although the sampled
            // points below use zeros.
            CNError = Algorithm.CalculationAccuracyFunction(outputAngle - cn);

            // The speed term comes from JNForToothCurveError instead of converting inputShaftSpeed
            // back.
            JNError = Algorithm.CalculationAccuracyFunction(-JNForToothCurveError +
                                                            feic * 180 / Math.PI * 60);

            AverageError = averageError;
            MaxError = maxError;
            StandardError = standardError;

            for (var i = 0; i < 100; i++)
            {
                var psi = 2 * Math.PI / 198 * i;
                Algorithm.CycloidalWheelShapePointValue(rp, 0, rrp, 0, a, zp, psi, zc, inputShaftSpeed,
                    out var xrc, out var yrc);

                // Zero modification amounts are passed here, unlike in the other solutions, so yi0
                // is computed without DeltaRP and DeltaRRP.
                Algorithm.CycloidalWheelShapeCoordinatePoint(xrc, yrc, rp, 0, rrp, 0, a, zp, psi, zc, feic,
                    out var x0,
                    out var y0, out var xi0, out var yi0);

                // The curve plots xrc, the point value without modification, against -yrc; only
                // the error curve uses this call's yi0.
                var point = new Point(-yrc, xrc);
                ToothCurve.Add(point);

                ToothCurveError.Add(new Point(-yrc, yi0));
            }
        }
    }
}
