using Ixritra.Client.CommonTools.Models;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Global;
using static System.Math;

namespace Ixritra.Client.CommonTools.CalculateGearParametersByModificationCoefficients
{
    /// <summary>
    /// Pane model for working out diameters, tooth thicknesses, the base tangent length over an
    /// estimated span and the measurement over an automatically chosen pin from a known profile
    /// shift coefficient.
    /// </summary>
    public class CalculateGearParametersByModificationCoefficientsPaneModel : PaneModel<CommonToolsConversionParameters>
    {
        public CalculateGearParametersByModificationCoefficientsPaneModel(CommonToolsConversionParameters parameters) : base(parameters)
        {
        }


        /// <summary>
        /// The known-Xn branch of the cylindrical gear parameters converter: reads Parameters and
        /// writes D, Da, Df, K1, Wk1, Dp1, M1, Sn, St, Sa and Cutans back into it.
        /// </summary>
        public void Calculate()
        {
            var pai = 3.141592653589793;
            var z = this.Parameters.Z;
            var mn = this.Parameters.Mn;
            var an = this.Parameters.An;
            var bety = this.Parameters.Bety;
            var xn = this.Parameters.Xn;
            var hax = this.Parameters.Hax;
            var hfx = this.Parameters.Hfx;
            // GearType 0 maps to hand_flag +1 and every other value to -1, which sets the sign of
            // the addendum and thickness terms.
            var hand_flag = (int)this.Parameters.GearType;
            if (hand_flag == 0)
            {
                hand_flag = 1;
            }
            else
            {
                hand_flag = -1;
            }

            an = an * pai / 180.0;
            bety = bety * pai / 180.0;
            var msnx = (mn / Cos(bety));
            var db = msnx * z;
            // invt is the transverse pressure angle in radians, not an involute value.
            var invt = Atan(Tan(an) / Cos(bety));
            var da = msnx * z + 2.0 * mn * (hax + xn * hand_flag) * hand_flag;
            var df = msnx * z - 2.0 * mn * (hfx - xn * hand_flag) * hand_flag;
            var inv_a = Tan(an) - an;
            var inv_b = Tan(invt) - invt;
            // Equivalent tooth count and estimated span tooth count plus 0.5, rounded half down.
            var dzk = z * inv_b / inv_a;
            var k1_temp = dzk * Acos(dzk * Cos(an) / (dzk + 2.0 * xn)) / pai + 0.5;
            var k1 = Ceiling(k1_temp);
            if (k1 - k1_temp > 0.5)
            {
                k1 -= 1;
            }

            var wk1 = Algorithm.xtowk(xn, an, bety, z, k1, mn);
            // The pin diameter is chosen from the gear, then M1 is measured over it.
            var dp1 = Algorithm.dpauto(z, an, hand_flag, xn, mn, da, bety);
            var m1 = Algorithm.xtom(bety, an, mn, z, xn, hand_flag, dp1);
            var sn = 0.5 * pai * mn + 2.0 * xn * Tan(an) * mn;
            if (hand_flag < 0)
            {
                // For hand_flag -1 the thickness becomes the complement over one pitch, pi*mn -
                // sn.
                sn = pai * mn - sn;
            }

            var st = sn / Cos(bety);
            var sa = Algorithm.snaans(z, mn, bety * 180.0 / pai, an * 180.0 / pai, xn, da);
            if (hand_flag < 0)
            {
                // Same complement rule at the tip circle, using pi*da/z.
                sa = pai * da / z - sa;
            }

            var db2 = msnx * z * Cos(invt);
            double cutans;
            if (hand_flag < 0)
            {
                cutans = da - db2;
            }
            else
            {
                cutans = Algorithm.rootcutans(z, mn, bety * 180.0 / pai, an * 180.0 / pai, df);
            }

            // Only these five are passed through the accuracy function, as in the sibling panes.
            db = Algorithm.CalculationAccuracyFunction(db);
            da = Algorithm.CalculationAccuracyFunction(da);
            df = Algorithm.CalculationAccuracyFunction(df);
            sn = Algorithm.CalculationAccuracyFunction(sn);
            st = Algorithm.CalculationAccuracyFunction(st);
            this.Parameters.D = db;
            this.Parameters.Da = da;
            this.Parameters.Df = df;
            this.Parameters.K1 = (int)k1;
            this.Parameters.Wk1 = wk1;
            this.Parameters.Dp1 = dp1;
            this.Parameters.M1 = m1;
            this.Parameters.Sn = sn;
            this.Parameters.St = st;
            this.Parameters.Sa = sa;
            this.Parameters.Cutans = cutans;
        }


        /// <summary>
        /// Preset: Hfx 1.25 when Mn is at least 1, else 1.35; Hax 1.0; An 20 degrees.
        /// </summary>
        public void SetAsRoofCuttingHob()
        {
            var mn = this.Parameters.Mn;
            this.Parameters.Hfx = mn >= 1.0 ? 1.25 : 1.35;
            this.Parameters.Hax = 1.0;
            this.Parameters.An = 20;
        }


        /// <summary>
        /// Same as the roof-cutting preset except Hax is 1.25.
        /// </summary>
        public void SetAsStandardHob()
        {
            var mn = this.Parameters.Mn;
            this.Parameters.Hfx = mn >= 1.0 ? 1.25 : 1.35;
            this.Parameters.Hax = 1.25;
            this.Parameters.An = 20;
        }
    }
}
