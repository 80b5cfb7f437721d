namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// Severity of a project check report entry.
    /// </summary>
    public enum ProjectCheckSeverity
    {
    }
}
