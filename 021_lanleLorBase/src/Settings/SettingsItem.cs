using System;

namespace lanleLor.Base.Settings
{
    public class SettingsItem
    {
        public SettingsItem(string name, object defaultValue, bool requiresRestart = false)
        {
            Name = name;
            DefaultValue = defaultValue;
            Value = defaultValue;
            RequiresRestart = requiresRestart;
        }

        public string Name { get; }
        public object DefaultValue { get; }
        public object Value { get; set; }
        public bool RequiresRestart { get; }
    }

    public class SettingChangedEventArgs : EventArgs
    {
        public SettingChangedEventArgs(string settingName, object oldValue, object newValue)
        {
            SettingName = settingName;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public string SettingName { get; }
        public object OldValue { get; }
        public object NewValue { get; }
    }
}
