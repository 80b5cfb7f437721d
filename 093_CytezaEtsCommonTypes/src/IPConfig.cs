/*
 * Holds one device's IP settings as an immutable value: how they are assigned, the IP address,
 * subnet mask, default gateway and hardware address. The constructor turns null addresses into
 * IPAddress.None, and the address getters do the same for a default-constructed instance, so
 * readers never see null. Equality and hashing use all five members, and the hardware address is
 * compared through its own Equals and GetHashCode.
 */
using System;
using System.Net;
using Cyteza.Ets.Common.Types.Enumerations;

namespace Cyteza.Ets.Common.Types
{
    public struct IPConfig
    {
        private readonly IpConfigAssignments _assign;
        private readonly IPAddress _ipAddress;
        private readonly IPAddress _subnetMask;
        private readonly IPAddress _defaultGateway;
        private MacAddress _macAddress;

        /// <summary>
        /// Assignment method used to assign IP address, netmask and default gateway
        /// </summary>
        public IpConfigAssignments Assign
        {
            get { return _assign; }
        }

        public IPAddress IpAddress
        {
            // The fallback covers default(IPConfig), whose fields are null because no constructor
            // ran; instances built by the constructor already hold IPAddress.None in place of
            // null.
            get { return _ipAddress ?? IPAddress.None; }
        }

        public IPAddress SubnetMask
        {
            get { return _subnetMask ?? IPAddress.None; }
        }
        public IPAddress DefaultGateway
        {
            get { return _defaultGateway ?? IPAddress.None; }
        }

        public MacAddress MacAddress
        {
            get { return _macAddress; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IPConfig"/> class.
        /// </summary>
        /// <param name="assign">The assign.</param>
        /// <param name="ipAddress">The IP address.</param>
        /// <param name="subnetMask">The subnet mask.</param>
        /// <param name="defaultGateway">The default gateway.</param>
        /// <param name="macAddress">The mac address.</param>
        public IPConfig(IpConfigAssignments assign, IPAddress ipAddress, IPAddress subnetMask, IPAddress defaultGateway, MacAddress macAddress)
        {
            _assign = assign;
            // Null inputs are stored as IPAddress.None, so a config built with null and one built
            // with IPAddress.None compare equal.
            _ipAddress = ipAddress ?? IPAddress.None;
            _subnetMask = subnetMask ?? IPAddress.None;
            _defaultGateway = defaultGateway ?? IPAddress.None;
            _macAddress = macAddress;
        }

        public static IPConfig None
        {
            // Builds a fresh value on each call, with Auto as the assignment method and the
            // all-zero hardware address from MacAddress.None.
            get { return new IPConfig(IpConfigAssignments.Auto, IPAddress.None, IPAddress.None, IPAddress.None, MacAddress.None); }
        }

        /// <summary>
        /// Equalses the specified other.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns></returns>
        public bool Equals(IPConfig other)
        {
            // Addresses are compared with the static object.Equals, which is true when both are
            // null and otherwise defers to IPAddress.Equals, so two separately created but equal
            // addresses match; hardware addresses compare by their packed 48-bit value.
            return Equals(other._assign, _assign) && Equals(other._ipAddress, _ipAddress) && Equals(other._subnetMask, _subnetMask) && Equals(other._defaultGateway, _defaultGateway) && other._macAddress.Equals(_macAddress);
        }

        /// <summary>
        /// Implements the ==.
        /// </summary>
        /// <param name="lhs">The LHS.</param>
        /// <param name="rhs">The RHS.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator ==(IPConfig lhs, IPConfig rhs)
        {
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// Implements the !=.
        /// </summary>
        /// <param name="lhs">The LHS.</param>
        /// <param name="rhs">The RHS.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator !=(IPConfig lhs, IPConfig rhs)
        {
            return !(lhs == rhs);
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
            // Only a boxed IPConfig passes; any other type returns false here instead of failing
            // at the cast below.
            if (obj.GetType() != typeof(IPConfig)) return false;
            return Equals((IPConfig)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes the same five members that Equals compares, multiplying by 397 and XOR-ing
                // in the next hash; unchecked lets the multiplication wrap instead of throwing on
                // overflow, and a null address contributes 0, in line with Equals treating two
                // nulls as equal.
                int result = _assign.GetHashCode();
                result = (result * 397) ^ (_ipAddress != null ? _ipAddress.GetHashCode() : 0);
                result = (result * 397) ^ (_subnetMask != null ? _subnetMask.GetHashCode() : 0);
                result = (result * 397) ^ (_defaultGateway != null ? _defaultGateway.GetHashCode() : 0);
                result = (result * 397) ^ _macAddress.GetHashCode();
                return result;
            }
        }
    }
}
