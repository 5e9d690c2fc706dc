/*
 * Chooses the tip circle input: Da (0, the default) or HaStar (1).
 */
using System.Reflection;

namespace Ixritra.Client.ThreeD.SingleCylindricalGear3DModeling
{
    [Obfuscation]
    public enum TipCircleInputOptions
    {
        Da = 0,

        HaStar = 1,
    }
}
