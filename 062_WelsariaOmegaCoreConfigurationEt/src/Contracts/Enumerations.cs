namespace Welsaria.Omega.Core.Configuration.Ets
{
    /// <summary>
    /// Kinds of building parts a caller adds; the numbering is the engineering program's
    /// (Cyteza.Ets.Common.Types.Enumerations.BuildingPartType), to which the service converts by value.
    /// </summary>
    public enum BuildingPartType
    {
        Building,
        BuildingPart,
        Floor,
        Room,
        DistributionBoard,
        Stairway,
        Corridor
    }

    /// <summary>How the last download or unload ended (None before the first).</summary>
    public enum DownloadTerminationState
    {
        None,
        Running,
        Success,
        Failed,
        Canceled
    }
}
