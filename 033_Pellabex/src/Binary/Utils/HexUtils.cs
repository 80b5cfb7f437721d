/*
 * Formats a ushort as "0x" plus at least two uppercase hex digits.
 */
namespace Pellabex.Binary.Utils
{
    public static class HexUtils
    {
        public static string ConvertToHexString(this ushort channelHandle)
        {
            return "0x" + channelHandle.ToString("X2");
        }
    }
}
