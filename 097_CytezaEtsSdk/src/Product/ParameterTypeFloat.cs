/*
 * Wraps a floating-point parameter type and exposes its encoding, inclusive value range, UI hint
 * and display format. Every property reads straight through a typed view of DeagleObject, so
 * values always reflect the current object model and nothing is cached.
 */
using Cyteza.Ets.Common.Types.Enumerations;

namespace Cyteza.Ets.Sdk.Product
{
    /// <summary>
    /// Represents the float parameter type. See common documentation for <see cref="ParameterType">ParameterType</see>.
    /// </summary>
    /// <threadsafety instance="false" static="false" />
    public sealed class ParameterTypeFloat : ParameterType
    {
        #region Internal

        /// <summary>
        /// The typed constructor argument keeps the cast in TypedDeagleObject valid.
        /// </summary>
        internal ParameterTypeFloat(Ets.ObjectModel.Product.ParameterTypeFloat deagleObject, ParameterTypeCollection parentCollection)
            :
            base(deagleObject, parentCollection)
        {
        }

        #endregion Internal

        #region Public

        /// <summary>
        /// Gets the coding type. The smallest used encoding size is used in the communication object.
        /// </summary>
        /// <returns>The coding type. The smallest used encoding size is used in the communication object.</returns>
        public ParameterTypeFloatEncoding Encoding
        {
            get { return TypedDeagleObject.Encoding; }
        }

        /// <summary>
        /// Gets the lower allowed value (incl.)
        /// </summary>
        /// <returns>The lower allowed value (incl.)</returns>
        public double MinInclusive
        {
            // Both bounds are inclusive: with MinInclusive 0.0 and MaxInclusive 100.0, the values
            // 0.0 and 100.0 themselves are allowed.
            get { return TypedDeagleObject.MinInclusive; }
        }

        /// <summary>
        /// Gets the upper allowed value (incl.)
        /// </summary>
        /// <returns>The upper allowed value (incl.)</returns>
        public double MaxInclusive
        {
            // Passed through unchanged as a double, like the lower bound.
            get { return TypedDeagleObject.MaxInclusive; }
        }

        /// <summary>
        /// Gets the display option for non-incremental buttons
        /// </summary>
        /// <returns>The display option for non-incremental buttons</returns>
        public UiHint UiHint
        {
            get { return TypedDeagleObject.UiHint; }
        }

        /// <summary>
        /// Gets the hint for the sample to be in a specific style in ETS.
        /// </summary>
        /// <returns>The hint for the sample to be in a specific style in ETS.</returns>
        public string DisplayFormat
        {
            // Returned as stored, with no formatting applied here.
            get { return TypedDeagleObject.DisplayFormat; }
        }

        /// <summary>
        /// Gets the internal Deagle ParameterTypeFloat Object
        /// </summary>
        private Ets.ObjectModel.Product.ParameterTypeFloat TypedDeagleObject
        {
            // Private typed accessor used by every property; it throws InvalidCastException if
            // DeagleObject is of another type.
            get { return (Ets.ObjectModel.Product.ParameterTypeFloat)DeagleObject; }
        }

        #endregion Public
    }
}
