/*
 * Tells whether a parameters object is one of the four bevel gear parameter types. Any other type,
 * including null, gives false.
 */
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using JetBrains.Annotations;

namespace Ixritra.Client.Global.Extensions
{
    public static class ParametersExtensions
    {
        public static bool IsBevelGear([NotNull] this IParameters parameters)
        {
            return parameters is StraightBevelGearParameters
                   || parameters is HelicalBevelGearParameters
                   || parameters is GleasonSpiralBevelGearParameters
                   || parameters is EqualPitchBevelGearParameters;
        }
    }
}
