/*
 * Wraps a date parameter type and exposes its encoding and whether the year is displayed. Both
 * values are read from the object model on every access through a typed view of DeagleObject.
 */
using Cyteza.Ets.Common.Types.Enumerations;

namespace Cyteza.Ets.Sdk.Product
{
    /// <summary>
    /// Represents the date parameter type. See common documentation for <see cref="ParameterType">ParameterType</see>.
    /// </summary>
    /// <threadsafety instance="false" static="false" />
    public sealed class ParameterTypeDate : ParameterType
    {
        #region Internal

        /// <summary>
        /// The typed parameter is what keeps the cast in TypedDeagleObject valid.
        /// </summary>
        internal ParameterTypeDate(Ets.ObjectModel.Product.ParameterTypeDate deagleObject, ParameterTypeCollection parentCollection)
            :
            base(deagleObject, parentCollection)
        {
        }

        #endregion Internal

        #region Public

        /// <summary>
        /// Gets the date encoding, used for filtering doubleclick-events, for example in the user interface or in a telegram
        /// </summary>
        /// <returns>The date encoding, used for filtering doubleclick-events, for example in the user interface or in a telegram</returns>
        public ParameterTypeDateEncoding Encoding
        {
            // Returned as stored in the object model; nothing is cached or converted.
            get { return TypedDeagleObject.Encoding; }
        }

        /// <summary>
        /// Gets whether the year is displayed
        /// </summary>
        /// <returns>Whether the year is displayed</returns>
        public bool DisplayTheYear
        {
            get { return TypedDeagleObject.DisplayTheYear; }
        }

        /// <summary>
        /// Gets the internal Deagle ParameterTypeDate Object
        /// </summary>
        private Ets.ObjectModel.Product.ParameterTypeDate TypedDeagleObject
        {
            // Private typed accessor shared by both public properties; it throws
            // InvalidCastException if DeagleObject is not a date type.
            get { return (Ets.ObjectModel.Product.ParameterTypeDate)DeagleObject; }
        }
        #endregion Public
    }
}
