namespace Cyteza.Ets.Sdk.LoadControls
{
    using Cyteza.Ets.Xml.ObjectModel;

    public sealed class WriteProp : LoadControl
    {
        internal WriteProp(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
        {
        }

        public WriteProp(byte objectIndex, byte propId, ushort startElement, ushort count, byte[] inlineData) : this(propId, startElement, count, inlineData)
        {
            TypedXmlLoadControl.ObjIdx = objectIndex;
            TypedXmlLoadControl.ObjIdxSpecified = true;
        }

        public WriteProp(ushort objectType, byte occurrence, byte propId, ushort startElement, ushort count, byte[] inlineData) : this(propId, startElement, count, inlineData)
        {
            TypedXmlLoadControl.ObjType = objectType;
            TypedXmlLoadControl.ObjTypeSpecified = true;
            TypedXmlLoadControl.Occurrence = occurrence;
        }

        private WriteProp(byte propId, ushort startElement, ushort count, byte[] inlineData) : base(new LdCtrlWriteProp())
        {
            TypedXmlLoadControl.PropId = propId;
            TypedXmlLoadControl.StartElement = startElement;
            TypedXmlLoadControl.Count = count;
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

        public byte ObjectIndex
        {
            get
            {
                return TypedXmlLoadControl.ObjIdx;
            }
        }

        public ushort ObjectType
        {
            get
            {
                return TypedXmlLoadControl.ObjType;
            }
        }

        public byte Occurrence
        {
            get
            {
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

        private LdCtrlWriteProp TypedXmlLoadControl
        {
            get
            {
                return (LdCtrlWriteProp)XmlObjectModelLoadControl;
            }
        }
    }
}
