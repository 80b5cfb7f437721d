/*
 * Writes a log snapshot as one JSON file with the postfix "logs", using the shared serializer
 * options; an empty snapshot creates no file.
 */
using System.IO;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Cyteza.Ets.Telemetry.Abstractions;
using Cyteza.Ets.Telemetry.Abstractions.Configuration;
using Cyteza.Ets.Telemetry.Abstractions.Logging;
using Cyteza.Ets.Telemetry.Abstractions.Services;

namespace Cyteza.Ets.Telemetry.Impl.Core.Serializer
{
    public class JsonLogWriterService : SnapshotWriterServiceBase<ILogSnapshot>
    {
        /// <inheritdoc />
        public JsonLogWriterService(
            ISerializationStreamProvider streamProvider,
            IJsonSerializerConfiguration configuration)
            : base(streamProvider: streamProvider, configuration: configuration)
        {
        }

        /// <inheritdoc />
        protected override string FileNamePostfix => "logs";

        /// <inheritdoc />
        public override async Task WriteSnapshotAsync(
            ILogSnapshot snapshot,
            CancellationToken cancellationToken = default)
        {
            // A null snapshot is rejected here, while the metrics writer passes its snapshot
            // straight to the serializer.
            if (snapshot is null)
            {
                throw new System.ArgumentNullException(nameof(snapshot));
            }

            // HasEntries is checked before the stream is opened because GetStream creates the
            // file; returning later would leave an empty file on disk.
            if (snapshot.HasEntries() is false)
            {
                return;
            }

            // The stream is disposed when serialization finishes or throws, closing the file on
            // cancellation too.
            using (Stream fileStream = StreamProvider.GetStream(FileNamePostfix))
            {
                await JsonSerializer.SerializeAsync(
                    fileStream,
                    snapshot,
                    Configuration.JsonSerializerOptions,
                    cancellationToken)
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
        }
    }
}
