namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// How much the project records in its trace.
    /// </summary>
    public enum ProjectTracingLevels
    {
        None,
        Normal,
        Detailed
    }
}
