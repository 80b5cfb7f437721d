/*
 * Wraps an LdCtrlInvokeFunctionProp element that names a property by id, with optional inline
 * data, on an object given either by object index or by object type plus occurrence. Every public
 * constructor leads to the private one, which creates the element and sets PropId and InlineData;
 * the overloads without inlineData pass null. Each public constructor then sets its own target
 * fields and Specified flag, and the target getters throw NotSupportedException when the other
 * form was used.
 */
namespace Cyteza.Ets.Sdk.LoadControls
{
    using System;

    using Cyteza.Ets.Xml.ObjectModel;

    public sealed class InvokeFunctionProp : LoadControl
    {
        internal InvokeFunctionProp(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
        {
        }

        /// <summary>
        /// The private constructor runs first and creates the element, so the object index can be
        /// written through TypedXmlLoadControl here.
        /// </summary>
        public InvokeFunctionProp(byte objIndex, byte propId, byte[] inlineData) : this(propId, inlineData)
        {
            TypedXmlLoadControl.ObjIdx = objIndex;
            TypedXmlLoadControl.ObjIdxSpecified = true;
        }

        public InvokeFunctionProp(ushort objectType, byte occurrence, byte propId, byte[] inlineData) : this(propId, inlineData)
        {
            TypedXmlLoadControl.ObjType = objectType;
            TypedXmlLoadControl.ObjTypeSpecified = true;
            TypedXmlLoadControl.Occurrence = occurrence;
        }
        
        /// <summary>
        /// The literal null cannot bind to a byte parameter, so this resolves to the (byte, byte,
        /// byte[]) constructor.
        /// </summary>
        public InvokeFunctionProp(byte objIndex, byte propId) : this(objIndex, propId, null) 
        {
        }
        
        /// <summary>
        /// Likewise resolves to the (ushort, byte, byte, byte[]) constructor with null data.
        /// </summary>
        public InvokeFunctionProp(ushort objectType, byte occurrence, byte propId) : this(objectType, occurrence, propId, null) 
        {
        }

        /// <summary>
        /// Shared by both forms; it sets only the fields they have in common, and the calling
        /// constructor sets the target.
        /// </summary>
        private InvokeFunctionProp(byte propId, byte[] inlineData) : base(new LdCtrlInvokeFunctionProp())
        {
            TypedXmlLoadControl.PropId = propId;
            TypedXmlLoadControl.InlineData = inlineData;
        }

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
                    throw new NotSupportedException("This property is only valid if the object is initialized by ObjectIndex");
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
                    throw new NotSupportedException("This property is only valid if the object is initialized by ObjectType and Occurrence");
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

        /// <summary>
        /// The overloads without inlineData pass null into this field.
        /// </summary>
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
        private LdCtrlInvokeFunctionProp TypedXmlLoadControl
        {
            get
            {
                return (LdCtrlInvokeFunctionProp)XmlObjectModelLoadControl;
            }
        }
    }
}
