/*
 * Builds a Response from a raw reply byte array, deriving the channel and either a list of device
 * ids or a per-device list of bools.
 */
using DRAVEVIO.DALI.ExtensionMethods;
using System.Collections.Generic;
using System.Linq;

namespace DRAVEVIO.DALI.Communication
{
    public class Response
    {
        public byte Channel { get; set; }

        public List<bool> UsedDevices { get; set; }

        public List<int> UsedDeviceIds { get; set; }

        public static Response GetUsedDeviceIds(byte[] byteArray)
        {
            // Only the last 10 bytes are kept, so a 14-byte reply drops its first 4 bytes before
            // parsing.
            if (byteArray.Length > 10)
            {
                byteArray = byteArray.Skip(byteArray.Length - 10).ToArray();
            }

            var usedDeviceIds = byteArray.ToUsedDeviceIds().ToList();

            // The channel is read from the trimmed array, so it comes from those same last 10
            // bytes.
            return new Response()
            {
                Channel = (byte)DaliConverters.GetChannelFromResponse(byteArray),
                UsedDeviceIds = usedDeviceIds
            };
        }

        public static Response GetUsedDevices(byte[] byteArray)
        {
            if (byteArray == null)
            {
                // A null reply yields a null Response rather than an empty one.
                return null;
            }
            if (byteArray.Length > 10)
            {
                byteArray = byteArray.Skip(byteArray.Length - 10).ToArray();
            }

            var usedDevices = byteArray.ToUsedDevices().ToList();

            return new Response()
            {
                Channel = (byte)DaliConverters.GetChannelFromResponse(byteArray),
                UsedDevices = usedDevices
            };
        }
    }
}
