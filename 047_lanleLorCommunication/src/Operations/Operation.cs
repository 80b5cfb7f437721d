/*
 * Base for device operations: it holds the target device, the property and an optional value, and
 * subclasses implement Execute against an IDeviceAccess for a channel.
 */
using System.Collections.Generic;
using lanleLor.Base;
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Communication.Operations
{
    public abstract class Operation : IOperation
    {
        private string _userFriendlyName;

        protected Operation(DeviceInfo deviceInfo, DeviceInfoProperty deviceInfoProperty)
        {
            DeviceInfo = deviceInfo;
            DeviceInfoProperty = deviceInfoProperty;
        }

        protected Operation(DeviceInfo deviceInfo, DeviceInfoProperty deviceInfoProperty, object value) : this(deviceInfo, deviceInfoProperty)
        {
            // Value has no setter, so this constructor is the only way to give it a value; the
            // other constructor leaves it null.
            Value = value;
        }

        public DeviceInfo DeviceInfo { get; }
        public DeviceInfoProperty DeviceInfoProperty { get; }
        public object Value { get; }
        public virtual string Name { get; set; }

        public string UserFriendlyName
        {
            get { return _userFriendlyName; }
            set { _userFriendlyName = value; }
        }

        public abstract IEnumerable<IOperationResult> Execute(IDeviceAccess deviceAccess, int channel, double timerRates);

        /// <summary>
        /// Builds a one-element list holding OperationResult.GetEmpty for the property.
        /// </summary>
        public static IEnumerable<IOperationResult> EmptyResult(DeviceInfoProperty property)
        {
            return new List<IOperationResult> { OperationResult.GetEmpty(property) };
        }
    }
}
