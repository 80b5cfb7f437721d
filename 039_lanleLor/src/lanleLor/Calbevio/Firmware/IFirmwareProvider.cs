using System.Collections.Generic;
using System.IO;

namespace lanleLor.Calbevio.Firmware
{
    /// <summary>
    /// Provider of firmwares for WZ/S
    /// </summary>
    public interface IFirmwareProvider
    {
        /// <summary>
        /// Returns all firmware files which can be loaded
        /// </summary>
        /// <returns>All available firmware files</returns>
        IEnumerable<FileInfo> GetAvailableFirmwareFiles();
        
        /// <summary>
        /// Loads firmware from a given file
        /// </summary>
        /// <param name="pathToFileWithFirmware">Path to a file with firmware</param>
        /// <returns>Firmware from the file</returns>
        Firmware LoadFirmware(string pathToFileWithFirmware);
    }
}
