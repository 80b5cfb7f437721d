/*
 * Lists the time zones the machine offers and sets the system time zone. Init applies and then
 * clears any pending WantedTimeZone, records the current zone, and fills SupportedTimeZones, ordered
 * from the most negative offset to the most positive. Each TimeZone parses its offset and
 * description from its display text. SetTimeZoneFromTimeZoneInfo applies one through kernel32 or
 * the tzutil tool.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BOSCommon.Object.Attributes;
using System.Collections.ObjectModel;

namespace DorroFen.Helpers
{
    [Editor("General.TypeEditors.TimeZoneDataTypeEditor")]
    [Serializable]
    public class TimeZoneData
    {

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        static extern uint GetTimeZoneInformation(out TimeZoneInformation lpTimeZoneInformation);

        /// <summary>
        /// Windows requires SeTimeZonePrivilege to be enabled on the token for this call and for
        /// the dynamic one below.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        static extern bool SetTimeZoneInformation([In] ref TimeZoneInformation lpTimeZoneInformation);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        static extern bool SetDynamicTimeZoneInformation([In] ref DynamicTimeZoneInformation lpTimeZoneInformation);

        /// <summary>
        /// A pending wanted zone takes precedence over the current zone, so the text shows a
        /// selection that is not yet applied.
        /// </summary>
        public override string ToString()
        {
            if (WantedTimeZone == null)
                return this.CurrentTimeZone;
            else
                return WantedTimeZone.DisplayString;
        }

        public string CurrentTimeZone
        {
            get;
            set;
        }

        public TimeZone[] SupportedTimeZones
        {
            get;
            set;
        }

        public TimeZone WantedTimeZone
        {
            get;
            set;
        }

        public void Init()
        {
            if (WantedTimeZone != null)
            {
                this.SetTimeZoneFromTimeZoneInfo(WantedTimeZone.TimeZoneInfo);
                WantedTimeZone = null;
                TimeZoneInfo.ClearCachedData();
            }
            this.CurrentTimeZone = TimeZoneInfo.Local.ToString();

            // Above major version 6, entries hold only the zone Id, which the tzutil path takes.
            // Lower versions read full records from the registry for the kernel32 path.
            if(Environment.OSVersion.Version.Major>6)
                this.SetSupportedTimeZoneWinNew();
            else
                this.SetSupportedTimeZoneWinOld();            
        }

        void SetSupportedTimeZoneWinNew()
        {
            ReadOnlyCollection<TimeZoneInfo> tzc = TimeZoneInfo.GetSystemTimeZones();
            List<TimeZone> ltz = new List<TimeZone>();
            foreach(TimeZoneInfo tz in tzc)
            {
                ltz.Add(new TimeZone(new TimeZoneInformation() { StandardName = tz.Id}, tz.DisplayName, tz.Id));
            }
            // The reversed comparer sorts in descending order: UTC-12:00 first, on up to
            // UTC-01:00, then UTC, then the positive offsets.
            ltz.Sort((x, y) => y.CompareTo(x));
            SupportedTimeZones = ltz.ToArray();
        }

        void SetSupportedTimeZoneWinOld()
        {
            // Each subkey describes one zone, and subkeys that lack TZI, Std, Dlt or Display are
            // skipped.
            List<TimeZone> timeZoneList = new List<TimeZone>();
            using (Microsoft.Win32.RegistryKey rkTimeZones = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion\\Time Zones"))

            foreach (string subKeyName in rkTimeZones.GetSubKeyNames())
            {
                using (Microsoft.Win32.RegistryKey rkSubKey = rkTimeZones.OpenSubKey(subKeyName))
                if (rkSubKey != null)
                    if (rkSubKey.GetValue("TZI") != null && rkSubKey.GetValue("Std") != null && rkSubKey.GetValue("Dlt") != null && rkSubKey.GetValue("Display") != null)
                    {
                        byte[] regBytes = (byte[])rkSubKey.GetValue("TZI");
                        // The TZI bytes are copied to unmanaged memory so Marshal can read them as
                        // REG_TZI_FORMAT, and the buffer is freed once the struct is built.
                        IntPtr ptr = Marshal.AllocHGlobal(regBytes.Length);
                        System.Runtime.InteropServices.Marshal.Copy(regBytes, 0, ptr, regBytes.Length);
                        REG_TZI_FORMAT rtf = (REG_TZI_FORMAT)Marshal.PtrToStructure(ptr, typeof(REG_TZI_FORMAT));
                        Marshal.FreeHGlobal(ptr);
                        // The registry record carries no names, so the Std and Dlt values supply
                        // them, and the subkey name, the zone key, becomes the TimeZoneID.
                        TimeZoneInformation tzi = new TimeZoneInformation();
                        tzi.Bias = rtf.Bias;
                        tzi.StandardBias = rtf.StandardBias;
                        tzi.DaylightBias = rtf.DaylightBias;
                        tzi.StandardDate = rtf.StandardDate;
                        tzi.DaylightDate = rtf.DaylightDate;
                        tzi.StandardName = (string)rkSubKey.GetValue("Std");
                        tzi.DaylightName = (string)rkSubKey.GetValue("Dlt");
                        timeZoneList.Add(new TimeZone(tzi, (string)rkSubKey.GetValue("Display"), subKeyName));
                    }
            }
            timeZoneList.Sort((x, y) => y.CompareTo(x));
            this.SupportedTimeZones = timeZoneList.ToArray();            
        }

        /// <summary>
        /// Any exception, for example when tzutil cannot start, is caught and reported as false.
        /// </summary>
        public bool SetTimeZoneFromTimeZoneInfo(TimeZoneInformation tzi)
        {
            try
            {
                bool isWinXP;
                OperatingSystem osInfo = Environment.OSVersion;
                Version p = osInfo.Version;
                // Major 5 counts as XP and major 6 uses the dynamic call. Everything else,
                // including later Windows versions and non-NT platforms, goes to tzutil.
                if (osInfo.Platform == PlatformID.Win32NT && p.Major == 5)
                {
                    isWinXP = true;
                }
                else if (osInfo.Platform == PlatformID.Win32NT && p.Major == 6)
                {
                    isWinXP = false;
                }
                else
                {
                    string stdName = tzi.StandardName;
                    // Quotes are removed so the name stays one quoted argument, as in /s "W.
                    // Europe Standard Time". The call waits for tzutil to end, and exit code 0
                    // means success.
                    using (var proc = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = "tzutil.exe", Arguments = "/s \"" + stdName?.Replace("\"", string.Empty) + "\"",RedirectStandardOutput = true, UseShellExecute = false, CreateNoWindow = true }))
                    {
                        if (proc == null)
                            return false;
                        proc.StandardOutput.ReadToEnd();
                        proc.WaitForExit();
                        return proc.ExitCode == 0;
                    }
                }
                TokenPrivilegesAccess.EnablePrivilege("SeTimeZonePrivilege");
                bool success = TimeZoneData.SetTimeZoneInformation(ref tzi);//Set the time zone, it is done here in case the RTC fails to set static/dynamic TZ correctly
                if (isWinXP)
                {
                    success = TimeZoneData.SetTimeZoneInformation(ref tzi);
                }
                else
                {
                    DynamicTimeZoneInformation dtzi = new DynamicTimeZoneInformation
                    {
                        Bias = tzi.Bias,
                        StandardName = tzi.StandardName,
                        StandardDate = tzi.StandardDate,
                        StandardBias = tzi.StandardBias,
                        DaylightName = tzi.DaylightName,
                        DaylightDate = tzi.DaylightDate,
                        DaylightBias = tzi.DaylightBias,
                        TimeZoneKeyName = Array.Find(SupportedTimeZones ?? new TimeZone[0], z => z.TimeZoneInfo.StandardName == tzi.StandardName)?.TimeZoneID ?? tzi.StandardName,
                        DynamicDaylightTimeDisabled = false
                    };
                    // Only this second call decides the result, because it overwrites the first
                    // call's result.
                    success = TimeZoneData.SetDynamicTimeZoneInformation(ref dtzi);
                }
                TokenPrivilegesAccess.DisablePrivilege("SeTimeZonePrivilege");
                if (!success)
                    return false;
                else
                    return true;
            }
            catch(Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sequential layout keeps the field order of the TZI value: three 32-bit biases, then the
        /// standard and daylight transition dates.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct REG_TZI_FORMAT
        {
            public Int32 Bias;
            public Int32 StandardBias;
            public Int32 DaylightBias;
            public SYSTEMTIME StandardDate;
            public SYSTEMTIME DaylightDate;
        }
    }

    [Serializable]
    public class TimeZone : IComparable<TimeZone>
    {        
        /// <summary>
        /// Holds only the size of the offset, for example 05:00 for UTC-05:00; the sign is kept in
        /// IsBeforeUTC.
        /// </summary>
        public TimeSpan UTCOffset { get; set; }
        
        public string TimeZoneID { get; set; }

        public string TimeZoneDescription { get; set; }

        public bool IsBeforeUTC { get; set; }

        public TimeZoneInformation TimeZoneInfo
        {
            get;
            set;
        }

        public string DisplayString { get; set; }

        public TimeZone()
        {

        }

        public TimeZone(TimeZoneInformation timeZoneInfo, string displayString, string timeZoneID)
        {                        
            this.TimeZoneInfo = timeZoneInfo;
            this.TimeZoneID = timeZoneID;
            this.DisplayString = displayString;

            try
            {
                // Expects the text to start with '(', which makes IndexOf(')') - 1 the exact inner
                // length. "(UTC+01:00) Amsterdam" gives "UTC+01:00" and the description
                // "Amsterdam".
                string zoneName = displayString.Substring(displayString.IndexOf('(') + 1, displayString.IndexOf(')') - 1);
                string desc = displayString.Substring(displayString.IndexOf(')') + 1);
                desc = desc.TrimStart(' ');
                if (zoneName.Length == 3)
                {
                    this.UTCOffset = new TimeSpan(0, 0, 0);
                    this.IsBeforeUTC = false;
                }
                else
                {
                    this.IsBeforeUTC = zoneName.Contains("-");
                    // Skipping "UTC+" or "UTC-" leaves "01:00", which TimeSpan.Parse reads as one
                    // hour.
                    string gmtpart = zoneName.Substring(4);
                    UTCOffset = TimeSpan.Parse(gmtpart);
                }
                this.TimeZoneDescription = desc;
            }
            catch (Exception)
            {
                // Text without parentheses, or with an offset that cannot be parsed, gives a zero
                // offset and an empty description, and IsBeforeUTC keeps any value set before the
                // failure.
                UTCOffset = new TimeSpan(0, 0, 0);
                TimeZoneDescription = String.Empty;
            }
        }



        /// <summary>
        /// Zones west of UTC always compare greater than the rest. Among them a larger offset is
        /// greater, and among the others a smaller offset is greater, so UTC-05:00 &gt; UTC-03:00
        /// &gt; UTC &gt; UTC+01:00.
        /// </summary>
        public int CompareTo(TimeZone other)
        {
            if (IsBeforeUTC && !other.IsBeforeUTC)
                return 1;
            if (!IsBeforeUTC && other.IsBeforeUTC)
                return -1;
            if (this.UTCOffset != other.UTCOffset)
            {
                if (IsBeforeUTC)
                    return this.UTCOffset.CompareTo(other.UTCOffset);
                else
                    return -this.UTCOffset.CompareTo(other.UTCOffset);
            }
            // Equal offsets compare by description in reverse, and the reversed sort turns that
            // back into alphabetical order.
            return -this.TimeZoneDescription.CompareTo(other.TimeZoneDescription);
        }

        public override string ToString()
        {
            return DisplayString;
        }
    }
}
