/*
 * Wraps a parameter located inside an interface object property. It exposes the property id,
 * object index and type, occurrence, and the byte and bit offsets within the property. Every value
 * is read straight from the object model.
 */
namespace Cyteza.Ets.Sdk.Product
{
    public sealed class PropertyParameter : Parameter
    {
        #region Constructors

        internal PropertyParameter(Cyteza.Ets.ObjectModel.Product.PropertyParameter deagleObject, ParameterCollection parentCollection)
            : base(deagleObject, parentCollection)
        {
        }

        #endregion

        #region Properties

        public uint PropertyOffset
        {
            get { return TypedDeagleObject.PropertyOffset; }
        }

        public byte PropertyBitOffset
        {
            get { return TypedDeagleObject.PropertyBitOffset; }
        }

        /// <summary>
        /// ObjectIndex and ObjectType are nullable and pass the object model's null through
        /// unchanged, so callers must handle either one being absent.
        /// </summary>
        public byte? ObjectIndex
        {
            get { return TypedDeagleObject.ObjectIndex; }
        }

        public ushort? ObjectType
        {
            get { return TypedDeagleObject.ObjectType; }
        }

        public byte Occurrence
        {
            get { return TypedDeagleObject.Occurrence; }
        }

        public byte PropertyId
        {
            get { return TypedDeagleObject.PropertyId; }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Casts the stored object back to the property parameter type the constructor accepts.
        /// </summary>
        private Cyteza.Ets.ObjectModel.Product.PropertyParameter TypedDeagleObject
        {
            get { return (Cyteza.Ets.ObjectModel.Product.PropertyParameter) DeagleObject; }
        }

        #endregion
    }
}
