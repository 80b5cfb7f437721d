/*
 * Reads and writes named settings stored in the executable's .config file through
 * System.Configuration, using a custom SettingsSection with a plain and a protected part. Every
 * public call picks the section from isProtected and finds the element by name in a Configuration
 * object that is opened once and cached. When isProtected is set, values pass through the string
 * encryptor on the way in and out, so protected text is stored encrypted. Write methods change the
 * element and then Save the whole configuration file. Most methods hold a lock shared by all
 * instances for the lookup and save.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Configuration.Provider;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace lanleLor.Configuration
{
    public partial class SettingsManager : ISettingsManager
    {
        #region Fields

        /// <summary>
        /// Static, so calls on different SettingsManager instances also exclude each other.
        /// </summary>
        private static readonly object Lock = new object();

        /// <summary>
        /// Path handed to OpenExeConfiguration; the .config file beside it is what gets read and
        /// saved.
        /// </summary>
        private readonly string _appConfigPath;

        /// <summary>
        /// Opened lazily by GetAppConfig and reused, so edits between calls stay in one object
        /// until it is saved.
        /// </summary>
        private System.Configuration.Configuration _config;
        private readonly StringEncryptor _stringEncryptor = new StringEncryptor();

        #endregion

        #region Constructors

        public SettingsManager()
        {
            _appConfigPath = GetAppConfigPath();
            // The provider registry is process-wide; checking the name first means the custom
            // provider is added on the first construction.
            if (ProtectedConfiguration.Providers["CustomProtectedConfigurationProvider"] == null) ProtectedConfiguration.Providers.Add(new CustomProtectedConfigurationProvider());
        }

        public SettingsManager(string executable)
        {
            _appConfigPath = executable;
            if (ProtectedConfiguration.Providers["CustomProtectedConfigurationProvider"] == null) ProtectedConfiguration.Providers.Add(new CustomProtectedConfigurationProvider());
        }

        #endregion

        #region private methods

        private static string GetAppConfigPath()
        {
            // With no entry assembly, falls back to a path derived from an assembly named
            // Application.
            if (Assembly.GetEntryAssembly() == null)
            {
                return GetTestPath();
            }
            return Assembly.GetEntryAssembly().CodeBase.Replace("file:///", string.Empty);
        }

        private static string GetTestPath()
        {
            // Points at UnitTests.dll in the Application assembly's directory, removing a "file:\"
            // text left in the joined path.
            return Path.Combine(Path.GetDirectoryName(Assembly.Load("Application").CodeBase),
                "UnitTests.dll").Replace("file:\\", string.Empty);
        }

        #endregion

        #region public methods

        [Obsolete("Use type safe generic version")]
        public string this[string key, bool isProtected = false]
        {
            get => GetValue(key, isProtected);
            set => SetValue(key, value, isProtected);
        }

        [Obsolete("Use type safe generic version")]
        public string GetValue(string name, bool isProtected = false)
        {
            lock (Lock)
            {
                var element = GetSettingsElement(GetAppConfig(), name, GetSectionName(isProtected));
                // A missing name makes element null here, which throws NullReferenceException; the
                // generic overload returns a default instead.
                return DecryptedValue(element.Value, isProtected);
            }
        }

        public T GetValue<T>(string name, bool isProtected = false) where T : IConvertible
        {
            lock (Lock)
            {
                var element = GetSettingsElement(GetAppConfig(), name, GetSectionName(isProtected));
                if (element == null)
                    return SettingsDefaultValues.GetDefaultValue<T>(name);
                // Decrypts first, then converts with the invariant culture, so "0.5" becomes 0.5
                // as a double even where the current culture uses a comma decimal separator.
                return (T)Convert.ChangeType(DecryptedValue(element.Value, isProtected), typeof(T), CultureInfo.InvariantCulture);
            }
        }

        private static string GetSectionName(bool sectionIsProtected)
        {
            // Protected settings live in their own section and their texts are encrypted, so the
            // same flag also decides whether EncryptedValue and DecryptedValue change anything.
            if (sectionIsProtected)
                return SettingsSection.ProtectedSettingsSectionName;
            return SettingsSection.SettingsSectionName;
        }

        private string EncryptedValue(string value, bool isProtected)
        {
            if (!isProtected)
                return value;
            return _stringEncryptor.EncryptString(value);
        }

        private string DecryptedValue(string value, bool isProtected)
        {
            if (!isProtected)
                return value;
            return _stringEncryptor.DecryptString(value);
        }

        private System.Configuration.Configuration GetAppConfig()
        {
            // Opens the file on the first call only; later calls return the same Configuration, so
            // changes made on disk afterwards are not seen by this instance.
            return _config ?? (_config = ConfigurationManager.OpenExeConfiguration(_appConfigPath));
        }

        private static SettingsElement GetSettingsElement(System.Configuration.Configuration appConfig, string name, string sectionName)
        {
            var settingsSection = (SettingsSection)appConfig.GetSection(sectionName);
            return settingsSection?.Settings[name];
        }

        public void AddSetting(string name, string value, string defaultValue, string valueType)
        {
            // Adds only to the plain section and does not Save; the element reaches the file with
            // the next Save made by another write.
            var section = (SettingsSection)GetAppConfig().GetSection(SettingsSection.SettingsSectionName);
            section.Settings.Add(new SettingsElement
            {
                Name = name,
                DefaultValue = defaultValue,
                Value = value,
                ValueType = valueType
            });
        }

        [Obsolete("Use type safe generic version")]
        public void SetValue(string name, string value, bool isProtected = false)
        {
            lock (Lock)
            {
                var appConfig = GetAppConfig();
                var element = GetSettingsElement(appConfig, name, GetSectionName(isProtected));
                // As in the untyped GetValue, an unknown name gives a null element and a
                // NullReferenceException.
                element.Value = EncryptedValue(value, isProtected);
                appConfig.Save();
            }
        }

        public void SetValue<T>(string name, T value, bool isProtected = false)
        {
            lock (Lock)
            {
                // A null value leaves the setting untouched and writes nothing.
                if (value == null)
                {
                    return;
                }

                var appConfig = GetAppConfig();
                var element = GetSettingsElement(appConfig, name, GetSectionName(isProtected))
                              ?? CreateSettingsElement<T>(name, appConfig);
                // Formats with the invariant culture, so 1.5 is stored as "1.5" and reads back
                // through GetValue<double>.
                element.Value = EncryptedValue(string.Format(CultureInfo.InvariantCulture, "{0}", value), isProtected);
                appConfig.Save();
            }
        }

        /// <summary>
        /// Seeds the new element's default and type name from SettingsDefaultValues and always adds
        /// it to the plain section, whatever isProtected was.
        /// </summary>
        private static SettingsElement CreateSettingsElement<T>(string name, System.Configuration.Configuration appConfig)
        {
            var element = new SettingsElement
            {
                Name = name,
                DefaultValue = SettingsDefaultValues.GetDefaultValue(name),
                ValueType = SettingsDefaultValues.GetType<T>(name)
            };
            var settingsSection = appConfig.GetSection(SettingsSection.SettingsSectionName) as SettingsSection;
            // Without a plain section the element is returned unattached, so the value set on it
            // is not saved to the file.
            if (settingsSection == null)
                return element;
            settingsSection.Settings.Add(element);
            return element;
        }

        public IEnumerable<string> GetPossibleValues(string name, bool isProtected = false)
        {
            lock (Lock)
            {
                var element = GetSettingsElement(GetAppConfig(), name, GetSectionName(isProtected));
                if (element == null)
                {
                    // Unknown names give an empty list rather than null.
                    return new List<string>();
                }
                // The query is lazy: it runs, decrypting each allowed value, when the caller
                // enumerates it, after the lock has been released.
                return
                    element.AllowedValues
                        .Cast<AllowedValueElement>()
                        .Select(element1 => element1.Value)
                        .Select(r => DecryptedValue(r, isProtected));
            }
        }

        public void AddPossibleValues(string name, string value, bool isProtected = false)
        {
            lock (Lock)
            {
                var appConfig = GetAppConfig();
                var element = GetSettingsElement(appConfig, name, GetSectionName(isProtected));
                // Stored in encrypted form for protected settings so that GetPossibleValues can
                // decrypt it.
                element.AllowedValues.Add(new AllowedValueElement(EncryptedValue(value, isProtected)));
                appConfig.Save();
            }
        }

        public void RemoveAllowedValue(string name, string value, bool isProtected = false)
        {
            lock (Lock)
            {
                var appConfig = GetAppConfig();
                var element = GetSettingsElement(appConfig, name, GetSectionName(isProtected));
                // Stored values are compared in their stored form, so the value is encrypted the
                // same way before the lookup.
                element.AllowedValues.RemoveValue(EncryptedValue(value, isProtected));
                appConfig.Save();
            }
        }

        public void RemoveAllowedValues(string name, bool isProtected = false)
        {
            lock (Lock)
            {
                var appConfig = GetAppConfig();
                var element = GetSettingsElement(appConfig, name, GetSectionName(isProtected));
                if (element == null)
                    return;

                // Values are copied to a list first because removing from the collection while it
                // is being enumerated would break the enumeration.
                var values = element.AllowedValues
                                    .Cast<AllowedValueElement>()
                                    .Select(allowedValueElement => allowedValueElement.Value)
                                    .ToList();
                foreach (var value in values)
                    element.AllowedValues.RemoveValue(value);
                appConfig.Save();
            }
        }

        public object GetDefaultValue(string name, bool isProtected = false)
        {
            lock (Lock)
            {
                var element = GetSettingsElement(GetAppConfig(), name, GetSectionName(isProtected));
                // Returns the decrypted text typed as object, not a converted value.
                return DecryptedValue(element.DefaultValue, isProtected);
            }
        }

        public void SetDefaultValue(string name, string defaultValue, bool isProtected = false)
        {
            lock (Lock)
            {
                var appConfig = GetAppConfig();
                var element = GetSettingsElement(appConfig, name, GetSectionName(isProtected));
                element.DefaultValue = defaultValue;
                appConfig.Save();
            }
        }

        public IEnumerable<string> GetKeys(bool isProtected = false)
        {
            lock (Lock)
            {
                var settingsSection =
                    GetAppConfig().GetSection(isProtected
                            ? SettingsSection.ProtectedSettingsSectionName
                            : SettingsSection.SettingsSectionName)
                        as SettingsSection;
                if (settingsSection == null)
                    return new List<string>();
                return settingsSection.Settings.Cast<SettingsElement>().Select(s => s.Name);
            }
        }

        public string GetValueType(string name, bool isProtected = false)
        {
            lock (Lock)
            {
                var element = GetSettingsElement(GetAppConfig(), name, GetSectionName(isProtected));
                return element.ValueType;
            }
        }

        public bool IsEditable(string name, bool isProtected = false)
        {
            lock (Lock)
            {
                var element = GetSettingsElement(GetAppConfig(), name, GetSectionName(isProtected));
                return element.IsEditable;
            }
        }

        public void SetIsEditable(string name, bool isEditable, bool isProtected = false)
        {
            lock (Lock)
            {
                var appConfig = GetAppConfig();
                var element = GetSettingsElement(appConfig, name, GetSectionName(isProtected));
                element.IsEditable = isEditable;
                appConfig.Save();
            }
        }

        public bool SettingNeedsRestart(string name, bool isProtected = false)
        {
            var element = GetSettingsElement(GetAppConfig(), name, GetSectionName(isProtected));
            return element.NeedsRestart;
        }

        /// <summary>
        ///     To encrypt settings from file the section need to be defined in app.config
        /// </summary>
        public void EncryptConfigSection()
        {
            // Opens a separate Configuration object rather than the cached one, so changes made
            // through the cached object before this call are not part of what it saves.
            var appConfig = ConfigurationManager.OpenExeConfiguration(_appConfigPath);

            var toProtectSettingsSection = (SettingsSection)appConfig.GetSection(SettingsSection.ToProtectSettingsSection);
            var protectedSettingsSection = (SettingsSection)appConfig.GetSection(SettingsSection.ProtectedSettingsSectionName);
            // Nothing to move when the source section is missing or empty, so the file is left
            // unsaved.
            if (toProtectSettingsSection == null || toProtectSettingsSection.Settings.Count <= 0)
                return;

            foreach (SettingsElement elementToProtect in toProtectSettingsSection.Settings)
            {
                // Each element is encrypted in place and then added to the protected section; that
                // section must exist, or this line throws NullReferenceException.
                protectedSettingsSection.Settings.Add(Encrypted(elementToProtect));
            }

            // Clearing the source after the loop keeps the plain copies from staying in the file
            // next to the encrypted ones.
            toProtectSettingsSection.Settings.Clear();
            // Full mode writes every property of the sections, not only the ones that changed.
            appConfig.Save(ConfigurationSaveMode.Full);
        }

        /// <summary>
        /// Mutates the given element, encrypting its value, default and every allowed value, and
        /// returns that same instance.
        /// </summary>
        private SettingsElement Encrypted(SettingsElement element)
        {
            element.Value = EncryptedValue(element.Value, true);
            element.DefaultValue = EncryptedValue(element.DefaultValue, true);
            for (var i = 0; i < element.AllowedValues.Count; i++)
                element.AllowedValues[i].Value = EncryptedValue(element.AllowedValues[i].Value, true);
            return element;
        }

        /// <summary>
        /// Resets only the plain section; protected settings are not touched.
        /// </summary>
        public void RestoreDefaultSettings()
        {
            var appConfig = GetAppConfig();
            var section = (SettingsSection)appConfig.GetSection(SettingsSection.SettingsSectionName);
            foreach (SettingsElement elementToProtect in section.Settings)
            {
                // These literals equal SettingsConsts.LanguageKey and SettingsConsts.ShowLicense,
                // so the language and licence choices survive a reset.
                if (elementToProtect.Name == "Presentation language" ||
                    elementToProtect.Name == "Show licence")
                    continue;
                // A setting with no default keeps its current value.
                if (elementToProtect.DefaultValue != null)
                    elementToProtect.Value = elementToProtect.DefaultValue;
            }

            appConfig.Save();
        }

        #endregion
    }
}
