/*
 * Publishes the local date and time as read-only node values and runs the host's clock settings. A
 * one-shot timer ticks every second, but it runs a full Update only when the minute changes or a
 * time zone change has set a flag. Update writes the time values to the minute, then the holiday
 * and vacation state, and last the working-day flag, which depends on those two. Each value is
 * pushed to the host through PropertyChanged. The hidden functions read and change the time zone,
 * the NTP server, NTP sync and the clock, choosing command-line tools or files by OS.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Runtime.Serialization;
using BOSCommon.Helpers.Hardware;
using BOSCommon.Interfaces;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using Microsoft.Win32;

using DorroFen.Helpers;
using DorroFen.TimeUtilities;
using DorroFen.TimeUtilities.Holidays;
using BOSCommon.Services.Params;
using static BOSCommon.Helpers.Serialization;
using System.Text.RegularExpressions;
using System.IO;

namespace DorroFen
{
    [NodeInfo(DisplayName = "Time",
        Icon = "Time.svg",
        Info = "Node providing current system date and time.",
        ConfigPanel = "General.Config.TimePanel",
        Controls = "BOSTheme.Controls.DateTime, BOSTheme; BOSTheme.Controls.DateTimeDigital, BOSTheme",
        SystemNode = true)]
    [Serializable]
    public class Time : NodeBase
    {
        #region Private members

        /// <summary>
        /// Created in OnInit, started in OnStart and disposed and set to null in OnStop. The
        /// Elapsed handler restarts it by hand because AutoReset is off.
        /// </summary>
        Timer mRefreshTimer;

        /// <summary>
        /// Set by SetCurrentTimeZone so that the next tick runs Update even if the minute number
        /// has not changed. The tick handler clears it afterwards.
        /// </summary>
        bool mForceUpdate;
        /// <summary>
        /// Minute (0–59) of the last timer-driven update. It starts at 0, so the first tick after
        /// OnStart updates again unless the current minute is 0.
        /// </summary>
        int mLastMinuteCheck;

        #endregion

        #region Constructors

        public Time()
        {

        }

        public Time(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {
        }

        #endregion

        #region Public Properties

        #region NodeValue

        /// <summary>
        /// Gives a newly created node empty holiday and vacation lists and a default WorkingDays.
        /// The update methods enumerate these collections without null checks.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            Holidays = new List<Holiday>();
            Vacations = new List<Vacation>();
            WorkingDays = new WorkingDays();
        }

        #region Holidays
        [NodeSetting(DisplayName = "Holidays", Description = "List of holidays.")]
        public List<Holiday> Holidays { get; set; }
        #endregion

        #region Vacations
        [NodeSetting(DisplayName = "Vacations", Description = "List of vacations.")]
        public List<Vacation> Vacations { get; set; }
        #endregion

        #region WorkingDays
        [NodeSetting(DisplayName = "Working Days", Description = "Working days of week.")]
        public WorkingDays WorkingDays { get; set; }
        #endregion
        #endregion
        #endregion

        #region Node Values

        #region Value
        /// <summary>
        /// Local time truncated to whole minutes, since UpdateValues sets seconds to 0. All the
        /// derived values below are computed from it.
        /// </summary>
        [NodeValue(DisplayName = "Value", Description = "Current system's date and time.", ReadOnly = true)]
        public DateTime Value { get; private set; }
        #endregion

        #region UnixTime
        /// <summary>
        /// Converts Value to UTC and subtracts 1970-01-01. Because Value has zero seconds, the
        /// result is always a multiple of 60.
        /// </summary>
        [NodeValue(DisplayName = "Unix Time", Description = "Seconds passed since 1970", Template = "Second", ReadOnly = true)]
        public int UnixTime => (int)(Value.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds;
        #endregion

        #region TimeOfDay
        [NodeValue(DisplayName = "Time Of Day", Description = "Current system's time of day.", ReadOnly = true)]
        public TimeSpan TimeOfDay => Value.TimeOfDay;
        #endregion

        #region Hour
        [NodeValue(DisplayName = "Hour", Description = "Current system's hour.", Template = "Hour", ReadOnly = true)]
        public int Hour => Value.Hour;
        #endregion

        #region Minute
        [NodeValue(DisplayName = "Minute", Description = "Current system's minute.", Template = "Minute", ReadOnly = true)]
        public int Minute => Value.Minute;
        #endregion

        #region DayOfWeek
        [NodeValue(DisplayName = "Day of Week", Description = "Current system's minute.", ReadOnly = true)]
        public DayOfWeek DayOfWeek => Value.DayOfWeek;
        #endregion

        #region Day
        [NodeValue(DisplayName = "Day", Description = "Current system's day.", Template = "Day", ReadOnly = true)]
        public int Day => Value.Day;
        #endregion

        #region Month
        [NodeValue(DisplayName = "Month", Description = "Current system's month.", Template = "Label", ReadOnly = true)]
        public int Month => Value.Month;
        #endregion

        #region Year
        [NodeValue(DisplayName = "Year", Description = "Current system's year.", Template = "Label", ReadOnly = true)]
        public int Year => Value.Year;
        #endregion

        #region IsHoliday
        [NodeValue(DisplayName = "Is Holiday", Description = "Indicates if today is a holiday.", Template = "Label", ReadOnly = true)]
        public bool IsHoliday { get; private set; }
        #endregion

        #region HolidayName
        [NodeValue(DisplayName = "Holiday Name", Description = "Name of holiday.", Template = "Label", ReadOnly = true)]
        public string HolidayName { get; private set; }
        #endregion

        #region IsVacation
        [NodeValue(DisplayName = "Is Vacation", Description = "Indicates if today is a vacation.", Template = "Label", ReadOnly = true)]
        public bool IsVacation { get; private set; }
        #endregion

        #region VacationName
        [NodeValue(DisplayName = "Vacation Name", Description = "Name of vacation.", Template = "Label", ReadOnly = true)]
        public string VacationName { get; private set; }
        #endregion

        #region IsWorkingDay
        [NodeValue(DisplayName = "Is Working Day", Description = "Indicates if today is a working day (is working week day, not vacation and not holiday).", Template = "Label", ReadOnly = true)]
        public bool IsWorkingDay { get; private set; }
        #endregion

        #endregion

        #region Protected Functions

        /// <summary>
        /// Builds the one-second, non-repeating timer and restores the three day flags from the
        /// host's saved values, using the current value as the fallback. The timer must exist
        /// before OnStart calls Start on it.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            mRefreshTimer = new Timer(1000) { AutoReset = false };
            mRefreshTimer.Elapsed += mRefreshTimer_Elapsed;
            IsHoliday = (bool)Host.GetSavedValue("IsHoliday", IsHoliday);
            IsVacation = (bool)Host.GetSavedValue("IsVacation", IsVacation);
            IsWorkingDay = (bool)Host.GetSavedValue("IsWorkingDay", IsWorkingDay);
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Updates at once so values are valid before the first tick, one second later.
            Update();
            mRefreshTimer.Start();
        }

        protected override void OnStop()
        {
            base.OnStop();
            // The null check lets OnStop run when OnInit never created the timer, or when it was
            // already torn down.
            if (mRefreshTimer != null)
            {
                // Unsubscribing before Dispose keeps a pending tick from re-entering the handler
                // after the node has stopped.
                mRefreshTimer.Elapsed -= mRefreshTimer_Elapsed;
                mRefreshTimer.Stop();
                mRefreshTimer.Dispose();
                mRefreshTimer = null;
            }
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Update The View and restart timer
        /// </summary>
        private void mRefreshTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            //  Back ground thread.

            var now = DateTime.Now;
            // Compares only the minute number. For example, a tick at 10:05:00 after the last
            // check at 10:04 triggers Update, and the ticks at 10:05:01 to 10:05:59 do nothing.
            if (mLastMinuteCheck != now.Minute || mForceUpdate)
            {
                mLastMinuteCheck = now.Minute;
                Update();
                mForceUpdate = false;
            }
           
           
            // Restarting after the work, not on a fixed interval, means ticks never overlap even
            // when Update is slow. The null-conditional covers OnStop having already cleared the
            // field.
            try
            {
                mRefreshTimer?.Start();
            }
            catch (ObjectDisposedException)
            {
                // The node was stopped while Update was running.
            }
        }

        /// <summary>
        /// Update all values
        /// </summary>
        private void UpdateValues()
        {
            //  Nodes Dependencies to trig
            DateTime now = DateTime.Now;
            // Drops seconds and milliseconds so that Value changes only once a minute, matching
            // the tick filter.
            Value = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
            Host.PropertyChanged("Value", Value);
            Host.PropertyChanged("UnixTime", UnixTime);
            Host.PropertyChanged("TimeOfDay", TimeOfDay);
            Host.PropertyChanged("Hour", Hour);
            Host.PropertyChanged("Minute", Minute);
            Host.PropertyChanged("DayOfWeek", DayOfWeek);
            Host.PropertyChanged("Day", Day);
            Host.PropertyChanged("Month", Month);
            Host.PropertyChanged("Year", Year);
        }

        /// <summary>
        /// Full system update.
        /// </summary>
        [NodeFunction(Hidden = true)]
        public void Update()
        {
            // Order matters: UpdateWorkingDay reads IsVacation and IsHoliday, so it must run after
            // the two methods that set them.
            UpdateValues();
            UpdateHolidays();
            UpdateVacations();
            UpdateWorkingDay();
        }

        #region Holidays

        private void UpdateHolidays()
        {
            // A non-null result is taken as today's holiday. Its Name is published, and each
            // property is notified only when its value actually changes.
            var h = HolidayCalculator.Calculate(Holidays);
            if (h != null)
            {
                if (IsHoliday != true)
                {
                    IsHoliday = true;
                    Host.PropertyChanged("IsHoliday", IsHoliday);
                }
                if (h.Name != HolidayName)
                {
                    HolidayName = h.Name;
                    Host.PropertyChanged("HolidayName", HolidayName);
                }
            }
            else
            {
                if (IsHoliday != false)
                {
                    IsHoliday = false;
                    Host.PropertyChanged("IsHoliday", IsHoliday);
                }
                // HolidayName starts as null, so the first non-holiday pass sets it to "" and
                // sends one notification.
                if (HolidayName != "")
                {
                    HolidayName = "";
                    Host.PropertyChanged("HolidayName", HolidayName);
                }
            }
        }

        #endregion

        #region Vacations

        private void UpdateVacations()
        {
            // The first vacation whose inclusive range StartTime..EndTime contains the current
            // instant wins, and the method returns at once. It compares with DateTime.Now, not the
            // minute-truncated Value. An empty list falls through to clearing both values.
            foreach (var v in Vacations)
            {
                if (DateTime.Now >= v.StartTime && DateTime.Now <= v.EndTime)
                {
                    if (IsVacation != true)
                    {
                        IsVacation = true;
                        Host.PropertyChanged("IsVacation", IsVacation);
                    }
                    if (v.Name != VacationName)
                    {
                        VacationName = v.Name;
                        Host.PropertyChanged("VacationName", VacationName);
                    }
                    return;
                }
            }
            if (IsVacation != false)
            {
                IsVacation = false;
                Host.PropertyChanged("IsVacation", IsVacation);
            }
            if (string.IsNullOrEmpty(VacationName) == false)
            {
                VacationName = "";
                Host.PropertyChanged("VacationName", VacationName);
            }
        }
        #endregion


        #region Working Days
        void UpdateWorkingDay()
        {
            // Looks up today's flag in WorkingDays. The result is then forced to false on a
            // vacation or holiday, and a notification is sent only when IsWorkingDay changes.
            bool workingDay = false;
            switch (DateTime.Now.DayOfWeek)
            {
                case System.DayOfWeek.Monday:
                    if (WorkingDays.Monday)
                        workingDay = true;
                    break;
                case System.DayOfWeek.Tuesday:
                    if (WorkingDays.Tuesday)
                        workingDay = true;
                    break;
                case System.DayOfWeek.Wednesday:
                    if (WorkingDays.Wednesday)
                        workingDay = true;
                    break;
                case System.DayOfWeek.Thursday:
                    if (WorkingDays.Thursday)
                        workingDay = true;
                    break;
                case System.DayOfWeek.Friday:
                    if (WorkingDays.Friday)
                        workingDay = true;
                    break;
                case System.DayOfWeek.Saturday:
                    if (WorkingDays.Saturday)
                        workingDay = true;
                    break;
                case System.DayOfWeek.Sunday:
                    if (WorkingDays.Sunday)
                        workingDay = true;
                    break;
                // Every defined DayOfWeek value has its own case, so this branch is reached only
                // for out-of-range enum values, which leave workingDay false.
                default:
                    break;
            }
            workingDay = workingDay && !IsVacation && !IsHoliday;
            if (workingDay != IsWorkingDay)
            {
                IsWorkingDay = workingDay;
                Host.PropertyChanged("IsWorkingDay", workingDay);
            }
        }

        #endregion

        #endregion

        #region Static 

        #region GetTicks
        /// <summary>
        /// Milliseconds since 1970-01-01 UTC as a double, the same unit JavaTimeStampToDateTime
        /// takes.
        /// </summary>
        public static double GetTicks()
        {
            return (DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1))).TotalMilliseconds;
        }
        #endregion

        #region JavaTimeStampToDateTime
        /// <summary>
        /// Rounds milliseconds to whole seconds with Math.Round's default banker's rounding; for
        /// example, 2500 gives 2 s and 3500 gives 4 s. The Unspecified-kind epoch is treated as UTC
        /// by ToLocalTime, so the result is in local time.
        /// </summary>
        public static DateTime JavaTimeStampToDateTime(double javaTimeStamp)
        {
            var dateTime = new DateTime(1970, 1, 1);
            dateTime = dateTime.AddSeconds(Math.Round(javaTimeStamp / 1000));
            return dateTime.ToLocalTime();
        }
        #endregion

        #region GetCalendarStrings
        /// <summary>
        /// Returns a JSON array of month name, day number, weekday name and the culture's month-day
        /// pattern, in the current culture. An invalid date makes the DateTime constructor throw,
        /// and the method returns "".
        /// </summary>
        [NodeFunction(Hidden = true)]
        public string GetCalendarStrings(DateStringsParams data)
        {
            try
            {
                var dt = new DateTime(data.Year, data.Month, data.Day);

                return JSSer.Serialize(new[]
                    { dt.ToString("MMMM"),
                        dt.Day.ToString(),
                        dt.ToString("dddd"),
                        dt.ToString("m") });
            }
            catch (Exception)
            {
                return "";
            }
        }
        #endregion

        #region GetDateString
        [NodeFunction(Hidden = true)]
        public string GetDateString(string jsondate)
        {
            try
            {

                // Matches the "/Date(milliseconds)/" JSON date form, allowing a negative value and
                // an optional suffix before the closing parenthesis. Group 1 holds the
                // milliseconds.
                var regex = "/Date\\((-?\\d+)[^)]*\\)/";
                var match = Regex.Match(jsondate, regex);
                if (match.Success)
                {
                    // The result is formatted as short time, then a space, then short date, the
                    // same as the fallback branch below.
                    var dateTime = JavaTimeStampToDateTime(long.Parse(match.Result("$1")));
                    return dateTime.ToShortTimeString() + " " + dateTime.ToShortDateString();
                }
                // A string that is not in the /Date()/ form is tried as an ordinary date string.
                // If that parse fails too, the input is returned unchanged.
                try
                {
                    var dateTime = DateTime.Parse(jsondate).ToLocalTime();
                    return dateTime.ToShortTimeString() + " " + dateTime.ToShortDateString();
                }
                catch (Exception)
                {
                }
                return jsondate;
            }
            catch (Exception)
            {
                // Reached, for example, when long.Parse overflows on a huge number or the input is
                // null.
                return "Error";
            }
        }
        #endregion

        #region GetSupportedTimeZones
        /// <summary>
        /// On Windows the list comes from TimeZoneData. On Linux each line of "timedatectl
        /// list-timezones" becomes a zone whose StandardName is that line.
        /// </summary>
        [NodeFunction(Hidden = true)]
        public Helpers.TimeZone[] GetSupportedTimeZones()
        {
            if (OS.Linux == false)
            {
                var tzd = new TimeZoneData();
                tzd.Init();
                return tzd.SupportedTimeZones;
            }
            return OS.StartProcessLines("timedatectl", "list-timezones", "")
                .Select(line => new { line, tzi = new TimeZoneInformation() { StandardName = line } })
                .Select(v => new Helpers.TimeZone(v.tzi, v.line, "")).ToArray();
        }
        #endregion

        #region GetCurrentTimeZone
        [NodeFunction(Hidden = true)]
        public string GetCurrentTimeZone()
        {
            if (OS.Linux == false)
            {
                var tzd = new TimeZoneData();
                tzd.Init();
                return tzd.CurrentTimeZone;
            }
            // Scans timedatectl output for the "Time zone: " line. For "Time zone: UTC (UTC,
            // +0000)", starting is 0+11=11, "(" is at 15, so the length is 15-1-11=3 and the
            // result is "UTC". The space before the parenthesis is dropped.
            foreach (var line in OS.StartProcessLines("timedatectl"))
            {
                if (line != null && line.Contains("Time zone: "))
                {
                    var starting = line.IndexOf("Time zone: ", StringComparison.Ordinal) + 11;
                    var ending = line.IndexOf("(", StringComparison.Ordinal) - 1 - starting;
                    return line.Substring(starting, ending);
                }
            }
            // An empty string means timedatectl printed no "Time zone: " line.
            return "";
        }
        #endregion

        #region GetTimeServer

        /// <summary>
        /// Returns the configured time server.
        /// </summary>
        [NodeFunction(Hidden = true)]
        public string GetTimeServer()
        {
            // On Windows, if w32tm reports the service is not started, the method restarts it and
            // queries again. It then returns the text between "NtpServer: " and the next comma, or
            // null if either marker is missing.
            if (OS.Linux == false)
            {
                var response = OS.StartProcess("w32tm", "/query /configuration");
                if (response.Contains("The service has not been started"))
                {
                    Startw32TimeService();
                    response = OS.StartProcess("w32tm", "/query /configuration");
                }
                return StringExtract(response, "NtpServer: ", ",");

            }
            // On Linux, returns the value of the first line that begins exactly with "NTP=". A
            // commented "#NTP=" line does not match, so the method falls back to "Default".
            using (var sr = new StreamReader("/etc/systemd/timesyncd.conf"))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.StartsWith("NTP="))
                        return StringExtract(line, "NTP=");
                }
            }
            
            return "Default";
        }
        #endregion

        #region SetTimeServer

        [NodeFunction(Hidden = true)]
        public bool SetTimeServer(string server)
        {
            // Null or empty is allowed through to mean the default server. Any other value must
            // contain only letters, digits, dots, hyphens, colons and spaces, and otherwise the
            // method returns false without running a command.
            if (string.IsNullOrEmpty(server) == false && Regex.IsMatch(server, @"^[A-Za-z0-9.\-: ]+$") == false)
                return false;
            try
            {
                if (OS.Linux == false)
                {
                    // If the first configure call finds the w32time service not running, the
                    // service is restarted and the same configure command is run again
                    // synchronously.
                    var response = OS.StartProcess("w32tm", "/configure /manualpeerlist:" + server + ",0x1 /syncfromflags:manual /update");
                    if (response.Contains("The service has not been started"))
                    {
                        Startw32TimeService();
                        OS.StartProcessSync("w32tm", "/configure /manualpeerlist:" + server + ",0x1 /syncfromflags:manual /update");
                    }
                    return true;
                }
                
                // Rewrites the config file by buffering every line. Each active or commented NTP
                // line is replaced by "NTP=server", or by "#NTP=" when the server is empty or
                // "Default", and all other lines are kept as they were.
                var buffers = new List<string>();
                using (var sr = new StreamReader("/etc/systemd/timesyncd.conf"))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (line.StartsWith("NTP=") || line.StartsWith("#NTP="))
                        {
                            if (string.IsNullOrEmpty(server) == false && server != "Default")
                                buffers.Add("NTP=" + server);
                            else
                                buffers.Add("#NTP=");
                        }
                        else
                            buffers.Add(line);
                    }

                }
                // The file is only reopened for writing after the reader above has closed it, so
                // all lines are already buffered.
                using (var writer = new StreamWriter("/etc/systemd/timesyncd.conf"))
                {
                    foreach (string buffer in buffers)
                    {
                        writer.WriteLine(buffer);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Host.Exception("Error setting time zone.", ex);
            }
            return false;
        }
        #endregion

        #region SetCurrentTimeZone
        /// <summary>
        /// On Linux the zone's StandardName must be non-null and match a tz-style name made of
        /// letters, digits, '/', '_', '+' and '-', because it is concatenated into the timedatectl
        /// command line.
        /// </summary>
        [NodeFunction(Hidden = true)]
        public bool SetCurrentTimeZone(TimeZoneInformation zone)
        {
            if (OS.Linux == false)
            {
                var tzd = new TimeZoneData();
                tzd.Init();
                tzd.SetTimeZoneFromTimeZoneInfo(zone);
            }
            else
            {
                if (zone.StandardName == null || Regex.IsMatch(zone.StandardName, @"^[A-Za-z0-9/_+\-]+$") == false)
                    return false;
                OS.StartProcessSync("timedatectl", "set-timezone " + zone.StandardName + "");
            }
            // Clears cached culture and local time zone data so that DateTime.Now reflects the new
            // zone. After that, mForceUpdate makes the next one-second tick republish the values
            // without waiting for the minute to change.
            System.Globalization.CultureInfo.CurrentCulture.ClearCachedData();
            Host.Server.CheckDateTime();
            mForceUpdate = true;
            return true;
        }
        #endregion

        #region GetNTPSetting
        [NodeFunction(Hidden = true)]
        public bool GetNTPSetting()
        {
            if (OS.Linux == false)
            {
                // Reads the W32Time Type value, with "NTP" as the default passed to GetValue, and
                // reports sync as on when the value contains "NTP".
                var loTime = Registry.GetValue("HKEY_LOCAL_MACHINE\\SYSTEM\\CurrentControlSet\\Services\\W32Time\\Parameters", "Type", "NTP");
                if (loTime.ToString().Contains("NTP"))
                    return true;
            }
            else
            {
                // On Linux, sync counts as on only when timedatectl prints the exact phrase
                // "Network time on: yes".
                if (OS.StartProcess("timedatectl").Contains("Network time on: yes"))
                    return true;
            }

            return false;
        }
        #endregion

        #region GetCurrentDateTime
        [NodeFunction(Hidden = true)]
        public DateTime GetCurrentDateTime()
        {
            return DateTime.Now;
        }
        #endregion

        #region SetNTP
        [NodeFunction(Hidden = true)]
        public void SetNTP(bool enabled)
        {
            if (OS.Linux == false)
            {
                // Writes NoSync or NTP to the same registry value that GetNTPSetting reads.
                var setting = "NoSync";
                if (enabled)
                    setting = "NTP";

                Registry.SetValue("HKEY_LOCAL_MACHINE\\SYSTEM\\CurrentControlSet\\Services\\W32Time\\Parameters", "Type", setting);

                // When enabling, a resync is tried first. If the service is not running, the same
                // re-register-and-start sequence as Startw32TimeService runs, followed by a resync
                // and a host clock check.
                if (enabled)
                    if(OS.StartProcess("w32tm", "/resync").Contains("The service has not been started"))
                    {
                        OS.StartProcessSync("w32tm", "/debug /disable");
                        OS.StartProcessSync("w32tm", "/unregister");
                        OS.StartProcessSync("w32tm", "/register");
                        OS.StartProcessSync("net", "start w32time");
                        OS.StartProcessSync("w32tm", "/resync");
                        Host.Server.CheckDateTime();
                        return;
                    }

                return;
            }
            // timedatectl set-ntp takes 1 or 0. When enabling, the timesyncd service is restarted
            // so the change takes effect before the host rechecks the clock.
            var setEnable = 0;
            if (enabled)
                setEnable = 1;

            OS.StartProcessSync("timedatectl", "set-ntp " + setEnable + "");

            if (enabled)
            {
                OS.StartProcessSync("systemctl", "restart systemd-timesyncd");
                Host.Server.CheckDateTime();
            }

        }
        #endregion

        #region SetDateTime

        [NodeFunction(Hidden = true)]
        public void SetDateTime(DateTime dateTime)
        {
            if (OS.Linux == false)
            {
                // Sets the date and the time with two separate cmd commands, using the two-digit
                // year format dd-MM-yy.
                OS.StartProcessSync("cmd.exe", "/c date " + dateTime.ToString("dd-MM-yy") + "");
                OS.StartProcessSync("cmd.exe", "/c time " + dateTime.ToString("HH:mm:ss") + "");
            }
            else
            {
                // On Linux, one timedatectl call sets both date and time from a quoted "yyyy-MM-dd
                // HH:mm:ss" string.
                OS.StartProcessSync("timedatectl", "set-time \"" + dateTime.ToString("yyyy-MM-dd HH:mm:ss") + "\"");

            }
            // Tells the host server that the system clock was changed.
            Host.Server.CheckDateTime();
        }
        #endregion

        #region Startw32TimeService

        /// <summary>
        /// "Startet", falls der w32time-Dienst noch nicht gestartet hat.
        /// </summary>
        private static void Startw32TimeService()
        {
            // The four commands run synchronously and in this order: disable debug logging,
            // unregister, re-register and start the service. Callers then repeat their w32tm
            // command.
            OS.StartProcessSync("w32tm", "/debug /disable");
            OS.StartProcessSync("w32tm", "/unregister");
            OS.StartProcessSync("w32tm", "/register");
            OS.StartProcessSync("net", "start w32time");
        }
        #endregion

        #region StringExtract
        /// <summary>
        /// Returns the text after the first starString, up to the next endString or to the end. For
        /// example, ("NtpServer: abc,0x1", "NtpServer: ", ",") gives start 11, comma at 14, length
        /// 3, so "abc". It returns null for null text or a missing start marker. A missing end
        /// marker gives a negative length, Substring throws, and the method returns null.
        /// </summary>
        public static string StringExtract(string text, string starString, string endString = null)
        {
            if (text == null)
            {
                return null;
            }

            try
            {
                var findIndexString = text.IndexOf(starString, StringComparison.Ordinal);
                if (findIndexString == -1) { return null; }
                var startLength = text.IndexOf(starString, StringComparison.Ordinal) + starString.Length;
                var endLength = (endString == null ?
                        text.Length : text.IndexOf(endString, startLength, StringComparison.Ordinal)) - startLength;

                return text.Substring(startLength, endLength);
            }
            catch
            {
                // ignored
            }
            return null;
        }
        #endregion

        #endregion

    }
}
