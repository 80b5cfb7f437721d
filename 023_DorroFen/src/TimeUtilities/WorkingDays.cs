/*
 * Serializable set of seven flags, one per weekday, telling which days count as working days; a
 * new instance marks Monday to Friday as working and the weekend as not.
 */
using System;

namespace DorroFen.TimeUtilities
{
    [Serializable()]
    public class WorkingDays
    {
        public WorkingDays() {
            Monday = true;
            Tuesday = true;
            Wednesday = true;
            Thursday = true;
            Friday = true;

            Saturday = false;
            Sunday = false;
        }

        public bool Monday { get; set; }
        public bool Tuesday { get; set; }
        public bool Wednesday { get; set; }
        public bool Thursday { get; set; }
        public bool Friday { get; set; }
        public bool Saturday { get; set; }
        public bool Sunday { get; set; }
    }
}
