namespace DorroFen.TimeUtilities.Holidays
{
    /// <summary>How a holiday's date is found each year (the models of Holiday.Calculate).</summary>
    public enum HolidayType
    {
        /// <summary>The first given day of week on or after a month and day.</summary>
        DayOfWeekOnOrAfter,
        /// <summary>A number of days after another holiday of the list.</summary>
        DaysAfterHoliday,
        Easter,
        /// <summary>The same month and day (every year, or every X years from a start year).</summary>
        FixedDay,
        /// <summary>A day of week in the last full week of a month.</summary>
        LastFullWeekOfMonth,
        /// <summary>A month and day, moved to the next working day when it falls on a weekend.</summary>
        WeekdayOnOrAfter,
        /// <summary>The n-th given day of week of a month.</summary>
        WeekOfMonth,
    }
}
