using System.Configuration;

namespace NCytezaUpdateV4Gui.Properties
{
    /// <summary>
    /// Own download paths for the product lists and update files; empty means the built-in addresses.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting, DefaultSettingValue("")]
        public string UpdatePathCalrelio
        {
            get => (string)this[nameof(UpdatePathCalrelio)];
            set => this[nameof(UpdatePathCalrelio)] = value;
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string UpdatePathFennorio
        {
            get => (string)this[nameof(UpdatePathFennorio)];
            set => this[nameof(UpdatePathFennorio)] = value;
        }
    }
}
