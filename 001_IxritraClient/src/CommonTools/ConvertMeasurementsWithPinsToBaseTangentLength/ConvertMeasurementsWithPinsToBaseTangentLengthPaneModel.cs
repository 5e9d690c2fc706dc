/*
 * Converts a pin measurement into base tangent lengths and writes every result back into the
 * shared Parameters object. Calculate first finds xn from M1 and Dp1 through Algorithm.mtox. From
 * xn it then derives the diameters, tooth thicknesses, Wk1 for the given K1, a computed K2 with
 * its Wk2, and cutans. The two Set methods only overwrite Hfx, Hax and An, so the results stay
 * stale until Calculate runs again.
 */
using System;
using Ixritra.Client.CommonTools.Models;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Global;
using static System.Math;

namespace Ixritra.Client.CommonTools.ConvertMeasurementsWithPinsToBaseTangentLength
{
    public class ConvertMeasurementsWithPinsToBaseTangentLengthPaneModel : PaneModel<CommonToolsConversionParameters>
    {
        public ConvertMeasurementsWithPinsToBaseTangentLengthPaneModel(CommonToolsConversionParameters parameters) : base(parameters)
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
            var k1 = this.Parameters.K1;
            var m1 = this.Parameters.M1;
            var hax = this.Parameters.Hax;
            var hfx = this.Parameters.Hfx;
            // GearType 0 gives hand_flag +1 and any other value gives -1, which flips signs and
            // branches below.
            var hand_flag = (int)this.Parameters.GearType;
            if (hand_flag == 0)
            {
                hand_flag = 1;
            }
            else
            {
                hand_flag = -1;
            }

            // An and Bety are held in degrees and converted to radians here; they are converted
            // back with 180/pai for snaans and rootcutans.
            an = an * pai / 180.0;
            bety = bety * pai / 180.0;
            var msnx = (mn / Cos(bety));
            var db = msnx * z;
            var invt = Atan(Tan(an) / Cos(bety));
            var xn = Algorithm.mtox(m1, dp1, z, hand_flag, mn, an, bety);
            // With hand_flag -1 these become msnx*z - 2*mn*(hax - xn) and msnx*z + 2*mn*(hfx +
            // xn), so da falls below msnx*z and df rises above it.
            var da = msnx * z + 2.0 * mn * (hax + xn * hand_flag) * hand_flag;
            var df = msnx * z - 2.0 * mn * (hfx - xn * hand_flag) * hand_flag;
            var wk1 = Algorithm.xtowk(xn, an, bety, z, k1, mn);
            var inv_a = Tan(an) - an;
            var inv_b = Tan(invt) - invt;
            var dzk = z * inv_b / inv_a;
            var k2_temp = dzk * Acos(dzk * Cos(an) / (dzk + 2.0 * xn)) / pai + 0.5;
            // Together with the check below, this rounds k2_temp to the nearest integer with
            // halves going up. For example, 3.2 gives Ceiling 4, and 0.8 > 0.5 drops it to 3; 3.5
            // stays 4.
            var k2 = Ceiling(k2_temp);
            if (k2 - k2_temp > 0.5)
            {
                k2 -= 1;
            }

            var wk2 = Ixritra.Client.Global.Algorithm.xtowk(xn, an, bety, z, k2, mn);
            var sn = 0.5 * pai * mn + 2.0 * xn * Tan(an) * mn;
            // For hand_flag -1, sn is mirrored within pai*mn; when xn = 0 both forms give
            // 0.5*pai*mn.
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

            var db2 = msnx * z * Cos(invt);
            double cutans;
            // hand_flag -1 uses da minus db2, while +1 passes df to rootcutans.
            if (hand_flag < 0)
            {
                cutans = da - db2;
            }
            else
            {
                cutans = Algorithm.rootcutans(z, mn, bety * 180.0 / pai, an * 180.0 / pai, df);
            }

            // Only these five values go through CalculationAccuracyFunction; xn, wk1, wk2, sa and
            // cutans are stored as computed.
            db = Algorithm.CalculationAccuracyFunction(db);
            da = Algorithm.CalculationAccuracyFunction(da);
            df = Algorithm.CalculationAccuracyFunction(df);
            sn = Algorithm.CalculationAccuracyFunction(sn);
            st = Algorithm.CalculationAccuracyFunction(st);
            this.Parameters.Xn = xn;
            this.Parameters.D = db;
            this.Parameters.Da = da;
            this.Parameters.Df = df;
            this.Parameters.K1 = k1;
            this.Parameters.Wk1 = wk1;
            this.Parameters.K2 = (int)k2;
            this.Parameters.Wk2 = wk2;
            this.Parameters.Sn = sn;
            this.Parameters.St = st;
            this.Parameters.Sa = sa;
            this.Parameters.Cutans = cutans;
        }


        /// <summary>
        /// The two presets differ only in Hax; Hfx is 1.25 when mn &gt;= 1 and 1.35 below, and An
        /// becomes 20 degrees.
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
