/*
 * Declares an asynchronous executor that returns a task for running one item.
 */
using System.Threading.Tasks;

namespace lanleLor.CommunicationModel.Interfaces
{
    public interface IExecutor<in T>
    {
        Task ExecuteAsync(T item);
    }
}
