using Cyteza.Ets.Telemetry.Abstractions.Services;

namespace Cyteza.Ets.Telemetry.Abstractions.Logging
{
    public interface ILogSnapshotProvider : ISnapshotProvider<ILogSnapshot>
    {
        ILogSnapshot GetSnapshotAndClear();
    }
}
