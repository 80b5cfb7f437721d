/*
 * Wraps an IPv4 multicast address that is checked when the object is built. The string and
 * parameterless constructors both chain into the IPAddress constructor, which rejects null and
 * runs MulticastIpAddressValidator before storing the value. MinValue, MaxValue and
 * DefaultMulticastAddress only pass through the validator's bounds and default.
 */
namespace Cyteza.Ets.Sdk
{
    using System;
    using System.Net;
    
    using ObjectModel.ConsistencyRules;

    public class CytezaMulticastAddress
    {
        private readonly IPAddress _multicastAddress;

        /// <summary>
        /// IPAddress.Parse runs before any validation, so a malformed string fails in Parse rather
        /// than in the validator.
        /// </summary>
        public CytezaMulticastAddress(string multicastAddressString) : this(IPAddress.Parse(multicastAddressString))
        {
        }

        public IPAddress MulticastAddress
        {
            get
            {
                return _multicastAddress;
            }
        }

        public CytezaMulticastAddress() : this(DefaultMulticastAddress)
        {
        }

        public CytezaMulticastAddress(IPAddress multicastAddress)
        {
            // The null check comes first so the validator is never handed null.
            if (multicastAddress == null)
            {
                throw new ArgumentNullException("multicastAddress");
            }

            MulticastIpAddressValidator.ValidateIpv4MulticastAddress(multicastAddress);
            _multicastAddress = multicastAddress;
        }

        public static IPAddress MinValue
        {
            get 
            { 
                return MulticastIpAddressValidator.MinimumMulticastIpAddress;
            }
        }

        public static IPAddress MaxValue 
        {
            get
            {
                return MulticastIpAddressValidator.MaximumMulticastIpAddress;
            }
        }

        public static IPAddress DefaultMulticastAddress
        {
            get
            {
                return MulticastIpAddressValidator.DefaultCytezaRoutingIpAddress;
            }
        }
    }
}
