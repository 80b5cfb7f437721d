/*
 * Reads the newest entries of a named Windows event log into a list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace DiagnosticLibrary.EventLogs
{
    public class EventLogTools
    {
        public static List<EventLogEntry> GetLastEntriesFromEventLog(string logName, int count)
        {
            var listOfEvents = new List<EventLogEntry>(count);
            using (var eventLog = new EventLog(logName))
            {
                var entries = eventLog.Entries;
                // The start index keeps at most count entries from the end. For example, 250
                // entries with count 100 give indices 150 to 249; fewer entries than count give
                // all of them.
                int start = Math.Max(0, entries.Count - count);
                for (int i = start; i < entries.Count; i++)
                {
                    listOfEvents.Add(entries[i]);
                }
            }
            return listOfEvents;
        }
    }
}
