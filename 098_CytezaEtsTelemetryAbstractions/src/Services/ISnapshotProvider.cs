namespace Cyteza.Ets.Telemetry.Abstractions.Services;

/// <summary>
/// Defines a provider for snapshot data
/// </summary>
public interface ISnapshotProvider<out TSnapshot>
{
    /// <summary>Gets the snapshot data for the current telemetry event</summary>
    /// <returns>Snapshot data</returns>
    TSnapshot GetSnapshot();
}
