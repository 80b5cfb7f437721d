using System;

namespace Dravevio.DiscoveryLibrary.Cyteza
{
    public enum ServiceFamily : Byte
    {
        /// <summary>
        /// Core service family
        /// </summary>
        CORE = 0x02,

        /// <summary>
        /// Device-management service family
        /// </summary>
        DEVICE_MANAGEMENT = 0x03,

        /// <summary>
        /// Tunneling service family
        /// </summary>
        TUNNELING = 0x04,

        /// <summary>
        /// Routing service family
        /// </summary>
        ROUTING = 0x05,

        /// <summary>
        /// Remote-logging service family
        /// </summary>
        REMOTE_LOGGING = 0x06,

        /// <summary>
        /// Remote-configuration-diagnosis service family
        /// </summary>
        REMOTE_CONFIGURATION_DIAGNOSIS = 0x07,

        /// <summary>
        /// Object-server service family
        /// </summary>
        OBJECT_SERVER = 0x08,

        /// <summary>
        /// IP security family
        /// </summary>
        SECURITY = 0x09,
    }
}
