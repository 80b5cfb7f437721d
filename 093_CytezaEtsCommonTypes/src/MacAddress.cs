/*
 * Represents a six-byte hardware address, stored as its own copy of the bytes. It can be built
 * from bytes or from colon-separated hex text, is written back as upper-case colon-separated hex,
 * and compares by packing the six bytes into one 48-bit number. Parse and the string constructor
 * both go through TryParse, so all three accept the same format.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using Cyteza.Ets.Common.Types.Exceptions;

namespace Cyteza.Ets.Common.Types
{
    public struct MacAddress
    {
        

        static private readonly int s_validMacAddressLength = 6;
        static private readonly ResourceManager s_resources = new ResourceManager(typeof(Cyteza.Ets.Common.Types.MacAddress));
        /// <summary>
        /// Null for default(MacAddress); AddressBytes fills it with six zero bytes on first read,
        /// so such a value behaves like None.
        /// </summary>
        private byte[]             _addressBytes;

        /// <summary>
        /// Initializes a new instance of the <see cref="MacAddress"/> class.
        /// </summary>
        /// <param name="macAddressBytes">The mac address bytes.</param>
        /// <exception cref="ValueOutOfRangeException">
        /// </exception>
        public MacAddress(byte[] macAddressBytes)
        {
            // A null array yields the all-zero address instead of an error, while any non-null
            // array must hold exactly six bytes.
            if (macAddressBytes == null)
            {
                _addressBytes = new byte[s_validMacAddressLength];
            }
            else
            {
                if (macAddressBytes.Length != s_validMacAddressLength)
                {
                    throw new ValueOutOfRangeException(s_validMacAddressLength, s_validMacAddressLength, typeof(MacAddress), "MacAddressMustContainSixBytes", s_validMacAddressLength);
                }

                _addressBytes = new byte[s_validMacAddressLength];
                // Copies the bytes so later changes to the caller's array do not alter this
                // address.
                Array.Copy(macAddressBytes, _addressBytes, s_validMacAddressLength);
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            byte[] addressBytes = AddressBytes;
            // Each byte becomes two upper-case hex digits, e.g. bytes 0, 26, 43, 60, 77, 94 become
            // 00:1A:2B:3C:4D:5E, which TryParse reads back to the same bytes.
            return $"{addressBytes[0]:X2}:{addressBytes[1]:X2}:{addressBytes[2]:X2}:{addressBytes[3]:X2}:{addressBytes[4]:X2}:{addressBytes[5]:X2}";
        }

        public byte[] AddressBytes
        {
            get
            {
                if (_addressBytes == null)
                {
                    _addressBytes = new byte[s_validMacAddressLength];
                }
                // Returns the stored array itself, not a copy, so writing into it changes this
                // address and any copy of this struct that holds the same array.
                return _addressBytes;
            }
        }

        public MacAddress(string macAddressString)
        {
            var result  = Parse(macAddressString);
        
            // Throws UnsupportedFormatException through Parse when the text is not six
            // colon-separated hex bytes.
            _addressBytes = result._addressBytes;
        }

        public bool Equals(MacAddress other)
        {
            return Equals(other.AddressValue, AddressValue);
        }


        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (obj.GetType() != typeof(MacAddress)) return false;
            return Equals((MacAddress) obj);
        }

        public long AddressValue
        {
            get
            {
                byte[] addressBytes = AddressBytes;
                // Places the first byte in bits 40 to 47 down to the last in bits 0 to 7, e.g.
                // 01:02:03:04:05:06 becomes 0x010203040506; the result fits in 48 bits, so it
                // stays non-negative.
                return ((((((long) addressBytes[0] << 40) | ((long) addressBytes[1] << 32)) | ((long) addressBytes[2] << 24)) | ((long) addressBytes[3] << 16)) | ((long) addressBytes[4] << 8)) | ((long) addressBytes[5]);
            }
        }

        public override int GetHashCode()
        {
            return AddressValue.GetHashCode();
        }

        static public bool operator ==(MacAddress lhs, MacAddress rhs)
        {
            return lhs.Equals(rhs);
        }

        static public bool operator !=(MacAddress lhs, MacAddress rhs)
        {
            return !(lhs == rhs);
        }

        static public MacAddress Parse(string macAddressString)
        {
            MacAddress macAddress;
            if (TryParse(macAddressString, out macAddress))
            {
                return macAddress;
            }

            throw new UnsupportedFormatException(typeof (Cyteza.Ets.Common.Types.MacAddress), "UnsupportedFormatExceptionMessage", macAddressString);
        }

        static public bool TryParse(string macAddressString, out MacAddress macAddress)
        {
            macAddress = None;

            if (macAddressString != null)
            {
                // Split keeps empty parts, so text such as 00::1A:2B:3C:4D has six parts but fails
                // below, because an empty part is not a byte.
                string[] bytes = macAddressString.Split(':');
                if (bytes.Length == s_validMacAddressLength)
                {
                    var parsedBytes = new List<byte>();
                    foreach (string addressByte in bytes)
                    {
                        byte nextByte;
                        // HexNumber accepts hex digits of either case with surrounding white space
                        // but no 0x prefix; a part above FF or not in hex stops the loop, leaving
                        // fewer than six bytes.
                        if (Byte.TryParse(addressByte, NumberStyles.HexNumber, null, out nextByte))
                        {
                            parsedBytes.Add(nextByte);
                        }
                        else
                        {
                            break;
                        }
                    }

                    // Fewer than six bytes means a part failed, so the out value stays None and
                    // the result is false.
                    if (parsedBytes.Count == s_validMacAddressLength)
                    {
                        macAddress = new MacAddress(parsedBytes.ToArray());
                        return true;
                    }
                }
            }

            return false;
        }

        static public MacAddress None
        {
            get
            {
                byte[] addressBytes = new byte[6];
                return new MacAddress(addressBytes);
            }
        }
    }
}
