/*
 * Wraps an integer parameter type and exposes its bit size, number type, inclusive long range and
 * UI hint. Each value is read on every access through a typed view of DeagleObject.
 */
using Cyteza.Ets.Common.Types.Enumerations;

namespace Cyteza.Ets.Sdk.Product
{
    /// <summary>
    /// Represents the number parameter type. See common documentation for <see cref="ParameterType">ParameterType</see>.
    /// </summary>
    /// <threadsafety instance="false" static="false" />
    public sealed class ParameterTypeNumber : ParameterType
    {
        #region Internal

        /// <summary>
        /// The typed argument keeps the cast in TypedDeagleObject valid.
        /// </summary>
        internal ParameterTypeNumber(Ets.ObjectModel.Product.ParameterTypeNumber deagleObject, ParameterTypeCollection parentCollection)
            :
            base(deagleObject, parentCollection)
        {
        }

        #endregion Internal

        #region Public

        /// <summary>
        /// Gets the size of the number in bits.
        /// </summary>
        /// <returns>The size of the number in bits.</returns>
        public uint SizeInBit
        {
            // Unsigned bit size, passed through unchanged from the object model.
            get { return TypedDeagleObject.SizeInBit; }
        }

        /// <summary>
        /// Gets the whether the value may be negativ.
        /// </summary>
        /// <returns> Whether the value may be negativ.</returns>
        public NumberTypes NumberType
        {
            // The NumberTypes value is passed through unchanged.
            get { return TypedDeagleObject.NumberType; }
        }

        /// <summary>
        /// Gets the lower allowed value (incl.)
        /// </summary>
        /// <returns>The lower allowed value (incl.).</returns>
        public long MinInclusive
        {
            // Both bounds are long and inclusive: MinInclusive -10 with MaxInclusive 10 allows the
            // 21 values from -10 to 10.
            get { return TypedDeagleObject.MinInclusive; }
        }

        /// <summary>
        /// Gets the upper allowed value (incl.)
        /// </summary>
        /// <returns>The upper allowed value (incl.)</returns>
        public long MaxInclusive
        {
            get { return TypedDeagleObject.MaxInclusive; }
        }

        /// <summary>
        /// Gets the display option for non-incremental buttons.
        /// </summary>
        public UiHint UiHint
        {
            get { return TypedDeagleObject.UiHint; }
        }

        /// <summary>
        /// Gets the internal Deagle ParameterTypeNumber Object
        /// </summary>
        private Ets.ObjectModel.Product.ParameterTypeNumber TypedDeagleObject
        {
            // Shared by every property; it throws InvalidCastException if DeagleObject is not a
            // number type.
            get { return (Ets.ObjectModel.Product.ParameterTypeNumber)DeagleObject; }
        }

        #endregion Public
    }
}
