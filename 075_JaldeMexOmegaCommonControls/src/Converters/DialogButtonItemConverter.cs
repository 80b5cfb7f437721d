/*
 * The caption of a dialog button, or the name of its result when it has no caption.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.Omega.Common.Controls.Converters
{
    public class DialogButtonItemConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var item = value as DialogButtonItem;
            if (item == null)
                return value;
            return string.IsNullOrEmpty(item.Caption) ? item.Result.ToString() : item.Caption;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
