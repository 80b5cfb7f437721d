/*
 * Read-only SDK wrapper for a master-data property data type: Name, Number, Size and ReadSize pass
 * through from the wrapped object, and Parent and ParentCollection are casts of the base class's
 * internal references.
 */
namespace Cyteza.Ets.Sdk.MasterData
{
    public sealed class PropertyDataType : DomObject
    {
        /// <summary>
        /// InterfaceObjectProperty.PropertyDataType finds instances of this class by comparing
        /// their DeagleObject with ==, so the object passed here is what that lookup matches
        /// against.
        /// </summary>
        internal PropertyDataType(Cyteza.Ets.ObjectModel.MasterData.PropertyDataType deagleObject, DomCollectionBase parentCollection) : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }

        public string Name
        {
            get
            {
                return this.TypedDeagleObject.Name;
            }
        }

        public uint Number
        {
            get
            {
                return this.TypedDeagleObject.Number;
            }
        }

        public uint Size
        {
            get
            {
                return this.TypedDeagleObject.Size;
            }
        }

        public uint ReadSize
        {
            get
            {
                return this.TypedDeagleObject.ReadSize;
            }
        }

        public CytezaMasterData Parent
        {
            get
            {
                return (CytezaMasterData) this.ParentInternal;
            }
        }

        public PropertyDataTypeCollection ParentCollection
        {
            get
            {
                return (PropertyDataTypeCollection) this.ParentCollectionInternal;
            }
        }

        internal Cyteza.Ets.ObjectModel.MasterData.PropertyDataType TypedDeagleObject
        {
            get
            {
                return (Cyteza.Ets.ObjectModel.MasterData.PropertyDataType) base.DeagleObject;
            }
        }
    }
}
