/*
 * Snapshot of network settings. Being a struct, it is copied whenever it is assigned or passed.
 */
namespace JaldeMex.Omega.Zigbee.ZigbeeHttp
{
    public struct ZigbeeConfigurationData
    {
        public int Channel;
        public string PanId;
        public string NetworkKey;
        public int NetworkCloseTimeoutMinutes;
        public string ConnectionMode;
        public bool DebugLogging;
    }
}
