using System.Threading.Tasks;

namespace Cyteza.Ets.Telemetry.Uploader.UploaderProcess
{
    public interface IUploaderCommand
    {
        Task<ExitCode> HandleCommandAsync(UploaderOptions options);
    }
}
