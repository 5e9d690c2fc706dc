/*
 * Turns an enum value into its member's DisplayAttribute Name so bindings can show readable text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Data;

namespace Ixritra.Client.Global.Converters
{
    [ValueConversion(typeof(Enum), typeof(string))]
    public class EnumToDisplayNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter must be the enum Type itself, and value.ToString() is looked up as a
            // member name. A null value, a missing Type or an absent DisplayAttribute yields null.
            var memInfo = value == null ? null : (parameter as Type)?.GetMember(value.ToString());

            var info = memInfo?.FirstOrDefault();

            var descriptionAttribute = info?.GetCustomAttribute<DisplayAttribute>();

            return descriptionAttribute?.Name;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
