namespace Dravevio.DiscoveryLibrary.Cyteza.Dibs
{
    public enum BusState : byte
    {
        /// <summary>
        /// The IP interface is properly connected to an CYTEZA TP bus and able to communicate normally
        /// </summary>
        Ok = 0x00,

        /// <summary>
        /// The IP interface is not connected or coupler power supply is not available (no data can be sent)
        /// </summary>
        NotOk = 0x01
    }

    public enum DibId
    {
        Iprs = 0,
        Dbs = 1
    }

    public enum IpAssignmentMethod : byte
    {
        /// <summary>
        /// Host Protocol Address Information (HPAI) method has not been determined yet
        /// </summary>
        Unknown = 0x00,

        /// <summary>
        /// Manually configured IP address
        /// </summary>
        Manually = 0x01,

        /// <summary>
        /// Assigned by the dynamic host configuration protocol (DHCP)
        /// </summary>
        DHCP = 0x04,

        Fixed = Manually,

        AutoIpOrDHCPOption1 = DHCP
    }

    public enum CytezaManufacturerId : short
    {
        Unknown = 0,

        DravevioCaterpillar = 1,

        DravevioDib = 2,

        Caterpillar = DravevioCaterpillar,

        Dravevio = DravevioDib
    }

    public enum CytezaMedium : byte
    {
        // 0x00 reserved
        // 0x01 reserved
        TP1 = 0x02,
        // 0x03 reserved
        PL110 = 0x04,
        // 0x05 - 0x0F reserved
        RF = 0x10,
        // 0x11 - 0x1F reserved
        CytezaIp = 0x20
        // 0x21 - 0xFF reserved
    }
}
