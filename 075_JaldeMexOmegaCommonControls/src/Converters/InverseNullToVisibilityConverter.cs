/*
 * Null shows the element (for example a placeholder); a value collapses it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.Omega.Common.Controls.Converters
{
    public class InverseNullToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
