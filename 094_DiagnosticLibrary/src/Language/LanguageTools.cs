/*
 * Reads the languages an Application object reports. It returns them either as CultureInfo values
 * or as one SystemInfoEntry for the system information report. A null Application is logged as an
 * error and yields no languages rather than an exception.
 */
using System.Collections.Generic;
using System.Globalization;
using DiagnosticLibrary.SystemInfo;
using Cyteza.Ets.UI;
using log4net;
using DiagnosticLibrary.Properties;

namespace DiagnosticLibrary.Language
{
    public class LanguageTools
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(LanguageTools));

        public static List<SystemInfoEntry> GetGetManufacturerLanguagesFromDatabase(Application application)
        {
            var result = new List<SystemInfoEntry>(0);
            var languageList = new List<string>(0);
            foreach (var cultureInfo in GetManufacturerLanguagesFromDatabase(application))
            {
                languageList.Add(cultureInfo.DisplayName);
            }
            // The display names are joined with ", ". For example, cultures shown as A and B give
            // the value "A, B". The returned list always holds exactly this one entry.
            var item = new SystemInfoEntry { Name = Resources.SystemInfo_ManufacturerLanguages, Value = string.Join(", ", languageList.ToArray()) };
            result.Add(item);
            return result;
        }

        public static List<CultureInfo> GetManufacturerLanguagesFromDatabase(Application application)
        {
            var result = new List<CultureInfo>(0);
            if (application != null)
            {
                result.AddRange(application.GetLanguages());
            }
            else
            {
                Log.Error("The application object is null");
            }
            return result;
        }
    }
}
