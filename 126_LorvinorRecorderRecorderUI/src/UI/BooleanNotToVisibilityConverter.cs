/*
 * Maps a bool binding to Visibility in reverse, so false shows the element and true collapses it;
 * converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Lorvinor.Recorder.RecorderUI.UI;

public sealed class BooleanNotToVisibilityConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// Value must be a bool, since the cast fails for null or any other type.
		return !(bool)value ? Visibility.Visible : Visibility.Collapsed;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}
