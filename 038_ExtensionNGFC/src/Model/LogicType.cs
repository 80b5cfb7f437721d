namespace Extension.NGFC.Model
{
    /// <summary>
    /// Provides values for different logic function types.
    /// </summary>
    public enum LogicType
    {
        And = 0x00,
        Or = 0x01,
        Xor = 0x02,
        Gate = 0x03,
        Threshold = 0x04,
        Bit1Inverter = 0x05
    }
}
