/*
 * One candidate scheme row filled by the tooth-number search; An and Hax are constants, 20.0 and
 * 1.0.
 */
using System.Reflection;

namespace Ixritra.Client.NgwPlanetaryGearTrain.CalculateTeethNumber
{
    [Obfuscation]
    public sealed class CalculateTeethNumberDialogOutputParameters
    {
        public double An => 20.0;
        public double B { get; set; }
        public double Beta { get; set; }
        public double GearRatio { get; set; }
        public double Hax => 1.0;

        public double Hfx
        {
            get
            {
                // Hfx depends on the module: 1.25 for Mn of 1.0 and above, 1.35 below it.
                if (Mn >= 1.0)
                    return 1.25;
                return 1.35;
            }
        }

        public double Mn { get; set; }
        public int PlanetGearNumber { get; set; }
        public int Z1 { get; set; }
        public int Z2 { get; set; }
        public int Z3 { get; set; }
    }
}
