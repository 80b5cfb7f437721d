/*
 * Zigbee cluster identifiers. Each member is set explicitly to its cluster ID, so casting to int
 * gives the number that VerifyAttribute and similar calls expect. Members are grouped by name
 * prefix, not sorted, so ordering by value rearranges them.
 */
namespace JaldeMex.Omega.UI.Zigbee.Devices.Types
{
    public enum ZigbeeDeviceCluster
    {
        Basic = 0,
        PowerCfg = 1,
        DeviceTempCfg = 2,
        Identify = 3,
        Groups = 4,
        Scenes = 5,
        OnOff = 6,
        OnOffSwitchCfg = 7,
        LevelCtrl = 8,
        Alarms = 9,
        Time = 10,
        RssiLocation = 11,
        AnalogInput = 12,
        AnalogOutput = 13,
        AnalogValue = 14,
        BinaryInput = 15,
        BinaryOutput = 16,
        BinaryValue = 17,
        MultistateInput = 18,
        MultistateOutput = 19,
        MultistateValue = 20,
        Commissioning = 21,
        /// <summary>
        /// The IDs jump from 21 to 25. An int with no member still casts to this enum, but it
        /// matches no name.
        /// </summary>
        Ota = 25,
        PowerProfile = 26,
        NeighborCleaning = 35,
        NearestGateway = 36,
        /// <summary>
        /// Each name prefix occupies its own block of IDs: 1024 to 1037 here, and 1536 to 1559 for
        /// the Pi entries.
        /// </summary>
        MsIlluminanceMeasurement = 1024,
        MsIlluminanceLevelSensing = 1025,
        MsTemperatureMeasurement = 1026,
        MsPressureMeasurement = 1027,
        MsFlowMeasurement = 1028,
        MsRelativeHumidity = 1029,
        MsOccupancySensing = 1030,
        MsCO2 = 1037,
        PiGenericTunnel = 1536,
        PiBacnetProtocolTunnel = 1537,
        PiAnalogInputReg = 1538,
        PiAnalogInputExt = 1539,
        PiAnalogOutputReg = 1540,
        PiAnalogOutputExt = 1541,
        PiAnalogValueReg = 1542,
        PiAnalogValueExt = 1543,
        PiBinaryInputReg = 1544,
        PiBinaryInputExt = 1545,
        PiBinaryOutputReg = 1546,
        PiBinaryOutputExt = 1547,
        PiBinaryValueReg = 1548,
        PiBinaryValueExt = 1549,
        PiMultistateInputReg = 1550,
        PiMultistateInputExt = 1551,
        PiMultistateOutputReg = 1552,
        PiMultistateOutputExt = 1553,
        PiMultistateValueReg = 1554,
        PiMultistateValueExt = 1555,
        Pi11073ProtocolTunnel = 1556,
        PiIso7818ProtocolTunnel = 1557,
        PiRetailTunnel = 1559,
        /// <summary>
        /// These are listed after the Pi block although numerically lower (512), as are the
        /// Closures entries at 256.
        /// </summary>
        HvacPumpCfgCtrl = 512,
        HvacThermostat = 513,
        HvacFanCtrl = 514,
        HvacDehumidificationCtrl = 515,
        HvacUserInterfaceCfg = 516,
        ClosuresShadeCfg = 256,
        ClosuresDoorLock = 257,
        ClosuresWindowCovering = 258,
        SsIasZone = 1280,
        SsIasAce = 1281,
        SsIasWd = 1282,
        /// <summary>
        /// MobileDeviceCfg is 34, listed far from its numeric neighbours PollCtrl (32) and GreenPwr
        /// (33).
        /// </summary>
        MobileDeviceCfg = 34,
        TelecommunicationsInformation = 2304,
        TelecommunicationsChatting = 2309,
        TelecommunicationsVoiceOverZigbee = 2308,
        HaApplianceIdentification = 2816,
        HaMeterIdentification = 2817,
        HaApplianceEventsAlerts = 2818,
        HaApplianceStatistics = 2819,
        HaElectricalMeasurement = 2820,
        HaDiagnostic = 2821,
        LightingColorCtrl = 768,
        LightingBallastCfg = 769,
        LightLink = 4096,
        PollCtrl = 32,
        /// <summary>
        /// 65535 is 0xFFFF, the largest value, because Zigbee cluster IDs are 16 bits wide.
        /// </summary>
        ManuSpecificCluster = 65535,
        /// <summary>
        /// The manufacturer-specific members sit at or above 0xFC00 (64512), the range Zigbee
        /// reserves for them. For example, 65303 is 0xFF17 and 64516 is 0xFC04.
        /// </summary>
        ManuSpecificSESwitch = 65303,
        ManuSpecificSEAvatar = 64516,
        /// <summary>
        /// 1794 is 0x0702, an ordinary ID below 0xFC00, even though it sits among the
        /// manufacturer-specific entries.
        /// </summary>
        SeMetering = 1794,
        ManuSpecificWiserEvent = 65027,
        MotionSensorSwitch = 65305,
        /// <summary>
        /// 0x0021 equals 33 and is the only value written in hex.
        /// </summary>
        GreenPwr = 0x0021,
    }
}
