namespace lanleLor.Update.UpdateDownloaders
{
    /// <summary>
    /// Interface used to specify a FileDownloader.
    /// </summary>
    public interface IFileDownloader
    {
        /// <summary>
        /// Copies one location to another. In this case used to copy the files to local assemblies directory.
        /// </summary>
        /// <param name="location">Location of the file.</param>
        /// <param name="destination">Destination where the file should be copied.</param>
        void CopyFromTo(string location, string destination);
    }
}
