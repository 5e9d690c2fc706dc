/*
 * The cached range for one named property. A null bound is not checked, and each flag makes its
 * bound inclusive.
 */
using System.Reflection;

namespace Ixritra.Client.Global.Models {
    [Obfuscation]
    public class PropertyValueDescription {
        public string Name { get; set; }

        public double? Minimum { get; set; }

        public double? Maximum { get; set; }

        public bool CanBeEqualToMinimum { get; set; }

        public bool CanBeEqualToMaximum { get; set; }
    }
}
