/*
 * Wraps a Hawk device-management object for one bus device and turns the COMExceptions from Hawk
 * and Falcon calls into exceptions built by OnlineManagement.MapFalconErrorToUserInterface. Each
 * constructor follows the same steps. It asks the root whether device management is allowed for
 * the target, opens the Falcon connection if it is not already open, picks broadcast or
 * point-to-point access, and creates the Hawk object that every later call goes through. Calls
 * that change the device check write access on the root before anything is sent; reads and
 * compares do not. Dispose releases only the Hawk object, and no other member works after it.
 */
using System;
using System.Runtime.InteropServices;

using Cyteza.Ets.BusConnection;
using Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.Hawk.TypeDefinitions;

using Connection = Cyteza.Ets.BusConnection.Connection;
using HawkDeviceManagement = Cyteza.Ets.Hawk.DeviceManagement;

namespace Cyteza.Ets.Sdk.Network
{
    /// <summary>
    /// This class creates a device management context. It may be used for 
    /// online procedures with the device, like memory and property access, 
    /// resource access and device status reporting.
    /// </summary>
    public sealed class DeviceManagement : IDisposable
    {
        #region Fields

        /// <summary>
        /// Object that wraps the Hawk Device Management.
        /// </summary>
        private HawkDeviceManagement _deviceManagement;

        /// <summary>
        /// The root containing the device.
        /// </summary>
        private readonly Root _root;

        /// <summary>
        /// The device for which to create the device management context.
        /// </summary>
        private readonly Project.Device _device;

        /// <summary>
        /// The individual address of the device for which to create the device management context.
        /// </summary>
        private readonly ushort _individualAddress;

        /// <summary>
        /// Object that wraps the Falcon connection service.
        /// </summary>
        private readonly Connection _falconConnection;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the root containing the device.
        /// </summary>
        private Root Root
        {
            // Used only by ValidateWriteAccess. Both constructors set it, and the device
            // constructor dereferences device.Root right after storing it, so after a successful
            // construction it is never null.
            get { return _root; }
        }

        /// <summary>
        /// Gets the falcon connection.
        /// </summary>
        /// <value>The falcon connection.</value>
        internal Connection FalconConnection
        {
            // The same connection instance is handed to the Hawk object, so this class and Hawk
            // share its open state. This class never closes it.
            get { return _falconConnection; }
        }

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceManagement"/> class.
        /// </summary>
        /// <param name="falconConnection">Falcon connection.</param>
        /// <param name="device">Device to connect to.</param>
        /// <param name="accessKey">BCU authentication key (0 = no authentication).</param>
        /// <param name="connectionless">if set to <c>true</c> [connectionless].</param>
        internal DeviceManagement(Connection falconConnection, Project.Device device,
                                  uint accessKey, bool connectionless)
        {
            // Checked before any member of device is touched, because the root, the availability
            // check and the individual address all come from the device.
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }

            _device = device;
            // Taking the root from the device means the later write-access checks ask the same
            // root that approved device management here.
            _root = device.Root;
            // Runs before the connection is touched. If this check throws, nothing has been opened
            // or created yet.
            _device.Root.ValidateDeviceManagementAvailable(_device);
            _falconConnection = falconConnection;

            // A connection that is already open is reused as it is. Only a closed one is opened,
            // so several instances can share one open connection.
            if (_falconConnection.State != ConnectionState.Open)
            {
                try
                {
                    _falconConnection.Open();
                }
                catch (COMException comException)
                {
                    // Open failures are mapped with the flag set to true, while every later call
                    // in this class passes false. The original COMException is always handed to
                    // the mapper.
                    throw OnlineManagement.MapFalconErrorToUserInterface(comException, true);
                }
            }

            // Only use access type broadcast for direct connection to a device for backward 
            // compatibility. Individual device management devices need always the physical address to
            // decide the routing option between TP/PL and IP.
            var accessType = FalconConnection.GatewayIndividualAddress == device.IndividualAddress
                                 ? Hawk.TypeDefinitions.DeviceAccessType.Broadcast
                                 : Hawk.TypeDefinitions.DeviceAccessType.Point2Point;

            // Example: if the gateway's individual address equals the device's, Hawk gets
            // Broadcast access, otherwise Point2Point. Only .Value of the device's address is
            // passed on, and the access key and connectionless flag go through unchanged.
            _deviceManagement = new HawkDeviceManagement(_falconConnection, accessType,
                                                         device.IndividualAddress.Value, accessKey,
                                                         connectionless);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceManagement"/> class.
        /// </summary>
        /// <param name="root">Root containing the existing device.</param>
        /// <param name="falconConnection">Falcon connection.</param>
        /// <param name="individualAddress">Individual address of the device to connect to.</param>
        /// <param name="accessKey">BCU authentication key (0 = no authentication).</param>
        /// <param name="connectionless">if set to <c>true</c> [connectionless].</param>
        internal DeviceManagement(Root root, Connection falconConnection, ushort individualAddress, 
            uint accessKey, bool connectionless)
        {
            // In this form there is no device object, so _device stays null and _individualAddress
            // identifies the target. ValidateWriteAccess relies on exactly this split.
            if (root == null)
            {
                throw new ArgumentNullException("root");
            }

            _root = root;
            _individualAddress = individualAddress;

            // Same order as the device constructor: availability is checked by address before the
            // connection is opened, so a refused address leaves the connection untouched.
            _root.ValidateDeviceManagementAvailable(individualAddress);
            _falconConnection = falconConnection;

            // Opening and error mapping match the device constructor, including the true flag for
            // open failures.
            if (_falconConnection.State != ConnectionState.Open)
            {
                try
                {
                    _falconConnection.Open();
                }
                catch (COMException comException)
                {
                    throw OnlineManagement.MapFalconErrorToUserInterface(comException, true);
                }
            }

            // Only use access type broadcast for direct connection to a device for backward 
            // compatibility. Individual device management devices need always the physical address to
            // decide the routing option between TP/PL and IP.
            var accessType = _falconConnection.GatewayIndividualAddress == individualAddress
                                 ? Hawk.TypeDefinitions.DeviceAccessType.Broadcast
                                 : Hawk.TypeDefinitions.DeviceAccessType.Point2Point;

            // Here the raw address itself is compared with the gateway's. For example, a target
            // with the same individual address as the gateway gets Broadcast, and any other
            // address gets Point2Point.
            _deviceManagement = new HawkDeviceManagement(_falconConnection, accessType, individualAddress,
                                                         accessKey, connectionless);
        }

        #endregion

        /// <summary>
        /// Gets the Hawk device management object for a device.
        /// </summary>
        /// <value>The Hawk device management object.</value>
        internal HawkDeviceManagement InternalHawkDeviceManagement
        {
            // The same Hawk object that all public members call into. It returns null once Dispose
            // has run.
            get { return _deviceManagement; }
        }

        #region Public

        /// <summary>
        /// Gets the access level.
        /// </summary>
        public byte AccessLevel
        {
            // Each read queries the Hawk object again, nothing is cached. There is no try/catch
            // here, so a COMException reaches the caller unmapped.
            get { return _deviceManagement.GetAccessLevel(); }
        }

        /// <summary>
        /// Changes the state of the ICA to
        /// "connected to the device" with system or tunnel
        /// individual address.
        /// </summary>
        /// <remarks>
        /// As long as the ICA remains in this state, the device
        /// reacts only to frames from this remote device.<br/>
        /// This method corresponds to the layer 4 transport layer's
        /// "T_Connect" service of the 
        /// connection-oriented communication mode.<br/>
        /// <see href="CytezaDocLinkEmbedded0_1">KNXnet/IP 1.2 Core Specification - [01] Architecture 2.1.5.2 Connection-oriented communication</see>
        /// </remarks>
        public void Connect()
        {
            // Only COMException is translated. Any other exception from the Hawk object passes
            // through unchanged, and the same pattern repeats in every member below.
            try
            {
                _deviceManagement.Connect();
            }
            catch (COMException comException)
            {
                throw OnlineManagement.MapFalconErrorToUserInterface(comException, false);
            }
        }

        /// <summary>
        /// Changes the state of the ICA to
        /// "disconnected from device".
        /// </summary>
        /// <remarks>
        /// This method corresponds to the layer 4 transport layer's
        /// "T_Disconnect" service of the connection-oriented
        /// communication mode.<br/>
        /// <see href="CytezaDocLinkEmbedded0_1">KNXnet/IP 1.2 Core Specification - [01] Architecture 2.1.5.2 Connection-oriented communication</see>
        /// </remarks>
        public void Disconnect()
        {
            try
            {
                // Disconnect does not release the Hawk object; Dispose is still needed afterwards.
                _deviceManagement.Disconnect();
            }
            catch (COMException comException)
            {
                throw OnlineManagement.MapFalconErrorToUserInterface(comException, false);
            }
        }

        /// <summary>
        /// Tries to change the device's internal authentication.
        /// </summary>
        /// <param name="newBcuKey">The new key.</param>
        /// <param name="maxAccessLevel">The maximum access level.</param>
        /// <exception cref="OnlineManagementException"></exception>
        public void TryChangeAuthorization(uint newBcuKey, byte maxAccessLevel)
        {
            try
            {
                // Like the memory, property and resource writes, the write-access check on the
                // root is made before the new key is sent.
                ValidateWriteAccess();
                _deviceManagement.TryChangeAuthorization(newBcuKey, maxAccessLevel);
            }
            catch (COMException comException)
            {
                throw OnlineManagement.MapFalconErrorToUserInterface(comException, false);
            }
        }

        /// <summary>
        /// Compares a memory block with the specified <c>data</c> and <c>mask</c>.
        /// </summary>
        /// <param name="addressSpace">The address space.</param>
        /// <param name="startAddress">The start address.</param>
        /// <param name="data">The data.</param>
        /// <param name="mask">The mask.</param>
        /// <exception cref="OnlineManagementException"></exception>
        public void CompareMemory(ResourceAddressSpace addressSpace, uint startAddress, byte[] data, byte[] mask)
        {
            try
            {
                // The SDK address space is converted to its Hawk form, while data and mask are
                // passed on as given. The method returns nothing, so a result can reach the caller
                // only as an exception.
                _deviceManagement.CompareMemory(
                    XmlObjectModelTypeConversion.ToXmlObjectModel(addressSpace), startAddress, data, mask);
            }
            catch (COMException comException)
            {
                throw OnlineManagement.MapFalconErrorToUserInterface(comException, false);
            }
        }

        /// <summary>
        /// Compares the property with the specified <c>data</c> and <c>mask</c>.
        /// </summary>
        /// <param name="objectIndex">Index of the object.</param>
        /// <param name="propertyId">The property id.</param>
        /// <param name="propertyType">Type of the property.</param>
        /// <param name="startElement">The start element.</param>
        /// <param name="count">The count.</param>
        /// <param name="data">The data.</param>
        /// <param name="mask">The mask.</param>
        /// <exception cref="OnlineManagementException"></exception>
        public void CompareProperty(byte objectIndex, byte propertyId, PropType propertyType,
                                    ushort startElement, ushort count, byte[] data, byte[] mask)
        {
            try
            {
                // The PropType goes to Hawk as its integer value. Compares make no write-access
                // check.
                _deviceManagement.CompareProperty(objectIndex, propertyId, (int)propertyType,
                                                  startElement, count, data, mask);
            }
            catch (COMException comException)
            {
                throw OnlineManagement.MapFalconErrorToUserInterface(comException, false);
            }
        }

        /// <summary>
        /// Reads the value of a function property with return value from the device and returns the 
        /// number of returned bytes in the returnedBytes parameter.
        /// </summary>
        /// <param name="objectIndex">The object's index.</param>
        /// <param name="propertyId">The property's id.</param>
        /// <param name="data">The data that will be passed to the function property.</param>
        /// <param name="returnedBytes">The returned bytes.</param>
        /// <returns>The link flags.</returns>
        /// <exception cref="OnlineManagementException"></exception>
        public byte ReadFunctionProperty(byte objectIndex, byte propertyId, byte[] data, ref byte[] returnedBytes)
        {
            try
            {
                // returnedBytes is passed by reference, so the caller gets back whatever array the
                // Hawk call leaves in it. The returned byte is Hawk's result unchanged.
                return _deviceManagement.ReadFunctionProp(objectIndex, propertyId, data, ref returnedBytes);
            }
            catch (COMException comException)
            {
                throw OnlineManagement.MapFalconErrorToUserInterface(comException, false);
            }
        }

        /// <summary>
        /// Reads a device's property descriptor by the object's type and the property's id.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="propertyId">The property's id.</param>
        /// <returns>The property descriptor.</returns>
        /// <exception cref="OnlineManagementException"></exception>
        public PropertyDescriptor ReadPropertyDescriptorById(byte objectType, byte propertyId)
        {
            try
            {
                // A null descriptor from Hawk yields null here rather than an exception. Otherwise
                // the Hawk fields are copied into a new SDK PropertyDescriptor, with the integer
                // type cast to PropType.
                var propDesc = _deviceManagement.ReadPropertyDescriptorById(objectType, propertyId);
                return propDesc != null
                           ? new PropertyDescriptor(propDesc.PropertyID, (PropType)propDesc.PropertyType,
                                                    propDesc.MaxElements, propDesc.Access, propDesc.Writable)
                           : null;
            }
            catch (COMException comException)
            {
                throw OnlineManagement.MapFalconErrorToUserInterface(comException, false);
            }
        }

        /// <summary>
        /// Reads a device's property descriptor by the object's index and the property's id.
        /// </summary>
        /// <param name="objectIndex">Index of the object.</param>
        /// <param name="propertyId">The property's id.</param>
        /// <returns>The property descriptor.</returns>
        /// <exception cref="OnlineManagementException"></exception>
        public PropertyDescriptor ReadPropertyDescriptorByIndex(byte objectIndex, byte propertyId)
        {
            try
            {
                // Same conversion as ReadPropertyDescriptorById; only the lookup key differs
                // (object index instead of object type).
                var propDesc = _deviceManagement.ReadPropertyDescriptorByIndex(objectIndex, propertyId);
                return propDesc != null
                           ? new PropertyDescriptor(propDesc.PropertyID, (PropType)propDesc.PropertyType,
                                                    propDesc.MaxElements, propDesc.Access, propDesc.Writable)
                           : null;
            }
            catch (COMException comException)
            {
                throw OnlineManagement.MapFalconErrorToUserInterface(comException, false);
            }
        }

        /// <summary>
        /// Invokes a function property with the return value from the device and returns the 
        /// count of returned bytes in the returnedBytes parameter.
        /// </summary>
        /// <param name="objectIndex">Index of the object.</param>
        /// <param name="propertyId">The property's id.</param>
        /// <param name="data">The data to pass to the property.</param>
        /// <param name="returnedBytes">The number of returned bytes.</param>
        /// <returns>The link flags.</returns>
        /// <exception cref="OnlineManagementException"></exception>
        public byte InvokeFunctionProperty(byte objectIndex,  byte propertyId, byte[] data, ref byte[] returnedBytes)
        {
            try
            {
                // Invoking counts as a write: the root check runs first, so a refused target never
                // receives the call. ReadFunctionProperty makes no such check.
                ValidateWriteAccess();
                return _deviceManagement.InvokeFunctionProp(objectIndex, propertyId, data, ref returnedBytes);
            }
            catch (COMException comException)
            {
                throw OnlineManagement.MapFalconErrorToUserInterface(comException, false);
            }
        }

        /// <summary>
        /// Validates the device management write access for the device or individual address.
        /// </summary>
        /// <exception cref="AccessDeniedException"></exception>
        private void ValidateWriteAccess()
        {
            // _device is set only by the device constructor, so it decides which root check runs.
            // After the device constructor _individualAddress stays 0 and is not consulted; after
            // the address constructor it holds the target.
            if (_device != null)
            {
                Root.ValidateDeviceManagementWriteAccess(_device);
            }
            else
            {
                Root.ValidateDeviceManagementWriteAccess(_individualAddress);
            }
        }

        /// <summary>
        /// Returns the descriptor for the device (this means the DeviceDescriptor-0 property).
        /// </summary>
        /// <returns>The deviceDescriptor.</returns>
        /// <exception cref="OnlineManagementException"></exception>
        public DeviceDescriptor GetDeviceDescriptor()
        {
            try
            {
                // Each call reads the descriptor from the Hawk object and builds a new SDK
                // DeviceDescriptor. That descriptor is bound to this root and takes Hawk's mask
                // version and its 4-byte association table flag.
                Hawk.DeviceDescriptor deviceDescriptor = _deviceManagement.DeviceDescriptor;
                return new DeviceDescriptor(_root, deviceDescriptor.MaskVersionId, 
                    deviceDescriptor.Has4ByteAssociationTableEntries);
            }
            catch (COMException comException)
            {
                throw OnlineManagement.MapFalconErrorToUserInterface(comException, false);
            }
        }

        /// <summary>
        /// Sends a read memory command and returns the read memory data.
        /// </summary>
        /// <param name="addressSpace">The address space.</param>
        /// <param name="startAddress">The start address.</param>
        /// <param name="size">The size.</param>
        /// <returns>The data.</returns>
        /// <exception cref="OnlineManagementException"></exception>
        public byte[] ReadMemory(ResourceAddressSpace addressSpace, uint startAddress, uint size)
        {
            try
            {
                // No access check for reads. The size is passed through unchanged, and the array
                // comes straight from the Hawk call.
                return _deviceManagement.ReadMemory(
                    XmlObjectModelTypeConversion.ToXmlObjectModel(addressSpace), startAddress, size);
            }
            catch (COMException comException)
            {
                throw OnlineManagement.MapFalconErrorToUserInterface(comException, false);
            }
        }

        /// <summary>
        /// Writes data and mask to the device in the address range starting at the specified start
        /// address.
        /// </summary>
        /// <param name="addressSpace">The address space.</param>
        /// <param name="startAddress">The start address.</param>
        /// <param name="data">The data.</param>
        /// <param name="mask">The mask.</param>
        /// <param name="writeOptions">The write options.</param>
        /// <exception cref="OnlineManagementException"></exception>
        public void WriteMemory(
            ResourceAddressSpace addressSpace,
            uint startAddress,
            byte[] data,
            byte[] mask,
            WriteOptions writeOptions)
        {
            try
            {
                // The check sits inside the try block, so only a COMException from it would be
                // mapped. Any other exception it throws reaches the caller unchanged, before any
                // write is sent.
                ValidateWriteAccess();
                
                // Both the address space and the write options are converted to their Hawk forms.
                // Data and mask go through as given, without a length comparison here.
                _deviceManagement.WriteMemory(XmlObjectModelTypeConversion.ToXmlObjectModel(addressSpace), startAddress,
                    data, mask, HawkTypeConversion.ToXmlObjectModel(writeOptions));
            }
            catch (COMException comException)
            {
                throw OnlineManagement.MapFalconErrorToUserInterface(comException, false);
            }
        }

        /// <summary>
        /// Reads array values or entire properties.
        /// </summary>
        /// <param name="objectIndex">Index of the object.</param>
        /// <param name="propertyId">The property's id.</param>
        /// <param name="propertyType">Type of the property.</param>
        /// <param name="startElement">The start element.</param>
        /// <param name="count">The count.</param>
        /// <param name="size">The size.</param>
        /// <returns>The read data.</returns>
        /// <exception cref="OnlineManagementException"></exception>
        public byte[] ReadProperty(
            byte objectIndex,
            byte propertyId,
            PropType propertyType,
            ushort startElement,
            ushort count,
            uint size)
        {
            try
            {
                // Reads make no access check. The start element, count and size are passed through
                // without being checked against each other here.
                return _deviceManagement.ReadProperty(objectIndex, propertyId, (int)propertyType, 
                    startElement, count, size);
            }
            catch (COMException comException)
            {
                throw OnlineManagement.MapFalconErrorToUserInterface(comException, false);
            }
        }

        /// <summary>
        /// Writes the specified property.
        /// </summary>
        /// <param name="objectIndex">Index of the object.</param>
        /// <param name="propertyId">The property's id.</param>
        /// <param name="propertyType">Type of the property.</param>
        /// <param name="startElement">The start element.</param>
        /// <param name="count">The count.</param>
        /// <param name="data">The data.</param>
        /// <param name="mask">The mask.</param>
        /// <param name="writeOptions">The write options.</param>
        /// <exception cref="OnlineManagementException"></exception>
        public void WriteProperty(
            byte objectIndex,
            byte propertyId,
            PropType propertyType,
            ushort startElement,
            ushort count,
            byte[] data,
            byte[] mask,
            WriteOptions writeOptions)
        {
            try
            {
                // Same order as WriteMemory: access check first, then the write with converted
                // write options.
                ValidateWriteAccess();

                _deviceManagement.WriteProperty(
                    objectIndex, propertyId, (int)propertyType, startElement, count, 
                    data, mask, HawkTypeConversion.ToXmlObjectModel(writeOptions));
            }
            catch (COMException comException)
            {
                throw OnlineManagement.MapFalconErrorToUserInterface(comException, false);
            }
        }

        /// <summary>
        /// Read a resource (a resource can be a parameter, an IA-table or similar) from a device
        /// with the specified count.
        /// </summary>
        /// <param name="resourceLocation">The resource location.</param>
        /// <param name="count">The count.</param>
        /// <returns>The read data.</returns>
        /// <exception cref="OnlineManagementException"></exception>
        public byte[] ReadResource(ResourceLocation resourceLocation, uint count)
        {
            try
            {
                // The resource location is converted to its Hawk form before the read, and the
                // count is passed unchanged.
                return _deviceManagement.ReadResource(
                    XmlObjectModelTypeConversion.ToXmlObjectModel(resourceLocation), count);
            }
            catch (COMException comException)
            {
                throw OnlineManagement.MapFalconErrorToUserInterface(comException, false);
            }
        }

        /// <summary>
        /// Writes the resource.
        /// </summary>
        /// <param name="resourceLocation">The resource location.</param>
        /// <param name="data">The data.</param>
        /// <param name="mask">The mask.</param>
        /// <param name="writeOptions">The write options.</param>
        /// <exception cref="OnlineManagementException"></exception>
        public void WriteResource(
            ResourceLocation resourceLocation,
            byte[] data,
            byte[] mask,
            WriteOptions writeOptions)
        {
            try
            {
                // Checked before the location and options are converted, so a refused target
                // causes no Hawk call at all.
                ValidateWriteAccess();
                
                _deviceManagement.WriteResource(XmlObjectModelTypeConversion.ToXmlObjectModel(resourceLocation),
                    data, mask, HawkTypeConversion.ToXmlObjectModel(writeOptions));
            }
            catch (COMException comException)
            {
                throw OnlineManagement.MapFalconErrorToUserInterface(comException, false);
            }
        }

        /// <summary>
        /// Locates the object with the specified object type and occurrence index.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="occurrence">Occurrence index of the interface object (usually specified as 0) of the object type.</param>
        /// <returns>If the function succeeds it returns the index of the object. If the function fails an error code is returned.</returns>
        /// <exception cref="OnlineManagementException"></exception>
        public byte LocateObject(ushort objectType, byte occurrence)
        {
            try
            {
                // The Hawk result is returned as it is, with no range check on it here.
                return _deviceManagement.LocateObject(objectType, occurrence);
            }
            catch (COMException comException)
            {
                throw OnlineManagement.MapFalconErrorToUserInterface(comException, false);
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting
        /// unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // The null check makes a second Dispose a no-op. The field is cleared so the Hawk
            // object is disposed only once, and later calls to other members then hit a null Hawk
            // object.
            if (_deviceManagement != null)
            {
                _deviceManagement.Dispose();
                _deviceManagement = null;
            }
        }

        #endregion
    }
}
