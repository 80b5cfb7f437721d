/*
 * Maps one settings-file element onto typed properties. Each property reads and writes the base
 * ConfigurationElement's property bag by the same constant used in its ConfigurationProperty
 * attribute, so the two must always match.
 */
using System.Configuration;

namespace lanleLor.Configuration
{
    public class SettingsElement : ConfigurationElement
    {
        private const string NameAttributeName = "name";
        private const string ValueAttributeName = "value";
        private const string DefaultValueName = "defaultValue";
        private const string AllowedValuesName = "allowedValues";
        private const string ValueTypeName = "valueType";
        private const string EditableAttributeName = "editable";
        private const string NeedsRestartAttributeName = "needsRestart";

        /// <summary>
        /// A missing attribute reads as false, so a setting needs a restart only when the file
        /// marks it so.
        /// </summary>
        [ConfigurationProperty(NeedsRestartAttributeName, DefaultValue = false, IsRequired = false)]
        public bool NeedsRestart
        {
            get => (bool)base[NeedsRestartAttributeName];
            set => base[NeedsRestartAttributeName] = value;
        }

        /// <summary>
        /// Settings are read-only unless the file sets this to true.
        /// </summary>
        [ConfigurationProperty(EditableAttributeName, DefaultValue = false, IsRequired = false)]
        public bool IsEditable
        {
            get => (bool)base[EditableAttributeName];
            set => base[EditableAttributeName] = value;
        }

        [ConfigurationProperty(ValueTypeName, IsRequired = false)]
        public string ValueType
        {
            get => (string)base[ValueTypeName];
            set => base[ValueTypeName] = value;
        }

        /// <summary>
        /// Name and Value are required; loading fails with a ConfigurationErrorsException when
        /// either attribute is absent.
        /// </summary>
        [ConfigurationProperty(NameAttributeName, IsRequired = true)]
        public string Name
        {
            get => (string)base[NameAttributeName];
            set => base[NameAttributeName] = value;
        }

        [ConfigurationProperty(ValueAttributeName, IsRequired = true)]
        public string Value
        {
            get => (string)base[ValueAttributeName];
            set => base[ValueAttributeName] = value;
        }

        [ConfigurationProperty(DefaultValueName)]
        public string DefaultValue
        {
            get => (string)base[DefaultValueName];
            set => base[DefaultValueName] = value;
        }

        [ConfigurationProperty(AllowedValuesName)]
        public AllowedValuesCollection AllowedValues
        {
            // When the bag yields null, the fallback is a new empty collection that is never
            // stored, so items added to it are not kept.
            get => (AllowedValuesCollection)base[AllowedValuesName] ?? new AllowedValuesCollection();
        }
    }
}
