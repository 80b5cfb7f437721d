/*
 * Display helpers for Zigbee values.
 */
using System.Globalization;
using System.Linq;

namespace JaldeMex.Omega.Zigbee.UI.Devices
{
    public static class ZigbeeHelper
    {
        /// <summary>
        /// Writes an IEEE address as eight upper-case byte pairs separated by colons, for example
        /// "0x000d6f000c1b2f3a" as "00:0D:6F:00:0C:1B:2F:3A". Text that is no 64-bit hexadecimal
        /// address (such as "-") is returned unchanged.
        /// </summary>
        public static string FormatIeeeAddress(string address)
        {
            if (address == null)
                return null;

            var hex = address.StartsWith("0x") || address.StartsWith("0X") ? address.Substring(2) : address;
            if (hex.Length != 16 || !ulong.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out _))
                return address;

            hex = hex.ToUpperInvariant();
            return string.Join(":", Enumerable.Range(0, 8).Select(i => hex.Substring(i * 2, 2)));
        }
    }
}
