using System;
using Cyteza.Ets.Sdk.MasterData;
using Cyteza.Ets.Common.Types;
using Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.Common.Types.Exceptions;
using Cyteza.Ets.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using DeagleImpl = Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Operations;
using Cyteza.Ets.ObjectModel.Project;
using Cyteza.Ets.ObjectModel.Operations.GroupAddressOperations;
using Cyteza.Ets.Common;

namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    /// Implementation of SDK type GroupAddress.
    /// </summary>
    public sealed class GroupAddress : ProjectRelatedObject
    {
        private RefConnectorCollection _connectors; // created lazy
        private Cyteza.Ets.Sdk.MasterData.RefDatapointTypeCollection _datapointType; // created lazy
       
        // constructor is not to be documented

        /// <exclude/>
        internal GroupAddress(Cyteza.Ets.ObjectModel.Project.GroupAddress deagleObject, DomCollection parentCollection)
            : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }

        // properties

        /// <summary>
        /// The name of the group address.
        /// </summary>
        /// <category>Read/Write</category>
        /// <remarks>
        /// null is allowed
        /// </remarks>
        public string Name
        {
            get
            {
                return TypedDeagleObject.Name;
            }
            set
            {
                Root.ValidateWriteAccess(this);
                using (PropertyChangeUndoSupport pcus = new PropertyChangeUndoSupport("Name", this, this.Name, value))
                {
                    this.TypedDeagleObject.Name = value;
                    pcus.Commit();
                }
            }
        }

        /// <summary>
        /// The address of the group address.
        /// </summary>
        /// <category>Read/Write</category>
        public UInt16 Address
        {
            get
            {
                return TypedDeagleObject.Address;
            }
            set
            {
                Root.ValidateWriteAccess(this);
                using (PropertyChangeUndoSupport pcus = new PropertyChangeUndoSupport("Address", this, this.Address, value))
                {
                    this.TypedDeagleObject.Address = value;
                    pcus.Commit();
                }
            }
        }

        /// <summary>
        /// Whether the groupaddress is used for central communication or not (e.g. alarming, scene communication). [ETS4.2]
        /// </summary>
        /// <category>Read/Write</category>
        public bool Central
        {
            get
            {
                return TypedDeagleObject.Central;
            }
            set
            {
                Root.ValidateWriteAccess(this);
                using (PropertyChangeUndoSupport pcus = new PropertyChangeUndoSupport("Central", this, this.Central, value))
                {
                    this.TypedDeagleObject.Central = value;
                    pcus.Commit();
                }
            }
        }

        /// <summary>
        /// Any comment entered by the user. [ETS4.2]
        /// </summary>
        /// <category>Read/Write</category>
        /// <remarks>
        /// null is allowed.
        /// </remarks>
        public string Comment
        {
            get
            {
                return TypedDeagleObject.Comment;
            }
            set
            {
                Root.ValidateWriteAccess(this);
                using (PropertyChangeUndoSupport pcus = new PropertyChangeUndoSupport("Comment", this, this.Comment, value))
                {
                    this.TypedDeagleObject.Comment = value;
                    pcus.Commit();
                }
            }
        }

        /// <summary>
        /// Gets the collection of Connectors. 
        /// </summary>
        /// <category>Read Only Associations</category>
        public RefConnectorCollection Connectors
        {
            get
            {
                if (_connectors == null)
                {
                    _connectors = new RefConnectorCollection(TypedDeagleObject.Connectors, this, this.ParentInstallation.AllDevices);
                }
                return _connectors;
            }
        }

        /// <summary>
        /// Gets the collection of references to DatapointTypes.
        /// </summary>
        /// <category>Read Only Associations</category>
        public Cyteza.Ets.Sdk.MasterData.RefDatapointTypeCollection DatapointType
        {
            get
            {
                if (_datapointType == null)
                {
                    _datapointType = new RefGroupAddressDatapointTypeCollection(TypedDeagleObject.DatapointType, this, Root.CytezaMasterData.DatapointTypes);
                }
                return _datapointType;
            }
        }

        /// <summary>
        /// The description of the group address.
        /// </summary>
        /// <category>Read/Write</category>
        /// <remarks>
        /// null is allowed.
        /// </remarks>
        public string Description
        {
            get
            {
                return TypedDeagleObject.Description;
            }
            set
            {
                Root.ValidateWriteAccess(this);
                using (PropertyChangeUndoSupport pcus = new PropertyChangeUndoSupport("Description", this, this.Description, value))
                {
                    this.TypedDeagleObject.Description = value;
                    pcus.Commit();
                }
            }
        }

        /// <summary>
        /// Value indicating whether communication with this group address is allowed on the device's behalf.
        /// </summary>
        /// <category>Read/Write</category>
        public bool Global
        {
            get
            {
                return TypedDeagleObject.Global;
            }
            set
            {
                Root.ValidateWriteAccess(this);
                using (PropertyChangeUndoSupport pcus = new PropertyChangeUndoSupport("Global", this, this.Global, value))
                {
                    this.TypedDeagleObject.Global = value;
                    pcus.Commit();
                }
            }
        }

        /// <summary>
        /// Gets the parent GroupRange.
        /// </summary>
        /// <category>Object Model</category>
        public GroupRange GroupRange
        {
            get { return (GroupRange)this.ParentInternal; }
        }

        /// <summary>
        /// Read only property indicating whether this group address is connected at least once.
        /// </summary>
        /// <category>Read Only</category>
        public bool IsConnected
        {
            get
            {
                return TypedDeagleObject.IsConnected;
            }
        }

        /// <summary>
        /// Gets the parent GroupRange.
        /// </summary>
        /// <category>Object Model</category>
        public GroupRange Parent
        {
            get { return (GroupRange)this.ParentInternal; }
        }

        /// <summary>
        /// Gets the parent collection.
        /// </summary>
        /// <category>Object Model</category>
        public GroupAddressCollection ParentCollection
        {
            get { return (GroupAddressCollection)this.ParentCollectionInternal; }
        }

        /// <summary>
        /// The subgroup address of the group address (without main group), e.g. x/y for 2-level styleor x/y/z for 3-level style
        /// </summary>
        /// <category>Read Only</category>
        public UInt16 SubGroupAddress
        {
            get
            {
                switch (ParentInstallation.Parent.GroupAddressStyle)
                {
                    case GroupAddressStyle.TwoLevel:
                        return new GroupAddressValue(TypedDeagleObject.Address).TwoLevelSubGroupAddress;
                    case GroupAddressStyle.ThreeLevel:
                        return new GroupAddressValue(TypedDeagleObject.Address).ThreeLevelSubGroupAddress;
                    case GroupAddressStyle.Free:
                        return TypedDeagleObject.Address;
                    default:
                        throw new NotSupportedException(
                            string.Format("GroupAddressStyle {0} is not supported",
                                          ParentInstallation.Parent.GroupAddressStyle));
                }
            }
        }

        /// <summary>
        /// Value indicating whether the communication with this group address is unfiltered or not.
        /// </summary>
        /// <category>Read/Write</category>
        public bool Unfiltered
        {
            get
            {
                return TypedDeagleObject.Unfiltered;
            }
            set
            {
                Root.ValidateWriteAccess(this);
                using (PropertyChangeUndoSupport pcus = new PropertyChangeUndoSupport("Unfiltered", this, this.Unfiltered, value))
                {
                    this.TypedDeagleObject.Unfiltered = value;
                    pcus.Commit();
                }
            }
        }

        /// <summary>
        /// The address of the group address as a GroupAddressValue.
        /// </summary>
        /// <category>Read/Write</category>
        public GroupAddressValue AddressValue
        {
            get
            {
                return new GroupAddressValue((UInt16)this.TypedDeagleObject.Address);
            }
            set
            {
                Root.ValidateWriteAccess(this);
                using (PropertyChangeUndoSupport pcus = new PropertyChangeUndoSupport("AddressValue", this, this.AddressValue, value))
                {
                    TypedDeagleObject.Address = value.Address;
                    pcus.Commit();
                }
            }
        }

        /// <summary>
        /// Gets the maximum allowed length of a <see cref="Name"/>.
        /// </summary>
        public static uint MaxNameLength
        {
            get { return Cyteza.Ets.ObjectModel.Project.GroupAddress.MaxNameLength; }
        }

        /// <summary>
        /// Calculates the size of this group address in bits using the group address style of the installation running the conversion
        /// </summary>
        /// <returns>
        /// The ObjectSize as enum if the group address is connected, null if there are currently no connections.
        /// </returns>
        public ObjectSize? ObjectSize
        {
            get
            {
                return TypedDeagleObject.ObjectSize;
            }
        }

        /// <summary>
        /// This method links this group address to the references communication object instances.
        /// Links will be established using the smallest possible transformer.
        /// </summary>
        /// <param name="comObjectInstanceRefs">Object instance references to communication objects of the same device</param>
        /// <remarks>
        /// If you want to establish any other kind of link modify the returned connector instead.
        /// </remarks>
        /// <returns>
        /// Connectors linking these communication object instances
        /// </returns>
        /// <exception cref="ValidationResultException">
        /// ValidationResultException is thrown if the validation of linking this group address failed. The attached validation result gives information about why validation failed.
        /// </exception>
        public IEnumerable<Connector> Link(IEnumerable<ComObjectInstanceRef> comObjectInstanceRefs)
        {
            //Create list of group addresses for the link operation, currently we allow only one group address per link
            IList<DeagleImpl.Project.GroupAddress> groupAddresses = new List<DeagleImpl.Project.GroupAddress>();
            groupAddresses.Add(DeagleObject as DeagleImpl.Project.GroupAddress);

            // prepare linking operation
            LinkGroupAddressesOperation linkGroupAddressOperation = new LinkGroupAddressesOperation(groupAddresses, ConvertSdkToDeagleList(comObjectInstanceRefs));

            // validate linking operation
            LinkGroupAddressesValidationResult validationResult = (LinkGroupAddressesValidationResult)linkGroupAddressOperation.Validate();
            if (validationResult.Succeeded)
            {
                IEnumerable<Cyteza.Ets.ObjectModel.Project.Connector> deagleConnectorList = linkGroupAddressOperation.ExecuteReturnCreated().OfType<DeagleImpl.Project.Connector>();

                return deagleConnectorList.Select(newConnector => Connectors.Where(conn => conn.DeagleObject == newConnector).First());
            }
            else
            {
                throw new ValidationResultException(typeof(Cyteza.Ets.Sdk.Project.GroupAddress), "LinkGroupAddressValidationFailed", validationResult);
            }
        }

        /// <summary>
        /// This method links this group address to the references communication object instance.
        /// Links will be established using the smallest possible transformer.
        /// </summary>
        /// <param name="comObjectInstanceRef">Object instance reference to a communication object</param>
        /// <returns>
        /// Connector linking this communication object instance
        /// </returns>
        /// <exception cref="ValidationResultException">
        /// ValidationResultException is thrown if the validation of linking this group address failed. The attached validation result gives information about why validation failed.
        /// </exception>
        public Connector Link(ComObjectInstanceRef comObjectInstanceRef)
        {
            //Create list of group addresses for the link operation, currently we allow only one group address per link
            IList<DeagleImpl.Project.GroupAddress> groupAddresses = new List<DeagleImpl.Project.GroupAddress>();
            groupAddresses.Add(DeagleObject as DeagleImpl.Project.GroupAddress);

            // prepare linking operation
            LinkGroupAddressesOperation linkGroupAddressOperation = new LinkGroupAddressesOperation(groupAddresses, new List<DeagleImpl.Project.CommunicationObjectInstanceReference>(){comObjectInstanceRef.TypedDeagleObject});

            // validate linking operation
            LinkGroupAddressesValidationResult validationResult = (LinkGroupAddressesValidationResult)linkGroupAddressOperation.Validate();
            if (validationResult.Succeeded)
            {
                DeagleImpl.Project.Connector newConnector = (DeagleImpl.Project.Connector)(linkGroupAddressOperation.ExecuteReturnCreated()[0]);

                return Connectors.Where(conn => conn.DeagleObject == newConnector).First();
            }
            else
            {
                throw new ValidationResultException(typeof(Cyteza.Ets.Sdk.Project.GroupAddress), "LinkGroupAddressValidationFailed", validationResult);
            }
        }

        /// <summary>
        /// This method unlinks this group address from the references communication object instances.
        /// If the links cannot be removed an exception will be thrown.
        /// </summary>
        /// <param name="comObjectInstanceRefs">Object instance references to communication objects of the same device</param>
        /// <exception cref="ValidationResultException">
        /// ValidationResultException is thrown if the validation of unlinking group address from the corresponding communication objects failed.
        /// The attached validation result gives information about why validation failed.
        /// </exception>
        public void Unlink(IEnumerable<ComObjectInstanceRef> comObjectInstanceRefs)
        {
            // prepare unlink operation
            UnlinkGroupAddressOperation unlinkGroupAddressOperation = new UnlinkGroupAddressOperation(ConvertSdkToDeagleList(comObjectInstanceRefs), TypedDeagleObject);

            // validate unlink operation
            GroupAddressOperationValidationResult validationResult = (GroupAddressOperationValidationResult)unlinkGroupAddressOperation.Validate();
            if (validationResult.Succeeded)
            {
                unlinkGroupAddressOperation.Execute();
            }
            else
            {
                throw new ValidationResultException(typeof(Cyteza.Ets.Sdk.Project.GroupAddress), "UnlinkGroupAddressValidationFailed", validationResult);
            }
        }

        /// <summary>
        /// This method unlinks this group address from the references communication object instance.
        /// If the link cannot be removed an exception will be thrown.
        /// </summary>
        /// <param name="comObjectInstanceRef">Object instance reference to a communication object</param>
        /// <exception cref="ValidationResultException">
        /// ValidationResultException is thrown if the validation of unlinking group address from the corresponding communication object failed.
        /// The attached validation result gives information about why validation failed.
        /// </exception>
        public void Unlink(ComObjectInstanceRef comObjectInstanceRef)
        {
            // prepare unlink operation
            UnlinkGroupAddressOperation unlinkGroupAddressOperation = new UnlinkGroupAddressOperation(new List<DeagleImpl.Project.CommunicationObjectInstanceReference>(){comObjectInstanceRef.TypedDeagleObject}, TypedDeagleObject);

            // validate unlink operation
            GroupAddressOperationValidationResult validationResult = (GroupAddressOperationValidationResult)unlinkGroupAddressOperation.Validate();
            if (validationResult.Succeeded)
            {
                unlinkGroupAddressOperation.Execute();
            }
            else
            {
                throw new ValidationResultException(typeof(Cyteza.Ets.Sdk.Project.GroupAddress), "UnlinkGroupAddressValidationFailed", validationResult);
            }
        }

        private IList<DeagleImpl.Project.CommunicationObjectInstanceReference> ConvertSdkToDeagleList(IEnumerable<ComObjectInstanceRef> sdkObjectList)
        {
            IList<DeagleImpl.Project.CommunicationObjectInstanceReference> deagleObjectRefs = new List<DeagleImpl.Project.CommunicationObjectInstanceReference>();
            foreach (ComObjectInstanceRef sdkObject in sdkObjectList)
            {
                deagleObjectRefs.Add(sdkObject.TypedDeagleObject);
            }

            return deagleObjectRefs;
        }

        internal Cyteza.Ets.ObjectModel.Project.GroupAddress TypedDeagleObject
        {
            get { return (Cyteza.Ets.ObjectModel.Project.GroupAddress)DeagleObject; }
        }
    }
}
