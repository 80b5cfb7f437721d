namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// Kind of a building part.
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
}
