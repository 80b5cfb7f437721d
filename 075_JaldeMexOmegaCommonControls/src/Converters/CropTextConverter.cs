/*
 * Shortens a text to the number of characters the parameter gives (20 without one), ending it
 * with an ellipsis when it was cut.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.Omega.Common.Controls.Converters
{
    public class CropTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            int length = parameter != null && int.TryParse(parameter.ToString(), out var given) ? given : 20;
            if (text == null || text.Length <= length)
                return text;
            return text.Substring(0, Math.Max(0, length - 1)) + "\u2026";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
