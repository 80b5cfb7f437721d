/*
 * Wraps an LdCtrlCompareMem XML element as a load control: the public constructors create the
 * element and fill in address, size, inline data and, optionally, the address space, and every
 * getter reads straight back from that element, so the element is the only state.
 */
namespace Cyteza.Ets.Sdk.LoadControls
{
    using Cyteza.Ets.Common.Types.Enumerations;
    using Cyteza.Ets.Sdk.Network;
    using Cyteza.Ets.Xml.ObjectModel;

    public sealed class CompareMem : LoadControl
    {
        /// <summary>
        /// Adopts an existing element; the cast to Element throws for any other object type.
        /// </summary>
        internal CompareMem(object xmlObjectModelLoadControl) : base((Element) xmlObjectModelLoadControl)
        {
        }

        /// <summary>
        /// The chained private constructor first writes the default address space, and this body
        /// then overwrites it with the converted addressSpace, so the two assignments must stay in
        /// this order.
        /// </summary>
        public CompareMem(ResourceAddressSpace addressSpace, uint address, uint size, byte[] inlineData) : this(address, size)
        {
            this.TypedXmlLoadControl.AddressSpace = XmlObjectModelTypeConversion.ToXmlObjectModelLdCtrlMemAddrSpace(addressSpace);
            this.TypedXmlLoadControl.InlineData = inlineData;
        }

        public CompareMem(uint address, uint size, byte[] inlineData) : this(address, size)
        {
            this.TypedXmlLoadControl.InlineData = inlineData;
        }

        /// <summary>
        /// Sets the address space to the XML enum's default value so that an instance built without
        /// an address space still carries a defined one.
        /// </summary>
        private CompareMem(uint address, uint size) : base(new LdCtrlCompareMem())
        {
            this.TypedXmlLoadControl.AddressSpace = default(Cyteza.Ets.Xml.ObjectModel.LdCtrlMemAddrSpace);
            this.TypedXmlLoadControl.Address = address;
            this.TypedXmlLoadControl.Size = size;
        }

        private LdCtrlCompareMem TypedXmlLoadControl
        {
            get
            {
                return (LdCtrlCompareMem) base.XmlObjectModelLoadControl;
            }
        }

        public Cyteza.Ets.Common.Types.Enumerations.LdCtrlMemAddrSpace AddressSpace
        {
            get
            {
                return XmlObjectModelTypeConversion.ToSdk(this.TypedXmlLoadControl.AddressSpace);
            }
        }

        public uint Address
        {
            get
            {
                return this.TypedXmlLoadControl.Address;
            }
        }

        public uint Size
        {
            get
            {
                return this.TypedXmlLoadControl.Size;
            }
        }

        public byte[] InlineData
        {
            get
            {
                return this.TypedXmlLoadControl.InlineData;
            }
        }
    }
}
