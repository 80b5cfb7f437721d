/*
 * Wraps a restriction parameter type. Bit size and base type are read through from the typed
 * object-model instance. A collection wrapper for the enumerations is built on first request.
 */
using Cyteza.Ets.Common.Types.Enumerations;

namespace Cyteza.Ets.Sdk.Product
{
    public sealed class ParameterTypeRestriction : ParameterType
    {
        #region Fields

        private TypeRestrictionEnumerationCollection _enumerations;

        #endregion

        #region Constructors

        internal ParameterTypeRestriction(Cyteza.Ets.ObjectModel.Product.ParameterTypeRestriction deagleObject, ParameterTypeCollection parentCollection)
            : base(deagleObject, parentCollection)
        {
        }

        #endregion

        #region Properties

        public TypeRestrictionEnumerationCollection Enumerations
        {
            get
            {
                // The wrapper is built only once the object model has enumerations; until then the
                // property returns null and the check repeats on each read. After that, the same
                // collection instance is returned every time.
                if (_enumerations == null && TypedDeagleObject.Enumerations != null)
                {
                    _enumerations = new TypeRestrictionEnumerationCollection(TypedDeagleObject.Enumerations, this);
                }

                return _enumerations;
            }
        }

        public long SizeInBit
        {
            get
            {
                return TypedDeagleObject.SizeInBit;
            }
        }

        public BaseTypes BaseType
        {
            get
            {
                return TypedDeagleObject.BaseType;
            }
        }

        #endregion

        #region Private methods
        
        /// <summary>
        /// Casts the stored object back to the restriction type the constructor accepts; the cast
        /// is repeated on each access.
        /// </summary>
        private Cyteza.Ets.ObjectModel.Product.ParameterTypeRestriction TypedDeagleObject
        {
            get { return (Cyteza.Ets.ObjectModel.Product.ParameterTypeRestriction)DeagleObject; }
        }

        #endregion
    }
}
