/*
 * Parses firmware from an already opened stream.
 */
using System.IO;

namespace lanleLor.Calbevio.Firmware
{
    public interface IFirmwareReader
    {
        Firmware ReadFirmware(Stream input);
    }
}
