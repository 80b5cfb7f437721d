/*
 * STAND-IN (object model): the consistency rules that the SDK asks before a change: which data
 * point types fit a communication object, how long a trade number may be, which multicast
 * addresses an IP line may use.
 */
using System;
using System.Linq;
using System.Net;
using Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.ObjectModel.Enumerations;
using Cyteza.Ets.ObjectModel.MasterData;
using Cyteza.Ets.ObjectModel.Project;

namespace Cyteza.Ets.ObjectModel.ConsistencyRules
{
    public static class CommunicationObjectInstanceRefConsistencyChecker
    {
        /// <summary>A type fits when it is not assigned yet and its values have the object's size.</summary>
        public static DatapointTypeAssignmentErrors CanAddDatapointType(CommunicationObjectInstanceReference comObject, DatapointType datapointType)
        {
            if (comObject == null)
            {
                return DatapointTypeAssignmentErrors.NoCommunicationObject;
            }
            if (comObject.DatapointTypes.Contains(datapointType))
            {
                return DatapointTypeAssignmentErrors.AlreadyAssigned;
            }
            return datapointType.SizeInBit == 0 || datapointType.SizeInBit == SizeInBit(comObject.ObjectSize)
                ? DatapointTypeAssignmentErrors.None
                : DatapointTypeAssignmentErrors.SizeMismatch;
        }

        /// <summary>A type fits a group address when it is not assigned yet and has the size of the linked objects.</summary>
        public static DatapointTypeAssignmentErrors CanAddDatapointType(GroupAddress groupAddress, DatapointType datapointType)
        {
            if (groupAddress.DatapointType.Contains(datapointType))
            {
                return DatapointTypeAssignmentErrors.AlreadyAssigned;
            }
            ObjectSize? size = groupAddress.ObjectSize;
            return size == null || datapointType.SizeInBit == 0 || datapointType.SizeInBit == SizeInBit(size.Value)
                ? DatapointTypeAssignmentErrors.None
                : DatapointTypeAssignmentErrors.SizeMismatch;
        }

        public static DatapointTypeAssignmentErrors CanAddDatapointSubtype(GroupAddress groupAddress, DatapointSubtype datapointSubtype)
        {
            if (groupAddress.DatapointType.Contains(datapointSubtype))
            {
                return DatapointTypeAssignmentErrors.AlreadyAssigned;
            }
            DatapointTypeAssignmentErrors result = CanAddDatapointType(groupAddress, datapointSubtype.Parent);
            return result == DatapointTypeAssignmentErrors.AlreadyAssigned ? DatapointTypeAssignmentErrors.None : result;
        }

        public static DatapointTypeAssignmentErrors CanAddDatapointSubtype(CommunicationObjectInstanceReference comObject, DatapointSubtype datapointSubtype)
        {
            if (comObject != null && comObject.DatapointTypes.Contains(datapointSubtype))
            {
                return DatapointTypeAssignmentErrors.AlreadyAssigned;
            }
            DatapointTypeAssignmentErrors result = CanAddDatapointType(comObject, datapointSubtype.Parent);
            return result == DatapointTypeAssignmentErrors.AlreadyAssigned ? DatapointTypeAssignmentErrors.None : result;
        }

        /// <summary>The size of an object size in bits (Bit1..Bit7, then bytes).</summary>
        internal static uint SizeInBit(ObjectSize size)
        {
            string name = size.ToString();
            uint count = uint.Parse(new string(name.Where(char.IsDigit).ToArray()));
            return name.StartsWith("Bit") ? count : count * 8;
        }
    }

    public static class TradeConsistencyChecker
    {
        public static uint MaximumTradeNumberLength => 50;
    }

    public static class MulticastIpAddressValidator
    {
        public static IPAddress MinimumMulticastIpAddress => IPAddress.Parse("224.0.0.0");

        public static IPAddress MaximumMulticastIpAddress => IPAddress.Parse("239.255.255.255");

        /// <summary>The multicast address routers of the bus standard use by default.</summary>
        public static IPAddress DefaultCytezaRoutingIpAddress => IPAddress.Parse("224.0.23.12");

        public static void ValidateIpv4MulticastAddress(IPAddress address)
        {
            byte[] bytes = address.GetAddressBytes();
            if (bytes.Length != 4 || bytes[0] < 224 || bytes[0] > 239)
            {
                throw new ArgumentOutOfRangeException("address", address, "Not an IPv4 multicast address.");
            }
        }
    }
}
