/*
 * Sets the rights of a device plugin opened on one device. Besides the device and the objects
 * directly under it, the plugin may write project-structure objects anywhere in the project:
 * building parts, group ranges, group addresses, trades and connectors, and collections of them.
 * Device management is limited to the context device, whether named by object or by individual
 * address. Network management, async group communication, download flags and export are refused.
 * Unlike the other contexts, a locked device does not block the plugin's writes.
 */
using System;
using System.Linq;
using Cyteza.Ets.Common.Types.Exceptions;
using Cyteza.Ets.Naming;
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Operations;
using Cyteza.Ets.ObjectModel.Product;
using Cyteza.Ets.ObjectModel.Project;
using Cyteza.Ets.ObjectModel.Project.GroupRanges;
using EtsProductApplicationProgram = Cyteza.Ets.ObjectModel.Product.ApplicationProgram;

namespace Cyteza.Ets.Sdk
{
    internal class DevicePluginExecutionContext : ExecutionContext
    {
        internal DevicePluginExecutionContext(ObjectModel.DomObject contextObject)
            : base(contextObject, null)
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
        /// Same rule as for data handlers: the given manufacturer must equal, by ==, the
        /// manufacturer two levels above the device's product or an entry of its
        /// CompatibilityGroup.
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

        public override void ValidateWriteAccess(ObjectModel.DomObject objectToBeValidated)
        {
            // The list is rebuilt on every call; matching is by exact runtime type, so a subclass
            // of a listed type does not match.
            Type[] projectStructureTypes = new Type[]
                                               {
                                                   typeof(BuildingPart), typeof(GroupRange),
                                                   typeof(FreeGroupRange), typeof(ThreeLevelMainGroup),
                                                   typeof(ThreeLevelMiddleGroup), typeof(TwoLevelMainGroup),
                                                   typeof(GroupAddress), typeof(Trade), typeof(Connector)
                                               };

            // A collection is allowed when its runtime type has exactly one generic argument and
            // that argument is a listed type; e.g. a collection typed on GroupAddress passes,
            // while a non-generic collection yields zero arguments and falls through.
            if (objectToBeValidated is ReadOnlyDomCollection)
            {
                Type[] interfaces = objectToBeValidated.GetType().GetGenericArguments();
                if (interfaces.Length == 1)
                {
                    Type collectionObjectType = interfaces[0];
                    if (Array.Exists(projectStructureTypes, type => type == collectionObjectType))
                        return;
                }
            }

            // A single object of a listed type is allowed wherever it sits in the project; any
            // other object must pass the same device-ownership rules as in the data handler.
            if (objectToBeValidated is ProjectRelatedDomObject)
            {
                ProjectRelatedDomObject projectRelatedObject = (ProjectRelatedDomObject)objectToBeValidated;
                if (Array.Exists(projectStructureTypes, type => type == projectRelatedObject.GetType()))
                {
                    return;
                }

                if ((projectRelatedObject is Device && projectRelatedObject == ContextObject)
                    || (projectRelatedObject is ParameterInstanceReference && ((ObjectModel.DomObject)projectRelatedObject).ParentInternal == ContextObject)
                    || (projectRelatedObject is CommunicationObjectInstanceReference && ((ObjectModel.DomObject)projectRelatedObject).ParentInternal == ContextObject)
                    || (projectRelatedObject is DeviceBinaryData && ((ObjectModel.DomObject)projectRelatedObject).ParentInternal == ContextObject)
                    || (projectRelatedObject is Connector && ((Connector)projectRelatedObject).ParentInternal.ParentInternal == ContextObject))
                {
                    return;
                }
            }

            // Reached by everything else, including collections of other types and objects that
            // are not project related.
            throw new System.UnauthorizedAccessException();
        }

        public override void ValidateDownloadFlagWriteAccess(CommunicationObjectInstanceReference comObjectInstanceRef)
        {
            throw new System.UnauthorizedAccessException();
        }

        /// <summary>
        /// Only the context device itself may be managed or written; any other device throws
        /// UnauthorizedAccessException.
        /// </summary>
        public override void ValidateDeviceManagementAvailable(Device device)
        {
            if (device != ContextObject)
            {
                throw new System.UnauthorizedAccessException();
            }
        }

        public override void ValidateNetworkManagementAvailable(Line line)
        {
            throw new System.UnauthorizedAccessException();
        }

        public override void ValidateDeviceManagementWriteAccess(Device device)
        {
            if (device != ContextObject)
            {
                throw new System.UnauthorizedAccessException();
            }
        }

        public override void ValidateGroupCommunicationAvailable()
        {
            // No exception possible
        }

        public override void ValidateAsyncGroupCommunicationAvailable()
        {
            throw new System.UnauthorizedAccessException();
        }

        /// <summary>
        /// The address overloads accept only the individual address of the context device; e.g.
        /// with the device at 4353, a request for 4353 passes and one for 4354 throws.
        /// </summary>
        public override void ValidateDeviceManagementWriteAccess(UInt16 individualAddress)
        {
            if (!(((Device)ContextObject).IndividualAddress.Equals(individualAddress)))
            {
                throw new System.UnauthorizedAccessException();
            }
        }

        public override void ValidateDeviceManagementAvailable(UInt16 individualAddress)
        {
            if (!(((Device)ContextObject).IndividualAddress.Equals(individualAddress)))
            {
                throw new System.UnauthorizedAccessException();
            }
        }

        public override void ValidateExportProjectAndBackupDb()
        {
            throw new System.UnauthorizedAccessException();
        }

        /// <summary>
        /// Only write access is checked; LockedForEditing is never consulted, so a plugin may write
        /// to a locked device.
        /// </summary>
        public override void ValidateWriteAccessWhileDeviceIsLocked(Device device, ObjectModel.DomObject objectToBeValidated)
        {
            ValidateWriteAccess(objectToBeValidated);
        }
    }
}
