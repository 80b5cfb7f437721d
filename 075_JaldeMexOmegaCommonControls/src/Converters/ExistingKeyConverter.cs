/*
 * The application resource stored under the key given as value (for example an icon named after a
 * product); the resource named by the parameter when there is none.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.Omega.Common.Controls.Converters
{
    public class ExistingKeyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var resource = value == null ? null : Application.Current?.TryFindResource(value);
            return resource ?? (parameter == null ? null : Application.Current?.TryFindResource(parameter));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
