/*
 * Holds the stream provider and serializer configuration shared by the JSON writers and lets each
 * subclass choose a file-name postfix; ForceDeleteFiles uses that postfix to remove the matching
 * files.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Cyteza.Ets.Telemetry.Abstractions.Configuration;
using Cyteza.Ets.Telemetry.Abstractions.Services;

namespace Cyteza.Ets.Telemetry.Impl.Core.Serializer
{
    public abstract class SnapshotWriterServiceBase<TSnapshot> : ISnapshotWriterService<TSnapshot>
    {
        protected abstract string FileNamePostfix { get; }

        public abstract Task WriteSnapshotAsync(
            TSnapshot snapshot,
            CancellationToken cancellationToken = default);

        protected SnapshotWriterServiceBase(
            ISerializationStreamProvider streamProvider,
            IJsonSerializerConfiguration configuration)
        {
            StreamProvider = streamProvider
                ?? throw new ArgumentNullException(nameof(streamProvider));
            Configuration = configuration
                ?? throw new ArgumentNullException(nameof(configuration));
        }

        protected IJsonSerializerConfiguration Configuration { get; }

        /// <summary>
        /// With postfix "metrics" this yields "*-metrics.json", so metric and log files in the same
        /// directory are deleted separately.
        /// </summary>
        protected virtual string FilePattern => "*-" + FileNamePostfix + ".json";

        protected ISerializationStreamProvider StreamProvider { get; }

        public virtual void ForceDeleteFiles()
        {
            // Only the top directory is searched. If the directory does not exist, there is
            // nothing to delete.
            DirectoryInfo directory = StreamProvider.TargetDirectory;
            directory.Refresh();
            if (!directory.Exists)
            {
                return;
            }
            foreach (FileInfo file in directory.EnumerateFiles(FilePattern, SearchOption.TopDirectoryOnly))
            {
                try
                {
                    // An IOException, such as a file still open elsewhere, skips that file and the
                    // rest are still deleted; other exception types propagate.
                    file.Delete();
                }
                catch(IOException)
                {
                    // ignore
                }
            }
        }
    }
}
