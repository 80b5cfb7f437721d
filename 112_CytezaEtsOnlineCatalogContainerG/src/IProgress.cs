/*
 * Receives a formatted message for each step of an operation.
 */
namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator
{
    public interface IProgress
    {
        void NextStep(string message, params object[] args);
    }
}
