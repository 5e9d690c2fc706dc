using System;
using Ixritra.Client.CommonTools.Models;
using Ixritra.Client.Global;
using Ixritra.Client.Gui.Mvvm;

namespace Ixritra.Client.CommonTools.BevelGearForceAnalysis
{
    /// <summary>
    /// Pane model of the bevel gear force analysis: the axial and radial forces on the driving and
    /// the driven gear from the pair's data and the driving gear's torque.
    /// </summary>
    public sealed class BevelGearForceAnalysisPaneModel : PaneModel<BevelGearForceAnalysisParameters>
    {
        public BevelGearForceAnalysisPaneModel(BevelGearForceAnalysisParameters parameters) : base(parameters)
        {
        }

        /// <summary>
        /// Writes Fx1, Fr1, Fx2 and Fr2 (N) into Parameters. T is the driving gear's torque in N·m,
        /// the angles are in degrees, the hand and the direction of rotation are gear 1's. A pair
        /// the forces cannot be worked for (teeth, module, shaft angle, or a face width reaching
        /// the cone apex) throws an ArgumentException and leaves the forces as they were.
        /// </summary>
        public void Calculate()
        {
            Algorithm.CalculatBevelGearForce(Parameters.Z1, Parameters.Z2, Parameters.Me, Parameters.An, Parameters.Betym, Parameters.T, Parameters.B, Parameters.Eps,
                (int)Parameters.DirectionOfRotation1, (int)Parameters.RotationDirection1, out double fr1, out double fr2, out double fx1, out double fx2);
            if (double.IsNaN(fr1))
            {
                throw new ArgumentException("无法计算受力, 请检查齿数、模数、轴交角和齿宽(齿宽须小于外锥距).");
            }

            Parameters.Fx1 = fx1;
            Parameters.Fr1 = fr1;
            Parameters.Fx2 = fx2;
            Parameters.Fr2 = fr2;
        }
    }
}
