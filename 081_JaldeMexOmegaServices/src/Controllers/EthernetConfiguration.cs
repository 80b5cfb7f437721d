/*
 * Holds the controller's wired network settings, preloaded with a fixed address plan so a new
 * project starts with usable values. Each setter stores the string as given and raises a change
 * event only when the value differs, so reassigning the same value is silent. GetAllProtocols
 * lists every protocol value for selection.
 */
using Newtonsoft.Json;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Common.Toolkit.Extension;
using JaldeMex.Omega.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.AccessControl;

namespace JaldeMex.Omega.Services.Controllers
{
    public class EthernetConfiguration : NotifyPropertyChangedBase
    {
        public const string DefaultIPAddress = "192.168.0.10";
        public const string DefaultNetworkMask = "255.255.255.0";
        public const string DefaultGatewayIP = "192.168.0.254";

        private string ipAddress = DefaultIPAddress;
        private string networkMask = DefaultNetworkMask;
        private string gatewayIP = DefaultGatewayIP;
        private string dns1 = "8.8.8.8";
        private string dns2 = "8.8.4.4";

        /// <summary>
        /// No initializer, so the protocol starts at the enum's zero value.
        /// </summary>
        private EthernetProtocol protocol;


        public EthernetProtocol Protocol
        {
            get => protocol;
            set
            {
                if (protocol != value)
                {
                    protocol = value;
                    // These setters pass property names as literals, so renaming a property also
                    // needs its string changed, or bound views stop updating.
                    OnPropertyChanged("Protocol");
                }
            }
        }

        public string IPAddress
        {
            get => ipAddress;
            set
            {
                if (ipAddress != value)
                {
                    ipAddress = value;
                    OnPropertyChanged("IPAddress");
                }
            }
        }

        public string NetworkMask
        {
            get => networkMask;
            set
            {
                if (networkMask != value)
                {
                    networkMask = value;
                    OnPropertyChanged("NetworkMask");
                }
            }
        }

        public string GatewayIP
        {
            get => gatewayIP;
            set
            {
                if (gatewayIP != value)
                {
                    gatewayIP = value;
                    OnPropertyChanged("GatewayIP");
                }
            }
        }

        public string Dns1
        {
            get => dns1;
            set
            {
                if (dns1 != value)
                {
                    dns1 = value;
                    OnPropertyChanged("Dns1");
                }
            }
        }
        public string Dns2
        {
            get => dns2;
            set
            {
                if (dns2 != value)
                {
                    dns2 = value;
                    OnPropertyChanged("Dns2");
                }
            }
        }

        /// <summary>
        /// Enum.GetValues returns values in ascending numeric order, so the list follows the enum's
        /// value order.
        /// </summary>
        public static IEnumerable<EthernetProtocol> GetAllProtocols() => Enum.GetValues(typeof(EthernetProtocol)).Cast<EthernetProtocol>();

    }
}
