namespace Extension.NGFC.Model
{
    /// <summary>
    /// Provides values for an Help page.
    /// </summary>
    public enum HelpPage
    {
        General = 0x00,
        DeviceStatus = 0x01,
        LogicThreshold = 0x02,
        ShutterBlindActuator = 0x03
    }
}
