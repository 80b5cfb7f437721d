namespace lanleLor.Communication
{
    /// <summary>
    /// Handles the application's errors; handed to the communication controller by the host.
    /// </summary>
    public interface IApplicationErrorManager
    {
    }
}
