namespace Dravevio.DiscoveryLibrary.Cyteza
{
    public enum DibType : byte
    {
        /// <summary>
        /// provides information of the device
        /// </summary>
        DeviceInfo = 0x01,
        /// <summary>
        ///  The Version values are published in the device information block (DIB) as described in chapter 2.3
        /// </summary>
        SupportedServiceFamilies = 0x02,
        IpConfig = 0x03,
        IpCurrentConfig = 0x04,

        /// <summary>
        /// The Device Management Server uses these DIBs to describe the current
        /// KNXnet/IP Device configuration (device address and additional individual addresses) to searching Client
        /// applications (e.g. ETS searching for installed Management Servers).
        /// </summary>
        CytezaAddress = 0x05,
        SecureServiceFamilies = 0x06,

        /// <summary>
        /// A Device Management Server with Tunneling Server functionality uses such
        /// DIBs to describe the possible Layer2 (i.e. CYTEZA Data Link Layer) services via its FSs functionality to
        /// searching Client applications (e.g. ETS searching for installed Management Servers). These DIBs are
        /// independent of the actual services.
        /// </summary>
        Tunneling = 0x07,

        /// <summary>
        /// It can be used by a KNXnet/IP Device to provide additional device information as
        /// described in [15]
        /// </summary>
        AdditionalDeviceInfo = 0x08,

        MfrData = 0xFE
    }
}
