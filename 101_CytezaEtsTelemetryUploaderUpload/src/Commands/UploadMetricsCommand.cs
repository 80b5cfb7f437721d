using Cyteza.Ets.Telemetry.Abstractions.Services;
using Cyteza.Ets.Telemetry.Uploader.UploaderProcess.WebApi;
using Microsoft.Extensions.Logging;

namespace Cyteza.Ets.Telemetry.Uploader.UploaderProcess.Commands
{
    public class UploadMetricsCommand : UploaderCommand<IMetricsApi, UploadMetricsCommand>, IUploadMetricsCommand
    {
        public UploadMetricsCommand(IMetricsApi apiClient, INetworkInformationProvider networkInformationProvider,
                                IFileLimiterService fileLimiterService, ILogger<UploadMetricsCommand> logger)
            : base("Metrics", "Uploads the metric snapshots", apiClient, networkInformationProvider, fileLimiterService, logger)
        {
        }

        // The files the writer names "<timestamp>-metrics.json".
        protected override string Pattern => "*-metrics.json";
    }
}
