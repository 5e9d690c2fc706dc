/*
 * Picks the force-analysis sketch for a bevel gear from three bound values (gear category,
 * left/right hand, rotation direction) and loads it as a bitmap from the application's pack
 * resources. It converts one way only.
 */
using Ixritra.Client.Global.Enumerations;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Ixritra.Client.Global.Converters
{
    [ValueConversion(typeof(object[]), typeof(BitmapImage))]
    public class BevelGearOptionsToSketchConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The values must come in exactly this order and with exactly these types. A wrong
            // count, a null array or any mismatched type returns null instead of an image.
            if (values != null && values.Length == 3
                               && values[0] is BevelGearCategories bevelGearCategories
                               && values[1] is LeftRight leftRight
                               && values[2] is ClockwiseAnticlockwise clockwiseAnticlockwiseImpellers)
            {
                string uriString;
                switch (bevelGearCategories)
                {
                    // Straight and zero categories ignore the hand value and differ only by
                    // direction. Any direction other than Anticlockwise gets the clockwise sketch.
                    case BevelGearCategories.StraightBevelGear:
                    case BevelGearCategories.ZeroBevelGear:
                        uriString = clockwiseAnticlockwiseImpellers == ClockwiseAnticlockwise.Anticlockwise
                            ? "pack://application:,,,/Resources/Images/BevelGearForceAnalysis/Beta0Anticlockwise.png"
                            : "pack://application:,,,/Resources/Images/BevelGearForceAnalysis/Beta0Clockwise.png";
                        break;
                    case BevelGearCategories.HelicalBevelGear:
                    case BevelGearCategories.SpiralBevelGear:
                    case BevelGearCategories.OtherCurvedToothBevelGear:
                        // The remaining categories combine hand and direction into four sketches.
                        // For example, SpiralBevelGear, Left, Clockwise traces to
                        // BetaLeftClockwise.png, and any hand other than Right falls to the left
                        // images.
                        uriString = leftRight == LeftRight.Right
                            ? clockwiseAnticlockwiseImpellers == ClockwiseAnticlockwise.Anticlockwise
                                ? "pack://application:,,,/Resources/Images/BevelGearForceAnalysis/BetaRightAnticlockwise.png"
                                : "pack://application:,,,/Resources/Images/BevelGearForceAnalysis/BetaRightClockwise.png"
                            : clockwiseAnticlockwiseImpellers == ClockwiseAnticlockwise.Anticlockwise
                                ? "pack://application:,,,/Resources/Images/BevelGearForceAnalysis/BetaLeftAnticlockwise.png"
                                : "pack://application:,,,/Resources/Images/BevelGearForceAnalysis/BetaLeftClockwise.png";
                        break;
                    default:
                        // A category outside the five listed throws rather than returning null.
                        throw new ArgumentOutOfRangeException();
                }

                return new BitmapImage(new Uri(uriString));
            }

            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
