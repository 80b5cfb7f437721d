namespace SollaRex.Common.Enums
{
    /// <summary>
    /// Result of a command on a device. The names are the status texts of an EXECUTE answer;
    /// WrongTrait means that a trait does not handle the command, so the device asks its next trait.
    /// </summary>
    public enum ExecuteStateEnum
    {
        SUCCESS,
        PENDING,
        OFFLINE,
        EXCEPTIONS,
        ERROR,
        WrongTrait,
    }
}
