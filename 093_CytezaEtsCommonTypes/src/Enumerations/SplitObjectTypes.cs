namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// Kind of object a project part was split at.
    /// </summary>
    public enum SplitObjectTypes
    {
        Project,
        Area,
        Line,
        BuildingPart,
        Trade,
        GroupRange
    }
}
