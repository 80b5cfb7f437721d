/*
 * Holds one allowed value read from configuration. Its required "value" attribute is kept in the
 * base element's property bag. AllowedValuesCollection builds entries through the parameterless
 * constructor and keys each entry by that value text.
 */
namespace lanleLor.Configuration
{
    #region using

    using System.Configuration;

    #endregion

    public class AllowedValueElement : ConfigurationElement
    {
        #region Constants

        private const string ValueAttributeName = "value";

        #endregion

        #region Constructors and Destructors

        public AllowedValueElement(string value)
        {
            Value = value;
        }

        public AllowedValueElement()
        {

        }

        #endregion

        #region Public Properties

        [ConfigurationProperty(ValueAttributeName, IsRequired = true)]
        public string Value
        {
            get
            {
                return (string)this[ValueAttributeName];
            }

            set
            {
                this[ValueAttributeName] = value;
            }
        }

        #endregion
    }
}
