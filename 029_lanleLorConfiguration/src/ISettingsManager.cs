/*
 * Declares the settings store contract: typed and untyped reads and writes of named settings, plus
 * their allowed values, defaults, type names and edit and restart flags, each in a plain or a
 * protected section chosen by isProtected; it also moves settings into the protected section and
 * resets values to defaults.
 */
using System;
using System.Collections.Generic;

namespace lanleLor.Configuration
{
    public interface ISettingsManager
    {
        string this[string key, bool isProtected = false] { get; set; }
        [Obsolete]
        string GetValue(string name, bool isProtected = false);
        /// <summary>
        /// The IConvertible constraint lets the implementation turn the stored text into T with
        /// Convert.ChangeType.
        /// </summary>
        T GetValue<T>(string name, bool isProtected = false) where T : IConvertible;
        void AddSetting(string name, string value, string defaultValue, string valueType);
        [Obsolete]
        void SetValue(string name, string value, bool isProtected = false);
        void SetValue<T>(string name, T value, bool isProtected = false);
        IEnumerable<string> GetPossibleValues(string name, bool isProtected = false);
        void AddPossibleValues(string name, string value, bool isProtected = false);
        void RemoveAllowedValue(string name, string value, bool isProtected = false);
        void RemoveAllowedValues(string name, bool isProtected = false);
        object GetDefaultValue(string name, bool isProtected = false);
        void SetDefaultValue(string name, string defaultValue, bool isProtected = false);
        IEnumerable<string> GetKeys(bool isProtected = false);
        string GetValueType(string name, bool isProtected = false);
        bool IsEditable(string name, bool isProtected = false);
        void SetIsEditable(string name, bool isEditable, bool isProtected = false);
        bool SettingNeedsRestart(string name, bool isProtected = false);
        void EncryptConfigSection();
        void RestoreDefaultSettings();
    }
}
