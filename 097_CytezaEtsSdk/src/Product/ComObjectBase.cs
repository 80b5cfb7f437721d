#pragma warning disable 1591

namespace Cyteza.Ets.Sdk.Product
{
	using System.Collections.Generic;

    using Cyteza.Ets.Common.Types.Enumerations;
    using Cyteza.Ets.Sdk.MasterData;



    /// <summary>
    /// This class represents a ComObjectBase DomObject
    /// </summary>
    public abstract class ComObjectBase : DomObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComObjectBase" /> class.
        /// </summary>
        /// <param name="deagleObject">The Dom object that is wrapped by the new ComObjectBase instance</param>
        /// <param name="parentCollection">>The DomCollection the new ComObjectBase object belongs to</param>
        internal ComObjectBase(ObjectModel.Product.CommunicationObjectBase deagleObject, DomCollection parentCollection)
            : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }
        
        /// <summary>
        /// Gets the communication object name. 
        /// </summary>
        /// <value>
        /// The communication object name. 
        /// </value>
        public virtual string Name
        {
            get { return this.TypedDeagleObject.Name; }
        }
		
        /// <summary>
        /// Gets the communication object display text. 
        /// </summary>
        /// <value>
        /// The communication object display text. 
        /// </value>
        public virtual string Text
        {
            get { return this.TypedDeagleObject.Text; }
        }
		
        /// <summary>
        /// Gets the communication object function text. 
        /// </summary>
        /// <value>
        /// The communication object function text. 
        /// </value>
        public virtual string FunctionText
        {
            get { return this.TypedDeagleObject.FunctionText; }
        }
		
        /// <summary>
        /// Gets the communication object priority. 
        /// </summary>
        /// <value>
        /// The communication object priority. 
        /// </value>
        public virtual Priority Priority
        {
            get { return this.TypedDeagleObject.Priority; }
        }
		
        /// <summary>
        /// Gets the communcation object size. 
        /// </summary>
        /// <value>
        /// The communcation object size. 
        /// </value>
        public virtual ObjectSize ObjectSize
        {
            get { return this.TypedDeagleObject.ObjectSize; }
        }
		
        /// <summary>
        /// Gets the communication object read flag. 
        /// </summary>
        /// <value>
        /// The communication object read flag. 
        /// </value>
        public virtual bool ReadFlag
        {
            get { return this.TypedDeagleObject.ReadFlag; }
        }
		
        /// <summary>
        /// Gets the communication object write flag. 
        /// </summary>
        /// <value>
        /// The communication object write flag. 
        /// </value>
        public virtual bool WriteFlag
        {
            get { return this.TypedDeagleObject.WriteFlag; }
        }
		
        /// <summary>
        /// Gets the communication object communicate flag. 
        /// </summary>
        /// <value>
        /// The communication object communicate flag. 
        /// </value>
        public virtual bool CommunicationFlag
        {
            get { return this.TypedDeagleObject.CommunicationFlag; }
        }
		
        /// <summary>
        /// Gets the communication object transmit flag. 
        /// </summary>
        /// <value>
        /// The communication object transmit flag. 
        /// </value>
        public virtual bool TransmitFlag
        {
            get { return this.TypedDeagleObject.TransmitFlag; }
        }
		
        /// <summary>
        /// Gets the communication object update flag. 
        /// </summary>
        /// <value>
        /// The communication object update flag. 
        /// </value>
        public virtual bool UpdateFlag
        {
            get { return this.TypedDeagleObject.UpdateFlag; }
        }
		
        /// <summary>
        /// Gets the communication object read on init flag. In additon to the standard read flag. 
        /// </summary>
        /// <value>
        /// The communication object read on init flag. In additon to the standard read flag. 
        /// </value>
        public virtual bool ReadOnInitFlag
        {
            get { return this.TypedDeagleObject.ReadOnInitFlag; }
        }
		
        /// <summary>
        /// Gets an IEnumerable collection of DatapointType DomObjects, where the property's parent is this ComObjectBase DomObject 
        /// </summary>
        /// <value>
        /// An IEnumerable collection of DatapointType DomObjects, where the property's parent is this ComObjectBase DomObject 
        /// </value>
        public virtual IEnumerable<DomObject> DatapointType
        {
            get
            {
                IList<DomObject> dpTypes = new List<DomObject>();
                foreach (var dpType in TypedDeagleObject.DatapointType)
                {
                    if (dpType is ObjectModel.MasterData.DatapointSubtype)
                    {
                        var dpSub = dpType as ObjectModel.MasterData.DatapointSubtype;
                        Sdk.MasterData.DatapointType dpSubDefType = (Sdk.MasterData.DatapointType)this.Root.CytezaMasterData.DatapointTypes[dpSub.Parent];
                        dpTypes.Add((DomObject)dpSubDefType.DatapointSubtypes[dpSub]);
                        continue;
                    }

                    dpTypes.Add(new Cyteza.Ets.Sdk.MasterData.DatapointType(dpType as ObjectModel.MasterData.DatapointType, this.Root.CytezaMasterData.DatapointTypes));
                }

                return dpTypes;
            }
        }

        private ObjectModel.Product.CommunicationObjectBase TypedDeagleObject { get { return (Cyteza.Ets.ObjectModel.Product.CommunicationObjectBase)this.DeagleObject; } }
    }
}
#pragma warning restore 1591
