namespace lanleLor.Ip.IPRS30.Types
{
    /// <summary>The device's answer to one TransferFile chunk; Timeout when the device did not answer.</summary>
    public enum FileUploadResult
    {
        Succeeded = 0,
        FileError = -1,
        WrongSequence = -2,
        WrongSession = -3,
        Timeout = -100
    }
}
