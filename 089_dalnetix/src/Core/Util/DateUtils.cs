using System;

namespace dalnetix.Core.Util
{
    /// <summary>
    /// A calendar week: its ISO 8601 week-based year and week number.
    /// </summary>
    public struct CalendarWeek
    {
        public CalendarWeek(int year, int week) : this()
        {
            Year = year;
            Week = week;
        }

        public int Year { get; private set; }
        public int Week { get; private set; }
    }

    public static class DateUtils
    {
        /// <summary>
        /// The ISO 8601 calendar week of the date (weeks start on Monday; week 1 holds the year's
        /// first Thursday).
        /// </summary>
        public static CalendarWeek GetCalendarWeek(DateTime date)
        {
            int daysFromMonday = ((int)date.DayOfWeek + 6) % 7;
            DateTime thursday = date.Date.AddDays(3 - daysFromMonday);
            return new CalendarWeek(thursday.Year, (thursday.DayOfYear - 1) / 7 + 1);
        }
    }
}
