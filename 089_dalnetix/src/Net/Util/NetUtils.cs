/*
 * Static network helpers: they build a CredentialCache for one URI, look up this machine's
 * non-loopback IPv4 or IPv6 addresses through a DNS lookup of its own host name, read the physical
 * address of the first active non-loopback interface, and send ICMP echo requests. The address
 * methods share one filter: matching family and not loopback. The single-address variant falls
 * back to a loopback address, while the list variant returns an empty array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;

namespace dalnetix.Net.Util
{
    public static class NetUtils
    {
        private static readonly string[] DefaultAuthenticationTypes = new string[] { "Basic", "Digest" };
        /// <summary>
        /// Time-to-live 128 with don't-fragment set; every ping uses these options together with
        /// the fixed ASCII payload below.
        /// </summary>
        private static PingOptions defaultPingOptions = new PingOptions(128, true);
        private static byte[] defaultPingData = Encoding.ASCII.GetBytes("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
        /// <summary>
        /// In milliseconds; used by the single-argument Ping.
        /// </summary>
        private const int defaultPingTimeout = 250;

        #region Credentials

        public static CredentialCache CreateCredentials(Uri uri, string usr, string pwd, bool addAbsolute = false, params string[] types)
        {
            if (uri == null)
            {
                throw new ArgumentException("uri");
            }

            // A null or empty type list registers the credential under both Basic and Digest.
            if (types == null || types.Length == 0)
            {
                types = DefaultAuthenticationTypes;
            }

            var credentialCache = new CredentialCache();
            var credential = new NetworkCredential(usr, pwd);
            var host = new Uri(uri.GetLeftPart(UriPartial.Authority));

            Array.ForEach(types, (type) => credentialCache.Add(host, type, credential));

            if (addAbsolute)
            {
                Array.ForEach(types, (type) => credentialCache.Add(new Uri(host, uri.AbsolutePath), type, credential));
            }

            return credentialCache;
        }
        #endregion

        #region Addresses

        /// <summary>
        /// Return the first Ipv4 non-loopback address of this machine
        /// </summary>
        public static IPAddress GetLocalIPv4Address()
        {
            return GetLocalIPAddress(AddressFamily.InterNetwork);
        }

        /// <summary>
        /// Return the first Ipv6 non-loopback address of this machine
        /// </summary>
        public static IPAddress GetLocalIPv6Address()
        {
            return GetLocalIPAddress(AddressFamily.InterNetworkV6);
        }

        /// <summary>
        /// Return the first address of the given <c>AddressFamily</c>
        /// </summary>
        public static IPAddress GetLocalIPAddress(AddressFamily addressFamily)
        {
            // Address order comes from the DNS host entry, so "first" means first in that list,
            // not a preferred interface.
            var host = Dns.GetHostEntry(Dns.GetHostName());

            foreach (var ip in host.AddressList)
            {
                if (ip.AddressFamily == addressFamily && !IPAddress.IsLoopback(ip))
                {
                    return ip;
                }
            }

            return addressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Loopback : IPAddress.Loopback;
        }

        /// <summary>
        /// Return all Ipv4 non-loopback address of this machine
        /// </summary>
        public static IPAddress[] GetLocalIPv4Addresses()
        {
            return GetLocalIPAddresses(AddressFamily.InterNetwork);
        }

        /// <summary>
        /// Return all Ipv6 non-loopback address of this machine
        /// </summary>
        public static IPAddress[] GetLocalIPv6Addresses()
        {
            return GetLocalIPAddresses(AddressFamily.InterNetworkV6);
        }

        /// <summary>
        /// Return all addresses of the given <c>AddressFamily</c> which are not loopback
        /// </summary>
        public static IPAddress[] GetLocalIPAddresses(AddressFamily addressFamily)
        {
            var list = new List<IPAddress>(2);
            var host = Dns.GetHostEntry(Dns.GetHostName());
            
            foreach (var ip in host.AddressList)
            {
                if (ip.AddressFamily == addressFamily && !IPAddress.IsLoopback(ip))
                {
                    list.Add(ip);
                }
            }
            
            // Returns an empty array, not null, when nothing matches.
            return list.ToArray();
        }
        #endregion
        
        #region MAC address
        /// <summary>
        /// The physical address of the first active network interface (not the loopback), as
        /// twelve hex digits; an empty string when there is none.
        /// </summary>
        public static string RequestMACAddress()
        {
            // The interface must be up, must not be loopback and must report a non-empty physical
            // address; the first in enumeration order wins.
            var nic = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n =>
                n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                n.GetPhysicalAddress().GetAddressBytes().Length > 0);
            return nic == null ? string.Empty : nic.GetPhysicalAddress().ToString();
        }
        #endregion

        #region Ping
        public static bool Ping(string ip)
        {
            return NetUtils.Ping(ip, NetUtils.defaultPingTimeout);
        }

        public static bool Ping(string ip, int timeout)
        {
            using (var ping = new Ping())
            {
                var pingTimeout = timeout;
                // Any status other than Success, including TimedOut after the timeout, yields
                // false. Errors such as an unresolvable name raise an exception from Send instead.
                PingReply reply = ping.Send(ip, pingTimeout, NetUtils.defaultPingData, NetUtils.defaultPingOptions);
                return reply.Status == IPStatus.Success;
            }
        }
        #endregion

    }
}
