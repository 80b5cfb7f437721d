/*
 * Writes a metric snapshot as one JSON file with the postfix "metrics" through the stream
 * provider, using the shared serializer options.
 */
using System.IO;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Cyteza.Ets.Telemetry.Abstractions.Configuration;
using Cyteza.Ets.Telemetry.Abstractions.Serializer.DataWrappers;
using Cyteza.Ets.Telemetry.Abstractions.Services;

namespace Cyteza.Ets.Telemetry.Impl.Core.Serializer
{
    public class JsonMetricsWriterService : SnapshotWriterServiceBase<IMetricSnapshot>
    {
        /// <inheritdoc />
        public JsonMetricsWriterService(
            ISerializationStreamProvider streamProvider,
            IJsonSerializerConfiguration configuration)
            : base(streamProvider: streamProvider, configuration: configuration)
        {
        }

        /// <inheritdoc />
        protected override string FileNamePostfix => "metrics";

        /// <inheritdoc />
        public override async Task WriteSnapshotAsync(
            IMetricSnapshot snapshot,
            CancellationToken cancellationToken = default)
        {
            // Unlike the log writer, there is no null or empty check: every call opens a new file,
            // so callers decide whether a snapshot is worth writing, as the background service
            // does by skipping null snapshots.
            using (Stream fileStream = StreamProvider.GetStream(FileNamePostfix))
            {
                // Serialization writes asynchronously to the FileStream opened with
                // FileOptions.Asynchronous, and disposal closes it when done or on failure.
                await JsonSerializer.SerializeAsync
                    (
                     fileStream,
                     snapshot,
                     Configuration.JsonSerializerOptions,
                     cancellationToken)
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
        }
    }
}
