/*
 * Holds SettingsElement entries from a configuration section, keyed by each element's Name.
 * Callers can read or replace an entry by position or by name, and the configuration loader builds
 * each child through CreateNewElement.
 */
namespace lanleLor.Configuration
{
    using System.Configuration;

    public class SettingsCollection : ConfigurationElementCollection
    {
        public new SettingsElement this[int index]
        {
            get
            {
                return base.BaseGet(index) as SettingsElement;
            }

            set
            {
                if (base.BaseGet(index) != null)
                {
                    base.BaseRemoveAt(index);
                }

                base.BaseAdd(index, value);
            }
        }

        public new SettingsElement this[string key]
        {
            get
            {
                return BaseGet(key) as SettingsElement;
            }

            // The replacement is stored under value.Name, not under the key passed in, so
            // assigning an element named "B" to this["A"] removes "A" and adds "B".
            set
            {
                if (BaseGet(key) != null)
                {
                    BaseRemove(key);
                }

                BaseAdd(value);
            }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new SettingsElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((SettingsElement)element).Name;
        }

        internal void Add(SettingsElement cultureConfigElement)
        {
            BaseAdd(cultureConfigElement);
        }

        internal void Clear()
        {
            BaseClear();
        }
    }
}
