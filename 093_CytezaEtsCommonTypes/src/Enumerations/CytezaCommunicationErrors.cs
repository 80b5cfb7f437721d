namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// Why a write over the bus failed.
    /// </summary>
    public enum CytezaCommunicationErrors
    {
        WriteGeneralError,
        WriteTimeout,
        WriteBusy,
        WriteAddressUnreachable,
        WriteOtherFailures,
        WriteDeviceManagementUnknownError
    }
}
