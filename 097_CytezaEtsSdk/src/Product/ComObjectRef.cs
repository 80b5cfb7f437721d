#pragma warning disable 1591

namespace Cyteza.Ets.Sdk.Product
{
	using System.Collections.Generic;

    using Cyteza.Ets.Common.Types.Enumerations;
    using Cyteza.Ets.ObjectModel.Product;
    using Cyteza.Ets.Sdk.MasterData;
    using Cyteza.Ets.Sdk.Product;



    /// <summary>
    /// This class represents a ComObjectRef DomObject
    /// </summary>
    public sealed class ComObjectRef : DomObject
    {
        /// <summary>
        /// Internal variable, used as backend of the 'ComObject' DomObject Property
        /// </summary>
        private ComObject _comObject;

        /// <summary>
        /// Initializes a new instance of the <see cref="ComObjectRef" /> class.
        /// </summary>
        /// <param name="deagleObject">The Dom object that is wrapped by the new ComObjectRef instance</param>
        /// <param name="parentCollection">>The ComObjectRefCollection the new ComObjectRef object belongs to</param>
        internal ComObjectRef(Cyteza.Ets.ObjectModel.Product.CommunicationObjectReference deagleObject, DomCollection parentCollection)
            : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }
        
        /// <summary>
        /// Gets the division of the function, a COMOBJECT usually has more than one instance of COMOBJECTREF. In the end, the instance that has COMMUNICATIONFLAG set to TRUE is taken to generate EIS_INSTs. 
        /// </summary>
        /// <value>
        /// The division of the function, a COMOBJECT usually has more than one instance of COMOBJECTREF. In the end, the instance that has COMMUNICATIONFLAG set to TRUE is taken to generate EIS_INSTs. 
        /// </value>
        public bool CommunicationFlag
        {
            get { return TypedDeagleObject.CommunicationFlag; }
        }
		
        /// <summary>
        /// Gets the pointer to a particular COMOBJECT instance (COMOBJECTREF). 
        /// </summary>
        /// <value>
        /// The pointer to a particular COMOBJECT instance (COMOBJECTREF). 
        /// </value>
        public ComObject ComObject
        {
            get
            {
                if (this._comObject == null)
                {
                    this._comObject =
                        (ComObject)this.Parent.ComObjects[this.TypedDeagleObject.CommunicationObject];
                }

                return this._comObject;
            }
        }
		
        /// <summary>
        /// Gets an IEnumerable collection of DatapointType DomObjects, where the property's parent is this ComObjectRef DomObject 
        /// </summary>
        /// <value>
        /// An IEnumerable collection of DatapointType DomObjects, where the property's parent is this ComObjectRef DomObject 
        /// </value>
        public IEnumerable<DomObject> DatapointType
        {
            get
            {
                IList<DomObject> dpTypes = new List<DomObject>();
                foreach (ObjectModel.DomObject dpType in TypedDeagleObject.DatapointType)
                {
                    if (dpType is ObjectModel.MasterData.DatapointType)
                    {
                        dpTypes.Add(this.Root.CytezaMasterData.DatapointTypes[dpType]);
                        continue;
                    }

                    if (dpType is ObjectModel.MasterData.DatapointSubtype)
                    {
                        var dpSub = dpType as ObjectModel.MasterData.DatapointSubtype;
                        ObjectModel.MasterData.DatapointType dpSubType = dpSub.Parent;
                        Sdk.MasterData.DatapointType dpSubDefType = (Sdk.MasterData.DatapointType)this.Root.CytezaMasterData.DatapointTypes[dpSubType];
                        dpTypes.Add((DomObject)dpSubDefType.DatapointSubtypes[dpType]);
                        continue;
                    }

                    throw new System.ArgumentException(string.Format("The given domObject '{0}' cannot be added to the Datapoint list", dpType));
                }

                return dpTypes;
            }
        }
		
        /// <summary>
        /// Gets the user text, e.g. switch on/off light. 
        /// </summary>
        /// <value>
        /// The user text, e.g. switch on/off light. 
        /// </value>
        public string FunctionText
        {
            get { return TypedDeagleObject.FunctionText; }
        }
		
        /// <summary>
        /// Gets the communication object name, e.g. EisSwitchOutput. 
        /// </summary>
        /// <value>
        /// The communication object name, e.g. EisSwitchOutput. 
        /// </value>
        public string Name
        {
            get { return TypedDeagleObject.Name; }
        }
		
        /// <summary>
        /// Gets the communication object size. 
        /// </summary>
        /// <value>
        /// The communication object size. 
        /// </value>
        public ObjectSize ObjectSize
        {
            get { return TypedDeagleObject.ObjectSize; }
        }

        /// <summary>
        /// Gets the DomObject which is the parent of the given DomObject. 
        /// </summary>
        /// <value>
        /// The DomObject parent of the given DomObject. 
        /// </value>
        public ApplicationProgram Parent
        {
            get { return (ApplicationProgram)this.ParentInternal; }
        }
        
        /// <summary>
        /// Gets the DomObjectCollection to which the given DomObject belongs to. 
        /// </summary>
        /// <value>
        /// The DomObjectCollection the given DomObject belongs to. 
        /// </value>
        public ComObjectRefCollection ParentCollection
        {
            get { return (ComObjectRefCollection)this.ParentCollectionInternal; }
        }
		
        /// <summary>
        /// Gets the priority of the communication object incl. the used protocol. 
        /// </summary>
        /// <value>
        /// The priority of the communication object incl. the used protocol. 
        /// </value>
        public Priority Priority
        {
            get { return TypedDeagleObject.Priority; }
        }
		
        /// <summary>
        /// Gets determines the readability of a communication object. 
        /// </summary>
        /// <value>
        /// Determines the readability of a communication object. 
        /// </value>
        public bool ReadFlag
        {
            get { return TypedDeagleObject.ReadFlag; }
        }
		
        /// <summary>
        /// Gets read at startup. 
        /// </summary>
        /// <value>
        /// Read at startup. 
        /// </value>
        public bool ReadOnInitFlag
        {
            get { return TypedDeagleObject.ReadOnInitFlag; }
        }
		
        /// <summary>
        /// Gets a tag indicating a PriorityCategory that will be mapped by the ETS5 priority enhancement feature to a corresponding EisPriority. 
        /// </summary>
        /// <value>
        /// A tag indicating a PriorityCategory that will be mapped by the ETS5 priority enhancement feature to a corresponding EisPriority. 
        /// </value>
        public string Tag
        {
            get { return TypedDeagleObject.Tag; }
        }
		
        /// <summary>
        /// Gets the label to be used. 
        /// </summary>
        /// <value>
        /// The label to be used. 
        /// </value>
        public string Text
        {
            get { return TypedDeagleObject.Text; }
        }
		
        /// <summary>
        /// Gets sending of communication objects. 
        /// </summary>
        /// <value>
        /// Sending of communication objects. 
        /// </value>
        public bool TransmitFlag
        {
            get { return TypedDeagleObject.TransmitFlag; }
        }
		
        /// <summary>
        /// Gets determines the update behavior of a communication object. The flag will be set, if a RESPONSE telegram updates the object. 
        /// </summary>
        /// <value>
        /// Determines the update behavior of a communication object. The flag will be set, if a RESPONSE telegram updates the object. 
        /// </value>
        public bool UpdateFlag
        {
            get { return TypedDeagleObject.UpdateFlag; }
        }
		
        /// <summary>
        /// Gets determines the writability of a communication object. 
        /// </summary>
        /// <value>
        /// Determines the writability of a communication object. 
        /// </value>
        public bool WriteFlag
        {
            get { return TypedDeagleObject.WriteFlag; }
        }
		
        /// <summary>
        /// Gets the typed dom object. 
        /// </summary>
        /// <value>The wrapped object as a CommunicationObjectReference</value>
        internal Cyteza.Ets.ObjectModel.Product.CommunicationObjectReference TypedDeagleObject { get { return (Cyteza.Ets.ObjectModel.Product.CommunicationObjectReference)this.DeagleObject; } }
    }
}
#pragma warning restore 1591
