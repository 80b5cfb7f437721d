using System;
using System.IO;
using Cyteza.Ets.BusConnection;
using Cyteza.Ets.Hawk.TypeDefinitions;
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Project;
using Cyteza.Ets.Sdk;
using Sdk = Cyteza.Ets.Sdk;

namespace EtsSdk.Tests
{
    /// <summary>
    /// The engineering program's part for the tests: it opens the sample project on the object-model
    /// stand-in, starts the SDK as the add-ins do (new Root(project.Root, AddinExecutionContext)) and,
    /// as host context, hands out a bus connection (on the bus stand-in's simulated bus).
    /// </summary>
    internal sealed class SimulatedHost : IHostContext
    {
        internal static readonly string ProjectFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "house.xml");

        private readonly Connection _connection = new Connection(DriverConnection.FromConnectionString("driver:{9C1E1F0C-6A5D-4C55-9B64-5E6F2A1D7C11},simulated"));

        internal object NavigatedTo { get; private set; }

        /// <summary>Opens the sample project and starts the SDK for an add-in on it.</summary>
        internal static Sdk.Root OpenProject(out Cyteza.Ets.ObjectModel.Project.Project project, SimulatedHost host = null)
        {
            project = ProjectFile.Open(new Cyteza.Ets.ObjectModel.Root(), ProjectFilePath);
            return new Sdk.Root(project.Root, new AddinExecutionContext(project, host ?? new SimulatedHost(), "EtsSdk.Tests"));
        }

        public object QueryFalconConnection(Device device) => _connection;
        public object QueryFalconConnection(Line line) => _connection;
        public object QueryFalconConnection(ushort individualAddress) => _connection;

        public void NavigateToDevice(Device device) => NavigatedTo = device;
        public void NavigateToComObjectInstanceRef(CommunicationObjectInstanceReference reference) => NavigatedTo = reference;
        public void NavigateToGroupRange(GroupRange groupRange) => NavigatedTo = groupRange;
        public void NavigateToGroupAddress(GroupAddress groupAddress) => NavigatedTo = groupAddress;
        public void NavigateToBuildingPart(BuildingPart buildingPart) => NavigatedTo = buildingPart;
        public void NavigateToTrade(Trade trade) => NavigatedTo = trade;
        public void NavigateToLine(Line line) => NavigatedTo = line;
        public void NavigateToArea(Area area) => NavigatedTo = area;
        public void NavigateToParameterDialog(Device device) => NavigatedTo = device;

        public void StartDownload(Device device, LoadDeviceOptions downloadType, bool loadIaBySerNo) => throw new NotSupportedException();
        public void StartUnload(Device device, bool fullUnload) => throw new NotSupportedException();
        public void CancelPendingOperations() => throw new NotSupportedException();
        public void ResetDevice(Device device) => throw new NotSupportedException();
        public void ReadDeviceInfo(Device device, bool includeGroupCommunication) => throw new NotSupportedException();
        public bool ExportProject(Cyteza.Ets.ObjectModel.Project.Project project, bool includeCatalog, FileInfo filename) => false;
        public bool BackupDatabase(FileInfo filename) => false;
        public bool BackupDatabase() => false;
    }
}
