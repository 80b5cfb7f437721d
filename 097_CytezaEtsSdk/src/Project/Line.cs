using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.Common.Types.Exceptions;
using Cyteza.Ets.Common.Types.Strategies;
using Cyteza.Ets.ObjectModel.Operations;
using Cyteza.Ets.ObjectModel.Operations.DeviceOperations;
using Cyteza.Ets.ObjectModel.Operations.LineOperations;
using Cyteza.Ets.ObjectModel.Operations.Strategies;
using Cyteza.Ets.ObjectModel.Project;
// ReSharper disable RedundantAssignment

namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    /// Line
    /// </summary>
    public sealed class Line : ProjectRelatedObject
    {
        #region private fields

        // section collections
        private RefDeviceCollection _devices;
        private AdditionalGroupAddressCollection _additionalGroupAddresses;
        #endregion

        #region static fields

        // ResourceManager -> used to access the resources file
        private static readonly ResourceManager s_resources = new ResourceManager(typeof(Line));

        #endregion

        #region construction
        internal Line(ObjectModel.Project.Line line, DomCollection parentCollection)
            : base(line, parentCollection.ParentInternal, parentCollection)
        {
        }
        #endregion

        #region properties

        /// <summary>
        /// The logical group address of the line. This is its intrinsic address, and, therefore, is not subject to 3-level, 2-level or free grouping.
        /// </summary>
        public UInt16 Address
        {
            get
            {
                return TypedDeagleObject.Address;
            }
            set
            {
                Root.ValidateWriteAccess(this);
                using (var undoGuard = new PropertyChangeUndoSupport("Address", this, Address, value))
                {
                    TypedDeagleObject.Address = value;
                    undoGuard.Commit();
                }
            }
        }


        /// <summary>
        /// Gets the symbolic group address of the line.
        /// </summary>
        public string AddressString
        {
            get
            {
                return TypedDeagleObject.AddressString;
            }
        }

        /// <summary>
        /// Gets the additional group address collection.
        /// </summary>
        public AdditionalGroupAddressCollection AdditionalGroupAddresses
        {
            get
            {
                if (_additionalGroupAddresses == null)
                {
                    _additionalGroupAddresses = new AdditionalGroupAddressCollection(TypedDeagleObject.AdditionalGroupAddresses, this, null);
                }
                return _additionalGroupAddresses;
            }
        }

        /// <summary>
        /// The area this line is placed in.
        /// The same value is returned by <see cref="Parent"/>.
        /// </summary>
        public Area Area
        {
            get
            {
                return Parent;
            }
        }

        /// <summary>
        /// An optional comment (used in ETS3 or later).
        /// </summary>
        public String Comment
        {
            get
            {
                return TypedDeagleObject.Comment;
            }
            set
            {
                Root.ValidateWriteAccess(this);
                using (var undoGuard = new PropertyChangeUndoSupport("Comment", this, Comment, value))
                {
                    TypedDeagleObject.Comment = value;
                    undoGuard.Commit();
                }
            }
        }

        /// <summary>
        /// An optional description (used in ETS3 or later).
        /// </summary>
        public string Description
        {
            get
            {
                return TypedDeagleObject.Description;
            }
            set
            {
                Root.ValidateWriteAccess(this);
                using (var undoGuard = new PropertyChangeUndoSupport("Description", this, Description, value))
                {
                    TypedDeagleObject.Description = value;
                    undoGuard.Commit();
                }
            }
        }

        /// <summary>
        /// The collection of references to devices.
        /// </summary>
        public RefDeviceCollection Devices
        {
            get
            {
                if (_devices == null)
                {
                    _devices = new RefDeviceCollection(TypedDeagleObject.Devices, this, Parent.Parent.AllDevices);
                }
                return _devices;
            }
        }

        /// <summary>
        ///  Sets or gets the value of the line's domain address (for communication over backbone).
        /// </summary>
        public UInt64 DomainAddress
        {
            get
            {
                return TypedDeagleObject.DomainAddress;
            }
            set
            {
                Root.ValidateWriteAccess(this);
                using (var undoGuard = new PropertyChangeUndoSupport("DomainAddress", this, DomainAddress, value))
                {
                    TypedDeagleObject.DomainAddress = value;
                    undoGuard.Commit();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the line's domain address will be exported to external tools.
        /// </summary>
        public Boolean DomainAddressIsChecked
        {
            get
            {
                return TypedDeagleObject.DomainAddressIsChecked;
            }
            set
            {
                Root.ValidateWriteAccess(this);
                using (var undoGuard = new PropertyChangeUndoSupport("DomainAddressIsChecked", this, DomainAddressIsChecked, value))
                {
                    TypedDeagleObject.DomainAddressIsChecked = value;
                    undoGuard.Commit();
                }
            }
        }

        /// <summary>
        /// Gets the maximum length of the Name property.
        /// </summary>
        public static int MaxNameLength => (int)ObjectModel.Project.Line.MaxNameLength;

        /// <summary>
        /// Optional completion status.
        /// </summary>
        public CompletionStatus CompletionStatus
        {
            get
            {
                return TypedDeagleObject.CompletionStatus;
            }
            set
            {
                Root.ValidateWriteAccess(this);
                using (var undoGuard = new PropertyChangeUndoSupport("CompletionStatus", this, CompletionStatus, value))
                {
                    TypedDeagleObject.CompletionStatus = value;
                    undoGuard.Commit();
                }
            }
        }

        /// <summary>
        /// Gets or sets the line's multicast TTL (limits the number of routers the multicast telegram will pass through).
        /// </summary>
        public UInt16 MulticastTtl
        {
            get
            {
                return TypedDeagleObject.MulticastTtl;
            }
            set
            {
                Root.ValidateWriteAccess(this);
                using (var undoGuard = new PropertyChangeUndoSupport("MulticastTtl", this, MulticastTtl, value))
                {
                    TypedDeagleObject.MulticastTtl = value;
                    undoGuard.Commit();
                }
            }
        }

        public override string ToString()
        {
            return TypedDeagleObject.ToString();
        }

        /// <summary>
        /// Gets/sets the multicast address used for sending broadcast telegrams.
        /// For CYTEZA it is a fix value: 224.0.23.12, for EIBnet/IP it can be set by end-user. 
        /// Only IP-Lines supports changing RoutingMulticastAddress. This property throw an exception if called on any other lines too.
        /// </summary>
        public CytezaMulticastAddress RoutingMulticastAddress
        {
            get
            {
                return new CytezaMulticastAddress(TypedDeagleObject.RoutingMulticastAddress);
            }
            set
            {
                Root.ValidateWriteAccess(this);
                if (MediumType.Name != "IP")
                {
                    throw new NotSupportedException(string.Format(s_resources.GetString("RoutingMulticastAddressSetForNonIpLine"), MediumType.Name));
                }
                using (var undoGuard = new PropertyChangeUndoSupport("RoutingMulticastAddress", this, RoutingMulticastAddress, value))
                {
                    TypedDeagleObject.RoutingMulticastAddress = value.MulticastAddress;
                    undoGuard.Commit();
                }
            }
        }

        /// <summary>
        /// Medium type of this line.
        /// </summary>
        public MasterData.MediumType MediumType
        {
            get { return Root.CytezaMasterData.MediumTypes[TypedDeagleObject.MediumType.Name.ToString()]; }
        }

        /// <summary>
        /// Changes the medium type of an existing line. Data might be lost in connection with defined parameters, because
        /// not all properties are available in both media types.
        /// At first every defined parameter is fixed and none having a P-flag. Then the device is put into the line with the 
        /// new medium type if the device can handle it.
        /// </summary>
        /// <param name="newMediumType">New medium type.</param>
        /// <exception cref="ValidationResultException">If validation is failed.</exception>
        public void ChangeMediumType(MasterData.MediumType newMediumType)
        {
            if (newMediumType != MediumType)
            {
                var operation = new ChangeMediumTypeOfLineOperation(DeagleObject as ObjectModel.Project.Line, newMediumType.DeagleObject as ObjectModel.MasterData.MediumType);
                var validationResult = (LineOperationValidationResult)operation.Validate();
                if (!validationResult.Succeeded)
                {
                    throw new ValidationResultException(this.GetType(), "ChangeMediumTypeValidationFailed", validationResult);
                }

                operation.Execute();
            }
        }

        /// <summary>
        /// The area containing this line.
        /// </summary>
        public Area Parent
        {
            get
            {
                return (Area)ParentInternal;
            }
        }

        /// <summary>
        /// The <see cref="LineCollection"/> containing this line.
        /// </summary>
        public LineCollection ParentCollection
        {
            get
            {
                return (LineCollection)ParentCollectionInternal;
            }
        }

        /// <summary>
        /// Maximum length of name property is <see cref="MaxNameLength"/>.
        /// </summary>
        public String Name
        {
            get
            {
                return TypedDeagleObject.Name;
            }
            set
            {
                Root.ValidateWriteAccess(this);
                using (var undoGuard = new PropertyChangeUndoSupport("Name", this, Name, value))
                {
                    TypedDeagleObject.Name = value;
                    undoGuard.Commit();
                }
            }
        }

        /// <summary>
        /// Link a sequence of native ets devices to our line and allocate physical addresses for the devices
        /// </summary>
        /// <param name="devices"></param>
        /// <param name="addressAllocationsFallback"></param>
        /// <param name="startAddressOrOffset"></param>
        /// <exception cref="ValidationResultException">If validation is failed.</exception>
        public void Link(IEnumerable<Device> devices, AddressAllocations addressAllocationsFallback, ushort startAddressOrOffset = 0)
        {
            if (devices == null)
            {
                throw new ArgumentNullException("devices");
            }

            IAddressStrategy addressStrategy = AddressStrategy.CreateStrategy(this, ParentProject.GroupAddressStyle, addressAllocationsFallback, startAddressOrOffset);
            MoveDevicesOperation moveOperation = new MoveDevicesOperation(ConvertSdkToDeagleList(devices), TypedDeagleObject, addressStrategy);
            DeviceOperationValidationResult validationResult = (DeviceOperationValidationResult)moveOperation.Validate();

            if (validationResult.Succeeded)
            {
                moveOperation.Execute();
            }
            else
            {
                throw new ValidationResultException(typeof(Device), "LinkDeviceValidationFailed", validationResult);
            }
        }

        /// <summary>
        /// Link a sequence of native ets devices to our line using physical addresses already set on the devices
        /// </summary>
        /// <param name="devices"></param>
        /// <exception cref="ValidationResultException">If validation is failed.</exception>
        public void Link(IEnumerable<Device> devices)
        {
            if (devices == null)
            {
                throw new ArgumentNullException("devices");
            }

            MoveDevicesOperation moveOperation = new MoveDevicesOperation(ConvertSdkToDeagleList(devices), TypedDeagleObject, null);
            DeviceOperationValidationResult validationResult = (DeviceOperationValidationResult)moveOperation.Validate();

            if (validationResult.Succeeded)
            {
                moveOperation.Execute();
            }
            else
            {
                throw new ValidationResultException(typeof(Device), "LinkDeviceValidationFailed", validationResult);
            }
        }
        #endregion

        #region private helpers

        private IList<ObjectModel.Project.Device> ConvertSdkToDeagleList(IEnumerable<Device> sdkObjectList)
        {
            return new List<ObjectModel.Project.Device>(sdkObjectList.Select(p => p.TypedDeagleObject));
        }
        #endregion

        #region internal properties

        internal ObjectModel.Project.Line TypedDeagleObject
        {
            get
            {
                return (ObjectModel.Project.Line)DeagleObject;
            }
        }

        #endregion
    }
}
