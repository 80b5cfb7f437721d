/*
 * Texts of bus addresses: group addresses in three levels (main/middle/sub, 5/3/8 bits) and
 * individual addresses (area.line.device).
 */
using Welsaria.Omega.Core.Model;

namespace Welsaria.Omega.Core.Design
{
    public static class Strings
    {
        /// <summary>
        /// 2049 gives "1/0/1".
        /// </summary>
        public static string GaToString(int address) => $"{(address >> 11) & 0x1F}/{(address >> 8) & 0x07}/{address & 0xFF}";

        /// <summary>
        /// "1/0/1" gives 2049; a text that is no three-level address gives 0.
        /// </summary>
        public static int StringToGa(string text)
        {
            var parts = (text ?? string.Empty).Split('/');
            if (parts.Length != 3 || !int.TryParse(parts[0], out int main) || !int.TryParse(parts[1], out int middle) || !int.TryParse(parts[2], out int sub)
                || main < 0 || main > 31 || middle < 0 || middle > 7 || sub < 0 || sub > 255)
                return 0;
            return (main << 11) | (middle << 8) | sub;
        }

        /// <summary>
        /// "1.1.5" for device 5 of line 1.1; null for a device without a line.
        /// </summary>
        public static string IaToString(SModeDevice device) =>
            device?.Line == null ? null : $"{device.Line.Address / 16}.{device.Line.Address % 16}.{device.Ia}";
    }
}
