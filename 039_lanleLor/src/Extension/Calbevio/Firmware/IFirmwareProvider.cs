/*
 * Lists the firmware files available for installation and loads one by its path into a Firmware
 * object.
 */
using System.Collections.Generic;
using System.IO;

namespace Extension.Calbevio.Firmware
{
    public interface IFirmwareProvider
    {
        IEnumerable<FileInfo> GetAvailableFirmwareFiles();

        Firmware LoadFirmware(string pathToFileWithFirmware);
    }
}
