using Cyteza.Ets.ObjectModel.MasterData;

namespace Cyteza.Ets.Sdk.MasterData
{
    /// <summary>
    /// Describes an object, which is contained in a application program,
    /// e.g. group objects or parameters. This is a type description, and not the
    /// actual object instance.
    /// </summary>
    public sealed class InterfaceObjectType : DomObject
    {
        internal InterfaceObjectType(ObjectModel.MasterData.InterfaceObjectType deagleObject, DomCollectionBase parentCollection)
            : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }

        /// <summary>
        /// Name of the type
        /// </summary>
        public string Name
        {
            get { return TypedDeagleObject.Name; }
        }

        /// <summary>
        /// Number of the type (not to confuse with the instance number, which identifies the concrete object!)
        /// </summary>
        public uint Number
        {
            get { return TypedDeagleObject.Number; }
        }

        /// <summary>
        /// Text of the type
        /// </summary>
        public string Text
        {
            get { return TypedDeagleObject.Text; }
        }

        internal ObjectModel.MasterData.InterfaceObjectType TypedDeagleObject
        {
            get { return (ObjectModel.MasterData.InterfaceObjectType) DeagleObject; }
        }

        /// <summary>
        /// Returns the master data in which this object is contained.
        /// </summary>
        public new CytezaMasterData Parent
        {
            get { return (CytezaMasterData)ParentInternal; }
        }

        /// <summary>
        /// Returns the collection this element is contained in.
        /// </summary>
        public new InterfaceObjectTypeCollection ParentCollection
        {
            get { return (InterfaceObjectTypeCollection)ParentCollectionInternal; }
        }
    }
}
