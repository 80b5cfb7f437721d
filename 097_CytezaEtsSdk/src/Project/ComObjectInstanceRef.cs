namespace Cyteza.Ets.Sdk.Project
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    using Cyteza.Ets.BusConnection;
    using Cyteza.Ets.Common;
    using Cyteza.Ets.Common.Types.Enumerations;
    using Cyteza.Ets.Common.Types.Exceptions;
    using Cyteza.Ets.ObjectModel;
    using Cyteza.Ets.ObjectModel.Operations;
    using Cyteza.Ets.ObjectModel.Operations.GroupAddressOperations;
    using Cyteza.Ets.Sdk.MasterData;

    /// <summary>
    /// This class provides access to the communication object instance in an ETS project.
    /// </summary>
    /// <remarks>
    /// See the definitions in the ETS documentation for more details.
    /// </remarks>
    public sealed class ComObjectInstanceRef : Sdk.DomObject
    {
        private NullableCrossReference<Cyteza.Ets.Sdk.Product.ComObjectRef> _comObjectRef;
        private ConnectorCollection _connectors;
        private Cyteza.Ets.Sdk.MasterData.RefDatapointTypeCollection _datapointTypes;

        internal ComObjectInstanceRef(Cyteza.Ets.ObjectModel.Project.CommunicationObjectInstanceReference deagleObject, DomCollection parentCollection)
            : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }

        /// <summary>
        /// Gets or sets a flag indicating the communication flag for this object.
        /// </summary>
        public bool CommunicationFlag
        {
            get
            {
                return this.TypedDeagleObject.CommunicationFlag;
            }
            set
            {
                this.Root.ValidateWriteAccess(this);
                using (PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("CommunicationFlag", this, this.CommunicationFlag, value))
                {
                    this.TypedDeagleObject.CommunicationFlag = value;
                    undo.Commit();
                }
            }
        }

        /// <summary>
        /// Gets the communication object reference for this communication object instance if the product for the parent device is not null.
        /// </summary>
        ///  <remarks>
        /// <para>May be null if the 'Product' property of the 'Parent' device is null.</para>
        /// </remarks>
        public Cyteza.Ets.Sdk.Product.ComObjectRef ComObjectRef
        {
            get
            {
                if (this._comObjectRef == null)
                {
                    if (this.Parent.Product != null)
                    {
                        Cyteza.Ets.ObjectModel.Product.ApplicationProgram parentOfCommObjectRef = this.TypedDeagleObject.CommunicationObjectReference.Parent;

                        if (this.TypedDeagleObject.Parent.Hardware2Program.ApplicationProgram == parentOfCommObjectRef)
                        {
                            this._comObjectRef = new NullableCrossReference<Cyteza.Ets.Sdk.Product.ComObjectRef>((Cyteza.Ets.Sdk.Product.ComObjectRef)this.Parent.Hardware2Program.ApplicationProgram.ComObjectRefs[this.TypedDeagleObject.CommunicationObjectReference]);
                        }
                        else if (this.TypedDeagleObject.Parent.Hardware2Program.ApplicationProgram2 == parentOfCommObjectRef)
                        {
                            this._comObjectRef = new NullableCrossReference<Cyteza.Ets.Sdk.Product.ComObjectRef>((Cyteza.Ets.Sdk.Product.ComObjectRef)this.Parent.Hardware2Program.ApplicationProgram2.ComObjectRefs[this.TypedDeagleObject.CommunicationObjectReference]);
                        }
                        else
                        {
                            // this means an unresolved refId was found for this communication object instance.
                            this._comObjectRef = new NullableCrossReference<Cyteza.Ets.Sdk.Product.ComObjectRef>(null);
                        }
                    }
                    else
                    {
                        this._comObjectRef = new NullableCrossReference<Cyteza.Ets.Sdk.Product.ComObjectRef>(null);
                    }
                }

                return this._comObjectRef.Reference;
            }
        }

        /// <summary>
        /// Gets the group communication object connectors at this group communication object instance.
        /// </summary>
        public ConnectorCollection Connectors
        {
            get
            {
                if (this._connectors == null)
                {
                    this._connectors = new ConnectorCollection(this.TypedDeagleObject.Connectors, this);
                }

                return this._connectors;
            }
        }

        /// <summary>
        /// Gets the possible or actual datapoint types for the group communication object.
        /// </summary>
        public Cyteza.Ets.Sdk.MasterData.RefDatapointTypeCollection DatapointTypes
        {
            get
            {
                if (this._datapointTypes == null)
                {
                    this._datapointTypes = new RefComObjectInstanceRefDatapointTypeCollection(this.TypedDeagleObject.DatapointTypes, this, this.Root.CytezaMasterData.DatapointTypes);
                }

                return this._datapointTypes;
            }
        }

        /// <summary>
        /// Gets or sets the description of the group communication object.
        /// </summary>
        /// <remarks>
        /// <para>This setting can be edited for any device in the project if the device is not locked.</para>
        /// </remarks>
        public string Description
        {
            get
            {
                return this.TypedDeagleObject.Description;
            }
            set
            {
                this.Root.ValidateWriteAccessWhileDeviceIsLocked(this.Parent, this);
                using (PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("Description", this, this.Description, value))
                {
                    this.TypedDeagleObject.Description = value;
                    undo.Commit();
                }
            }
        }

        /// <summary>
        /// Gets or sets the function text of the group communication object.
        /// </summary>
        /// <remarks>
        /// <para>This setting can be edited for any device in the project if the device is not locked.</para>
        /// </remarks>
        public string FunctionText
        {
            get
            {
                return this.TypedDeagleObject.FunctionText;
            }
            set
            {
                this.Root.ValidateWriteAccessWhileDeviceIsLocked(this.Parent, this);
                using (PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("FunctionText", this, this.FunctionText, value))
                {
                    this.TypedDeagleObject.FunctionText = value;
                    undo.Commit();
                }
            }
        }

        /// <summary>
        /// Gets a flag indicating if the group communication object is active, i.e. connected or can function as a single object.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return this.TypedDeagleObject.IsActive;
            }
        }

        /// <summary>
        /// Gets the number of the group communication object.
        /// </summary>
        public uint Number
        {
            get
            {
                return this.TypedDeagleObject.Number;
            }
        }

        /// <summary>
        /// Gets the object size of the group communication object.
        /// </summary>
        public ObjectSize ObjectSize
        {
            get
            {
                return this.TypedDeagleObject.ObjectSize;
            }
        }

        /// <summary>
        /// Gets the parent of the group communication object instance.
        /// </summary>
        public Device Parent
        {
            get
            {
                return (Device)this.ParentInternal;
            }
        }

        /// <summary>
        /// Gets or sets the priority of the group communication object.
        /// </summary>
        public Priority Priority
        {
            get
            {
                return this.TypedDeagleObject.Priority;
            }
            set
            {
                this.Root.ValidateWriteAccess(this);

                using (PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("Priority", this, this.Priority, value))
                {
                    this.TypedDeagleObject.Priority = value;
                    undo.Commit();
                }
            }
        }

        /// <summary>
        /// Gets or sets a flag indicating the read flag for this object.
        /// </summary>
        public bool ReadFlag
        {
            get
            {
                return this.TypedDeagleObject.ReadFlag;
            }
            set
            {
                this.Root.ValidateWriteAccess(this);

                using (PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("ReadFlag", this, this.ReadFlag, value))
                {
                    this.TypedDeagleObject.ReadFlag = value;
                    undo.Commit();
                }
            }
        }

        /// <summary>
        /// Gets or sets a flag indicating the read-on-init flag for this object.
        /// </summary>
        public bool ReadOnInitFlag
        {
            get
            {
                return this.TypedDeagleObject.ReadOnInitFlag;
            }
            set
            {
                this.Root.ValidateWriteAccess(this);

                using (PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("ReadOnInitFlag", this, this.ReadOnInitFlag, value))
                {
                    this.TypedDeagleObject.ReadOnInitFlag = value;
                    undo.Commit();
                }
            }
        }

        /// <summary>
        /// Gets the sending connector of the group communication object, or null if no connectors are defined.
        /// </summary>
        public Connector SendingConnector
        {
            get
            {
                Cyteza.Ets.ObjectModel.Project.Connector deagleSendingConnector = this.TypedDeagleObject.SendingConnector;

                if (deagleSendingConnector == null)
                {
                    return null;
                }

                return (Connector)this.Connectors[deagleSendingConnector];
            }
        }

        /// <summary>
        /// Gets or sets the text of the group communication object.
        /// </summary>
        /// <remarks>
        /// <para>This setting can be edited for any device in the project if the device is not locked.</para>
        /// </remarks>
        public string Text
        {
            get
            {
                return this.TypedDeagleObject.Text;
            }
            set
            {
                this.Root.ValidateWriteAccessWhileDeviceIsLocked(this.Parent, this);
                using (PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("Text", this, this.Text, value))
                {
                    this.TypedDeagleObject.Text = value;
                    undo.Commit();
                }
            }
        }

        /// <summary>
        /// Gets or sets a flag indicating the transmit flag for this object.
        /// </summary>
        public bool TransmitFlag
        {
            get
            {
                return this.TypedDeagleObject.TransmitFlag;
            }
            set
            {
                this.Root.ValidateWriteAccess(this);

                using (PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("TransmitFlag", this, this.TransmitFlag, value))
                {
                    this.TypedDeagleObject.TransmitFlag = value;
                    undo.Commit();
                }
            }
        }

        /// <summary>
        /// Gets or sets a flag indicating the update flag for this object.
        /// </summary>
        public bool UpdateFlag
        {
            get
            {
                return this.TypedDeagleObject.UpdateFlag;
            }
            set
            {
                this.Root.ValidateWriteAccess(this);

                using (PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("UpdateFlag", this, this.UpdateFlag, value))
                {
                    this.TypedDeagleObject.UpdateFlag = value;
                    undo.Commit();
                }
            }
        }


        /// <summary>
        /// Gets or sets a flag indicating the write flag for this object.
        /// </summary>
        public bool WriteFlag
        {
            get
            {
                return this.TypedDeagleObject.WriteFlag;
            }
            set
            {
                this.Root.ValidateWriteAccess(this);

                using (PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("WriteFlag", this, this.WriteFlag, value))
                {
                    this.TypedDeagleObject.WriteFlag = value;
                    undo.Commit();
                }
            }
        }

        /// <summary>
        /// Connect the group communication object to a number of group addresses.
        /// </summary>
        /// <param name="groupAddresses">The group addresses to which the object reference has to be connected.</param>
        public IEnumerable<Connector> Link(IEnumerable<GroupAddress> groupAddresses)
        {
            IList<Cyteza.Ets.ObjectModel.Project.CommunicationObjectInstanceReference> dommComObjectRefs = new List<Cyteza.Ets.ObjectModel.Project.CommunicationObjectInstanceReference>();
            dommComObjectRefs.Add(this.DeagleObject as Cyteza.Ets.ObjectModel.Project.CommunicationObjectInstanceReference);

            LinkGroupAddressesOperation operation = new LinkGroupAddressesOperation(this.ConvertSdkToDeagleList(groupAddresses), dommComObjectRefs, (IProgressCallback)null);
            LinkGroupAddressesValidationResult result = (LinkGroupAddressesValidationResult)operation.Validate();
            if (result.Succeeded)
            {
                IEnumerable<Cyteza.Ets.ObjectModel.Project.Connector> newConnectors = operation.ExecuteReturnCreated().OfType<Cyteza.Ets.ObjectModel.Project.Connector>();
                return newConnectors.Select((Cyteza.Ets.ObjectModel.Project.Connector newConnector) => this.Connectors.Where(conn => conn.DeagleObject == newConnector).First());
            }
            else
            {
                throw new ValidationResultException(typeof(GroupAddress), "LinkGroupAddressValidationFailed", new object[] { result });
            }
        }

        /// <summary>
        /// Connect the group communication object instance to a group address.
        /// </summary>
        /// <param name="groupAddress">The group address that will be connected to the object reference.</param>
        public Connector Link(GroupAddress groupAddress)
        {
            IList<Cyteza.Ets.ObjectModel.Project.CommunicationObjectInstanceReference> dommComObjectRefs = new List<Cyteza.Ets.ObjectModel.Project.CommunicationObjectInstanceReference>();
            dommComObjectRefs.Add(this.DeagleObject as Cyteza.Ets.ObjectModel.Project.CommunicationObjectInstanceReference);

            LinkGroupAddressesOperation operation = new LinkGroupAddressesOperation(new List<Cyteza.Ets.ObjectModel.Project.GroupAddress> { groupAddress.TypedDeagleObject }, dommComObjectRefs, (IProgressCallback)null);
            LinkGroupAddressesValidationResult result = (LinkGroupAddressesValidationResult)operation.Validate();
            if (result.Succeeded)
            {
                Cyteza.Ets.ObjectModel.Project.Connector newConnector = (Cyteza.Ets.ObjectModel.Project.Connector)operation.ExecuteReturnCreated()[0];
                return this.Connectors.Where(conn => conn.DeagleObject == newConnector).First();
            }
            else
            {
                throw new ValidationResultException(typeof(GroupAddress), "LinkGroupAddressValidationFailed", new object[] { result });
            }
        }

        /// <summary>
        /// Disconnect the group communication object from a number of group addresses.
        /// </summary>
        /// <param name="groupAddresses">The group addresses from which the object has to be disconnected.</param>
        public void Unlink(IEnumerable<GroupAddress> groupAddresses)
        {
            UnlinkGroupAddressOperation operation = new UnlinkGroupAddressOperation(this.ConvertSdkToDeagleList(groupAddresses), this.TypedDeagleObject, (IProgressCallback)null);
            GroupAddressOperationValidationResult result = (GroupAddressOperationValidationResult)operation.Validate();
            if (result.Succeeded)
            {
                operation.Execute();
            }
            else
            {
                throw new ValidationResultException(typeof(GroupAddress), "UnlinkGroupAddressValidationFailed", new object[] { result });
            }
        }

        /// <summary>
        /// Disconnects the group communication object instance from the group address.
        /// </summary>
        /// <param name="groupAddress">The group address to disconnect.</param>
        public void Unlink(GroupAddress groupAddress)
        {
            UnlinkGroupAddressOperation operation = new UnlinkGroupAddressOperation(new List<Cyteza.Ets.ObjectModel.Project.GroupAddress> { groupAddress.TypedDeagleObject }, this.TypedDeagleObject, (IProgressCallback)null);
            GroupAddressOperationValidationResult result = (GroupAddressOperationValidationResult)operation.Validate();
            if (result.Succeeded)
            {
                operation.Execute();
            }
            else
            {
                throw new ValidationResultException(typeof(GroupAddress), "UnlinkGroupAddressValidationFailed", new object[] { result });
            }
        }

        private IList<Cyteza.Ets.ObjectModel.Project.GroupAddress> ConvertSdkToDeagleList(IEnumerable<GroupAddress> sdkObjectList)
        {
            IList<Cyteza.Ets.ObjectModel.Project.GroupAddress> deagleObjectList = new List<Cyteza.Ets.ObjectModel.Project.GroupAddress>();

            foreach (GroupAddress item in sdkObjectList)
            {
                deagleObjectList.Add(item.TypedDeagleObject);
            }

            return deagleObjectList;
        }

        internal Cyteza.Ets.ObjectModel.Project.CommunicationObjectInstanceReference TypedDeagleObject
        {
            get
            {
                return (Cyteza.Ets.ObjectModel.Project.CommunicationObjectInstanceReference)this.DeagleObject;
            }
        }
    }
}
