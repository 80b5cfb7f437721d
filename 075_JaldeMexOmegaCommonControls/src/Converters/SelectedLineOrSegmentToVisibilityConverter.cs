/*
 * Shows the element when the item selected in a topology is a line or a segment: a line of the
 * installation, or a topology model whose type is named as one (CytezaLine, CytezaSegment ...).
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.Common.Controls.Converters
{
    public class SelectedLineOrSegmentToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Line)
                return Visibility.Visible;
            var name = value?.GetType().Name ?? string.Empty;
            return name.EndsWith("Line", StringComparison.Ordinal) || name.EndsWith("Segment", StringComparison.Ordinal)
                ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
