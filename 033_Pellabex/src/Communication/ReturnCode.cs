namespace Pellabex.Communication
{
    /// <summary>
    /// Represents all available return codes of communication. BPA500 p. 328
    /// </summary>
    public enum ReturnCode
    {
        FurtherListIndexesAvailable = 0x02,
        AdditionalDataAvailable = 0x01,
        ExecutedOperationSuceeded = 0x00,
        ExecutedOperationFailed = -1,
        IndexIsInvalid = -2,
        InvalidPayloadSize = -3,
        CommandNotSupported = -128,
    }
}
