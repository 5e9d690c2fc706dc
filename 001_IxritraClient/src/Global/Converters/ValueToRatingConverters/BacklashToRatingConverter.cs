/*
 * Rates a pair of numbers in a multi-binding as Qualified, Undetermined or Unqualified by
 * comparing the first value against the second.
 */
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Ixritra.Client.Global.Converters.ValueToRatingConverters
{
    [ValueConversion(typeof(double[]), typeof(Ratings?))]
    public class BacklashToRatingConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values != null && values.Length == 2)
            {
                // Each value is turned into text and parsed as a double in the current culture. A
                // wrong count or an unparsable value gives null, not a rating.
                if (double.TryParse(values[0]?.ToString(), out double value0) && double.TryParse(values[1]?.ToString(), out double value1))
                {
                    if (value0.IsInvalid() || value1.IsInvalid())
                    {
                        return Ratings.Unqualified;
                    }
                    else if (value0 >= value1)
                    {
                        // With a second value of 0.1, a first value of 0.2 is Qualified, 0.05 is
                        // Undetermined, and 0 or -0.01 is Unqualified. NaN or infinity in either
                        // value is Unqualified.
                        return Ratings.Qualified;
                    }
                    else if (value0 > 0F && value0 < value1)
                    {
                        return Ratings.Undetermined;
                    }
                    else
                    {
                        return Ratings.Unqualified;
                    }
                }
            }

            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
