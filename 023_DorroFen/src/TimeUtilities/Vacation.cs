/*
 * Serializable record of a named period: the start time, end time and name, stored as given with
 * no checks between them.
 */
using System;

namespace DorroFen.TimeUtilities
{
    [Serializable]
    public class Vacation
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string Name { get; set; }
        public Vacation(DateTime startTime, DateTime endTime, string name)
        {
            StartTime = startTime;
            EndTime = endTime;
            Name = name;
        }
    }

}
