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

        // Names 038 gives its operations. Commands only name operations (OperationNameCreator); the
        // request codes are in the payloads, so these numbers are not sent.
        Read = 0x40,
        READ = 0x41,
        READ_THRESHOLD = 0x42,
        ReadState = 0x43,
        Write = 0x44,
        WRITE = 0x45,
        WriteChannelInput = 0x46,
        ChannelInput = 0x47,
        ExtensionParameter = 0x48,
        Invoke = 0x49,
        FunctionRead = 0x4A,
        FunctionInvoke = 0x4B,
    }
}
