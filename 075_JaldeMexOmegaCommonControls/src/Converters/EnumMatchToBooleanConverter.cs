/*
 * True when the value's text equals the parameter (radio buttons over an enum or a mode); back,
 * true gives the parameter as a value of the target type and false leaves the source as it is.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.Omega.Common.Controls.Converters
{
    public class EnumMatchToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && parameter != null && string.Equals(value.ToString(), parameter.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is bool b && b) || parameter == null)
                return Binding.DoNothing;
            if (targetType.IsEnum)
                return Enum.Parse(targetType, parameter.ToString(), true);
            return parameter;
        }
    }
}
