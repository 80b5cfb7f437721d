namespace Cyteza.Ets.Common.Types.Interfaces
{
    /// <summary>
    /// A committed change of a project that can be undone.
    /// </summary>
    public interface IUndoMarker
    {
        string Description { get; }
    }
}
