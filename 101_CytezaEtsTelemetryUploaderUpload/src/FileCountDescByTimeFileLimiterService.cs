/*
 * Keeps only the newest files that match a pattern in a directory and deletes the rest. The number
 * kept comes from the "FileLimit" configuration key.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Extensions.Configuration;

namespace Cyteza.Ets.Telemetry.Uploader.UploaderProcess
{
    public class FileCountDescByTimeFileLimiterService : IFileLimiterService
    {
        private readonly IConfiguration _configuration;

        public FileCountDescByTimeFileLimiterService(IConfiguration configuration)
        {
            _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
        }

        /// <summary>
        /// Read from configuration on every access. A missing key gives 0, which means every
        /// matching file would be deleted.
        /// </summary>
        public int Limit => _configuration.GetValue<int>("FileLimit");

        public void EraseOldFilesOverLimit(DirectoryInfo directory, string fileNamePattern)
        {
            if (directory == null) {throw new ArgumentNullException(nameof(directory));}
            if (fileNamePattern == null) {throw new ArgumentNullException(nameof(fileNamePattern));}
            if (string.IsNullOrWhiteSpace(fileNamePattern))
            {
                throw new ArgumentOutOfRangeException(nameof(fileNamePattern), "must be a valid file name pattern");
            }

            var files = directory.GetFiles(fileNamePattern);
            if (files.Length <= Limit) { return; }

            // Files are sorted newest first by last write time, so Skip keeps the most recent
            // Limit files. For example, a limit of 2 with 5 files deletes the 3 oldest.
            foreach (var file in files.OrderByDescending(file => file.LastWriteTimeUtc).Skip(Limit))
            {
                file.Delete();
            }
        }
    }
}
