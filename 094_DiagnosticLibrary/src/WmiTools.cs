/*
 * Reads property values from WMI by running a "Select * from" query for a whole class in the given
 * namespace, then reading one named property from each returned instance. The single-value path
 * keeps only the value from the last instance enumerated and throws when the query yields no
 * instances. The Int64, Int32 and string readers convert that value. The list path returns one
 * entry per instance, and the string list keeps only the entries that are strings.
 */
using System;
using System.Collections.Generic;
using System.Management;

namespace DiagnosticLibrary
{
    public class WmiTools
    {
        public static Int64 GetInt64ValueFromWindowsManagementInstrumentation(string wmiNamespace, string wmiClass, string wmiProperty)
        {
            // A null property value converts to 0 here rather than throwing.
            return Convert.ToInt64(GetObjectFromWindowsManagementInstrumentation(wmiNamespace, wmiClass, wmiProperty));
        }

        public static int GetInt32ValueFromWindowsManagementInstrumentation(string wmiNamespace, string wmiClass, string wmiProperty)
        {
            return Convert.ToInt32(GetObjectFromWindowsManagementInstrumentation(wmiNamespace, wmiClass, wmiProperty));
        }

        public static string GetStringValueFromWindowsManagementInstrumentation(string wmiNamespace, string wmiClass, string wmiProperty)
        {
            // A null property value becomes an empty string.
            return Convert.ToString(GetObjectFromWindowsManagementInstrumentation(wmiNamespace, wmiClass, wmiProperty));
        }

        public static object GetObjectFromWindowsManagementInstrumentation(string wmiNamespace, string wmiClass, string wmiProperty)
        {
            object resultValue = null;
            bool done = false;

            // looking up how to preform a Select statement and how to handle managed object - http://msdn.microsoft.com/en-us/library/aa394606(v=vs.85).aspx
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiNamespace, string.Format("Select * from {0}", wmiClass)))
            using (ManagementObjectCollection results = searcher.Get())
            foreach (ManagementBaseObject mbo in results)
            {
                // Each pass overwrites the previous value, so with several instances the last one
                // enumerated wins.
                resultValue = mbo[wmiProperty];
                // The flag marks success rather than a null check, because a found property may
                // itself be null.
                done = true;
            }

            if (!done)
            {
                throw new InvalidValueException("Failed to get the value from Windows Management Instrumentation.");
            }

            return resultValue;
        }

        public static List<string> GetStringsFromWindowsManagementInstrumentation(string wmiNamespace, string wmiClass, string wmiProperty)
        {
            List<string> resultList = new List<string>(0);

            foreach (object resultValue in GetObjectsFromWindowsManagementInstrumentation(wmiNamespace, wmiClass, wmiProperty))
            {
                // Nulls and non-string values such as arrays are dropped, so this list may be
                // shorter than the instance count.
                if (resultValue is string)
                {
                    resultList.Add(resultValue as string);
                }
            }

            return resultList;
        }

        public static List<object> GetObjectsFromWindowsManagementInstrumentation(string wmiNamespace, string wmiClass, string wmiProperty)
        {
            List<object> resultList = new List<object>(0);

            // looking up how to preform a Select statement and how to handle managed object - http://msdn.microsoft.com/en-us/library/aa394606(v=vs.85).aspx
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiNamespace, string.Format("Select * from {0}", wmiClass)))
            using (ManagementObjectCollection results = searcher.Get())
            foreach (ManagementBaseObject mbo in results)
            {
                // Nulls are kept, so the list length equals the number of instances returned.
                resultList.Add(mbo[wmiProperty]);
            }

            return resultList;
        }
    }
}
