/*
 * The resource stored under the key built from the value and the parameter (parameter + value, for
 * example "Icon_" and a type name), or null when there is none.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.Omega.Common.Controls.Converters
{
    public class ExistingKeyConverterBis : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;
            return Application.Current?.TryFindResource((parameter as string ?? string.Empty) + value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
