/*
 * One result row: Calculate fills the settable values, An is fixed at 20 and Hax at 1, and Hfx is
 * 1.25 when Mn ≥ 1, else 1.35, so Mn 0.8 gives 1.35.
 */
using System.Reflection;

namespace Ixritra.Client.ExternalCylindricalGear.CalculateTeethNumber
{
    [Obfuscation]
    public sealed class CalculateTeethNumberDialogOutputParameters
    {
        public double An => 20;
        public double B { get; set; }
        public double Beta { get; set; }
        public double GearRatio { get; set; }
        public double Hax => 1;
        public double Hfx => Mn >= 1 ? 1.25 : 1.35;
        public double Mn { get; set; }
        public int Z1 { get; set; }
        public int Z2 { get; set; }
    }
}
