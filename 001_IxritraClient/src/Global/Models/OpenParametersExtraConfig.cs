/*
 * Holds one extra option, UseSphericalInvolute, which defaults to false.
 */
namespace Ixritra.Client.Global.Models {
    public class OpenParametersExtraConfig {
        public bool UseSphericalInvolute { get; set; }
    }
}
