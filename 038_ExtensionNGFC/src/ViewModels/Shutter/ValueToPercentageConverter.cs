/*
 * WPF binding converter between a raw value and a whole percentage of the full-scale value passed
 * as the converter parameter. For example, 510 with parameter 1020 shows 50, and null gives
 * UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Extension.NGFC.ViewModels.Shutter
{
    public sealed class ValueToPercentageConverter : IValueConverter
    {
        #region " IValueConverter  "

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? DependencyProperty.UnsetValue : (int)Math.Round(100 * System.Convert.ToDouble(value) / System.Convert.ToDouble(parameter));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed int. For example, 50 with parameter 1020 converts back to
            // 510.0.
            return (int)value / 100.0 * System.Convert.ToDouble(parameter);
        }

        #endregion " IValueConverter  "
    }
}
