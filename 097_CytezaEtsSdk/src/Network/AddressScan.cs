/*
 * Holds the input and the result of an address scan. It is built either from an address filter
 * string or from a domain address, which leaves the other at null or zero. ScannedAddresses stays
 * null until a caller assigns a list.
 */
namespace Cyteza.Ets.Sdk.Network
{
    using System.Collections.Generic;

    internal class AddressScan
    {
        private readonly string _addressFilter;
        private readonly ulong _domainAddress;
        /// <summary>
        /// This is the only mutable field; the setter stores the given list reference as it is.
        /// </summary>
        private IList<uint> _scannedAddresses;

        internal AddressScan(string addressFilter)
        {
            this._addressFilter = addressFilter;
        }

        internal AddressScan(ulong domainAddress)
        {
            this._domainAddress = domainAddress;
        }

        internal string AddressFilter
        {
            get
            {
                return this._addressFilter;
            }
        }

        public ulong DomainAddress
        {
            get
            {
                return this._domainAddress;
            }
        }

        internal IList<uint> ScannedAddresses
        {
            get
            {
                return this._scannedAddresses;
            }
            set
            {
                this._scannedAddresses = value;
            }
        }
    }
}
