/*
 * Converts a measurement over pins taken with one pin diameter into the value for a second pin
 * diameter. xn is found from M1 and Dp1 through Algorithm.mtox, and Algorithm.xtom then computes
 * M2 for Dp2. The diameters, thicknesses and cutans follow the same steps and hand_flag sign rules
 * as the base tangent conversion. All results are written back into Parameters.
 */
using System;
using Ixritra.Client.CommonTools.Models;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Global;
using static System.Math;

namespace Ixritra.Client.CommonTools.MeasurementsWithPinsConversion
{
    public class MeasurementsWithPinsConversionPaneModel : PaneModel<CommonToolsConversionParameters>
    {
        public MeasurementsWithPinsConversionPaneModel(CommonToolsConversionParameters parameters) : base(parameters)
        {
        }


        public void Calculate()
        {
            var pai = 3.141592653589793;
            var z = this.Parameters.Z;
            var mn = this.Parameters.Mn;
            var an = this.Parameters.An;
            var bety = this.Parameters.Bety;
            var dp1 = this.Parameters.Dp1;
            var dp2 = this.Parameters.Dp2;
            var m1 = this.Parameters.M1;
            var hax = this.Parameters.Hax;
            var hfx = this.Parameters.Hfx;
            // GearType 0 maps to +1 and anything else maps to -1.
            var hand_flag = (int)this.Parameters.GearType;
            if (hand_flag == 0)
            {
                hand_flag = 1;
            }
            else
            {
                hand_flag = -1;
            }

            // Degrees become radians; snaans and rootcutans receive degrees again.
            an = an * pai / 180.0;
            bety = bety * pai / 180.0;
            var msnx = (mn / Cos(bety));
            var db = msnx * z;
            var xn = Algorithm.mtox(m1, dp1, z, hand_flag, mn, an, bety);
            var da = msnx * z + 2.0 * mn * (hax + xn * hand_flag) * hand_flag;
            var df = msnx * z - 2.0 * mn * (hfx - xn * hand_flag) * hand_flag;
            // M2 reuses the xn found from the first measurement, so both measurements describe the
            // same tooth thickness.
            var m2 = Algorithm.xtom(bety, an, mn, z, xn, hand_flag, dp2);
            var sn = 0.5 * pai * mn + 2.0 * xn * Tan(an) * mn;
            if (hand_flag < 0)
            {
                sn = pai * mn - sn;
            }

            var st = sn / Cos(bety);
            var sa = Algorithm.snaans(z, mn, bety * 180.0 / pai, an * 180.0 / pai, xn, da);
            if (hand_flag < 0)
            {
                sa = pai * da / z - sa;
            }

            double cutans;
            // at is the same angle the base tangent version calls invt; here it feeds only db2 for
            // the hand_flag -1 cutans.
            var at = Atan(Tan(an) / Cos(bety));
            var db2 = msnx * z * Cos(at);
            if (hand_flag < 0)
            {
                cutans = da - db2;
            }
            else
            {
                cutans = Algorithm.rootcutans(z, mn, bety * 180.0 / pai, an * 180.0 / pai, df);
            }

            // Rounding covers only db, da, df, sn and st; m2, sa and cutans are stored unrounded.
            db = Algorithm.CalculationAccuracyFunction(db);
            da = Algorithm.CalculationAccuracyFunction(da);
            df = Algorithm.CalculationAccuracyFunction(df);
            sn = Algorithm.CalculationAccuracyFunction(sn);
            st = Algorithm.CalculationAccuracyFunction(st);
            this.Parameters.Xn = xn;
            this.Parameters.D = db;
            this.Parameters.Da = da;
            this.Parameters.Df = df;
            // Dp2 is written back unchanged.
            this.Parameters.Dp2 = dp2;
            this.Parameters.M2 = m2;
            this.Parameters.Sn = sn;
            this.Parameters.St = st;
            this.Parameters.Sa = sa;
            this.Parameters.Cutans = cutans;
        }


        /// <summary>
        /// Presets differ only in Hax (1.0 versus 1.25); Hfx depends on whether mn reaches 1.0.
        /// </summary>
        public void SetAsRoofCuttingHob()
        {
            var mn = this.Parameters.Mn;
            this.Parameters.Hfx = mn >= 1.0 ? 1.25 : 1.35;
            this.Parameters.Hax = 1.0;
            this.Parameters.An = 20;
        }


        public void SetAsStandardHob()
        {
            var mn = this.Parameters.Mn;
            this.Parameters.Hfx = mn >= 1.0 ? 1.25 : 1.35;
            this.Parameters.Hax = 1.25;
            this.Parameters.An = 20;
        }
    }
}
