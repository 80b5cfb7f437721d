/*
 * Wraps an LdCtrlCompareProp element describing a property comparison: property id, start element,
 * element count and inline data bytes. The target object is given either by object index or by
 * object type plus occurrence. Every public constructor chains into the private one, which creates
 * the element and sets the shared fields; the constructor's own body then sets its target fields
 * and Specified flag. The short overloads fix both start element and count at 1, and the target
 * getters throw NotSupportedException when the other form was used.
 */
namespace Cyteza.Ets.Sdk.LoadControls
{
    using System;
    
    using Cyteza.Ets.Xml.ObjectModel;

    public sealed class CompareProp : LoadControl
    {
        internal CompareProp(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
        {
        }

        /// <summary>
        /// The chained constructor runs first and creates the element, so TypedXmlLoadControl
        /// already works when the object index is set here.
        /// </summary>
        public CompareProp(byte objectIndex, byte propId, ushort startElement, ushort count, byte[] inlineData)
            : this(propId, startElement, count, inlineData)
        {
            TypedXmlLoadControl.ObjIdx = objectIndex;
            TypedXmlLoadControl.ObjIdxSpecified = true;
        }

        public CompareProp(ushort objectType, byte occurrence, byte propId, ushort startElement, ushort count, byte[] inlineData)
            : this(propId, startElement, count, inlineData)
        {
            TypedXmlLoadControl.ObjType = objectType;
            TypedXmlLoadControl.ObjTypeSpecified = true;
            TypedXmlLoadControl.Occurrence = occurrence;
        }
        
        /// <summary>
        /// Single-element shortcut: new CompareProp(type, occ, pid, data) behaves like new
        /// CompareProp(type, occ, pid, 1, 1, data).
        /// </summary>
        public CompareProp(ushort objectType, byte occurrence, byte propId, byte[] inlineData)
            : this(objectType, occurrence, propId, 1, 1, inlineData)
        {
        }
        
        /// <summary>
        /// Same shortcut for the object-index form; the literals 1, 1 can only match the
        /// five-parameter overload, so startElement and count both become 1.
        /// </summary>
        public CompareProp(byte objectIndex, byte propId, byte[] inlineData)
            : this(objectIndex, propId, 1, 1, inlineData)
        {
        }

        /// <summary>
        /// Common constructor: creates the element and fills the fields both forms share; no check
        /// ties count to the length of inlineData.
        /// </summary>
        private CompareProp(byte propId, ushort startElement, ushort count, byte[] inlineData)
            : base(new LdCtrlCompareProp())
        {
            TypedXmlLoadControl.PropId = propId;
            TypedXmlLoadControl.StartElement = startElement;
            TypedXmlLoadControl.Count = count;
            TypedXmlLoadControl.InlineData = inlineData;
        }

        /// <summary>
        /// Each public constructor sets only one flag, so for objects built here this and
        /// InitializedByObjectType never both report true.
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

        public byte ObjectIndex
        {
            get
            {
                if (!TypedXmlLoadControl.ObjIdxSpecified)
                {
                    throw new NotSupportedException("This property is only valid if the object is initialized by ObjectIndex");
                }

                return TypedXmlLoadControl.ObjIdx;
            }
        }

        /// <summary>
        /// ObjectType and Occurrence share the ObjTypeSpecified guard because only the object-type
        /// constructor assigns them.
        /// </summary>
        public ushort ObjectType
        {
            get
            {
                if (!TypedXmlLoadControl.ObjTypeSpecified)
                {
                    throw new NotSupportedException("This property is only valid if the object is initialized by ObjectType and Occurrence");
                }

                return TypedXmlLoadControl.ObjType;
            }
        }

        public byte Occurrence
        {
            get
            {
                if (!TypedXmlLoadControl.ObjTypeSpecified)
                {
                    throw new NotSupportedException("This property is only valid if the object is initialized by ObjectType and Occurrence");
                }

                return TypedXmlLoadControl.Occurrence;
            }
        }
        
        public byte PropId
        {
            get
            {
                return TypedXmlLoadControl.PropId;
            }
        }
        
        public ushort StartElement
        {
            get
            {
                return TypedXmlLoadControl.StartElement;
            }
        }

        public ushort Count
        {
            get
            {
                return TypedXmlLoadControl.Count;
            }
        }

        public byte[] InlineData 
        {
            get
            {
                return TypedXmlLoadControl.InlineData;
            }
        }
        
        /// <summary>
        /// Casts the base's stored element on each access; an element of another type throws
        /// InvalidCastException here.
        /// </summary>
        private LdCtrlCompareProp TypedXmlLoadControl
        {
            get
            {
                return (LdCtrlCompareProp)XmlObjectModelLoadControl;
            }
        }
    }
}
