/*
 * Plain internal data holders for connection-interface data, with no logic or validation.
 * UsbConnectorParametersDto carries a USB device name and path, SelectedInterfaceDto describes a
 * chosen Ethernet or USB interface and can nest USB parameters, and UserInterfaceDto describes a
 * user-defined IP interface.
 */
using Cyteza.Falcon;
using Cyteza.Falcon.Configuration;
using System;

namespace JaldeMex.Omega.Services.Standalone.DTOs
{
    /// <summary>
    /// Wrapper class for conncetion interface data.
    /// </summary>
    internal class UsbConnectorParametersDto 
    {
        public string Name { get; set; }
        
        public string DevicePath { get; set; }
    }

    /// <summary>
    /// Wrapper class for conncetion interface data.
    /// </summary>
    internal class SelectedInterfaceDto
    {
        /// <summary>
        /// This could be the ip address of the ethernet interface or the friendly name of a usb interface.
        /// </summary>
        public string Name { get; set; }

        public string IndividualAddress { get; set; }

        /// <summary>
        /// The ip address of the server.
        /// </summary>
        public string IpAddress { get; set; }

        /// <summary>
        /// The port of the IP Tunneling interface.
        /// </summary>
        public ushort Port { get; set; }

        public bool UseNat { get; set; }

        /// <summary>
        /// The server link id
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// Held as text, unlike the InterfaceType enum used by EtsManager, so it has to be mapped
        /// wherever the two meet.
        /// </summary>
        public string Type { get; set; }

        public bool IsUserInterface { get; set; }

        public bool IsRemote { get; set; }

        public UsbConnectorParametersDto UsbConnectorParameters { get; set; }
    }

    /// <summary>
    /// Wrapper class for conncetion interface data.
    /// </summary>
    internal class UserInterfaceDto
    {
        /// <summary>
        /// This could be the ip address of the ethernet interface or the friendly name of a usb interface.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The server link id
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// The ip address.
        /// </summary>
        public string IpAddress { get; set; }

        /// <summary>
        /// Unlike SelectedInterfaceDto, this class keeps Port as a string, so any conversion
        /// between the two has to parse it into a ushort.
        /// </summary>
        public string IndividualAddress { get; set; }

        /// <summary>
        /// The port of the IP Tunneling interface.
        /// </summary>
        public string Port { get; set; }

        public bool UseNat { get; set; }
    }
}
