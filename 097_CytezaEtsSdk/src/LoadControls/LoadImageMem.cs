/*
 * Wraps an LdCtrlLoadImageMem XML element as a load control that carries an address space, an
 * address and a size; the constructors write these into the element, and the getters read them
 * back from it, converting the address space to the SDK enumeration.
 */
namespace Cyteza.Ets.Sdk.LoadControls
{
    using Cyteza.Ets.Common.Types.Enumerations;
    using Cyteza.Ets.Sdk.Network;
    using Cyteza.Ets.Xml.ObjectModel;

    public sealed class LoadImageMem : LoadControl
    {
        internal LoadImageMem(object xmlObjectModelLoadControl) : base((Element) xmlObjectModelLoadControl)
        {
        }

        /// <summary>
        /// The chained constructor writes the default address space first, and this body then
        /// replaces it with the converted addressSpace.
        /// </summary>
        public LoadImageMem(ResourceAddressSpace addressSpace, uint address, uint size) : this(address, size)
        {
            this.TypedXmlLoadControl.AddressSpace = XmlObjectModelTypeConversion.ToXmlObjectModelLdCtrlMemAddrSpace(addressSpace);
        }

        /// <summary>
        /// Creates a fresh element whose address space starts at the XML enum's default value.
        /// </summary>
        public LoadImageMem(uint address, uint size) : base(new LdCtrlLoadImageMem())
        {
            this.TypedXmlLoadControl.AddressSpace = default(Cyteza.Ets.Xml.ObjectModel.LdCtrlMemAddrSpace);
            this.TypedXmlLoadControl.Address = address;
            this.TypedXmlLoadControl.Size = size;
        }

        private LdCtrlLoadImageMem TypedXmlLoadControl
        {
            get
            {
                return (LdCtrlLoadImageMem) base.XmlObjectModelLoadControl;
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
    }
}
