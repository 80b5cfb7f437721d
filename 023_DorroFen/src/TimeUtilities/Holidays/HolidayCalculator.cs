/*
 * Recomputes every holiday in list order from the given day, or from today, then returns the first
 * whose new Date is that day, or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DorroFen.TimeUtilities.Holidays
{
    public static class HolidayCalculator
    {

        public static Holiday Calculate(List<Holiday> holidayList, DateTime? date = null)
        {
            DateTime todayDate = DateTime.Now;
            if (date != null) todayDate = (DateTime)date;
            // Time of day is dropped so the rules compare against midnight.
            var startingDate = new DateTime(todayDate.Year, todayDate.Month, todayDate.Day);

            foreach (var holiday in holidayList)
            {
                holiday.Calculate(startingDate, holidayList);
            }

            return holidayList.FirstOrDefault(x => x.Date.DayOfYear == todayDate.DayOfYear && x.Date.Year == todayDate.Year);
        }
    }
}
