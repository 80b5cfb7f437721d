namespace Pellabex.Communication
{
    /// <summary>
    /// Represents possible commands to invoke. BPA 500 Page 327 Table 66
    /// </summary>
    public enum Command
    {
        ReadBinaryBlock = 0x00,
        ReadMemoryChunk = 0x01,
        ReadRequestClientSession = 0x02,
        ReadClientSessionInfo = 0x03,
        ReadSelectedFunction = 0x04,
        ReadParameterOneChannel = 0x05,
        ReadParameterMultipleChannel = 0x06,
        ReadSecuritySettings = 0x07,
        ReadChannelOutputValue = 0x08,
        WriteChannelInputValue = 0x09,
        ReadStateValue = 0x0A,
        ReadValueOcl = 0x0B,
    }
}
