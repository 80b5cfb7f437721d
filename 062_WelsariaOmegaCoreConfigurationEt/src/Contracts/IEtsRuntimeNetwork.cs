using System.ServiceModel;
using System.Threading.Tasks;

namespace Welsaria.Omega.Core.Configuration.Ets
{
    /// <summary>
    /// The engineering program's bus connection, served by the add-in (058) beside the project manager.
    /// </summary>
    [ServiceContract]
    public interface IEtsRuntimeNetwork
    {
        /// <summary>True when the program's bus interface can be opened.</summary>
        [OperationContract]
        Task<bool> IsAvailableAsync();
    }
}
