/*
 * Wraps the CYTEZA Falcon SDK calls the connection tools need. It discovers USB interfaces and IP
 * interfaces that support tunneling, and turns each result into a DisplayConnectionInterface bound
 * back to this helper. It also writes a fixed individual address into a USB interface and reads a
 * device's serial number and programming mode. The discovery methods catch every exception, log it
 * and return null instead of a list, so callers must test for null as well as for an empty list.
 * The device reads log and rethrow, except that a CommunicationException during the serial number
 * read yields null.
 */
using Cyteza.Falcon;
using Cyteza.Falcon.Configuration;
using Cyteza.Falcon.Sdk;
using NLog;
using JaldeMex.Omega.Services.Standalone.EtsManagement;
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows;

namespace JaldeMex.Omega.Services.Standalone.Helper
{
    /// <summary>
    /// Helper class to ease Falcon work.
    /// </summary>
    public class FalconHelper : IFalconHelper
    {
        /// <summary>
        /// One NLog logger shared by all instances; every failure path below writes through it
        /// before returning null or false, or rethrowing.
        /// </summary>
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Enumerates USB devices.
        /// </summary>
        /// <returns><see cref="DisplayConnectionInterface"/>.</returns>
        public List<DisplayConnectionInterface> EnumerateUsbDevices()
        {

            // A failure on any single device throws away the whole list, including devices already
            // converted, and the method returns null.
            try
            {
                List<DisplayConnectionInterface> connectionInterfaces = new List<DisplayConnectionInterface>();
                foreach (Cyteza.Falcon.Discovery.UsbDeviceDiscoveryResult device in CytezaBus.GetAttachedUsbDevices())
                {
                    // The connector parameters carry the name, device path, manufacturer id and
                    // preferred address that CreateUsbInterface copies onto the display object,
                    // and they are also stored whole on it for later CytezaBus connections.
                    UsbConnectorParameters connectorParameters = UsbConnectorParameters.FromDiscovery(device);
                    DisplayConnectionInterface displayConnectionInterface = this.CreateUsbInterface(connectorParameters);
                    connectionInterfaces.Add(displayConnectionInterface);
                }
                return connectionInterfaces;
            }
            catch (Exception exp)
            {
                logger.Error("error while going through usb interfaces" + exp.ToString());
                return null;
            }
        }

        /// <summary>
        /// Gets the ethernet devices.
        /// </summary>
        /// <returns><see cref="DisplayConnectionInterface"/>.</returns>
        public List<DisplayConnectionInterface> GetEthernetDevices()
        {
            // Uses the same null-on-failure rule as EnumerateUsbDevices: one failing device makes
            // the whole scan return null.
            try
            {
                List<DisplayConnectionInterface> connectionInterfaces = new List<DisplayConnectionInterface>();

                //Show only Ip interfaces that support tunneling
                foreach (Cyteza.Falcon.Discovery.IpDeviceDiscoveryResult device in CytezaBus.DiscoverIpDevices())
                {
                    Console.WriteLine(device);
                    Console.WriteLine(device.ToConnectionString());
                    // The version argument passed is 1. A device that fails this check is skipped
                    // and never reaches the caller.
                    if (device.Supports(Cyteza.Falcon.KnxnetIp.ServiceFamily.Tunneling, 1))
                    {
                        IpTunnelingConnectorParameters connectorParameters = IpTunnelingConnectorParameters.FromDiscovery(device);

                        // Try create IP interface object
                        DisplayConnectionInterface displayConnectionInterface = new DisplayConnectionInterface(this)
                        {
                            Name = device.FriendlyName,
                        };
                        if (device?.LocalIPAddress != null)
                        {
                            // Address and Server both get the discovery endpoint's IP as text, and
                            // IpAddress below keeps the same endpoint as an IPAddress object.
                            displayConnectionInterface.Address = device.DiscoveryEndpoint.Address.ToString();
                            displayConnectionInterface.Server = device.DiscoveryEndpoint.Address.ToString();
                        }
                        displayConnectionInterface.IndividualAddress = device.IndividualAddress;
                        displayConnectionInterface.MulticastAddress = device.MulticastAddress;
                        displayConnectionInterface.IpAddress = device.DiscoveryEndpoint.Address;
                        displayConnectionInterface.MacAddress = device.MacAddress;
                        displayConnectionInterface.LocalAddress = device.LocalIPAddress?.ToString();
                        // The port comes from connector parameters built from the same discovery
                        // result and is cast to ushort to fit the Port property.
                        displayConnectionInterface.Port = (ushort)connectorParameters.IpPort;
                        displayConnectionInterface.Type = DisplayConnectionInterfaceType.Ethernet;

                        // The Falcon connection string of the discovery result is kept alongside
                        // the individual fields.
                        displayConnectionInterface.ConnectionString = device.ToConnectionString();
                        connectionInterfaces.Add(displayConnectionInterface);
                    }
                }
                return connectionInterfaces;
            }
            catch (Exception exp)
            {
                logger.Error("error while going through ethernet interfaces" + exp.ToString());
                return null;

            }


        }

        /// <summary>
        /// Sets the individual address.
        /// </summary>
        /// <param name="connectionInterface">The connection interface.</param>
        /// <returns></returns>
        public bool SetIndividualAddress(DisplayConnectionInterface connectionInterface)
        {
            // Opens its own CytezaBus from the stored USB parameters instead of using the interface's
            // Bus property, and the using block disposes it on every exit. Any failure, such as a
            // connect failure, is logged and reported as false.
            try
            {
                using (CytezaBus bus = new CytezaBus(connectionInterface.UsbConnectorParameters))
                {
                    bus.Connect();
                    // The current configuration is read first and only its individual address is
                    // changed, so the other settings are written back as they were.
                    BusInterfaceConfiguration current = bus.InterfaceConfiguration;
                    current.IndividualAddress = new Cyteza.Falcon.IndividualAddress("1.1.255");

                    bus.SetInterfaceConfiguration(current);
                    // The shared preferred address is recorded only after
                    // SetInterfaceConfiguration returns, so a failed write leaves EtsManager
                    // unchanged.
                    EtsManager.CurrentPreferredAddressToOpen = "1.1.255";
                    return true;
                }
            }
            catch (Exception ex)
            {
                logger.Error("error in set local conf in ets Param" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Closes the bus.
        /// </summary>
        /// <param name="selectedInterface">The selected interface.</param>
        public void CloseBus(DisplayConnectionInterface selectedInterface)
        {
            // Does nothing when the interface or its Bus is null.
            if (selectedInterface != null && selectedInterface.Bus != null) selectedInterface.Bus.Dispose();
        }

        /// <summary>
        /// Creates the usb interface.
        /// </summary>
        /// <param name="usbConnectorParameters">The USB connector parameters.</param>
        /// <returns><see cref="DisplayConnectionInterface"/>.</returns>
        private DisplayConnectionInterface CreateUsbInterface(UsbConnectorParameters usbConnectorParameters)
        {
            // Builds a USB display entry bound to this helper. Address stays null when the device
            // reports no preferred address.
            DisplayConnectionInterface DisplayConnectionInterface = new DisplayConnectionInterface(this)
            {
                Type = DisplayConnectionInterfaceType.USB,
                Name = usbConnectorParameters.Name,
            };
            if (usbConnectorParameters.PreferredAddressToOpen.HasValue)
            {
                DisplayConnectionInterface.Address = usbConnectorParameters.PreferredAddressToOpen.ToString();
            }

            DisplayConnectionInterface.PreferredAddressToOpen = usbConnectorParameters.PreferredAddressToOpen;
            DisplayConnectionInterface.CytezaManufacturerId = usbConnectorParameters.CytezaManufacturerId;
            DisplayConnectionInterface.DevicePath = usbConnectorParameters.DevicePath;
            DisplayConnectionInterface.UsbConnectorParameters = usbConnectorParameters;

            // For example, a preferred address of 0.0.0 gives Address "0.0.0" and sets the
            // zero-address error text. With no preferred address, Address is null and no error is
            // set.
            if (DisplayConnectionInterface.Address == "0.0.0")
            {
                DisplayConnectionInterface.Error = Resources.Resources_StandAlone.txtErrorUsbZeroAddress;
            }
            return DisplayConnectionInterface;
        }

        /// <summary>
        /// Reads the device's serial number property as raw bytes. A CommunicationException returns
        /// null after logging only its message. Any other exception is logged in full and rethrown,
        /// so callers must handle both a null result and an exception.
        /// </summary>
        public async Task<byte[]> GetFalconSerialNumberAsync(CytezaDevice device)
        {
            try
            {
                return await device.ReadPropertyValueAsync(0/*Falcon.ObjectType.Device*/, 11/*Falcon.PropertyIdentifier.SerialNumber*/, 1, 1, 1, null, default);
            }
            catch (Exception ex)
            {
                if (ex is CommunicationException)
                {
                    logger.Error($"{device}: GetFalconSerialNumber : " + ex.Message);
                    return null;
                }
                logger.Error($"{device}: GetFalconSerialNumber : " + ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Chooses how to read programming mode from DeviceDescriptor0. Memory-mapped masks read
        /// one byte at memory address 0x60 and test bit 0, and the rest read the programming mode
        /// property and test its last byte. Unlike the serial number read, every failure here is
        /// logged and rethrown.
        /// </summary>
        public async Task<FalconProgrammingMode> GetFalconProgrammingModeAsync(CytezaDevice device)
        {
            ushort deviceDescriptor = device.DeviceDescriptor0;
            if (GetIsMemoryMappedMask(deviceDescriptor))
            {
                try
                {
                    var memory = await device.ReadMemoryAsync(0x60, 1, null, default);
                    // Only the first byte returned is used.
                    return ByteToProgrammingMode(memory[0]);
                }
                catch (Exception ex)
                {
                    logger.Error($"GetFalconProgrammingMode : " + ex.ToString());
                    throw;
                }
            }
            else
            {
                try
                {
                    var propertyValue = await device.ReadPropertyValueAsync(0/*Falcon.ObjectType.Device*/, 54/*Falcon.PropertyIdentifier.ProgrammingMode*/, 1, 1, 1, null, default);
                    return ByteArrayToProgrammingMode(propertyValue);
                }
                catch (Exception ex)
                {
                    logger.Error($"GetFalconProgrammingMode : " + ex.ToString());
                    throw;
                }
            }
        }
        /// <summary>
        /// Every listed mask, and any mask not listed, falls through to default and returns true;
        /// only 0x07B0 selects the property read.
        /// </summary>
        private bool GetIsMemoryMappedMask(ushort mask)
        {
            switch (mask)
            {
                case 0x0010:
                case 0x0011:
                case 0x0012:
                case 0x0013:
                case 0x0020:
                case 0x0021:
                case 0x0025:
                case 0x0700:
                case 0x0701:
                case 0x0705:
                default:
                    return true;
                case 0x07B0:
                    return false;
            }
        }

        /// <summary>
        /// Null or empty data counts as Off. Otherwise the last byte must equal exactly 1: {0x00,
        /// 0x01} gives On, while {0x03} gives Off even though its bit 0 is set.
        /// </summary>
        private FalconProgrammingMode ByteArrayToProgrammingMode(byte[] ba)
        {
            if (ba == null || ba.Length == 0)
            {
                return FalconProgrammingMode.Off;
            }

            // in general 1 indicates programming mode = On, 0 = Off but
            // for some the last byte.
            if (ba[ba.Length - 1] != 1)
            {
                return FalconProgrammingMode.Off;
            }

            return FalconProgrammingMode.On;
        }

        /// <summary>
        /// Tests only bit 0, so 0x81 gives On and 0x80 gives Off. A byte of 0x03 reads On here but
        /// Off in ByteArrayToProgrammingMode.
        /// </summary>
        private FalconProgrammingMode ByteToProgrammingMode(int data)
        {
            if ((data & 1) == 0)
            {
                return FalconProgrammingMode.Off;
            }

            return FalconProgrammingMode.On;
        }
    }
}
