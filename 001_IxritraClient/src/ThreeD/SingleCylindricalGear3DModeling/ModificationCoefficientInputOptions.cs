/*
 * Chooses which quantity the modification coefficient is entered as: Xn, K, Dp, Sn or St.
 */
using System.Reflection;

namespace Ixritra.Client.ThreeD.SingleCylindricalGear3DModeling
{
    [Obfuscation]
    public enum ModificationCoefficientInputOptions
    {
        Xn = 0,

        K = 1,

        Dp = 2,

        Sn = 3,

        St = 4,
    }
}
