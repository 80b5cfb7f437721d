using System.Threading;
using System.Threading.Tasks;

namespace Cyteza.Ets.Telemetry.Abstractions.Services;

/// <summary>
/// Interface for telemetry snapshot writer services
/// </summary>
public interface ISnapshotWriterService<in TSnapshot>
{
    /// <summary>
    /// Writes a snapshot to the underlying telemetry storage
    /// </summary>
    /// <param name="snapshot">The snapshot to write</param>
    /// <param name="cancellationToken">Cancellation token for cancelling the operation</param>
    Task WriteSnapshotAsync(TSnapshot snapshot, CancellationToken cancellationToken = default);

    /// <summary>
    /// Forces deletion of all snapshot files
    /// </summary>
    void ForceDeleteFiles();
}
