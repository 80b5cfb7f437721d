/*
 * Defines the custom configuration section type whose settings collection SettingsManager reads
 * and writes under three section names.
 */
using System.Configuration;

namespace lanleLor.Configuration
{
    public class SettingsSection : ConfigurationSection
    {
        public const string SettingsSectionName = "settingsSection";
        public const string ProtectedSettingsSectionName = "protectedSettingsSection";
        public const string ToProtectSettingsSection = "toProtectSettingsSection";

        private const string SettingsCollectionName = "settings";

       public virtual string SectionName => SettingsSectionName;

        [ConfigurationProperty(SettingsCollectionName)]
        public SettingsCollection Settings => (SettingsCollection)this[SettingsCollectionName] ??
                                              new SettingsCollection();
    }
}
