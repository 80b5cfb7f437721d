using System.ComponentModel;
using System.IO;
using lanleLor.Utils;

namespace lanleLor.Ip.Firmware.Firmwares
{
    /// <summary>One firmware file for an IP device type: its versions, where it lies and whether it is wanted.</summary>
    public interface IFirmware : INotifyPropertyChanged
    {
        string FileName { get; }
        string Name { get; }
        string Uri { get; set; }
        string EcuVersion { get; }
        string RuntimeVersion { get; }
        long Size { get; }
        string Comment { get; }
        string Location { get; }
        DeviceType DesignatedDeviceType { get; }
        string DeviceTypeRendered { get; }
        string CalculatedChecksum { get; }
        string ExpectedChecksum { get; set; }
        ChecksumState ChecksumState { get; set; }
        AssemblyState FirmwareState { get; set; }
        bool SelectedForDownload { get; set; }
        bool Ignore { get; set; }

        bool CheckIfNewer(string ecuVersion, string runtimeVersion);
        Stream Load();
    }

    /// <summary>Whether the local file's MD5 matches the one the firmware list gives.</summary>
    public enum ChecksumState
    {
        Unavailable,
        CheckOk,
        CheckFailed
    }
}
