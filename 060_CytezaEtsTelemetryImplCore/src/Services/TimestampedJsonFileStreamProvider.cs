/*
 * Opens a new write-only file for each serialization, named from a configured format template
 * filled with the current UTC timestamp and a caller-supplied postfix, inside the configured
 * metrics directory.
 */
using System;
using System.IO;
using Cyteza.Ets.Telemetry.Abstractions.Configuration;
using Cyteza.Ets.Telemetry.Abstractions.Services;

namespace Cyteza.Ets.Telemetry.Impl.Core.Services
{
    public sealed class TimestampedJsonFileStreamProvider : ISerializationStreamProvider
    {
        public TimestampedJsonFileStreamProvider(
            ISerializationStreamConfiguration configuration)
        {
            _configuration = configuration;
        }

        /// <inheritdoc />
        public DirectoryInfo TargetDirectory => new(_configuration.MetricsDirectoryPath);

        private string FileNameTemplate => _configuration.FileNameTemplate;

        private string TimeStampFormat => _configuration.TimeStampFormat;

        /// <inheritdoc />
        public Stream GetStream(string namePostfix)
        {
            // With a template such as "{0}-{1}.json" and postfix "metrics", a timestamp string T
            // gives "T-metrics.json", which matches the "*-metrics.json" pattern used for
            // deletion.
            string timestamp = DateTimeOffset.UtcNow.ToString(TimeStampFormat);
            string fileName = CurrentFullFilePath(timestamp, namePostfix);

            // The directory is created on demand; CreateDirectory does nothing if it already
            // exists.
            Directory.CreateDirectory(Path.GetDirectoryName(fileName) ?? throw new Exception("something went wrong"));

            // FileMode.CreateNew throws IOException if the name already exists, so two calls with
            // the same postfix inside one timestamp step fail rather than overwrite.
            return new FileStream(
                fileName,
                FileMode.CreateNew,
                FileAccess.Write,
                FileShare.None,
                4096,
                FileOptions.Asynchronous);
        }

        private string CurrentFileName(string timestamp, string namePostfix)
        {
            return string.Format(FileNameTemplate, timestamp, namePostfix);
        }

        private string CurrentFullFilePath(string timestamp, string namePostfix)
        {
            return Path.Combine(_configuration.MetricsDirectoryPath, CurrentFileName(timestamp, namePostfix));
        }

        private readonly ISerializationStreamConfiguration _configuration;
    }
}
