// Test-only stand-in for WPF's System.Windows.Data.IValueConverter (PresentationFramework), so the
// Linux test process can run code that names it. The client itself builds against the real WPF.
using System;
using System.Globalization;

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}
