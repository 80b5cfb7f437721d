using System.Net;
using System.Linq;
using System.Text;

namespace lanleLor.Utils
{
    public static class StringUtils
    {
        /// <summary>"10.0.0.5:3671" gives "10.0.0.5"; text without a port is returned as it is.</summary>
        public static string RemovePortFromIpString(this string ipWithPort)
        {
            var colon = ipWithPort.LastIndexOf(':');
            return colon < 0 ? ipWithPort : ipWithPort.Substring(0, colon);
        }

        /// <summary>Appends the text as a line unless it is null or empty.</summary>
        public static StringBuilder AppendLineIfNotEmpty(this StringBuilder builder, string text)
        {
            return string.IsNullOrEmpty(text) ? builder : builder.AppendLine(text);
        }

        /// <summary>The character the offset further on: 'A'.Offset(2) is 'C' (output letters from output indexes).</summary>
        public static char Offset(this char character, int offset)
        {
            return (char)(character + offset);
        }
    }

    public static class NetworkUtils
    {
        /// <summary>
        /// True when both addresses lie in one subnet under each side's mask: the local address
        /// with its mask and the device's address with its mask give the same network.
        /// </summary>
        public static bool IsInSameSubnet(this IPAddress localAddress, IPAddress localMask, IPAddress deviceAddress, IPAddress deviceMask)
        {
            if (localAddress == null || localMask == null || deviceAddress == null || deviceMask == null)
                return false;
            var local = localAddress.GetAddressBytes();
            var device = deviceAddress.GetAddressBytes();
            var lMask = localMask.GetAddressBytes();
            var dMask = deviceMask.GetAddressBytes();
            return local.Length == device.Length
                   && Enumerable.Range(0, local.Length).All(i => (local[i] & lMask[i]) == (device[i] & lMask[i]) && (local[i] & dMask[i]) == (device[i] & dMask[i]));
        }
    }
}
