/*
 * Reads a comma-separated device table embedded in the assembly and builds the set of device names
 * whose description mentions dimming. The constructor reads the whole table once, so
 * IsWarningVisible afterwards only checks set membership. GetUserGuideUrl finds a device's map of
 * language key to link, tries the current thread culture's two-letter language name through
 * GetUrl, and falls back to the English key.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;

namespace JaldeMex.Omega.UI.Panels.Actuators
{
    /// <summary>
    /// Reads csv configuration file "URL_CYTEZA_Devices"
    /// </summary>
    public class ActuatorsUrlConfig
    {
        /// <summary>
        /// Device names from the first column of the table whose description contains "dim". Only
        /// the constructor fills it, and lookups use the default case-sensitive string equality.
        /// </summary>
        private readonly HashSet<string> devicesWithWarnings;
        /// <summary>
        /// Dictionary containing, for each device, url for user guides for each language ("key" = device, "value" = Dictionary ("key" = language, "value" = url))
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, string>> devicesUserGuides = new Dictionary<string, Dictionary<string, string>>();

        #region Devices Urls Init
        /// <summary>
        /// Language Reference values
        /// </summary>
        public static string
            langDE = "DE",
            langEN = "EN",
            langFR = "FR",
            langIT = "IT",
            langNL = "NL",
            langRU = "RU",
            langSV = "SV",
            langNO = "NO",
            langFI = "FI",
            langDK = "DA",
            langHU = "HU",
            langRO = "RO",
            langEL = "EL",
            langPL = "PL",
            langES = "ES",
            langPT = "PT",
            langZH = "ZH";

        /// <summary>
        /// Names of columns CSV (0 base index)
        /// </summary>
        public enum columnPos
        {
            /// <summary>
            /// Columns are numbered from zero in declaration order, so columnDE is 4 and columnCH
            /// is 20. columnNum, at 21, is not a column: it is the number of fields a row needs to
            /// be read.
            /// </summary>
            columnDevice = 0,
            columnDescription,
            columnBrand,
            columnType,
            columnDE,
            columnEN,
            columnFR,
            columnIT,
            columnNL,
            columnRU,
            columnSV,
            columnNO,
            columnFI,
            columnDK,
            columnHU,
            columnRO,
            columnEL,
            columnPL,
            columnES,
            columnPT,
            columnCH,
            columnNum
        }

        public ActuatorsUrlConfig()
        {
            devicesWithWarnings = new HashSet<string>();
            devicesUserGuides = new Dictionary<string, Dictionary<string, string>>();

            // The resource name must match the embedded file exactly. If it does not, the stream
            // is null and the object ends up with no warning devices, and no error is raised.
            using (Stream csvStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("JaldeMex.Omega.UI.Panels.Resources.Csv.URL_CYTEZA_Devices.csv"))
            {
                if (csvStream != null)
                {
                    using (StreamReader f = new StreamReader(csvStream))
                    {
                        // skip first line
                        f.ReadLine();

                        // read all file lines
                        string s;
                        // ReadLine returns null at end of stream, which ends the loop. An empty
                        // line splits into a single field, so the length check below drops it.
                        while ((s = f.ReadLine()) != null)
                        {
                            // split the string in coloumns and extract device name and device warning
                            string[] splits = s.Split(',');

                            // A row with fewer than 21 fields is skipped. For example, a row with
                            // device, description, brand, type and 16 language fields has 20
                            // fields and is ignored, even if its description mentions dimming.
                            if (splits.Length >= (int) columnPos.columnNum)
                            {
                                string deviceName = splits[(int)columnPos.columnDevice];

                                if (!string.IsNullOrEmpty(deviceName))
                                {
                                    // The text tested for dimming is taken from the description
                                    // column, not the type column.
                                    string deviceType = splits[(int)columnPos.columnDescription];

                                    if (!string.IsNullOrEmpty(deviceType))
                                    {
                                        // Lower-casing makes the test case-insensitive, so
                                        // "Dimmer" matches. Any substring counts, so a word that
                                        // only contains "dim" also matches.
                                        deviceType = deviceType.ToLower();

                                        // update devices with warnings if needed
                                        if (deviceType.IndexOf("dim") > -1)
                                        {
                                            devicesWithWarnings.Add(deviceName);
                                        }
                                    }
                                }
                            }
                        }
                        f.Close();
                    }
                }
            }
        }

        #endregion

        #region General Methods

        /// <summary>
        /// Tells if the warning message must appear for this device
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        public bool IsWarningVisible(string product)
        {
            // A null or empty name returns false without touching the set. Any other name needs an
            // exact, case-sensitive match.
            bool res = false;

            if (!string.IsNullOrEmpty(product))
            {
                res = devicesWithWarnings.Contains(product);
            }

            return (res);
        }

        /// <summary>
        /// Returns the url of a User Guide for a specific language
        /// </summary>
        /// <param name="urls"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        private static string GetUrl(Dictionary<string, string> urls, string language)
        {
            // Returns null when the language is null or empty or the map has no entry for it.
            string res = null;

            // use "language" url if it exist
            if (!string.IsNullOrEmpty(language))
            {
                if (urls.ContainsKey(language))
                {
                    if (!urls.TryGetValue(language, out res))
                    {
                        res = null;
                    }
                }
            }

            return (res);
        }

        /// <summary>
        /// Returns URL of a User Guide for a catalogue number
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        [SuppressMessage("Style", "IDE0046:Convert to conditional expression", Justification = "<Pending>")]
        public string GetUserGuideUrl(string product)
        {
            string res = null;

            if (!string.IsNullOrEmpty(product))
            {
                if (devicesUserGuides.ContainsKey(product))
                {
                    if (devicesUserGuides.TryGetValue(product, out var urls))
                    {
                        if (urls != null)
                        {
                            CultureInfo cultureInfo = Thread.CurrentThread.CurrentCulture;

                            if (cultureInfo != null)
                            {
                                // Two-letter ISO language name of the current thread culture, used
                                // as the key in the device's map.
                                string keyLanguage = cultureInfo.TwoLetterISOLanguageName;

                                res = GetUrl(urls, keyLanguage);

                                // The second lookup, under langEN, runs only when the current
                                // language gives an empty or missing result. If that also fails,
                                // the method returns null.
                                if (string.IsNullOrEmpty(res))
                                {
                                    // if not found, use English language
                                    res = GetUrl(urls, langEN);
                                }
                            }
                        }
                    }
                }
            }

            return (res);
        }
        #endregion

    }
}
