/*
 * Lists firmware files on disk and loads a chosen one by path.
 */
using System.Collections.Generic;
using System.IO;

namespace lanleLor.Calbevio.Firmware
{
    public interface IFirmwareProvider
    {
        IEnumerable<FileInfo> GetAvailableFirmwareFiles();
        Firmware LoadFirmware(string pathToFileWithFirmware);
    }
}
