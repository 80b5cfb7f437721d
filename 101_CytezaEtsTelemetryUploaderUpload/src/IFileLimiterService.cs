using System.IO;

namespace Cyteza.Ets.Telemetry.Uploader.UploaderProcess
{
    public interface IFileLimiterService
    {
        /// <summary>How many matching files are kept.</summary>
        int Limit { get; }

        /// <summary>Deletes the matching files in <paramref name="directory" /> beyond <see cref="Limit" />.</summary>
        void EraseOldFilesOverLimit(DirectoryInfo directory, string fileNamePattern);
    }
}
