/*
 * Defines the permission checks that caller-supplied code runs under, each bound to one context
 * object, and the variant used for project add-ins. The base constructor rejects a null context
 * object, or one of the wrong type according to the subclass's IsValidContextObject, and then
 * keeps the object and the host contract for the life of the context. Callers use the Is...
 * methods for a yes/no answer. They call a Validate... method before an action; it returns
 * silently when the action is allowed and throws when it is not. The add-in variant is scoped to
 * one project and grants most actions as long as the target belongs to that project.
 */
using System;
using Cyteza.Ets.Naming;
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Operations;
using Cyteza.Ets.ObjectModel.Product;
using Cyteza.Ets.ObjectModel.Project;
using EtsProductApplicationProgram = Cyteza.Ets.ObjectModel.Product.ApplicationProgram;

namespace Cyteza.Ets.Sdk
{
    abstract class ExecutionContext
    {
        readonly ObjectModel.DomObject _contextObject;
        readonly IHostContext _hostContextContract;

        /// <summary>
        /// IsValidContextObject is a virtual call made from the base constructor, so an override
        /// runs before the derived constructor body and must judge only its argument, never derived
        /// fields.
        /// </summary>
        protected ExecutionContext(ObjectModel.DomObject contextObject, object hostContextContract)
        {
            if (contextObject == null)
            {
                throw new ArgumentNullException("contextObject");
            }

            if (!IsValidContextObject(contextObject))
            {
                throw new ArgumentException(String.Format("An object of type '{0}' is not valid for ExceutionContext '{1}'", contextObject.GetType(), GetType()), "contextObject");
            }

            _contextObject = contextObject;
            // A null contract is accepted here and stored as null; a non-null object that is not
            // an IHostContext makes the cast throw InvalidCastException.
            _hostContextContract = (IHostContext)hostContextContract;
        }

        protected abstract bool IsValidContextObject(ObjectModel.DomObject contextObject);

        /// <summary>
        /// Gets the host context, to be passed to the deagle runtime.
        /// </summary>
        public IHostContext HostContextContract
        {
            get
            {
                return _hostContextContract;
            }
        }

        public ObjectModel.DomObject ContextObject
        {
            get
            {
                return _contextObject;
            }
        }

        /// <summary>
        /// The Is... members answer without throwing; the Validate... members return when the
        /// action is allowed and throw, in the shown subclasses UnauthorizedAccessException, when
        /// it is not.
        /// </summary>
        public abstract bool IsValidManufacturer(Manufacturer manufacturer);
        public abstract bool IsValidProject(ObjectModel.Project.Project project);
        public abstract void ValidateWriteAccess(ObjectModel.DomObject objectToBeValidated);
        public abstract void ValidateDownloadFlagWriteAccess(
            CommunicationObjectInstanceReference comObjectInstanceRef);
        public abstract void ValidateDeviceManagementAvailable(Device device);
        public abstract void ValidateNetworkManagementAvailable(Line line);
        public abstract void ValidateDeviceManagementWriteAccess(Device device);
        public abstract void ValidateGroupCommunicationAvailable();
        public abstract void ValidateAsyncGroupCommunicationAvailable();
        public abstract void ValidateDeviceManagementWriteAccess(UInt16 individualAddress);
        public abstract void ValidateDeviceManagementAvailable(UInt16 individualAddress);
        public abstract void ValidateExportProjectAndBackupDb();
        public abstract void ValidateWriteAccessWhileDeviceIsLocked(Device device, ObjectModel.DomObject objectToBeValidated);

        /// <summary>
        /// Null means the context has no persistent add-in data object; only the add-in context
        /// returns a value here.
        /// </summary>
        internal virtual string AddinDataId
        {
            get
            {
                // By default, there is no persistent data object
                return null;
            }
        }
    }

    /// <summary>
    /// Execution context of an Hawk add-in that is executed in a project.
    /// </summary>
    partial class AddinExecutionContext : ExecutionContext
    {
        /// <summary>
        /// Never null or empty once the constructor has finished.
        /// </summary>
        readonly string _addinDataId;
        internal AddinExecutionContext(ObjectModel.Project.Project contextObject, object hostContextContract, string addinDataId)
            : base(contextObject, hostContextContract)
        {
            // The base constructor has already run, so a null project is reported as contextObject
            // before these two arguments are looked at.
            if (hostContextContract == null)
            {
                throw new ArgumentNullException("hostContextContract");
            }

            if (String.IsNullOrEmpty(addinDataId))
            {
                throw new ArgumentNullException("addinDataId");
            }

            _addinDataId = addinDataId;
        }

        internal override string AddinDataId
        {
            get
            {
                return _addinDataId;
            }
        }

        /// <summary>
        /// FOR_TESTS_ONLY_METHOD
        /// </summary>
        internal AddinExecutionContext(ObjectModel.Project.Project contextObject, string addinDataId) : base(contextObject, null)
        {
            if (String.IsNullOrEmpty(addinDataId))
            {
                throw new ArgumentNullException("addinDataId");
            }

            _addinDataId = addinDataId;
            Logger logger = new Logger("Cyteza.Ets.Sdk.AddinExecutionContext");
            logger.Warn("No host callback specified. This is only valid in unit tests!");
        }

        public ObjectModel.Project.Project ContextProject
        {
            get
            {
                return (ObjectModel.Project.Project)ContextObject;
            }
        }

        protected override bool IsValidContextObject(ObjectModel.DomObject contextObject)
        {
            return contextObject is ObjectModel.Project.Project;
        }

        /// <summary>
        /// Every manufacturer is accepted in an add-in context.
        /// </summary>
        public override bool IsValidManufacturer(Manufacturer manufacturer)
        {
            return true;
        }

        /// <summary>
        /// Reference comparison: only the very project instance the context was created with
        /// counts, and any other project is refused.
        /// </summary>
        public override bool IsValidProject(ObjectModel.Project.Project project)
        {
            return project == ContextObject;
        }

        public override void ValidateDownloadFlagWriteAccess(CommunicationObjectInstanceReference comObjectInstanceRef)
        {
        }

        /// <summary>
        /// The device, line and device-write checks all come down to whether the target's
        /// ParentProject is the context project; a target from another project throws
        /// UnauthorizedAccessException.
        /// </summary>
        public override void ValidateDeviceManagementAvailable(Device device)
        {
            if (device.ParentProject != ContextObject)
            {
                throw new System.UnauthorizedAccessException();
            }
        }

        public override void ValidateNetworkManagementAvailable(Line line)
        {
            if (line.ParentProject != ContextObject)
            {
                throw new System.UnauthorizedAccessException();
            }
        }

        public override void ValidateDeviceManagementWriteAccess(Device device)
        {
            if (device.ParentProject != ContextObject)
            {
                throw new System.UnauthorizedAccessException();
            }
        }

        public override void ValidateGroupCommunicationAvailable()
        {
        }

        public override void ValidateAsyncGroupCommunicationAvailable()
        {
        }

        /// <summary>
        /// The address-only overloads, like group communication and export, perform no check and
        /// always return.
        /// </summary>
        public override void ValidateDeviceManagementWriteAccess(UInt16 individualAddress)
        {
        }

        public override void ValidateDeviceManagementAvailable(UInt16 individualAddress)
        {
        }

        public override void ValidateExportProjectAndBackupDb()
        {
        }

        /// <summary>
        /// Write access is checked first, so an object outside the allowed scope raises
        /// UnauthorizedAccessException even when the device is also locked; only an allowed write
        /// on a locked device raises DeviceLockedForEditingException.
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
