/*
 * Limits a device data handler to the single device it was created for. The device arrives as the
 * context object. Manufacturer checks accept the device's own manufacturer and its compatibility
 * group, and the project check accepts only the device's project. Write access reaches only the
 * device and the objects directly under it. Every device, network, group communication and export
 * action is refused with UnauthorizedAccessException.
 */
using System;
using System.Linq;
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Operations;
using Cyteza.Ets.ObjectModel.Product;
using Cyteza.Ets.ObjectModel.Project;
using UnauthorizedAccessException = System.UnauthorizedAccessException;

namespace Cyteza.Ets.Sdk
{
    internal class DataHandlerExecutionContext : ExecutionContext
    {
        /// <summary>
        /// No host contract is passed; construction fails with ArgumentException unless the object
        /// is a Device.
        /// </summary>
        public DataHandlerExecutionContext(ObjectModel.DomObject contextObject) : base(contextObject, null)
        {
        }

        protected override bool IsValidContextObject(ObjectModel.DomObject contextObject)
        {
            if (contextObject is Device) return true;
            return false;
        }

        private Device ContextDevice
        {
            get
            {
                return (Device)ContextObject;
            }
        }

        /// <summary>
        /// The manufacturer is reached as Product.Parent.Parent of the context device; the given
        /// one is valid when it equals that manufacturer or an entry of its CompatibilityGroup,
        /// compared with ==.
        /// </summary>
        public override bool IsValidManufacturer(Manufacturer manufacturer)
        {
            Manufacturer contextManufacturer = ContextDevice.Product.Parent.Parent;

            if (contextManufacturer == manufacturer
                || contextManufacturer.CompatibilityGroup.Where(manuf => manuf == manufacturer).FirstOrDefault() != null)
            {
                return true;
            }

            return false;
        }

        public override bool IsValidProject(ObjectModel.Project.Project project)
        {
            return ContextDevice.ParentProject == project;
        }

        /// <summary>
        /// Allowed are the context device itself; a parameter instance reference, communication
        /// object instance reference or binary data whose direct parent is the device; and a
        /// connector whose parent's parent is the device. Anything else, including objects that are
        /// not project related, throws UnauthorizedAccessException.
        /// </summary>
        public override void ValidateWriteAccess(ObjectModel.DomObject objectToBeValidated)
        {
            if (objectToBeValidated is ProjectRelatedDomObject)
            {
                ProjectRelatedDomObject projectRelatedObject = (ProjectRelatedDomObject)objectToBeValidated;

                if ((projectRelatedObject is Device && projectRelatedObject == ContextObject)
                    || (projectRelatedObject is ParameterInstanceReference && ((ParameterInstanceReference)projectRelatedObject).ParentInternal == ContextObject)
                    || (projectRelatedObject is CommunicationObjectInstanceReference && ((CommunicationObjectInstanceReference)projectRelatedObject).ParentInternal == ContextObject)
                    || (projectRelatedObject is DeviceBinaryData && ((DeviceBinaryData)projectRelatedObject).ParentInternal == ContextObject)
                    || (projectRelatedObject is Connector && ((Connector)projectRelatedObject).ParentInternal.ParentInternal == ContextObject))
                {
                    return;
                }
            }

            throw new UnauthorizedAccessException();
        }

        /// <summary>
        /// From here on every permission is refused unconditionally.
        /// </summary>
        public override void ValidateDownloadFlagWriteAccess(CommunicationObjectInstanceReference comObjectInstanceRef)
        {
            throw new UnauthorizedAccessException();
        }

        public override void ValidateDeviceManagementAvailable(Device device)
        {
            throw new UnauthorizedAccessException();
        }

        public override void ValidateNetworkManagementAvailable(Line line)
        {
            throw new UnauthorizedAccessException();
        }

        public override void ValidateDeviceManagementWriteAccess(Device device)
        {
            throw new UnauthorizedAccessException();
        }

        public override void ValidateGroupCommunicationAvailable()
        {
            throw new UnauthorizedAccessException();
        }

        public override void ValidateAsyncGroupCommunicationAvailable()
        {
            throw new UnauthorizedAccessException();
        }

        public override void ValidateDeviceManagementWriteAccess(UInt16 individualAddress)
        {
            throw new UnauthorizedAccessException();
        }

        public override void ValidateDeviceManagementAvailable(UInt16 individualAddress)
        {
            throw new UnauthorizedAccessException();
        }

        public override void ValidateExportProjectAndBackupDb()
        {
            throw new UnauthorizedAccessException();
        }

        /// <summary>
        /// ValidateWriteAccess runs first, so the lock check is reached only for objects the
        /// handler may write; a permitted write on a locked device throws
        /// DeviceLockedForEditingException.
        /// </summary>
        public override void ValidateWriteAccessWhileDeviceIsLocked(Device device, ObjectModel.DomObject objectToBeValidated)
        {
            ValidateWriteAccess(objectToBeValidated);

            if (device.LockedForEditing)
            {
                throw new Common.Types.Exceptions.DeviceLockedForEditingException(typeof(Device), "DeviceLockedForEditing", device.DescriptiveText);
            }
        }
    }
}
