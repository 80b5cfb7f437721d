namespace lanleLor.Update
{
    /// <summary>
    /// Runs a new process (just a part of the windows process APi).
    /// </summary>
    public interface IProcessRunner
    {
        /// <summary>
        /// Starts the new process with a new location.
        /// </summary>
        /// <param name="newUpdaterLocation">The location, where the new updater can be found.</param>
        /// <param name="param">The actual work directory (needed to restart lanleLor after the update).</param>
        void Start(string newUpdaterLocation, string param);
    }
}
