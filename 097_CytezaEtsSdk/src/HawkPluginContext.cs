/*
 * Bundles a connection object, a device descriptor and a device-management flag into one read-only
 * holder; all three are fixed at construction and only exposed through getters, so a context
 * cannot be changed after it is handed out.
 */
namespace Cyteza.Ets.Sdk
{
    using Cyteza.Ets.Hawk.TypeDefinitions;

    internal class HawkPluginContext
    {
        private readonly bool _deviceManagementAllowed;
        private readonly IDeviceDescriptor _deviceDescriptor;
        private readonly object _connection;

        /// <summary>
        /// deviceManagementAllowed defaults to true, so a caller that passes only two arguments
        /// gets a context that allows device management.
        /// </summary>
        public HawkPluginContext(object connection, IDeviceDescriptor deviceDescriptor, bool deviceManagementAllowed = true)
        {
            this._connection = connection;
            this._deviceDescriptor = deviceDescriptor;
            this._deviceManagementAllowed = deviceManagementAllowed;
        }

        public object Connection
        {
            get
            {
                return this._connection;
            }
        }

        public IDeviceDescriptor DeviceDescriptor
        {
            get
            {
                return this._deviceDescriptor;
            }
        }

        public bool DeviceManagementAllowed
        {
            get
            {
                return this._deviceManagementAllowed;
            }
        }
    }
}
