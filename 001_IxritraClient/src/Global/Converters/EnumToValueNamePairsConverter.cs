/*
 * Builds a list of value/name pairs from an enum type, optionally limited to a comma-separated set
 * of numbers given as the converter parameter. Each name comes from the member's DisplayAttribute,
 * or else the member name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.Global.Converters
{
    [ValueConversion(typeof(Enum), typeof(List<EnumValueNamePair>))]
    public class EnumToValueNamePairsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var enumValueNamePairs = new List<EnumValueNamePair>();
            // 对需要指定值的枚举反馈初始化
            var specifyValues = new List<int>();
            // The filter applies only if every piece parses as an int. "1,3" keeps values 1 and 3,
            // while "1,a" leaves the filter empty, so every value is listed.
            if (parameter is string str && !string.IsNullOrEmpty(str))
            {
                var strings = str.Split(',');
                if (strings.All(x => int.TryParse(x, out _)))
                {
                    specifyValues.AddRange(strings.Select(int.Parse));
                }
            }

            // The bound value must be the enum Type itself; otherwise the list stays empty.
            if (value is Type enumType)
            {
                Array enumValueArray = enumType.GetEnumValues();
                enumValueNamePairs.AddRange(enumValueArray.Cast<Enum>()
                    .Where(o => !specifyValues.Any() || specifyValues.Any(x => x == System.Convert.ToInt32(o)))
                    .Select(o => new EnumValueNamePair { Value = o, Name = GetEnumDisplayName(o) }));
            }

            return enumValueNamePairs;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Empty;
        }

        private static string GetEnumDisplayName(Enum enumObj)
        {
            if (enumObj == null)
            {
                return string.Empty;
            }

            // Only the field's first custom attribute is checked. If that attribute is not a
            // DisplayAttribute, the member name is returned.
            if (enumObj.GetType().GetField(enumObj.ToString()).GetCustomAttributes(false).FirstOrDefault() is DisplayAttribute attribute)
            {
                return attribute.Name;
            }

            return enumObj.ToString();
        }
    }
}
