/*
 * Gives code that reads product information for an application program the narrowest rights.
 * Manufacturer checks compare against the program's manufacturer, and no project, write, device
 * management or network management is allowed. Synchronous group communication is the one action
 * allowed; every other Validate method throws UnauthorizedAccessException.
 */
using System;
using Cyteza.Ets.Common.Types.Exceptions;
using Cyteza.Ets.Naming;
using Cyteza.Ets.ObjectModel.Operations;
using Cyteza.Ets.ObjectModel.Product;
using Cyteza.Ets.ObjectModel.Project;
using ApplicationProgram = Cyteza.Ets.ObjectModel.Product.ApplicationProgram;

namespace Cyteza.Ets.Sdk
{
    internal class DeviceInfoExecutionContext : ExecutionContext
    {
        /// <summary>
        /// The base constructor still rejects null; the parameter type already ensures a non-null
        /// object is an ApplicationProgram.
        /// </summary>
        public DeviceInfoExecutionContext(ApplicationProgram contextObject)
            : base(contextObject, null)
        {
        }

        protected override bool IsValidContextObject(ObjectModel.DomObject contextObject)
        {
            return contextObject is ApplicationProgram;
        }

        /// <summary>
        /// Valid when it is the program's own manufacturer or its Id is found in that
        /// manufacturer's CompatibilityGroup; unlike the device contexts, membership is checked by
        /// Id.
        /// </summary>
        public override bool IsValidManufacturer(Manufacturer manufacturer)
        {
            return TypedContextObject.Manufacturer == manufacturer ||
                   TypedContextObject.Manufacturer.CompatibilityGroup.Has(manufacturer.Id);
        }

        /// <summary>
        /// No project is ever valid, so project-scoped calls are refused.
        /// </summary>
        public override bool IsValidProject(ObjectModel.Project.Project project)
        {
            return false;
        }

        public override void ValidateWriteAccess(ObjectModel.DomObject objectToBeValidated)
        {
            throw new System.UnauthorizedAccessException();
        }

        public override void ValidateDownloadFlagWriteAccess(CommunicationObjectInstanceReference comObjectInstanceRef)
        {
            throw new System.UnauthorizedAccessException();
        }

        public override void ValidateDeviceManagementAvailable(Device device)
        {
            throw new System.UnauthorizedAccessException();
        }

        public override void ValidateNetworkManagementAvailable(Line line)
        {
            throw new System.UnauthorizedAccessException();
        }

        public override void ValidateDeviceManagementWriteAccess(Device device)
        {
            throw new System.UnauthorizedAccessException();
        }

        public override void ValidateGroupCommunicationAvailable()
        {
            // No exception possible
        }

        public override void ValidateAsyncGroupCommunicationAvailable()
        {
            throw new System.UnauthorizedAccessException();
        }

        public override void ValidateDeviceManagementWriteAccess(UInt16 individualAddress)
        {
            throw new System.UnauthorizedAccessException();
        }

        public override void ValidateDeviceManagementAvailable(UInt16 individualAddress)
        {
            throw new System.UnauthorizedAccessException();
        }

        public override void ValidateExportProjectAndBackupDb()
        {
            throw new System.UnauthorizedAccessException();
        }

        /// <summary>
        /// ValidateWriteAccess always throws here, so this method always ends in
        /// UnauthorizedAccessException and never reaches the lock check.
        /// </summary>
        public override void ValidateWriteAccessWhileDeviceIsLocked(Device device, ObjectModel.DomObject objectToBeValidated)
        {
            ValidateWriteAccess(objectToBeValidated);

            if (device.LockedForEditing)
            {
                throw new DeviceLockedForEditingException(typeof(Device), "DeviceLockedForEditing", device.DescriptiveText);
            }
        }

        /// <summary>
        /// The cast cannot fail because the base constructor accepted only an ApplicationProgram.
        /// </summary>
        private ApplicationProgram TypedContextObject
        {
            get { return (ApplicationProgram)ContextObject; }
        }
    }
}
