/*
 * Builds a Firmware from the stream, which reads and closes it.
 */
using System.IO;

namespace Extension.Calbevio.Firmware
{
    public class FirmwareReader : IFirmwareReader
    {
        public Firmware ReadFirmware(Stream input)
        {
            return new Firmware(input);
        }
    }
}
