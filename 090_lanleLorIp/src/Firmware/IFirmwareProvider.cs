using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Linq;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Updates;
using lanleLor.Ip.Firmware.Firmwares;

namespace lanleLor.Ip.Firmware
{
    /// <summary>
    /// The firmware files: those in the local firmware directory, and those the firmware server
    /// offers (with their state against the local files); downloads the chosen ones.
    /// </summary>
    public interface IFirmwareProvider : IFirmwareChecker, INotifyPropertyChanged
    {
        IEnumerable<IFirmware> AvailableFirmwares { get; }
        ConnectionStatus Status { get; }

        Task<IEnumerable<IFirmware>> GetLocalList();
        Task Reload();
        void Download(IEnumerable<IFirmware> firmwares);
    }

    /// <summary>Whether a device's firmware is current, compared with the firmware files of its type.</summary>
    public enum FirmwareStatus
    {
        Unknown,
        NotApplicable,
        UpToDate,
        NewFirmwareAvailable
    }

    /// <summary>Creates the firmware of one entry of the firmware list.</summary>
    public interface IFirmwareFactory
    {
        IFirmware Create(XElement xElement);
    }

    /// <summary>Reads the firmware list (Firmwares/Firmware elements).</summary>
    public interface IFirmwareListLoader
    {
        IEnumerable<IFirmware> ParseFirmwares(Stream inputStream);
    }

    /// <summary>Recognizes the firmware files of one device type by their names.</summary>
    public interface IFirmwareFinder
    {
        DeviceType DeviceType { get; set; }

        IEnumerable<IFirmware> FindFirmwares(string[] files, string directory);
        bool CheckIfFileIsFirmwareFile(string firmwareFileName);
        string ParseEcuVersion(string firmwareFileName);
        string ParseRuntimeVersion(string firmwareFileName);
    }

    /// <summary>The firmware finders of all device types.</summary>
    public interface IFirmwareFinderManager
    {
        IEnumerable<IFirmwareFinder> GetAllFirmwareFinders();
        IFirmwareFinder FindSuitableFirmwareFinder(string firmwareFileName);
    }
}
