/*
 * Internal interface listing the operations a host supplies: device download and unload, device
 * reset and info reads, cancelling pending operations, project export, database backup, and
 * navigation to project elements or a device's parameter dialog. QueryFalconConnection has three
 * overloads, taking a device, a line or a 16-bit individual address, and each returns an untyped
 * object.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Cyteza.Ets.ObjectModel.Project;
using Cyteza.Ets.Hawk.TypeDefinitions;

namespace Cyteza.Ets.Sdk
{
    internal interface IHostContext
    {
        void StartDownload(Device device, LoadDeviceOptions downloadType, bool loadIaBySerNo);
        void StartUnload(Device device, bool fullUnload);
        void CancelPendingOperations();
        void ResetDevice(Device device);
        object QueryFalconConnection(Device device);
        object QueryFalconConnection(Line line);
        object QueryFalconConnection(UInt16 individualAddress);
        void ReadDeviceInfo(Device device, bool includeGroupCommunication);
        bool ExportProject(ObjectModel.Project.Project project, bool includeCatalog, FileInfo filename);
        bool BackupDatabase(FileInfo filename);
        /// <summary>
        /// This overload takes no target file, unlike the one above it.
        /// </summary>
        bool BackupDatabase();

        #region data visulization (from the DemoPlugIn)

        void NavigateToDevice(Device device);
        void NavigateToComObjectInstanceRef(CommunicationObjectInstanceReference communicationObjectInstanceReference);
        /// <summary>
        /// The attribute only silences a naming analysis rule for this parameter and has no runtime
        /// effect.
        /// </summary>
        void NavigateToGroupRange([SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Range", Justification = "Avoid API break")] GroupRange groupRange);
        void NavigateToGroupAddress(GroupAddress groupAddress);
        void NavigateToBuildingPart(BuildingPart buildingPart);
        void NavigateToTrade(Trade trade);
        void NavigateToLine(Line line);
        void NavigateToArea(Area area);

        #endregion

        #region parameter dialog support

        void NavigateToParameterDialog(Device device);

        #endregion
    }
}
