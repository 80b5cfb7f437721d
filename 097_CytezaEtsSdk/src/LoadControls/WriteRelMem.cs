namespace Cyteza.Ets.Sdk.LoadControls
{
    using Cyteza.Ets.Xml.ObjectModel;

    public sealed class WriteRelMem : LoadControl
    {
        internal WriteRelMem(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
        {
        }

        public WriteRelMem(byte objectIndex, uint offset, uint size, byte[] inlineData) : base(new LdCtrlWriteRelMem())
        {
            TypedXmlLoadControl.ObjIdx = objectIndex;
            TypedXmlLoadControl.Offset = offset;
            TypedXmlLoadControl.Size = size;
            TypedXmlLoadControl.InlineData = inlineData;
        }

        public byte ObjectIndex
        {
            get
            {
                return TypedXmlLoadControl.ObjIdx;
            }
        }

        public uint Offset
        {
            get
            {
                return TypedXmlLoadControl.Offset;
            }
        }

        public uint Size
        {
            get
            {
                return TypedXmlLoadControl.Size;
            }
        }

        public byte[] InlineData
        {
            get
            {
                return TypedXmlLoadControl.InlineData;
            }
        }

        private LdCtrlWriteRelMem TypedXmlLoadControl
        {
            get
            {
                return (LdCtrlWriteRelMem)XmlObjectModelLoadControl;
            }
        }
    }
}
