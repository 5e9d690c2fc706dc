/*
 * Produces a recommended profile modification for a one-tooth-difference cycloidal gear. It first
 * derives the modification amounts from the gear parameters and then checks them with a reshape
 * pass. CalculateRecommendedSolution fills DeltaRRP, DeltaRP, the error statistics and the private
 * _feic. CalculateToothCurveCore then reads _feic to build the plotted tooth curve and its error
 * curve, so it relies on that method having run first.
 */
using System;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models;
using OxyPlot;
using OxyPlot.Series;
using Point = Ixritra.Client.Global.Models.Point;

namespace Ixritra.Client.CustomTools.OneToothDifferenceCycloidalGearProfileModification
{
    public class RecommendedProfileModificationSolution : ProfileModificationSolution
    {
        /// <summary>
        /// Angle result of the last reshape pass; it stays 0 until CalculateRecommendedSolution
        /// runs.
        /// </summary>
        private double _feic;

        public RecommendedProfileModificationSolution(
            OneToothDifferenceCycloidalGearParameters parameters,
            LineSeries toothCurveLineSeries,
            LineSeries toothCurveErrorLineSeries)
            : base(parameters, toothCurveLineSeries, toothCurveErrorLineSeries)
        {
            IsEnabled = true;
        }

        public void CalculateRecommendedSolution()
        {
            Parameters.ClearErrors();

            var zp = Parameters.ZP;
            var zc = Parameters.ZC;
            var a = Parameters.A;
            var rp = Parameters.RP;
            var rrp = Parameters.RRP;
            var inputShaftSpeed = Parameters.JN;
            var outputAngle = Parameters.CN;

            // Divides by 60 and converts degrees to radians: a JN of 1500 becomes 25, then about
            // 0.4363.
            inputShaftSpeed = inputShaftSpeed / 60 * Math.PI / 180;

            Algorithm.CycloidalWheelShapeCalculate(rp, zp, zc, a, rrp, inputShaftSpeed, outputAngle, out var deltaRRP,
                out var deltaRLR, out var feic, out var shapingTreatmentResult);

            DeltaRRP = deltaRRP;
            DeltaRP = deltaRLR;

            // Each failure check only raises the error flag and the calculation continues; if both
            // checks fail, the second message replaces this one.
            if (shapingTreatmentResult == -1)
            {
                Parameters.HasError = true;
                Parameters.ErrorMessage = "顶隙和背隙设置不合理，无法计算得到需要的修形量，请重新调整顶隙和背隙值。";
            }

            // Checks the DeltaRRP and DeltaRP just derived; the feic it returns replaces the one
            // from the shape pass and is the value stored in _feic.
            Algorithm.CycloidalWheelReShapeCalculate(inputShaftSpeed, rp, zp, zc, a,
                rrp, out var cn, DeltaRRP, DeltaRP, out feic, out var theta, out var averageError, out var maxError, out var standardError, out var feis,
                out var tflc, out var reshapedCenterCurveFindResult);

            if (reshapedCenterCurveFindResult == -1)
            {
                Parameters.HasError = true;
                Parameters.ErrorMessage = "修形量不合理，无法找到近似摆线，请重新填写修形量数值。";
            }

            CNError = Algorithm.CalculationAccuracyFunction(outputAngle - cn);

            // The speed is converted back to JN units and feic is converted the same way, so the
            // error is taken on the difference between them.
            JNError = Algorithm.CalculationAccuracyFunction(-inputShaftSpeed * 180 / Math.PI * 60 +
                                                            feic * 180 / Math.PI * 60);

            AverageError = averageError;
            MaxError = maxError;
            StandardError = standardError;

            _feic = feic;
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

            var feic = _feic;

            // Samples 100 angles from 0 to 99·2π/198 = π, a step of about 0.0317 rad.
            for (var i = 0; i < 100; i++)
            {
                var psi = 2 * Math.PI / 198 * i;
                // Zeros stand where the next call passes DeltaRP and DeltaRRP; the resulting point
                // feeds the modified coordinate calculation.
                Algorithm.CycloidalWheelShapePointValue(rp, 0, rrp, 0, a, zp, psi, zc, inputShaftSpeed,
                    out var xrc, out var yrc);

                Algorithm.CycloidalWheelShapeCoordinatePoint(xrc, yrc, rp, DeltaRP, rrp, DeltaRRP, a, zp, psi, zc, feic,
                    out var x0,
                    out var y0, out var xi0, out var yi0);

                // The tooth curve plots y0 against -yrc, and the error curve plots yi0 against
                // -yrc.
                var point = new Point(-yrc, y0);
                ToothCurve.Add(point);

                ToothCurveError.Add(new Point(-yrc, yi0));
            }
        }
    }
}
