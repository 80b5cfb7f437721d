/*
 * Shows a MAC address in the IEEE 802 form (six pairs of upper-case hex digits separated by
 * hyphens) whatever separators it came with; back, the bare twelve digits.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.Omega.Common.Controls.Converters
{
    public class IEEE802MacAddressConverter : IValueConverter
    {
        private static string Digits(string address)
        {
            var digits = new System.Text.StringBuilder();
            foreach (var c in address ?? string.Empty)
                if (Uri.IsHexDigit(c))
                    digits.Append(char.ToUpperInvariant(c));
            return digits.ToString();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var digits = Digits(value as string);
            if (digits.Length != 12)
                return value;
            var pairs = new string[6];
            for (int i = 0; i < 6; i++)
                pairs[i] = digits.Substring(i * 2, 2);
            return string.Join("-", pairs);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Digits(value as string);
        }
    }
}
