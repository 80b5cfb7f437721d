namespace Cyteza.Ets.Sdk.LoadControls
{
    using Cyteza.Ets.Xml.ObjectModel;
    using Cyteza.Ets.Sdk.Network;

    public sealed class WriteMem : LoadControl
    {
        internal WriteMem(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
        {
        }

        public WriteMem(ResourceAddressSpace addressSpace, uint address, uint size, byte[] inlineData) : this(address, size, inlineData)
        {
            TypedXmlLoadControl.AddressSpace = XmlObjectModelTypeConversion.ToXmlObjectModelLdCtrlMemAddrSpace(addressSpace);
        }

        public WriteMem(uint address, uint size, byte[] inlineData) : base(new LdCtrlWriteMem())
        {
            TypedXmlLoadControl.Address = address;
            TypedXmlLoadControl.Size = size;
            TypedXmlLoadControl.InlineData = inlineData;
        }

        public Cyteza.Ets.Common.Types.Enumerations.LdCtrlMemAddrSpace AddressSpace
        {
            get
            {
                return XmlObjectModelTypeConversion.ToSdk(TypedXmlLoadControl.AddressSpace);
            }
        }

        public uint Address
        {
            get
            {
                return TypedXmlLoadControl.Address;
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

        private LdCtrlWriteMem TypedXmlLoadControl
        {
            get
            {
                return (LdCtrlWriteMem)XmlObjectModelLoadControl;
            }
        }
    }
}
