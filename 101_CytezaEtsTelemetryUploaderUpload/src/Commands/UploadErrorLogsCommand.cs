using Cyteza.Ets.Telemetry.Abstractions.Services;
using Cyteza.Ets.Telemetry.Uploader.UploaderProcess.WebApi;
using Microsoft.Extensions.Logging;

namespace Cyteza.Ets.Telemetry.Uploader.UploaderProcess.Commands
{
    public class UploadErrorLogsCommand : UploaderCommand<IErrorApi, UploadErrorLogsCommand>, IUploadErrorLogsCommand
    {
        public UploadErrorLogsCommand(IErrorApi apiClient, INetworkInformationProvider networkInformationProvider,
                                IFileLimiterService fileLimiterService, ILogger<UploadErrorLogsCommand> logger)
            : base("ErrorLogs", "Uploads the error log snapshots", apiClient, networkInformationProvider, fileLimiterService, logger)
        {
        }

        // The files the writer names "<timestamp>-logs.json".
        protected override string Pattern => "*-logs.json";
    }
}
