/*
 * The width of one tab when the tabs share the tab control's width equally: values are the
 * control's width and the number of tabs; the parameter is a margin taken off each tab.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.Omega.Common.Controls.Converters
{
    public class TaskTabItemWidthMultiValueConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length < 2 || !(values[0] is double width) || values[1] == null)
                return 0.0;
            int count = System.Convert.ToInt32(values[1], culture);
            double margin = parameter != null && double.TryParse(parameter.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var given) ? given : 0;
            return count > 0 ? Math.Max(0, width / count - margin) : 0.0;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
