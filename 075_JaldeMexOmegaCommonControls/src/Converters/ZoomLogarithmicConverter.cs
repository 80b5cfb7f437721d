/*
 * Maps a zoom factor to a slider position on a base-2 logarithmic scale (1 is 0, 2 is 1, 0.5 is
 * -1), so that zooming in and out take the same slider travel; back, the position to the factor.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.Omega.Common.Controls.Converters
{
    public class ZoomLogarithmicConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double zoom = System.Convert.ToDouble(value, culture);
            return zoom > 0 ? Math.Log(zoom, 2) : 0.0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Math.Pow(2, System.Convert.ToDouble(value, culture));
        }
    }
}
