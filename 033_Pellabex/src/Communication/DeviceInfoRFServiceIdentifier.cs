namespace Pellabex.Communication
{
    /// <summary>
    /// Possible read services using RF for device. BSG Table 142
    /// </summary>
    public enum DeviceInfoRFServiceIdentifier
    {
        ReadNeighbourhoodTable = 0x01,
        ReadConfiguration = 0x02,
        WriteConfiguration = 0x82,
		ReadRoutes = 0x03,
        WriteRoutes = 0x83,
		ReadChannelFieldStrength = 0x04,
        WriteChannel = 0x85,
		WriteTxPower = 0x86
	}
}
