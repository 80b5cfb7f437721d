/*
 * Wraps an LdCtrlReadFunctionProp element that names a property either by object index or by
 * object type plus occurrence, with PropId common to both. Each public constructor sets exactly
 * one of the ObjIdxSpecified and ObjTypeSpecified flags. The getters check those flags, so only
 * the values of the chosen form can be read.
 */
namespace Cyteza.Ets.Sdk.LoadControls
{
    using Cyteza.Ets.Xml.ObjectModel;
    using System;

    public class ReadFunctionProp : LoadControl
    {
        internal ReadFunctionProp(object xmlObjectModelLoadControl) : base((Element) xmlObjectModelLoadControl)
        {
        }

        /// <summary>
        /// Example: new ReadFunctionProp(3, 12) stores ObjIdx 3 and PropId 12 and sets
        /// ObjIdxSpecified but not ObjTypeSpecified, so ObjectType and Occurrence then throw.
        /// </summary>
        public ReadFunctionProp(byte objIndex, byte propId) : this(propId)
        {
            this.TypedXmlLoadControl.ObjIdx = objIndex;
            this.TypedXmlLoadControl.ObjIdxSpecified = true;
        }

        /// <summary>
        /// Occurrence has no flag of its own; it is guarded by ObjTypeSpecified together with
        /// ObjectType.
        /// </summary>
        public ReadFunctionProp(ushort objectType, byte occurrence, byte propId) : this(propId)
        {
            this.TypedXmlLoadControl.ObjType = objectType;
            this.TypedXmlLoadControl.ObjTypeSpecified = true;
            this.TypedXmlLoadControl.Occurrence = occurrence;
        }

        private ReadFunctionProp(byte propId) : base(new LdCtrlReadFunctionProp())
        {
            this.TypedXmlLoadControl.PropId = propId;
        }

        private LdCtrlReadFunctionProp TypedXmlLoadControl
        {
            get
            {
                return (LdCtrlReadFunctionProp) base.XmlObjectModelLoadControl;
            }
        }

        public bool InitializedByObjectIndex
        {
            get
            {
                return this.TypedXmlLoadControl.ObjIdxSpecified;
            }
        }

        public bool InitializedByObjectType
        {
            get
            {
                return this.TypedXmlLoadControl.ObjTypeSpecified;
            }
        }

        public byte ObjectIndex
        {
            get
            {
                // An instance built by object type throws NotSupportedException here instead of
                // returning whatever ObjIdx holds.
                if (!this.TypedXmlLoadControl.ObjIdxSpecified)
                {
                    throw new NotSupportedException("This property is only valid if the object is initialized by ObjectIndex");
                }
                return this.TypedXmlLoadControl.ObjIdx;
            }
        }

        public ushort ObjectType
        {
            get
            {
                if (!this.TypedXmlLoadControl.ObjTypeSpecified)
                {
                    throw new NotSupportedException("This property is only valid if the object is initialized by ObjectType and Occurrence");
                }
                return this.TypedXmlLoadControl.ObjType;
            }
        }

        public byte Occurrence
        {
            get
            {
                if (!this.TypedXmlLoadControl.ObjTypeSpecified)
                {
                    throw new NotSupportedException("This property is only valid if the object is initialized by ObjectType and Occurrence");
                }
                return this.TypedXmlLoadControl.Occurrence;
            }
        }

        /// <summary>
        /// Both public constructors set PropId, so this getter has no guard.
        /// </summary>
        public byte PropId
        {
            get
            {
                return this.TypedXmlLoadControl.PropId;
            }
        }
    }
}
