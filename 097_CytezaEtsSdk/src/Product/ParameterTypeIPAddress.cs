/*
 * Wraps an IP address parameter type and exposes its address type and IP version. Both enums are
 * read from the object model on every access through a typed view of DeagleObject.
 */
using Cyteza.Ets.Common.Types.Enumerations;

namespace Cyteza.Ets.Sdk.Product
{
    /// <summary>
    /// Represents the iPAddress parameter type. See common documentation for <see cref="ParameterType">ParameterType</see>.
    /// </summary>
    /// <threadsafety instance="false" static="false" />
    public sealed class ParameterTypeIPAddress : ParameterType
    {
        #region Internal

        /// <summary>
        /// The typed argument keeps the cast in TypedDeagleObject valid.
        /// </summary>
        internal ParameterTypeIPAddress(Ets.ObjectModel.Product.ParameterTypeIPAddress deagleObject, ParameterTypeCollection parentCollection)
            :
            base(deagleObject, parentCollection)
        {
        }

        #endregion Internal

        #region Public

        /// <summary>
        /// Gets the IP address type.
        /// </summary>
        /// <returns>The IP address type.</returns>
        public IPAddressTypes AddressType
        {
            get { return TypedDeagleObject.AddressType; }
        }

        /// <summary>
        /// Gets the version (format) of the IP address.
        /// </summary>
        /// <returns>The version (format) of the IP address.</returns>
        public IPAddressVersions Version
        {
            // The enum value is passed through unchanged; no conversion happens here.
            get { return TypedDeagleObject.Version; }
        }

        /// <summary>
        /// Gets the internal Deagle ParameterTypeIPAddress Object
        /// </summary>
        private Ets.ObjectModel.Product.ParameterTypeIPAddress TypedDeagleObject
        {
            // Shared by both properties; it throws InvalidCastException if DeagleObject is of
            // another type.
            get { return (Ets.ObjectModel.Product.ParameterTypeIPAddress)DeagleObject; }
        }

        #endregion Public
    }
}
