/*
 * Holds the five parts of a bus resource location as a mutable value type, and gives it value
 * equality. The typed Equals compares the parts field by field. The == operator boxes both sides
 * so that the call reaches the Equals(object) override, which checks the type and then hands off
 * to the typed Equals. GetHashCode folds the same five parts, so equal locations always hash
 * alike.
 */
namespace Cyteza.Ets.Sdk.Network
{
    public struct ResourceLocation
    {
        #region FIELDS

        private ResourceAddressSpace _addressSpace;
        private uint _startAddressOrOffset;
        private ushort _interfaceObjectRef;
        private ushort _propertyId;
        private byte _occurrence;

        #endregion


        #region PROPERTIES

        /// <summary>
        /// Because this is a struct, setting a property on a copy, such as one read from another
        /// object's property, leaves the original location unchanged.
        /// </summary>
        public ResourceAddressSpace AddressSpace
        {
            get { return _addressSpace; }
            set { _addressSpace = value; }
        }

        public uint StartAddressOrOffset
        {
            get { return _startAddressOrOffset; }
            set { _startAddressOrOffset = value; }
        }

        public ushort InterfaceObjectRef
        {
            get { return _interfaceObjectRef; }
            set { _interfaceObjectRef = value; }
        }

        public ushort PropertyId
        {
            get { return _propertyId; }
            set { _propertyId = value; }
        }

        public byte Occurrence
        {
            get { return _occurrence; }
            set { _occurrence = value; }
        }

        #endregion

        #region EQUALITY MEMBERS

        public bool Equals(ResourceLocation other)
        {
            // The address space is compared through boxed object.Equals, and the four numeric
            // parts are compared with ==.
            return ((object)other

                    ._addressSpace).Equals((object) _addressSpace) && other
                                                                          ._startAddressOrOffset ==
                   _startAddressOrOffset && other

                                                ._interfaceObjectRef ==
                   _interfaceObjectRef && other

                                              ._propertyId ==
                   _propertyId && other

                                      ._occurrence ==
                   _occurrence;
        }

        public static bool operator ==(ResourceLocation leftSide, ResourceLocation rightSide)
        {
            // Boxing both sides sends this call to the Equals(object) override, which unboxes and
            // runs the field-by-field comparison.
            return ((object) leftSide).Equals((object) rightSide);
        }

        public static bool operator !=(ResourceLocation leftSide, ResourceLocation rightSide)
        {
            return !(leftSide == rightSide);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            // Only an exact ResourceLocation passes, so any other boxed type gives false.
            if (obj.GetType() != typeof (ResourceLocation)) return false;
            return Equals((ResourceLocation) obj);
        }

        public override int GetHashCode()
        {
            // Each step multiplies by 397 and XORs in the next part, and overflow wraps silently.
            // If every part hashes to 1, the first two steps give 1, then 397 XOR 1 = 396.
            int result = _addressSpace.GetHashCode();
            result = (result*397) ^ _startAddressOrOffset.GetHashCode();
            result = (result*397) ^ _interfaceObjectRef.GetHashCode();
            result = (result*397) ^ _propertyId.GetHashCode();
            result = (result*397) ^ _occurrence.GetHashCode();

            return result;
        }

        #endregion
    }
}
