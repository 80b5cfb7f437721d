/*
 * Shows the element when the value is null; the parameter "NotNull" shows it when the value is set instead.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.Omega.Common.Controls.Converters
{
    public class VisibilityByNullComparisonConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool wantsNull = !string.Equals(parameter as string, "NotNull", StringComparison.OrdinalIgnoreCase);
            return (value == null) == wantsNull ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
