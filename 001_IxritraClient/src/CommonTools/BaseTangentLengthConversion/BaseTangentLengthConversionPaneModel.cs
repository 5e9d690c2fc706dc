using Ixritra.Client.CommonTools.Models;
using Ixritra.Client.Gui.Mvvm;
using Ixritra.Client.Global;
using static System.Math;

namespace Ixritra.Client.CommonTools.BaseTangentLengthConversion
{
    /// <summary>
    /// Pane model for converting a base tangent length over k1 teeth into one over k2 teeth, working
    /// out profile shift, diameters and tooth thicknesses along the way.
    /// </summary>
    public class BaseTangentLengthConversionPaneModel : PaneModel<CommonToolsConversionParameters>
    {
        public BaseTangentLengthConversionPaneModel(CommonToolsConversionParameters parameters) : base(parameters)
        {
        }


        /// <summary>
        /// Reads Parameters and writes Xn, D, Da, Df, Wk2, Sn, St, Sa and Cutans back into it.
        /// </summary>
        public void Calculate()
        {
            var pai = 3.141592653589793;
            var z = this.Parameters.Z;
            var mn = this.Parameters.Mn;
            var an = this.Parameters.An;
            var bety = this.Parameters.Bety;
            var k2 = this.Parameters.K2;
            var k1 = this.Parameters.K1;
            var wk1 = this.Parameters.Wk1;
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
            // The profile shift that gives Wk1 over k1 teeth.
            var xn = Algorithm.wktox(an, bety, mn, wk1, z, k1);
            var da = msnx * z + 2.0 * mn * (hax + xn * hand_flag) * hand_flag;
            var df = msnx * z - 2.0 * mn * (hfx - xn * hand_flag) * hand_flag;
            var wk2 = Algorithm.xtowk(xn, an, bety, z, k2, mn);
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

            // Transverse pressure angle from the normal angle and helix angle.
            var at = Atan(Tan(an) / Cos(bety));
            var db2 = msnx * z * Cos(at);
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
            this.Parameters.Xn = xn;
            this.Parameters.D = db;
            this.Parameters.Da = da;
            this.Parameters.Df = df;
            this.Parameters.Wk2 = wk2;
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
