/*
 * Pairs any action object with a time and prints them as the general date-time followed by the
 * action.
 */
using System;

namespace BOSCommon.Client.Actions
{
    public class ActionAndTime
    {
        public object Action;
        public DateTime Time;

        public ActionAndTime(object action, DateTime now)
        {
            Action = action;
            Time = now;
        }

        public override string ToString() => Time.ToString("G") + " " + Action;
    }
}
