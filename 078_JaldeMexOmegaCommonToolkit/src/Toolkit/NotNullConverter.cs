/*
 * True when the value is set, false for null (for example to enable a button once something is
 * selected).
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace JaldeMex.Omega.Common.Toolkit
{
    public class NotNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
