using System.Xml.Serialization;

namespace lanleLor.Base
{
    [XmlRoot("Property")]
    public class PropertyValue
    {
        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        [XmlAttribute]
        public string Value { get; set; }
        #endregion Properties
    }
}
