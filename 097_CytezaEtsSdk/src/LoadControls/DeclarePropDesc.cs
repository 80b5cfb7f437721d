/*
 * Wraps an LdCtrlDeclarePropDesc element that declares a property description: property id,
 * property type, maximum element count, read and write access levels and a writable flag. The
 * target object is named either by object index or by object type plus occurrence. The two public
 * constructors repeat the shared assignments instead of chaining, and each sets only its own
 * Specified flag. PropType is converted to the XML model's type by XmlObjectModelTypeConversion on
 * the way in and back to the SDK enum on every read of PropertyType.
 */
namespace Cyteza.Ets.Sdk.LoadControls
{
    using System;
    
    using Cyteza.Ets.Common.Types.Enumerations;
    using Cyteza.Ets.Sdk.Network;
    using Cyteza.Ets.Xml.ObjectModel;
    using PropType = Cyteza.Ets.Common.Types.Enumerations.PropType;

    public sealed class DeclarePropDesc : LoadControl
    {
        /// <summary>
        /// Wraps an element that already exists; the explicit cast throws InvalidCastException if
        /// the object is not an Element.
        /// </summary>
        internal DeclarePropDesc(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
        {
        }

        /// <summary>
        /// Object-index form; because the two constructors do not chain, any change to the shared
        /// fields must be made in the object-type constructor as well.
        /// </summary>
        public DeclarePropDesc(byte objectIndex, byte propId, PropType propType, ushort maxElements, byte readAccess, byte writeAccess, bool writable)
            : base(new LdCtrlDeclarePropDesc())
        {
            TypedXmlLoadControl.ObjIdx = objectIndex;
            TypedXmlLoadControl.ObjIdxSpecified = true;
            TypedXmlLoadControl.PropId = propId;
            // PropertyType converts back with ToSdk, so a value reads back unchanged only if the
            // two mappings agree for it.
            TypedXmlLoadControl.PropType = XmlObjectModelTypeConversion.ToXmlObjectModel(propType);
            TypedXmlLoadControl.MaxElements = maxElements;
            TypedXmlLoadControl.ReadAccess = readAccess;
            TypedXmlLoadControl.WriteAccess = writeAccess;
            TypedXmlLoadControl.Writable = writable;
        }
        
        /// <summary>
        /// Object-type form; Occurrence has no flag of its own and is readable only while
        /// ObjTypeSpecified is set.
        /// </summary>
        public DeclarePropDesc(ushort objectType, byte occurrence, byte propId, PropType propType, ushort maxElements, byte readAccess, byte writeAccess, bool writable)
            : base(new LdCtrlDeclarePropDesc())
        {
            TypedXmlLoadControl.ObjType = objectType;
            TypedXmlLoadControl.ObjTypeSpecified = true;
            TypedXmlLoadControl.Occurrence = occurrence;
            TypedXmlLoadControl.PropId = propId;
            TypedXmlLoadControl.PropType = XmlObjectModelTypeConversion.ToXmlObjectModel(propType);
            TypedXmlLoadControl.MaxElements = maxElements;
            TypedXmlLoadControl.ReadAccess = readAccess;
            TypedXmlLoadControl.WriteAccess = writeAccess;
            TypedXmlLoadControl.Writable = writable;
        }
        
        /// <summary>
        /// Lets callers find out which target getters will work before reading them; a wrapped
        /// element may carry either flag.
        /// </summary>
        public bool InitializedByObjectIndex
        {
            get
            {
                return TypedXmlLoadControl.ObjIdxSpecified;
            }
        }
        
        public bool InitializedByObjectType
        {
            get
            {
                return TypedXmlLoadControl.ObjTypeSpecified;
            }
        }
    
        /// <summary>
        /// Guarded because the object-type constructor never assigns ObjIdx.
        /// </summary>
        public byte ObjectIndex
        {
            get
            {
                if (!TypedXmlLoadControl.ObjIdxSpecified)
                {
                    throw new NotSupportedException("This property is only valid if the object is initialized by object index.");
                }
                
                return TypedXmlLoadControl.ObjIdx;
            }
        }
        
        public ushort ObjectType
        {
            get
            {
                if (!TypedXmlLoadControl.ObjTypeSpecified)
                {
                    throw new NotSupportedException("This property is only valid if the object is initialized by object type and occurrence.");
                }
                
                return TypedXmlLoadControl.ObjType;
            }
        }
    
        /// <summary>
        /// Shares the ObjTypeSpecified guard because only the object-type constructor assigns
        /// Occurrence.
        /// </summary>
        public byte Occurrence
        {
            get
            {
                if (!TypedXmlLoadControl.ObjTypeSpecified)
                {
                    throw new NotSupportedException("This property is only valid if the object is initialized by object type and occurrence.");
                }
                
                return TypedXmlLoadControl.Occurrence;
            }
        }

        public byte PropertyId
        {
            get
            {
                return TypedXmlLoadControl.PropId;
            }
        }
        
        /// <summary>
        /// Converted on every read rather than cached.
        /// </summary>
        public PropType PropertyType
        {
            get
            {
                return XmlObjectModelTypeConversion.ToSdk(TypedXmlLoadControl.PropType);
            }
        }
        
        public ushort MaxElements
        {
            get
            {
                return TypedXmlLoadControl.MaxElements;
            }
        }
        
        public byte ReadAccess
        {
            get
            {
                return TypedXmlLoadControl.ReadAccess;
            }
        }
        
        public byte WriteAccess
        {
            get
            {
                return TypedXmlLoadControl.WriteAccess;
            }
        }
        
        public bool Writable
        {
            get
            {
                return TypedXmlLoadControl.Writable;
            }
        }
        
        /// <summary>
        /// Casts the base's stored element on each access; an element of another type throws
        /// InvalidCastException here.
        /// </summary>
        private LdCtrlDeclarePropDesc TypedXmlLoadControl
        {
            get
            {
                return (LdCtrlDeclarePropDesc)XmlObjectModelLoadControl;
            }
        }
    }
}
