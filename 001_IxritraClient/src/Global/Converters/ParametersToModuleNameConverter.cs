/*
 * Maps a gear parameters object to the ModuleNames entry for its module by matching on the
 * object's runtime type. It converts one way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Ixritra.Client.Global.Models;
using Ixritra.Shared.NetStandard.Enumerations;

namespace Ixritra.Client.Global.Converters
{
    public class ParametersToModuleNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Cases are tested top to bottom with type patterns, so an object matching several
            // listed types gets the first one's module name.
            switch (value)
            {
                case SingleCylindricalGearParameters _:
                    return ModuleNames.SingleCylindricalGear;
                case ExternalCylindricalGearParameters _:
                    return ModuleNames.ExternalCylindricalGear;
                case NgwPlanetaryGearTrainParameters _:
                    return ModuleNames.NgwPlanetaryGearTrain;
                case StraightBevelGearParameters _:
                    return ModuleNames.StraightBevelGear;
                case HelicalBevelGearParameters _:
                    return ModuleNames.HelicalBevelGear;
                case GleasonSpiralBevelGearParameters _:
                    return ModuleNames.GleasonSpiralBevelGear;
                case EqualPitchBevelGearParameters _:
                    return ModuleNames.EqualPitchBevelGear;
                case OneToothDifferenceCycloidalGearParameters _:
                    return ModuleNames.OneToothDifferenceCycloidalGear;
            }

            // A null value or any type not listed above yields null rather than a module name.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back from a module name throws, so the binding must be one-way.
            throw new NotImplementedException();
        }
    }
}
