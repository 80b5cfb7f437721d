using System;

namespace Cyteza.Ets.Common.Types
{
    /// <summary>
    /// A struct indicating null or actual CYTEZA individual address.
    /// Made for legacy plug-in support in the case when the address is explicitly null.
    /// </summary>
    public struct IndividualAddressValue
    {
        private readonly ushort? _individualAddress;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="individualAddress">CYTEZA medium independent individual device address.</param>
        public IndividualAddressValue(ushort? individualAddress)
        {
            _individualAddress = individualAddress;
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="areaAddress">CYTEZA medium independent area address. Always set to zero for powerline installations.</param>
        /// <param name="lineAddress">CYTEZA medium independent line address. Always set to zero for powerline installations.</param>
        /// <param name="deviceAddress">CYTEZA medium independent device address.</param>
        public IndividualAddressValue(ushort areaAddress, ushort lineAddress, ushort deviceAddress)
        {
            _individualAddress = (ushort)((areaAddress << 12) | (lineAddress << 8) | deviceAddress);
        }
        /// <summary>
        /// Tells whether this instance has valid CYTEZA individual address.
        /// Also, the members <see cref="AreaAddress"/>, <see cref="LineAddress"/>, 
        /// <see cref="AreaAndLineAddress"/> and <see cref="DeviceAddress"/> may be read only if this property returns true.
        /// </summary>
        public bool HasAddress
        {
            get { return _individualAddress.HasValue; }
        }
        /// <summary>
        /// CYTEZA medium independent area address. Always zero for powerline installations.
        /// This member may be read only if <see cref="HasAddress"/> returns true. 
        /// Otherwise <see cref="NotSupportedException"/> is thrown.
        /// </summary>
        public ushort AreaAddress
        {
            get
            {
                if (!HasAddress)
                {
                    throw new NotSupportedException("The individual address is not valid. Call HasAddress before.");
                }
                return (ushort)((_individualAddress.Value & 0xF000) >> 12);
            }
        }
        /// <summary>
        /// CYTEZA medium independent individual device address. 
        /// This member may be read only if <see cref="HasAddress"/> returns true. 
        /// Otherwise <see cref="NotSupportedException"/> is thrown.
        /// </summary>
        public ushort Address
        {
            get
            {
                if (!HasAddress)
                {
                    throw new NotSupportedException("The individual address is not valid. Call HasAddress before.");
                }
                return _individualAddress.Value;
            }
        }
        /// <summary>
        /// CYTEZA medium independent line address. Always zero for powerline installations.
        /// This member may be read only if <see cref="HasAddress"/> returns true. 
        /// Otherwise <see cref="NotSupportedException"/> is thrown.
        /// </summary>
        public ushort LineAddress
        {
            get
            {
                if (!HasAddress)
                {
                    throw new NotSupportedException("The individual address is not valid. Call HasAddress before.");
                }
                return (ushort)((_individualAddress.Value & 0x0F00) >> 8);
            }
        }
        /// <summary>
        /// CYTEZA medium independent area and line address. Always zero for powerline installations.
        /// This member may be read only if <see cref="HasAddress"/> returns true. 
        /// Otherwise <see cref="NotSupportedException"/> is thrown.
        /// </summary>
        public ushort AreaAndLineAddress
        {
            get
            {
                if (!HasAddress)
                {
                    throw new NotSupportedException("The individual address is not valid. Call HasAddress before.");
                }
                return (ushort)((_individualAddress.Value & 0xFF00) >> 8);
            }
        }
        /// <summary>
        /// CYTEZA medium independent device address.
        /// This member may be read only if <see cref="HasAddress"/> returns true. 
        /// Otherwise <see cref="NotSupportedException"/> is thrown.
        /// </summary>
        public ushort DeviceAddress
        {
            get
            {
                if (!HasAddress)
                {
                    throw new NotSupportedException("The individual address is not valid. Call HasAddress before.");
                }
                return (ushort)(_individualAddress.Value & 0x00FF);
            }
        }
    }
}
