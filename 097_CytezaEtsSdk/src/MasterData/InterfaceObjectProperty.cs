/*
 * Exposes a master-data interface object property as an SDK DomObject. Simple values come straight
 * from the wrapped object. InterfaceObjectType and PropertyDataType are resolved to SDK wrappers
 * by searching the parent CytezaMasterData collections and are cached in fields once found.
 */
namespace Cyteza.Ets.Sdk.MasterData
{
    using Cyteza.Ets.ObjectModel.MasterData;
    using System;
    using System.Linq;

    public sealed class InterfaceObjectProperty : DomObject
    {
        /// <summary>
        /// Lazy caches that stay null until a lookup finds a matching wrapper.
        /// </summary>
        private InterfaceObjectType _interfaceObjectType;
        private PropertyDataType _propertyDataType;

        /// <summary>
        /// The parent is taken from the collection's ParentInternal, so an item and its collection
        /// share one parent.
        /// </summary>
        internal InterfaceObjectProperty(Cyteza.Ets.ObjectModel.MasterData.InterfaceObjectProperty deagleObject, DomCollectionBase parentCollection) : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }

        public bool Array
        {
            get
            {
                return this.TypedDeagleObject.IsArray;
            }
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

        public CytezaMasterData Parent
        {
            get
            {
                return (CytezaMasterData) this.ParentInternal;
            }
        }

        public InterfaceObjectPropertyCollection ParentCollection
        {
            get
            {
                return (InterfaceObjectPropertyCollection) this.ParentCollectionInternal;
            }
        }

        public InterfaceObjectType InterfaceObjectType
        {
            get
            {
                // While the cache is null, the search runs again on every read, including when
                // nothing matches and FirstOrDefault returns null; if the wrapped object has no
                // InterfaceObjectType, the search is skipped and null is returned.
                if ((this._interfaceObjectType == null) && (this.TypedDeagleObject.InterfaceObjectType != null))
                {
                    // This is a linear scan: the first wrapper whose DeagleObject is == to the
                    // wrapped object's InterfaceObjectType wins.
                    this._interfaceObjectType = this.Parent.InterfaceObjectTypes.Where<InterfaceObjectType>(iot => iot.DeagleObject == this.TypedDeagleObject.InterfaceObjectType).FirstOrDefault<InterfaceObjectType>();
                }
                return this._interfaceObjectType;
            }
        }

        public PropertyDataType PropertyDataType
        {
            get
            {
                if ((this._propertyDataType == null) && (this.TypedDeagleObject.PropertyDataType != null))
                {
                    this._propertyDataType = this.Parent.PropertyDataTypes.Where<PropertyDataType>(pdt => pdt.DeagleObject == this.TypedDeagleObject.PropertyDataType).FirstOrDefault<PropertyDataType>();
                }
                return this._propertyDataType;
            }
        }

        internal Cyteza.Ets.ObjectModel.MasterData.InterfaceObjectProperty TypedDeagleObject
        {
            get
            {
                return (Cyteza.Ets.ObjectModel.MasterData.InterfaceObjectProperty) base.DeagleObject;
            }
        }

        public string Text
        {
            get
            {
                return this.TypedDeagleObject.Text;
            }
        }
    }
}
