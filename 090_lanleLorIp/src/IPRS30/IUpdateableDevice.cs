using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Devices.FirmwareUpdaters;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.IPRS30.Interfaces;

namespace lanleLor.Ip.IPRS30
{
    /// <summary>An IP device whose firmware is updated over its XML-RPC firmware service.</summary>
    public interface IUpdateableDevice : IIPDevice
    {
        string EcuFwVersion { get; }
        string IpCpuFwVersion { get; }
        FirmwareStatus FirmwareStatus { get; }
        int EstimatedUpdateTime { get; }
        UpdateLog LastUpdateLog { get; }
        CytezaTpLineRequiredStateDuringUpdate CytezaTpLineRequiredStateDuringUpdate { get; }

        IFirmwareOperations CreateFirmwareOperations();
        bool SetManufacturerCode(Manufacturer manufacturer, BrandingMode brandingMode);
    }
}
