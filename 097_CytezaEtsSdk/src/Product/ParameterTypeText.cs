/*
 * Wraps a text parameter type and reads its bit size and pattern from the object model on each
 * access, keeping no state of its own.
 */
namespace Cyteza.Ets.Sdk.Product
{
    public sealed class ParameterTypeText : ParameterType
    {
        #region Constructors

        internal ParameterTypeText(Cyteza.Ets.ObjectModel.Product.ParameterTypeText deagleObject, ParameterTypeCollection parentCollection)
            : base(deagleObject, parentCollection)
        {
        }

        #endregion

        #region Properties

        public long SizeInBit
        {
            get { return TypedDeagleObject.SizeInBit; }
        } 

        public string Pattern
        {
            get { return TypedDeagleObject.Pattern; } 
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Casts the stored object back to the text type accepted by the constructor.
        /// </summary>
        private Cyteza.Ets.ObjectModel.Product.ParameterTypeText TypedDeagleObject
        {
            get { return (Cyteza.Ets.ObjectModel.Product.ParameterTypeText) DeagleObject; }
        }

        #endregion
    }
}
