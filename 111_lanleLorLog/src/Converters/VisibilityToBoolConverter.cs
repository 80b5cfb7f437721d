/*
 * Turns a bool into a Visibility: true gives Visible and false gives Collapsed, so the hidden
 * element takes no layout space.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace lanleLor.Log.Converters
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class VisibilityToBoolConverter : IValueConverter
    {
        /// <summary>
        /// The value is unboxed directly, so a null input throws NullReferenceException and a
        /// non-bool input throws InvalidCastException.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // map false -> collapsed, true -> visible
            if ((bool)value)
            {
                return Visibility.Visible;
            }

            return Visibility.Collapsed;
        }

        /// <summary>
        /// Returns null for any input, so only the bool-to-Visibility direction carries a value.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
