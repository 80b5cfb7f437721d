namespace Cyteza.Ets.Telemetry.Uploader.UploaderProcess.Commands
{
    public interface IUploadMetricsCommand : IUploaderCommand
    {
    }
}
