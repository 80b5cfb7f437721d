/*
 * The remote configuration service (contracts of the assembly Welsaria.Omega.Core.Configuration.Ets):
 * served by the engineering-program add-in (058) over net.tcp, called by the design application.
 * A failure reaches the caller as a fault whose detail is the typed exception (see EtsService).
 */
using System.ServiceModel;
using System.Threading.Tasks;

namespace Welsaria.Omega.Core.Configuration.Ets
{
    [ServiceContract]
    public interface IEtsProjectManager
    {
        [OperationContract]
        Task<bool> IsAvailableAsync();

        [OperationContract]
        Task<uint> GetSupportedDevicesCount();

        [OperationContract]
        Task<bool> IsConnectionAvailableAsync(string deviceId);

        [OperationContract, FaultContract(typeof(System.InvalidOperationException))]
        Task ClearAsync(int etsInteractionDelay = 1000);

        [OperationContract]
        Task AddBuildingPartAsync(string id, string name, BuildingPartType type, string parentId);

        [OperationContract, FaultContract(typeof(H2PNotFoundException)), FaultContract(typeof(H2PNotFoundLocallyException)), FaultContract(typeof(DeviceEditingLockedException))]
        Task AddDeviceAsync(string id, string h2p, string orderNumber, string name, int line, string mainLineMedium, int ia, byte[] sn, string buildingPart, bool withConfigurationLoaded);

        [OperationContract, FaultContract(typeof(DeviceNotFoundException)), FaultContract(typeof(ParameterNotFoundException)), FaultContract(typeof(ParameterNotSetException)), FaultContract(typeof(DeviceEditingLockedException))]
        Task SetParameterAsync(string deviceId, string id, string value);

        [OperationContract, FaultContract(typeof(DeviceNotFoundException)), FaultContract(typeof(DatapointNotFoundException)), FaultContract(typeof(InvalidProjectException)), FaultContract(typeof(System.IndexOutOfRangeException))]
        Task LinkDatapointAsync(string deviceId, int index, int address, bool sending, bool transmit, string addressName);

        [OperationContract, FaultContract(typeof(DeviceNotFoundException)), FaultContract(typeof(EtsDownloadFailedException))]
        Task ConfigureAsync(string deviceId, bool withIndividualAddress, bool withParameters);

        [OperationContract, FaultContract(typeof(DeviceNotFoundException)), FaultContract(typeof(EtsDownloadFailedException))]
        Task UnloadAsync(string deviceId, bool withIndividualAddress);

        [OperationContract]
        Task CancelPendingOperationsAsync();

        [OperationContract]
        Task<int> GetConfigurationProgressAsync();

        [OperationContract]
        Task<DownloadTerminationState> GetConfigurationTerminationStateAsync();

        [OperationContract]
        Task<string> GetConfigurationTerminationMessageAsync();

        [OperationContract]
        Task SetFallbackConnection(string connection);
    }
}
