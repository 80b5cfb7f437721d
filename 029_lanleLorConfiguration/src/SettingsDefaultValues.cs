/*
 * Supplies built-in default values for application settings, looked up by exact setting name in
 * one static table. Each default sits in a generic holder that keeps the typed value, its type
 * name, its string form and a protected flag. Callers can fetch a default as its type or as text,
 * or ask whether it is marked protected. Unknown keys throw DefaultValueNotFoundException, except
 * in the typed lookup, which returns default(T) for names starting with "Dali". AddDefaultValue
 * lets other code extend the table at run time.
 */
namespace lanleLor.Configuration
{
    using System;
    using System.Collections.Generic;

    public static class SettingsDefaultValues
    {
        #region Static Fields

        /// <summary>
        /// Each entry's generic type decides which T GetDefaultValue&lt;T&gt; and GetType&lt;T&gt;
        /// accept for that key. "Telegrams per second" is stored as the string "6", not as an int,
        /// while "Maximum connection time" is the int 30. Only the FPK entry is constructed with
        /// the protected flag set.
        /// </summary>
        private static readonly Dictionary<string, SettingsDefaultValue> DefaultValues =
            new Dictionary<string, SettingsDefaultValue>
                {
                    { "Theme",                               new SettingsDefaultValue<string>("Dark") },
                    { "TestKey",                             new SettingsDefaultValue<string>("TestKey") },
                    { "Selected address",                    new SettingsDefaultValue<string>("1.1.1") },
                    { "Address device types",                new SettingsDefaultValue<string>("") },
                    { "Presentation language",               new SettingsDefaultValue<string>("en-US") },
                    { "Refresh mode",                        new SettingsDefaultValue<string>("Automatic") },
                    { "Telegrams per second",                new SettingsDefaultValue<string>("6") },
                    { "Maximum connection time",             new SettingsDefaultValue<int>(30) },
                    { "Maximum log size",                    new SettingsDefaultValue<int>(30) },
                    { "Use hardware acceleration",           new SettingsDefaultValue<bool>(true) },
                    { "Contact name",                        new SettingsDefaultValue<string>("Contact") },
                    { "Update temp directory name",          new SettingsDefaultValue<string>("UpdateTemp") },
                    { "Update description file",             new SettingsDefaultValue<string>("UpdateDescription.xml") },
                    { "Load IP firmware to local directory", new SettingsDefaultValue<string>("Firmware") },
                    { "Was recently updated",                new SettingsDefaultValue<bool>(false) },
                    { "Selected connection name",            new SettingsDefaultValue<string>("") },
                    { "Show licence",                        new SettingsDefaultValue<bool>(true) },
                    { "IsCommunicationMonitorEnabled",       new SettingsDefaultValue<bool>(false) },
                    { "Update source location",              new SettingsDefaultValue<string>("http://updates.example/tool/")},
                    { "DaliSelectedGoMobileNetworkInterface",new SettingsDefaultValue<string>("")},
                    { "IpUpdateReminderDismissed",           new SettingsDefaultValue<bool>(false) },
                    { "Update source location DRAVEVIO",          new SettingsDefaultValue<string>("http://updates.example/tool/TEST/DRAVEVIO/")},
                    { "Update source location MELMENEX",          new SettingsDefaultValue<string>("http://updates.example/tool/TEST/MELMENEX/")},
                    { "Update source location Quasario",     new SettingsDefaultValue<string>("http://updates.example/tool/TEST/Quasario/")},
                    { "Update source location OEM",          new SettingsDefaultValue<string>("http://updates.example/tool/TEST/OEM/")},
                    { "Update source location Zalriza",       new SettingsDefaultValue<string>("http://updates.example/tool/TEST/Zalriza/")},

                    { "FirmwareUpdateSourceLocationDRAVEVIO",        new SettingsDefaultValue<string>("http://updates.example/tool/TEST/DRAVEVIO/")},
                    { "FirmwareUpdateSourceLocationMELMENEX",        new SettingsDefaultValue<string>("http://updates.example/tool/TEST/MELMENEX/")},
                    { "FirmwareUpdateSourceLocationQuasario",   new SettingsDefaultValue<string>("http://updates.example/tool/TEST/Quasario/")},
                    { "FirmwareUpdateSourceLocationOEM",        new SettingsDefaultValue<string>("http://updates.example/tool/TEST/OEM/")},
                    { "FirmwareUpdateSourceLocationZalriza",     new SettingsDefaultValue<string>("http://updates.example/tool/TEST/Zalriza/")},
                    { "FirmwareUpdateSourceLocationMelveto",      new SettingsDefaultValue<string>("http://updates.example/tool/TEST/Melveto/")},
                    { "FirmwareUpdateSourceLocation",           new SettingsDefaultValue<string>("http://updates.example/tool/")},
                    
                    { "Updater directory name",                 new SettingsDefaultValue<string>("UpdaterFiles")},

                    { "Brand",                               new SettingsDefaultValue<string>(string.Empty) },

                    { "WindowState",                         new SettingsDefaultValue<string>("Maximized") },
                    { "WindowTop",                           new SettingsDefaultValue<int>(55) },
                    { "WindowLeft",                          new SettingsDefaultValue<int>(92) },
                    { "WindowHeight",                        new SettingsDefaultValue<int>(673) },
                    { "WindowWidth",                         new SettingsDefaultValue<int>(1088) },
                    { "Zoom",                                new SettingsDefaultValue<double>(1.0) },
                    
                    {"FPK", new SettingsDefaultValue<string>("ENCRYPTED_KEY_PLACEHOLDER", true)},

                    { "EnableMasterReset", new SettingsDefaultValue<bool>(false) },
                };
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Returns false rather than throwing for a key that has no default, so it can be called
        /// without first checking that the key exists.
        /// </summary>
        public static bool CheckIfDefaultValueIsEncrypted(string key)
        {
            return DefaultValues.ContainsKey(key) && DefaultValues[key].IsProtected;
        }

        /// <summary>
        /// Resolves a typed default. An unknown key starting with "Dali" yields default(T), for
        /// example 0 for int or null for string. Any other unknown key throws, and a known key must
        /// have been stored with exactly this T.
        /// </summary>
        public static T GetDefaultValue<T>(string key)
        {
            if (!DefaultValues.ContainsKey(key))
            {
                if (CheckIfDaliSetting(key))
                {
                    return default(T);
                }
                else
                {
                    throw new DefaultValueNotFoundException();
                }
            }

            // The as cast succeeds only when the stored holder was created with this exact T.
            // Asking for "Maximum connection time" as long or as string yields null here and then
            // an ArgumentException, even though the stored value is the int 30.
            var setting = DefaultValues[key] as SettingsDefaultValue<T>;
            if (setting == null)
            {
                throw new ArgumentException();
            }

            return setting.Value;
        }

        /// <summary>
        /// Unlike the typed overload, this has no "Dali" fallback. The text is the stored value's
        /// ToString result, so a bool true comes back as "True".
        /// </summary>
        public static string GetDefaultValue(string key)
        {
            if (!DefaultValues.ContainsKey(key))
            {
                throw new DefaultValueNotFoundException();
            }

            return DefaultValues[key].StringValue;
        }

        /// <summary>
        /// Returns the stored type name, such as "System.Int32", but only after confirming that T
        /// matches it, so the caller must already know the type.
        /// </summary>
        public static string GetType<T>(string key)
        {
            if (!DefaultValues.ContainsKey(key))
            {
                throw new DefaultValueNotFoundException();
            }

            if (!(DefaultValues[key] is SettingsDefaultValue<T>))
            {
                throw new ArgumentException();
            }

            return DefaultValues[key].Type;
        }

        #endregion

        #region Methods

        /// <summary>
        /// If the key is already present, its existing default stays and the new value is silently
        /// ignored. Added entries are never marked protected. The value must not be null, because
        /// the holder's constructor calls ToString on it.
        /// </summary>
        public static void AddDefaultValue<T>(string key, T value)
        {
            if (!DefaultValues.ContainsKey(key))
            {
                DefaultValues.Add(key, new SettingsDefaultValue<T>(value));
            }
        }

        /// <summary>
        /// The prefix test is case-sensitive, so a key such as "daliX" is not treated as a Dali
        /// setting and still throws when missing.
        /// </summary>
        private static bool CheckIfDaliSetting(string key)
        {
            return key.StartsWith("Dali");
        }

        #endregion

        /// <summary>
        /// This non-generic base lets the table hold values of different types side by side and
        /// expose their type name, text and protected flag without knowing T.
        /// </summary>
        private abstract class SettingsDefaultValue
        {
            #region Public Properties

            public string Type { get; protected set; }

            public string StringValue { get; protected set; }

            public bool IsProtected { get; protected set; }

            #endregion
        }

        private class SettingsDefaultValue<T> : SettingsDefaultValue
        {
            #region Constructors and Destructors

            /// <summary>
            /// Type and StringValue are computed once here from T and the value. For example,
            /// typeof(double).ToString() gives "System.Double" and 1.0.ToString() gives "1".
            /// </summary>
            public SettingsDefaultValue(T value, bool isProtected = false)
            {
                Value = value;
                Type = typeof(T).ToString();
                StringValue = Value.ToString();
                IsProtected = isProtected;
            }

            #endregion

            #region Public Properties

            public T Value { get; private set; }

            #endregion
        }
    }
}
