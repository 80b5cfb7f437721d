/*
 * Parses a firmware image from a stream into a Firmware object.
 */
using System.IO;

namespace Extension.Calbevio.Firmware
{
    public interface IFirmwareReader
    {
        Firmware ReadFirmware(Stream input);
    }
}
