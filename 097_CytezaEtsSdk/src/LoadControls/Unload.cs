namespace Cyteza.Ets.Sdk.LoadControls
{
    using Cyteza.Ets.Xml.ObjectModel;

    public sealed class Unload : LoadControl
    {
        internal Unload(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
        {
        }

        public Unload(byte lsmIndex) : base(new LdCtrlUnload())
        {
            TypedXmlLoadControl.LsmIdx = lsmIndex;
            TypedXmlLoadControl.LsmIdxSpecified = true;
        }

        public Unload(ushort objectType, byte occurrence) : base(new LdCtrlUnload())
        {
            TypedXmlLoadControl.ObjType = objectType;
            TypedXmlLoadControl.ObjTypeSpecified = true;
            TypedXmlLoadControl.Occurrence = occurrence;
        }

        public bool InitializedByLsmIndex
        {
            get
            {
                return TypedXmlLoadControl.LsmIdxSpecified;
            }
        }

        public bool InitializedByObjectType
        {
            get
            {
                return TypedXmlLoadControl.ObjTypeSpecified;
            }
        }

        public byte LsmIndex
        {
            get
            {
                return TypedXmlLoadControl.LsmIdx;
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

        private LdCtrlUnload TypedXmlLoadControl
        {
            get
            {
                return (LdCtrlUnload)XmlObjectModelLoadControl;
            }
        }
    }
}
