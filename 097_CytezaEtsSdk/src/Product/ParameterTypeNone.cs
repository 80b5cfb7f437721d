/*
 * Wraps a parameter type that adds no properties beyond the ParameterType base.
 */
namespace Cyteza.Ets.Sdk.Product
{
    /// <summary>
    /// Represents the none parameter type. See common documentation for <see cref="ParameterType">ParameterType</see>.
    /// </summary>
    /// <threadsafety instance="false" static="false" />
    public sealed class ParameterTypeNone : ParameterType
    {
        #region Internal

        /// <summary>
        /// Takes the typed object-model none type, matching its branch in ParameterTypeCollection.
        /// </summary>
        internal ParameterTypeNone(Ets.ObjectModel.Product.ParameterTypeNone deagleObject, ParameterTypeCollection parentCollection)
            :
            base(deagleObject, parentCollection)
        {
        }

        #endregion Internal
    }
}
