namespace Cyteza.Ets.Common.Types.Interfaces
{
    /// <summary>
    /// An undone change of a project that can be redone.
    /// </summary>
    public interface IRedoMarker
    {
        string Description { get; }
    }
}
