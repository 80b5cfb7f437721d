namespace Cyteza.Ets.Sdk.Network
{
    /// <summary>
    ///  Address spaces of the resources available from a device.
    /// </summary>
    public enum ResourceAddressSpace : byte
    {
        /// <summary>
        /// No space (invalid)
        /// </summary>
        None = 0,

        /// <summary>
        /// standard memory access (0)
        /// </summary>
        StandardMemory = 1,

        /// <summary>
        /// user memory access (usually only needed for protocol level operations)
        /// </summary>
        UserMemory = 2,

        /// <summary>
        /// access to system (interface object type) properties (property name and handle are needed)
        /// </summary>
        SystemProperty = 3,

        /// <summary>
        /// access to fixed (not yet in the object interface) and application properties (property name is optional)
        /// </summary>
        AppProperty = 4,

        /// <summary>
        /// access to fixed or LaunchPad slave memory (usually only needed for protocol level operations)
        /// </summary>
        LCSlaveMemory = 5,

        /// <summary>
        /// access to fixed, or fixed and LaunchPad filter memory (usually only needed for protocol level operations)
        /// </summary>
        LCFilterMemory = 6,

        /// <summary>
        /// ADC data of this device (channel is optional)
        /// </summary>
        ADC = 7,

        /// <summary>
        /// Constant
        /// </summary>
        Constant = 8,

        /// <summary>
        /// pointer address
        /// </summary>
        Pointer = 9,

        /// <summary>
        /// property of the device, used for programming mode and individual address
        /// </summary>
        Property = 10,

        /// <summary>
        /// memory accessed relative to the device application, requires position information when setting up the device connection
        /// </summary>
        RelativeMemory = 11
    }

    /// <summary>
    /// Resource Names
    /// </summary>
    public enum ResourceNames
    {
        /// <summary>
        /// Mgt Style: 0, This device does not use a management model
        /// </summary>
        ManagementStyle = 0,

        /// <summary>
        /// Device Manufacturer ID
        /// </summary>
        DeviceManufacturerId = 1,

        /// <summary>
        /// Device Bus Voltage: 4..60V
        /// </summary>
        DeviceBusVoltage = 2,

        /// <summary>
        /// Device PeiType: 0..255
        /// </summary>
        DevicePeiType = 3,

        /// <summary>
        /// Group Address Table Load Control
        /// </summary>
        GroupAddressTableLoadControl = 4,

        /// <summary>
        /// Group Address Table Load Status
        /// </summary>
        GroupAddressTableLoadStatus = 5,

        /// <summary>
        /// Group Address Table Pointer
        /// </summary>
        GroupAddressTablePtr = 6,

        /// <summary>
        /// Group Address Table
        /// </summary>
        GroupAddressTable = 7,

        /// <summary>
        /// Group Association Table Load Control
        /// </summary>
        GroupAssociationTableLoadControl = 8,

        /// <summary>
        /// Group Association Table Load Status
        /// </summary>
        GroupAssociationTableLoadStatus = 9,

        /// <summary>
        /// Group Association Table Pointer
        /// </summary>
        GroupAssociationTablePtr = 10,

        /// <summary>
        /// Group Association Table
        /// </summary>
        GroupAssociationTable = 11,

        /// <summary>
        /// Group Object Table Pointer
        /// </summary>
        GroupObjectTablePtr = 12,

        /// <summary>
        /// Group Object Table
        /// </summary>
        GroupObjectTable = 13,

        /// <summary>
        /// Group Filter Table Pointer
        /// </summary>
        GroupFilterTablePtr = 14,

        /// <summary>
        /// Group Filter Table
        /// </summary>
        GroupFilterTable = 15,

        /// <summary>
        /// Application ID
        /// </summary>
        ApplicationId = 16,

        /// <summary>
        /// Application Load Control
        /// </summary>
        ApplicationLoadControl = 17,

        /// <summary>
        /// Application Load Status
        /// </summary>
        ApplicationLoadStatus = 18,

        /// <summary>
        /// Application Run Control: To be used only by plug-ins
        /// </summary>
        ApplicationRunControl = 19,

        /// <summary>
        /// Application Run Status: 0: No Application Code, 1: Stopped, 2: Running, FF: Invalid
        /// </summary>
        ApplicationRunStatus = 20,

        /// <summary>
        /// Peiprog ID: Manufacturer (2 bytes), Type (1 byte), Version (1 byte)
        /// </summary>
        PeiprogId = 21,

        /// <summary>
        /// Peiprog Load Control
        /// </summary>
        PeiprogLoadControl = 22,

        /// <summary>
        /// Peiprog Load Status
        /// </summary>
        PeiprogLoadStatus = 23,

        /// <summary>
        /// Peiprog Run Control: To be used only by plug-ins
        /// </summary>
        PeiprogRunControl = 24,

        /// <summary>
        /// Peiprog Run Status: 0: No Application Code, 1: Stopped, 2: Running, FF: Invalid
        /// </summary>
        PeiprogRunStatus = 25,

        /// <summary>
        /// Application PeiType
        /// </summary>
        ApplicationPeiType = 26,

        /// <summary>
        /// Reconfig: To be used only by plug-ins: 0: Rjalnetix, 1: Restart
        /// </summary>
        ReConfig = 27,

        /// <summary>
        /// Individual Address
        /// </summary>
        IndividualAddress = 28,

        /// <summary>
        /// Domain Address
        /// </summary>
        DomainAddress = 29,

        /// <summary>
        /// FrequencyChannel: To be used only by plug-ins
        /// </summary>
        FrequencyChannel = 30,

        /// <summary>
        /// Sensitivity: To be used only by plug-ins
        /// </summary>
        Sensitivity = 31,

        /// <summary>
        /// Hardware Configuration Bits 1..8: To be used only by plug-ins
        /// </summary>
        HardwareConfig1 = 32,

        /// <summary>
        /// Hardware Configuration Bits 9..16: To be used only by plug-ins
        /// </summary>
        HardwareConfig2 = 33,

        /// <summary>
        /// Hardware Configuration Bits 17..24: To be used only by plug-ins
        /// </summary>
        HardwareConfig3 = 34,

        /// <summary>
        /// Hardware Configuration Bits 25..32: To be used only by plug-ins
        /// </summary>
        HardwareConfig4 = 35,

        /// <summary>
        /// Device Order ID
        /// </summary>
        DeviceOrderId = 36,

        /// <summary>
        /// Device Serial Number
        /// </summary>
        DeviceSerialNumber = 37,

        /// <summary>
        /// Programming Mode
        /// </summary>
        ProgrammingMode = 38,

        /// <summary>
        /// Polling Group Settings
        /// </summary>
        PollingGroupSettings = 39,

        /// <summary>
        /// Management Descriptor 01: Queried VERIFY BYTE
        /// </summary>
        ManagementDescriptor01 = 40,

        /// <summary>
        /// RunError
        /// </summary>
        RunError = 41,

        /// <summary>
        /// LcConfig
        /// </summary>
        LcConfig = 42,

        /// <summary>
        /// LcGrpConfig
        /// </summary>
        LcGrpConfig = 43,

        /// <summary>
        /// LcError
        /// </summary>
        LcError = 44,

        /// <summary>
        /// LcMode: To be used only by plug-ins: 0: Protocol, 1: Scan, 2: Stat, 3: Run
        /// </summary>
        LcMode = 45,

        /// <summary>
        /// Group Object table load control
        /// </summary>
        GroupObjectTableLoadControl = 46,

        /// <summary>
        /// Group Object table load status
        /// </summary>
        GroupObjectTableLoadStatus = 47,

        /// <summary>
        /// Group Acknowledge Table
        /// </summary>
        GroupAcknowledgeTable = 48,

        /// <summary>
        /// Device Hardware Type
        /// </summary>
        HardwareType = 49,

        /// <summary>
        ///  Device Firmware Version
        /// </summary>
        FirmwareVersion = 50,

        /// <summary>
        /// Device capability, manufacturer data
        /// </summary>
        ManufacturerData = 51,

        /// <summary>
        /// Application Data Pointer
        /// </summary>
        ApplicationDataPtr = 52,

        /// <summary>
        /// Peiprog Data Pointer
        /// </summary>
        PeiprogDataPtr = 53,

        /// <summary>
        /// Group Address Table Stamp
        /// </summary>
        GroupAddressTableStamp = 54,

        /// <summary>
        /// Group Association Table Stamp
        /// </summary>
        GroupAssociationTableStamp = 55,

        /// <summary>
        /// Group Object Table Stamp
        /// </summary>
        GroupObjectTableStamp = 56,

        /// <summary>
        /// Group Filter Table Stamp
        /// </summary>
        GroupFilterTableStamp = 57,

        /// <summary>
        /// Application Stamp
        /// </summary>
        ApplicationStamp = 58,

        /// <summary>
        /// Peiprog Stamp
        /// </summary>
        PeiprogStamp = 59
    }

    /// <summary>
    /// Write verification depth options
    /// </summary>
    public enum WriteOptions
    {
        /// <summary>
        /// don't verify after a write (used only in Plug-in to FTF only) - as fast as you can
        /// </summary>
        NoVerify = 0,

        /// <summary>
        /// write a byte, verify a byte at atomic level
        /// </summary>
        AutoVerify = 1,

        /// <summary>
        /// write a group, verify a byte at atomic level
        /// </summary>
        Optimistic = 2,

        /// <summary>
        /// write all, then verify all by reading the image back afterwards
        /// </summary>
        Verify = 3,
    }

    /// <summary>
    /// Communication Medium
    /// </summary>
    public enum DeviceAccessType
    {
        /// <summary>
        /// Remote Access over network
        /// </summary>
        Remote = 0,                  // Remote Access

        /// <summary>
        /// Local Access EMI1
        /// </summary>
        LocalEmi1 = 1,                   // LocalEmi1 Access

        /// <summary>
        /// Local Access EMI2
        /// </summary>
        LocalEmi2 = 2,                   // LocalEmi2 Access

        /// <summary>
        /// Local Access Generic
        /// </summary>
        LocalGeneric = 3,
    }
}
