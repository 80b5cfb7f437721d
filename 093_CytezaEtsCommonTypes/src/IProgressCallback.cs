namespace Cyteza.Ets.Common
{
    /// <summary>
    /// Receives the progress of a long-running object-model operation (the operations take it; the SDK passes none).
    /// </summary>
    public interface IProgressCallback
    {
    }
}
