using Cyteza.Ets.ObjectModel;

namespace Cyteza.Ets.Sdk.Product
{
    public sealed class TypeRestrictionEnumeration: DomObject
    {
        internal TypeRestrictionEnumeration(ObjectModel.Product.TypeRestrictionEnumeration deagleObject, TypeRestrictionEnumerationCollection parentCollection): base(deagleObject, parentCollection.ParentInternal, parentCollection) {}

        /// <summary>
        /// Gets the value of the restricted type.
        /// </summary>
        public uint Value
        {
            get { return TypedDeagleObject.Value; }
        }

        /// <summary>
        /// Gets the order by which the enumerations are displayed.
        /// </summary>
        public int DisplayOrder
        {
            get { return TypedDeagleObject.DisplayOrder; }
        }

        /// <summary>
        /// Gets the binary value.
        /// </summary>
        public byte[] BinaryValue
        {
            get { return TypedDeagleObject.BinaryValue; }
        }

        /// <summary>
        /// Gets the text describing  this enumeration value.
        /// </summary>
        public string Text
        {
            get { return TypedDeagleObject.Text; }
        }

        private ObjectModel.Product.TypeRestrictionEnumeration TypedDeagleObject
        {
            get { return (ObjectModel.Product.TypeRestrictionEnumeration)DeagleObject; }
        }
    }
}
