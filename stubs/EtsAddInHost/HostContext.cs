/*
 * EXAMPLE HOST (the engineering program's part toward the SDK): hands out the bus connection (on the
 * bus stand-in's simulated bus) and runs the online operations the SDK asks for. A download or
 * unload reports its start, its progress and its end on the project's online-operation events: it
 * ends Done when a device answers at the device's individual address on the simulated bus, Failed
 * otherwise. Navigation requests are ignored (the host has no views to show them in).
 */
using System;
using System.IO;
using System.Linq;
using SimulatedBus = Cyteza.Falcon.ManufacturerSdk.SimulatedBus;
using Cyteza.Ets.BusConnection;
using Cyteza.Ets.Common.Types;
using Cyteza.Ets.Hawk.TypeDefinitions;
using Cyteza.Ets.ObjectModel.Project;
using Cyteza.Ets.Sdk;

namespace EtsAddInHost
{
    public sealed class HostContext : IHostContext
    {
        private readonly Connection _connection = new Connection(DriverConnection.FromConnectionString("driver:{9C1E1F0C-6A5D-4C55-9B64-5E6F2A1D7C11},simulated"));

        public object QueryFalconConnection(Device device) => _connection;
        public object QueryFalconConnection(Line line) => _connection;
        public object QueryFalconConnection(ushort individualAddress) => _connection;

        public void StartDownload(Device device, LoadDeviceOptions downloadType, bool loadIaBySerNo) => Run(device, OnlineOperationType.Download);
        public void StartUnload(Device device, bool fullUnload) => Run(device, OnlineOperationType.Unload);
        public void ResetDevice(Device device) => Run(device, OnlineOperationType.Reset);
        public void ReadDeviceInfo(Device device, bool includeGroupCommunication) => Run(device, OnlineOperationType.ReadDeviceInfo);

        /// <summary>The operations run to their end at once, so none is pending.</summary>
        public void CancelPendingOperations()
        {
        }

        private static void Run(Device device, OnlineOperationType type)
        {
            var project = device.ParentProject;
            project.RaiseOnlineOperationEvent(new OnlineOperationStateChangedEventArgs { Device = device, OperationType = type, State = OnlineOperationState.Started });
            bool answers = SimulatedBus.Devices.ToList().Any(d => d.Address.ToString() == device.IndividualAddressString);
            project.RaiseOnlineOperationEvent(new OnlineOperationProgressChangedEventArgs { Device = device, OperationType = type, ProgressInPercent = 50 });
            if (answers)
            {
                project.RaiseOnlineOperationEvent(new OnlineOperationProgressChangedEventArgs { Device = device, OperationType = type, ProgressInPercent = 100 });
                project.RaiseOnlineOperationEvent(new OnlineOperationStateChangedEventArgs { Device = device, OperationType = type, State = OnlineOperationState.Done });
            }
            else
            {
                project.RaiseOnlineOperationEvent(new OnlineOperationStateChangedEventArgs
                {
                    Device = device, OperationType = type, State = OnlineOperationState.Failed,
                    ErrorMessage = "Device " + device.IndividualAddressString + " does not answer"
                });
            }
        }

        public bool ExportProject(Project project, bool includeCatalog, FileInfo filename) => false;
        public bool BackupDatabase(FileInfo filename) => false;
        public bool BackupDatabase() => false;

        public void NavigateToDevice(Device device) { }
        public void NavigateToComObjectInstanceRef(CommunicationObjectInstanceReference reference) { }
        public void NavigateToGroupRange(GroupRange groupRange) { }
        public void NavigateToGroupAddress(GroupAddress groupAddress) { }
        public void NavigateToBuildingPart(BuildingPart buildingPart) { }
        public void NavigateToTrade(Trade trade) { }
        public void NavigateToLine(Line line) { }
        public void NavigateToArea(Area area) { }
        public void NavigateToParameterDialog(Device device) { }
    }
}
