/*
 * Chooses the root circle input: Df, HfStar or CnStar, numbered 0 to 2.
 */
using System.Reflection;

namespace Ixritra.Client.ThreeD.SingleCylindricalGear3DModeling
{
    [Obfuscation]
    public enum RootCircleInputOptions
    {
        Df = 0,

        HfStar = 1,

        CnStar = 2,
    }
}
