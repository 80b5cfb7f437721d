/*
 * Maps a bool binding to a list selection mode: true allows multiple selection and false allows a
 * single one; converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace Lorvinor.Recorder.RecorderUI.UI;

public class BooleanToSelectionModeConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// Value must be a bool, since the cast fails for null or any other type.
		return (bool)value ? SelectionMode.Multiple : SelectionMode.Single;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}
