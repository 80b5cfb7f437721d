using System;

namespace Cyteza.Ets.Common.Types.Exceptions
{
    /// <summary>
    /// Denotes the operation is not possible because actual <see cref="GroupAddress"/> with
    /// <see cref="Enumerations.GroupAddressSize.Is16Bit"/> size is created during operation
    /// and the <see cref="CytezaDevice"/> where the attempt is done is a powerline device.
    /// Also, this exception is thrown if target device is <c>null</c>.
    /// </summary>
    public class GroupAddressWithSet16BitOnPowerlineDeviceException : ObjectModelException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupAddressWithSet16BitOnPowerlineDeviceException"/> class
        /// with a resource name for localized error message.
        /// </summary>
        /// <param name="resourceType">Resource type where error message is stored.</param>
        /// <param name="messageResourceName">Resource name for localized error message.</param>
        public GroupAddressWithSet16BitOnPowerlineDeviceException(System.Type resourceType, string messageResourceName)
            : base(resourceType, messageResourceName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupAddressWithSet16BitOnPowerlineDeviceException"/> class
        /// with a resource name for localized error message and format parameters.
        /// </summary>
        /// <param name="resourceType">Resource type where error message is stored.</param>
        /// <param name="formatResourceName">Resource name for localized error message.</param>
        /// <param name="arguments">Format parameters for localized error message.</param>
        public GroupAddressWithSet16BitOnPowerlineDeviceException(System.Type resourceType, string formatResourceName, params object[] arguments)
            : base(resourceType, formatResourceName, arguments)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupAddressWithSet16BitOnPowerlineDeviceException"/> class
        /// with a resource name for localized error message and reference to inner exception.
        /// </summary>
        /// <param name="resourceType">Resource type where error message is stored.</param>
        /// <param name="messageResourceName">Resource name for localized error message.</param>
        /// <param name="innerException">Inner exception.</param>
        public GroupAddressWithSet16BitOnPowerlineDeviceException(System.Type resourceType, string messageResourceName, Exception innerException)
            : base(resourceType, messageResourceName, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupAddressWithSet16BitOnPowerlineDeviceException"/> class
        /// with a resource name for localized error message, format parameters and reference to inner exception.
        /// </summary>
        /// <param name="resourceType">Resource type where error message is stored.</param>
        /// <param name="formatResourceName">Resource name for localized error message.</param>
        /// <param name="innerException">Inner exception.</param>
        /// <param name="arguments">Format parameters for localized error message.</param>
        public GroupAddressWithSet16BitOnPowerlineDeviceException(Exception innerException, System.Type resourceType, string formatResourceName, params object[] arguments)
            : base(innerException, resourceType, formatResourceName, arguments)
        {
        }
        #endregion
    }
}
