/*
 * Holds one holiday rule and the next date it falls on. Type picks one of seven rules, each
 * reading its own settings group, and Calculate runs the matching method, which writes Date. Most
 * rules give the first matching day on or after the starting date. They walk forward month by
 * month and day by day through the shared helpers, and retry with a later start when a result
 * lands earlier. Date is the only state the rules share: a days-after rule reads another holiday's
 * Date, so that one must be computed first.
 */
using BOSCommon.Object;
using BOSCommon.Object.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace DorroFen.TimeUtilities.Holidays
{
    [Serializable()]
    public class Holiday : GenericObject
    {
        public Holiday() {
            Initialize();
        }

        /// <summary>
        /// Does not call Initialize, so a restored holiday's Date changes only when Calculate next
        /// runs.
        /// </summary>
        public Holiday(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>Gives a new holiday the date its default settings make from today on.</summary>
        private void Initialize()
        {
            Calculate(DateTime.Today, new List<Holiday> { this });
        }

        protected override void OnCreate()
        {
            base.OnCreate();
            Name = "Holiday Name";
            // MinValue stands for no computed date until a rule method writes Date.
            Date = System.DateTime.MinValue;

            //model 1
            Month = 1;
            // Month values start at 1 because the helpers below walk forward until the month
            // number matches, which a month of 0 never would.
            Day = 1;

            //model 2
            DayOfWeek = DayOfWeek.Sunday;

            //model 3
            HolidayName = "";
            DaysAfterHoliday = 1;

            //model 5
            Month2 = 1;
            Day2 = 1;

            //model 6
            EveryXYears = false;
            XYears = 1;
            StartYear = 1;

            //model 8
            Month3 = 1;
            DayOfWeek3 = DayOfWeek.Sunday;

            //model 9
            Month4 = 1;
            Day4 = 1;

            //model 11
            Month5 = 1;
            WeekOfMonth = 1;
            DayOfWeek5 = DayOfWeek.Sunday;
        }

        [SettingInfo(DisplayName = "Name", Category = "\tGeneral")]
        public string Name { get; set; }

        /// <summary>
        /// Chooses which method Calculate runs; each settings group is tied to one value through
        /// FilterPropertyValue.
        /// </summary>
        [SettingInfo(DisplayName = "Holiday Type", Category = "\tGeneral")]
        public HolidayType Type { get; set; }
        public string DateString { get=> Date.ToShortDateString(); }

        [SettingInfo(Hidden = true)]
        public DateTime Date { get; set; }
        public string Description { get {return Type.ToString(); } }

        ///////////////////////////////////////////////////////////MODEL 1\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\	
        [SettingInfo(DisplayName = "Month", Validator = "DorroFen.TimeUtilities.Holidays.MonthValidator, DorroFen", FilterPropertyName = "Type", FilterPropertyValue = HolidayType.DayOfWeekOnOrAfter, Category = "Settings")]
        public int Month { get; set; }

        [SettingInfo(DisplayName = "Day", Validator = "DorroFen.TimeUtilities.Holidays.DayValidator, DorroFen", FilterPropertyName = "Type", FilterPropertyValue = HolidayType.DayOfWeekOnOrAfter, Category = "Settings")]
        public int Day { get; set; }

        [SettingInfo(DisplayName = "Day of Week", FilterPropertyName = "Type", FilterPropertyValue = HolidayType.DayOfWeekOnOrAfter, Category = "Settings")]
        public DayOfWeek DayOfWeek { get; set; }

        public void HolidayDayOfWeekOnOrAfterCalculate(DateTime startingDate)
        {
            int dow = (int)DayOfWeek;
            // DayOfWeek is an enum, so a cast int can hold values outside Sunday (0) to Saturday
            // (6); those throw before the date walk.
            if (dow > 6 || dow < 0) throw new Exception("DOW is greater than 6");

            int m = Month;
            int d = Day;

            // Month and Day give the earliest allowed day; the result is the first DayOfWeek from
            // there that is not before startingDate.
            Date = GetDateByWeekdayOnOrAfter(dow, m, d, startingDate);
        }

        /////////////////////////////////////////////////////////MODEL 3\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\
        [SettingInfo(DisplayName = "Holiday Name", FilterPropertyName = "Type", FilterPropertyValue = HolidayType.DaysAfterHoliday, Category = "Settings")]
        public string HolidayName { get; set; }

        [SettingInfo(DisplayName = "Days after Holiday", Validator = "General.DaysAfterHolidayValidator", FilterPropertyName = "Type", FilterPropertyValue = HolidayType.DaysAfterHoliday, Category = "Settings")]
        public int DaysAfterHoliday { get; set; }

        public void HolidayDaysAfterHolidayCalculate(DateTime startingDate, List<Holiday> holidays)
        {
            // Takes the first holiday whose Name equals HolidayName exactly; with no match, Date
            // keeps its previous value.
            var holiday=holidays.FirstOrDefault(x => x.Name == HolidayName);
            if (holiday != null)
            {
                // Reads that holiday's Date as it stands now, so in a pass over a list it must
                // come earlier to be recomputed; DaysAfterHoliday 1 gives the day after it.
                Date = holiday.Date.AddDays(DaysAfterHoliday);
            }
        }

        /////////////////////////////////////////////////////////MODEL 4\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\

        public void HolidayEasterCalculate(DateTime startingDate)
        {
            var firstDayOfMonth = GetFirstDayOfMonth(startingDate);
            int year = firstDayOfMonth.Year;

            // From May on, this year's Easter, which falls in March or April, is already past, so
            // the search starts a year later; a March or April start keeps this year and relies on
            // the retry in Easter.
            if (firstDayOfMonth.Month > 4)
            {
                year = year + 1;
            }

            Date = Easter(year, startingDate); // return the day of easter in the following year
        }

        private DateTime Easter(int y, DateTime startingDate)
        {
            // Gregorian Easter computus in integer arithmetic; month and day come from one sum, so
            // if h + m - 7 * n is 10, 124 / 31 gives month 4 and 124 % 31 + 1 gives day 1.
            int a = y % 19;
            int b = y / 100;
            int c = y % 100;
            int d = b / 4;
            int e = b % 4;
            int f = (b + 8) / 25;
            int g = (b - f + 1) / 3;
            int h = (19 * a + b - d - g + 15) % 30;
            int j = c / 4;
            int k = c % 4;
            int m = (32 + 2 * e + 2 * j - h - k) % 7;
            int n = (a + 11 * h + 22 * m) / 451;
            int month = (h + m - 7 * n + 114) / 31;
            int day = ((h + m - 7 * n + 114) % 31) + 1;
            if (new DateTime(y, month, day) < startingDate) return Easter(y + 1, startingDate);
            return new DateTime(y, month, day);
        }

        /////////////////////////////////////////////////////////MODEL 5\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\
       
        [SettingInfo(DisplayName = "Month", Validator = "DorroFen.TimeUtilities.Holidays.MonthValidator, DorroFen", FilterPropertyName = "Type", FilterPropertyValue = HolidayType.FixedDay, Category = "Settings")]
        public int Month2 { get; set; }

        [SettingInfo(DisplayName = "Day", Validator = "DorroFen.TimeUtilities.Holidays.DayValidator, DorroFen", FilterPropertyName = "Type", FilterPropertyValue = HolidayType.FixedDay, Category = "Settings")]
        public int Day2 { get; set; }

        [SettingInfo(DisplayName = "Every X Years", FilterPropertyName = "Type", FilterPropertyValue = HolidayType.FixedDay, Category = "Settings")]
        public bool EveryXYears { get; set; }

        [SettingInfo(DisplayName = "X Years", Validator = "DorroFen.TimeUtilities.Holidays.FixedDayXYearsValidator, DorroFen", Category = "Settings", FilterPropertyName = "EveryXYearsFilter", FilterPropertyValue = true)]
        public int XYears { get; set; }

        [SettingInfo(DisplayName = "Start Year", Validator = "DorroFen.TimeUtilities.Holidays.FixedDateStartYearValidator, DorroFen", Category = "Settings", FilterPropertyName = "EveryXYearsFilter", FilterPropertyValue = true)]
        public int StartYear { get; set; }

        [SettingInfo(Hidden = true)]
        public bool EveryXYearsFilter { get => Type == HolidayType.FixedDay && EveryXYears; }

        public void HolidayFixedDayCalculate(DateTime startingDate)
        {
            int m = Month2;
            int d = Day2;

            int y = startingDate.Year;
            // For 29 February the year moves forward until it is a leap year and the date is not
            // before startingDate, so the year-ahead step below never applies to it.
            if (m == 2 && d == 29) while (!DateTime.IsLeapYear(y) || new DateTime(y, m, d) < startingDate) y++;
            // A month and day that form no real date, such as 31 in a 30-day month, fail to parse
            // and leave Date unchanged.
            if (!DateTime.TryParse($"{y}-{m}-{d}", out DateTime hStart)) return;

            // A date already passed this year moves to next year, giving the first occurrence on
            // or after startingDate.
            if (hStart < startingDate) hStart = hStart.AddYears(1);

            if (EveryXYears)
            {
                int x = StartYear;

                // Steps from StartYear by XYears to the first year in that series not before
                // hStart: StartYear 2001 and XYears 4 with hStart in 2026 check 2025, which is
                // earlier, then stop at 2029.
                while (hStart > new DateTime(x, hStart.Month, hStart.Day))
                {
                    x += XYears;
                }

                Date = new DateTime(x, hStart.Month, hStart.Day);
                return;
            }

            Date = hStart;           
        }

        /////////////////////////////////////////////////////////MODEL 8\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\

        [SettingInfo(DisplayName = "Month", Validator = "DorroFen.TimeUtilities.Holidays.MonthValidator, DorroFen", FilterPropertyName = "Type", FilterPropertyValue = HolidayType.LastFullWeekOfMonth, Category = "Settings")]
        public int Month3 { get; set; }

        [SettingInfo(DisplayName = "Day of Week", FilterPropertyName = "Type", FilterPropertyValue = HolidayType.LastFullWeekOfMonth, Category = "Settings")]
        public DayOfWeek DayOfWeek3 { get; set; }

        public void HolidayLastFullWeekOfMonthCalculate(DateTime startingDate)
        {
            int m = Month3;
            int dow = (int)DayOfWeek3;
            // Week 5 makes the helper return the last DayOfWeek3 of the month on or after
            // startingDate.
            DateTime d = GetDateByMonthWeekWeekday(m, 5, dow, startingDate);
            // With Sunday as 0, adding 6 - dow reaches that week's Saturday; if it spills into the
            // next month, the week is not full and the previous week is used. In a 31-day month
            // whose last Monday is the 29th, Saturday would be the 34th, so Date becomes the 22nd.
            Date = d.AddDays(6 - dow).Month == m ? d : d.AddDays(-7);
            // Stepping back a week can land before startingDate, so the rule runs again from the
            // first day of the same month a year later.
            if (Date < startingDate) HolidayLastFullWeekOfMonthCalculate(GetFirstDayOfMonth(startingDate).AddYears(1));
        }

        /////////////////////////////////////////////////////////MODEL 9\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\

        [SettingInfo(DisplayName = "Month", Validator = "DorroFen.TimeUtilities.Holidays.MonthValidator, DorroFen", FilterPropertyName = "Type", FilterPropertyValue = HolidayType.WeekdayOnOrAfter, Category = "Settings")]
        public int Month4 { get; set; }

        [SettingInfo(DisplayName = "Day", Validator = "DorroFen.TimeUtilities.Holidays.DayValidator, DorroFen", FilterPropertyName = "Type", FilterPropertyValue = HolidayType.WeekdayOnOrAfter, Category = "Settings")]
        public int Day4 { get; set; }

        public void HolidayWeekdayOnOrAfterCalculate(DateTime startingDate)
        {
            int m = Month4;
            int d = Day4;
            int y = startingDate.Year;
            if (m == 2 && d == 29) while (!DateTime.IsLeapYear(y) || new DateTime(y, m, d) < startingDate) y++;
            var hStart = new DateTime(y, m, d);

            //move one year up
            if (hStart < startingDate) hStart = hStart.AddYears(1);

            // A date on Saturday or Sunday moves to the following Monday; this runs after the year
            // choice, so the shift only moves it later.
            while (hStart.DayOfWeek.Equals(DayOfWeek.Saturday) || hStart.DayOfWeek.Equals(DayOfWeek.Sunday))
            {
                hStart = hStart.AddDays(1);
            }
            Date = hStart;
        }

        /////////////////////////////////////////////////////////MODEL 11\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\

        [SettingInfo(DisplayName = "Month", Validator = "DorroFen.TimeUtilities.Holidays.MonthValidator, DorroFen", FilterPropertyName = "Type", FilterPropertyValue = HolidayType.WeekOfMonth, Category = "Settings")]
        public int Month5 { get; set; }

        [SettingInfo(DisplayName = "Week of Month", Validator = "DorroFen.TimeUtilities.Holidays.WeekOfMonthValidator, DorroFen", FilterPropertyName = "Type", FilterPropertyValue = HolidayType.WeekOfMonth, Category = "Settings")]
        public int WeekOfMonth { get; set; }

        [SettingInfo(DisplayName = "Day of Week", FilterPropertyName = "Type", FilterPropertyValue = HolidayType.WeekOfMonth, Category = "Settings")]
        public DayOfWeek DayOfWeek5 { get; set; }

        public void HolidayWeekOfMonthCalculate(DateTime startingDate)
        {
            int m = Month5;
            int wom = WeekOfMonth;
            int dow = (int)DayOfWeek5;

            // WeekOfMonth 1 to 4 picks that occurrence of the weekday; a week past the month's end
            // falls back one week, so 5 means the last one.
            Date = GetDateByMonthWeekWeekday(m, wom, dow, startingDate);
        }

        //////////////////MAINS

        public void Calculate(DateTime startingDate, List<Holiday> holidays)
        {
            // A Type matching no case leaves Date as it was.
            switch (Type)
            {
 
                case HolidayType.DayOfWeekOnOrAfter:
                   HolidayDayOfWeekOnOrAfterCalculate(startingDate);
                    break;
                
                case HolidayType.DaysAfterHoliday:
                    HolidayDaysAfterHolidayCalculate(startingDate, holidays);
                    break;

                case HolidayType.Easter:
                    HolidayEasterCalculate(startingDate);
                    break;
                
                case HolidayType.FixedDay:
                    HolidayFixedDayCalculate(startingDate);
                    break;
                
                case HolidayType.LastFullWeekOfMonth:
                    HolidayLastFullWeekOfMonthCalculate(startingDate);
                    break;
                
                case HolidayType.WeekdayOnOrAfter:
                    HolidayWeekdayOnOrAfterCalculate(startingDate);
                    break;
                
                case HolidayType.WeekOfMonth:
                    HolidayWeekOfMonthCalculate(startingDate);
                    break;
            }
        }

        /////////////////////////

        public DateTime GetDateByWeekdayOnOrAfter(int weekday, int m, int d, DateTime startDate)
        {
            // The month walk crosses into the next year when needed: target month 3 from a start
            // in May reaches March of the next year.
            DateTime startOfMonth = GetFirstDayOfMonth(startDate);

            while (startOfMonth.Month != m) // move forward from the beginning of the start month to the target month
            {
                startOfMonth = startOfMonth.AddMonths(1);
            }

            startOfMonth = startOfMonth.AddDays(d - 1); // get the target day
            
            // Takes at most six steps: if day 20 is a Thursday and weekday is Monday (1), four
            // steps give the 24th.
            while (weekday != (int)startOfMonth.DayOfWeek) // move through the days of target month to get the the target weekday
            {
                startOfMonth = startOfMonth.AddDays(1);
            }

            // Only when the target month is startDate's own month can the result fall before
            // startDate; retrying from a month later walks on to that month of the next year.
            if (startOfMonth < startDate) return GetDateByWeekdayOnOrAfter(weekday, m, d, startDate.AddMonths(1));

            return startOfMonth;
        }

        public DateTime GetDateByMonthWeekWeekday(int month, int week, int weekday, DateTime startDate)
        {
            var startOfMonth = GetFirstDayOfMonth(startDate);
            while (startOfMonth.Month != month)
            {
                startOfMonth = startOfMonth.AddMonths(1);
            }

            while ((int)startOfMonth.DayOfWeek != weekday)
            {
                startOfMonth = startOfMonth.AddDays(1);
            }

            DateTime r;

            if (week == 1) // must be first
            {
                r = startOfMonth;
            }
            else
            {
                // Each later week adds seven days: with the first Friday on the 3rd, week 5 gives
                // 31, which in a 30-day month exceeds the length and drops back to the 24th, the
                // last Friday.
                int days = (week * 7) - 7;
                int targetDay = startOfMonth.Day + days;
                int daysInMonth = DateTime.DaysInMonth(startOfMonth.Year, startOfMonth.Month);

                if (targetDay > daysInMonth) targetDay -= 7;

                r = new DateTime(startOfMonth.Year, startOfMonth.Month, targetDay);
            }

            // An earlier result retries from the same day a year later, which walks to the target
            // month of the next year.
            if (r >= startDate)
            {
                return r;
            }
            else{
                return GetDateByMonthWeekWeekday(month, week, weekday, startDate.AddYears(1));
            }
        }

        public DateTime GetFirstDayOfMonth(DateTime dt)
        {
            // Drops the day and the time of day, so month walks start at midnight on the 1st and
            // compare by date with startingDate.
            return new DateTime(dt.Year, dt.Month, 1);
        }
    }
}
