/*
 * Holds AllowedValueElement entries from a configuration section and keys each entry by its value
 * text. The configuration loader builds the children through CreateNewElement, and callers can add
 * an entry or remove one by its value.
 */
namespace lanleLor.Configuration
{
    #region using

    using System.Configuration;

    #endregion

    public class AllowedValuesCollection : ConfigurationElementCollection
    {
        #region Public Indexers

        public new AllowedValueElement this[int index]
        {
            get
            {
                return BaseGet(index) as AllowedValueElement;
            }
            set
            {
                // Replacing at a position first drops whatever sits there, so the new element
                // takes that same index instead of pushing the old one down.
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        #endregion

        #region Methods

        protected override ConfigurationElement CreateNewElement()
        {
            return new AllowedValueElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((AllowedValueElement)element).Value;
        }

        #endregion

        #region Methods

        internal void Add(AllowedValueElement cultureConfigElement)
        {
            BaseAdd(cultureConfigElement);
        }

        internal void RemoveValue(string value)
        {
            BaseRemove(value);
        }

        #endregion
    }
}
