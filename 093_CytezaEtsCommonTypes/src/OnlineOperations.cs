namespace Cyteza.Ets.Common.Types
{
    /// <summary>Kind of an online operation of the engineering program on a device.</summary>
    public enum OnlineOperationType
    {
        Download,
        Unload,
        ReadDeviceInfo,
        Reset
    }

    /// <summary>What a download or unload covers.</summary>
    public enum OnlineOperationLoadUnloadType
    {
        None,
        Full,
        Partial,
        ApplicationProgram,
        IndividualAddress
    }

    /// <summary>State of an online operation.</summary>
    public enum OnlineOperationState
    {
        Started,
        Running,
        Finished,
        Failed,
        Cancelled,
        // The names the remote configuration service (062) reads.
        Done = Finished,
        Canceled = Cancelled
    }
}
