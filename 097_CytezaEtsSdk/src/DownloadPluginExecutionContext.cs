/*
 * Limits a plugin's execution context to a single Device, which is the context object. The IsValid
 * checks accept only that device's project and its manufacturer or compatible manufacturers. The
 * Validate methods throw UnauthorizedAccessException for any other device or address, and for
 * operations that are blocked outright. Group communication and write access while a device is
 * locked have empty bodies, so those checks always pass.
 */
namespace Cyteza.Ets.Sdk
{
    using Cyteza.Ets.ObjectModel;
    using Cyteza.Ets.ObjectModel.Product;
    using Cyteza.Ets.ObjectModel.Project;
    using System;
    using System.Linq;

    internal class DownloadPluginExecutionContext : ExecutionContext
    {
        internal DownloadPluginExecutionContext(Cyteza.Ets.ObjectModel.DomObject contextObject) : base(contextObject, null)
        {
        }

        /// <summary>
        /// The cast relies on the context object being a Device, which is what IsValidContextObject
        /// accepts.
        /// </summary>
        private Device ContextDevice
        {
            get
            {
                return (Device) base.ContextObject;
            }
        }

        public override bool IsValidManufacturer(Manufacturer manufacturer)
        {
            // The manufacturer sits two Parent steps above the device's product. It accepts an
            // exact match or any member of its CompatibilityGroup, and the Where/FirstOrDefault
            // chain acts as an equality membership test.
            Manufacturer parent = this.ContextDevice.Product.Parent.Parent;
            return ((parent == manufacturer) || (parent.CompatibilityGroup.Where<Manufacturer>(manuf => manuf == manufacturer).FirstOrDefault<Manufacturer>() != null));
        }

        public override bool IsValidProject(Cyteza.Ets.ObjectModel.Project.Project project)
        {
            return (this.ContextDevice.ParentProject == project);
        }

        protected override bool IsValidContextObject(Cyteza.Ets.ObjectModel.DomObject contextObject)
        {
            return (contextObject is Device);
        }

        public override void ValidateDeviceManagementAvailable(Device device)
        {
            // Reference comparison: only the context device itself passes.
            if (device != base.ContextObject)
            {
                throw new UnauthorizedAccessException();
            }
        }

        public override void ValidateDeviceManagementAvailable(ushort individualAddress)
        {
            // Any individual address other than the context device's own is rejected.
            if (((Device) base.ContextObject).IndividualAddress != individualAddress)
            {
                throw new UnauthorizedAccessException();
            }
        }

        public override void ValidateDeviceManagementWriteAccess(Device device)
        {
            if (device != base.ContextObject)
            {
                throw new UnauthorizedAccessException();
            }
        }

        public override void ValidateDeviceManagementWriteAccess(ushort individualAddress)
        {
            if (((Device) base.ContextObject).IndividualAddress != individualAddress)
            {
                throw new UnauthorizedAccessException();
            }
        }

        public override void ValidateDownloadFlagWriteAccess(CommunicationObjectInstanceReference comObjectInstanceRef)
        {
            // Blocked unconditionally, whatever the argument.
            throw new UnauthorizedAccessException();
        }

        public override void ValidateExportProjectAndBackupDb()
        {
            throw new UnauthorizedAccessException();
        }

        /// <summary>
        /// Empty body, so group communication is allowed.
        /// </summary>
        public override void ValidateGroupCommunicationAvailable()
        {
        }

        public override void ValidateAsyncGroupCommunicationAvailable()
        {
            throw new UnauthorizedAccessException();
        }

        public override void ValidateNetworkManagementAvailable(Line line)
        {
            throw new UnauthorizedAccessException();
        }

        public override void ValidateWriteAccess(Cyteza.Ets.ObjectModel.DomObject objectToBeValidated)
        {
            throw new UnauthorizedAccessException();
        }

        /// <summary>
        /// Empty body: no restriction applies in this context.
        /// </summary>
        public override void ValidateWriteAccessWhileDeviceIsLocked(Device device, Cyteza.Ets.ObjectModel.DomObject objectToBeValidated)
        {
        }
    }
}
