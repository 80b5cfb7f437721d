using System.Collections.Generic;
using lanleLor.Ip.Firmware.Firmwares;

namespace lanleLor.Ip.Interfaces
{
    /// <summary>The firmware files the user chose to ignore, kept in the local firmware directory.</summary>
    public interface IIgnoredFirmwaresManager
    {
        string LocalFirmwareDirectory { get; }

        IEnumerable<string> GetIgnoredFirmwares();
        void OnIgnoreFlageOfFirmwareChanged(IFirmware firmware, bool ignore);
    }
}
