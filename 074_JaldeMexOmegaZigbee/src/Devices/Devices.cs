/*
 * Numeric identifiers for device clusters and for the manufacturer, passed to the live-message
 * client when attributes are read. Only the assigned numbers matter; the members are listed in no
 * numeric order.
 */
namespace JaldeMex.Omega.Zigbee.Devices
{
    /// <summary>
    /// Values from 0xfc00 up lie in the range Zigbee reserves for manufacturer-specific clusters.
    /// ManuSpecificSEAvatar, ManuSpecificWiserEvent, ManuSpecificSESwitch, MotionSensorSwitch and
    /// ManuSpecificCluster sit in that range.
    /// </summary>
    public enum DeviceCluster
    {
        /// <summary>
        /// C# accepts two members with the same number, but turning that number back into a name
        /// then becomes ambiguous. Each new member therefore needs a value not already used.
        /// </summary>
        LevelCtrl = 0x0008,
        PiAnalogValueExt = 0x0607,
        PiAnalogOutputExt = 0x0605,
        PollCtrl = 0x0020,
        MsIlluminanceMeasurement = 0x0400,
        PiBinaryInputReg = 0x0608,
        PowerCfg = 0x0001,
        HvacPumpCfgCtrl = 0x0200,
        BinaryInput = 0x000f,
        Ota = 0x0019,
        DeviceTempCfg = 0x0002,
        PiAnalogInputExt = 0x0603,
        Basic = 0x0000,
        Commissioning = 0x0015,
        BinaryOutput = 0x0010,
        BinaryValue = 0x0011,
        MsRelativeHumidity = 0x0405,
        SeMetering = 0x0702,
        NeighborCleaning = 0x0023,
        MsFlowMeasurement = 0x0404,
        Alarms = 0x0009,
        NearestGateway = 0x0024,
        PiMultistateInputExt = 0x060f,
        MsIlluminanceLevelSensing = 0x0401,
        PiMultistateValueReg = 0x0612,
        Pi11073ProtocolTunnel = 0x0614,
        Time = 0x000a,
        HaApplianceEventsAlerts = 0x0b02,
        Groups = 0x0004,
        Scenes = 0x0005,
        TelecommunicationsInformation = 0x0900,
        PiAnalogInputReg = 0x0602,
        TelecommunicationsVoiceOverZigbee = 0x0904,
        HaApplianceIdentification = 0x0b00,
        AnalogValue = 0x000e,
        SsIasWd = 0x0502,
        HaMeterIdentification = 0x0b01,
        PiIso7818ProtocolTunnel = 0x0615,
        HaElectricalMeasurement = 0x0b04,
        ManuSpecificSEAvatar = 0xfc04,
        OnOffSwitchCfg = 0x0007,
        LightLink = 0x1000, // Lighting
        HaDiagnostic = 0x0b05,
        ManuSpecificWiserEvent = 0xfe03,
        AnalogOutput = 0x000d,
        AnalogInput = 0x000c,
        HvacFanCtrl = 0x0202,
        MultistateValue = 0x0014,
        RssiLocation = 0x000b,
        PiGenericTunnel = 0x0600,
        ClosuresShadeCfg = 0x0100,
        LightingColorCtrl = 0x0300,
        PiAnalogValueReg = 0x0606,
        Identify = 0x0003,
        PiBinaryOutputReg = 0x060a,
        PiAnalogOutputReg = 0x0604,
        HvacThermostat = 0x0201,
        HvacDehumidificationCtrl = 0x0203,
        MobileDeviceCfg = 0x0022,
        SsIasAce = 0x0501,
        PiBacnetProtocolTunnel = 0x0601,
        ClosuresDoorLock = 0x0101,
        PowerProfile = 0x001a,
        GreenPwr = 0x0021,
        SsIasZone = 0x0500,
        MsTemperatureMeasurement = 0x0402,
        MsCO2 = 0x040d,
        PiMultistateInputReg = 0x060e,
        HaApplianceStatistics = 0x0b03,
        OnOff = 0x0006,
        PiBinaryValueExt = 0x060d,
        MultistateOutput = 0x0013,
        PiBinaryOutputExt = 0x060b,
        MsOccupancySensing = 0x0406,
        ClosuresWindowCovering = 0x0102,
        PiMultistateOutputReg = 0x0610,
        MsPressureMeasurement = 0x0403,
        HvacUserInterfaceCfg = 0x0204,
        PiMultistateValueExt = 0x0613,
        PiMultistateOutputExt = 0x0611,
        LightingBallastCfg = 0x0301,
        MultistateInput = 0x0012,
        PiBinaryValueReg = 0x060c,
        ManuSpecificSESwitch = 0xff17,
        PiBinaryInputExt = 0x0609,
        TelecommunicationsChatting = 0x0905,
        PiRetailTunnel = 0x0617,
        /// <summary>
        /// 0xffff is the largest value a 16-bit cluster identifier can hold.
        /// </summary>
        ManuSpecificCluster = 0xffff,
        MotionSensorSwitch = 0xff19,
        // Names another version of the gateway gives the same clusters (the network monitor uses them).
        GenIasZone = SsIasZone,
        GenScenes = Scenes,
        GenWindowCovering = ClosuresWindowCovering
    }

	/// <summary>
	/// GetNamedAttributesAsync takes this as manufacturerId. SetNamedAttributesAsync takes the
	/// manufacturer as a plain int instead, so there 0x105e has to be cast to int.
	/// </summary>
	public enum DeviceManufacturer
    {
        JaldeMex = 0x105e
    }
}
