/*
 * Describes a requested operation either as a device property with an optional value or as a
 * ready-made IOperation, and defines when two requests count as equal. Name falls back from the
 * property to the operation and then to a placeholder. Equality compares the operations when
 * either side has one; otherwise it compares property names and values.
 */
using lanleLor.Base;
using lanleLor.Base.Interfaces.Communication;

using System.Linq;

namespace lanleLor.Communication.Operations
{
    public class OperationRequest : IOperationRequest, System.IEquatable<IOperationRequest>
    {
        /// <summary>
        /// Null until set; until then UserFriendlyName falls back to Name.
        /// </summary>
        private string _userFriendlyName;

        public OperationRequest(DeviceInfoProperty deviceInfoProperty, object value)
        {
            DeviceInfoProperty = deviceInfoProperty;
            Value = value;
        }

        public OperationRequest(DeviceInfoProperty deviceInfoProperty) : this(deviceInfoProperty, null) { }

        /// <summary>
        /// Requests built from an operation have no property and no value.
        /// </summary>
        public OperationRequest(IOperation operation)
        {
            Operation = operation;
        }

        public bool IgnoreGlobalChannel { get; set; }

        public DeviceInfoProperty DeviceInfoProperty { get; }

        public IOperation Operation { get; }

        public object Value { get; }

        public string Name
        {
            get
            {
                if (DeviceInfoProperty != null)
                    return DeviceInfoProperty.Name;
                if (Operation != null)
                    return Operation.Name;
                return "<Unnamed Operation>";
            }
        }

        public string DetailedInformation { get; set; }

        public string UserFriendlyName
        {
            get { return _userFriendlyName ?? Name; }
            set { _userFriendlyName = value; }
        }

        protected bool Equals(OperationRequest other) {
            return Equals((IOperationRequest) other);
        }

        /// <summary>
        /// Here only objects of exactly the same runtime type can be equal. The interface overload
        /// below does no such type check.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((OperationRequest) obj);
        }

        /// <summary>
        /// Uses only the property name hash, since equality may ignore values. Requests built from
        /// an operation have no property, so they all hash to 0.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return DeviceInfoProperty?.Name != null ? DeviceInfoProperty.Name.GetHashCode() : 0;
            }
        }

        /// <summary>
        /// If either side has an operation, both must have one and the operations decide. Otherwise
        /// two byte arrays are compared element by element together with the property names, so
        /// {1,2} equals another {1,2}. Other non-null values use Equals. If either value is null,
        /// only the names are compared, and a missing property on either side gives false.
        /// </summary>
        public bool Equals(IOperationRequest other)
        {
            if (Operation != null || other?.Operation != null)
            {
                if (other == null)
                {
                    return false;
                }
                if (Operation == null)
                {
                    return false;
                }
                return Operation.Equals(other.Operation);
            }

            // if value is array then check only whole sequences
            var thisArray = Value as byte[];
            // A byte array paired with a value that is not a byte array falls through to
            // Value.Equals, which compares array references.
            if (thisArray != null)
            {
                var otherArray = other.Value as byte[];
                if (otherArray != null)
                {
                    return DeviceInfoProperty.Name.Equals(other.DeviceInfoProperty.Name) && thisArray.SequenceEqual(otherArray);
                }
            }

            if (Value != null && other.Value != null)
                return DeviceInfoProperty.Name.Equals(other.DeviceInfoProperty.Name) &&
                       Value.Equals(other.Value);
            else
            {
                if (DeviceInfoProperty == null || other.DeviceInfoProperty == null)
                    return false;

                return DeviceInfoProperty.Name.Equals(other.DeviceInfoProperty.Name);
            }
        }

        public override string ToString()
        {
            // For a CompositeOperation, shows the last step's byte value as comma-separated hex,
            // so {10, 255} gives 0x0A,0xFF. Otherwise it shows the property name, which is null
            // for requests built from an operation.
            if (Operation is Base.Interfaces.Communication.CompositeOperation composite) {
                var op = composite.Operations.Last();
                if (op != null)
                    if (op.Value is byte[] values) {
                        return string.Join(",", values.Select(b => "0x" + b.ToString("X2")));
                    }
            }

            return DeviceInfoProperty?.Name;
        }
    }
}
