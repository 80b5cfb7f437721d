/*
 * A WPF converter that shows a TimeSpan as localized hours and minutes, or "-" when it is near
 * zero. ConvertBack returns its input unchanged.
 */
namespace lanleLor.Calbevio.ValueConverters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    using lanleLor.Calbevio.Localization;

    public class TimeSpanValueConverter : IValueConverter
    {
        private static readonly string HoursLabel = LocalizableStrings.Messages["Hours"].ToString();
        private static readonly string MinutesLabel = LocalizableStrings.Messages["Minutes"].ToString();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TimeSpan)
            {
                var ts = (TimeSpan)value;
                // Only the hour, minute and second parts are checked and days are never shown. So
                // 0:00:01 gives "-", 0:00:30 gives "0 h 0 min", and 1 day 2:05 shows only 2 h 5
                // min.
                if (ts.Hours == 0 && ts.Minutes == 0 && ts.Seconds <=1)
                {
                    return "-";
                }

                return $"{ts.Hours} {HoursLabel} {ts.Minutes} {MinutesLabel}";
            }

            // Null and every non-TimeSpan input end here.
            throw new ArgumentException("TimeSpan is expected on input");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
