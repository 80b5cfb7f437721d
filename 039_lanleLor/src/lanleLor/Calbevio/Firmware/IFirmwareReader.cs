/*
 * Turns a firmware file stream into a Firmware object.
 */
using System.IO;

namespace lanleLor.Calbevio.Firmware
{
    /// <summary>
    /// Able to read a file with firmware
    /// </summary>
    public interface IFirmwareReader
    {
        Firmware ReadFirmware(Stream input);
    }
}
