/*
 * The brush of a consumption bar: grey at 0, green below 80 %, orange up to 100 %, red above. It
 * takes a ProgressColorState or a percentage.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace JaldeMex.Omega.Common.Controls.Converters
{
    public class ProgressColorConverter : IValueConverter
    {
        public static ProgressColorState StateOf(double percent)
        {
            if (percent <= 0) return ProgressColorState.Grey;
            if (percent < 80) return ProgressColorState.Green;
            if (percent <= 100) return ProgressColorState.Orange;
            return ProgressColorState.Red;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var state = value is ProgressColorState given ? given : StateOf(System.Convert.ToDouble(value ?? 0, culture));
            switch (state)
            {
                case ProgressColorState.Green: return Brushes.Green;
                case ProgressColorState.Orange: return Brushes.Orange;
                case ProgressColorState.Red: return Brushes.Red;
                default: return Brushes.Gray;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
