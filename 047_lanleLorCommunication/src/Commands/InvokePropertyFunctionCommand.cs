/*
 * Command that calls a function property on the device through IDeviceAccess with the given alias,
 * object index, property index and payload, and keeps the returned bytes as Value.
 */
using System.Collections.Generic;
using System.Linq;
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Communication.Commands
{
    public class InvokePropertyFunctionCommand : CommunicationCommandBase
    {
        private readonly byte _objectIdx;
        private readonly byte _propertyIdx;
        private readonly IEnumerable<byte> _data;

        public string Alias { get; }

        public InvokePropertyFunctionCommand(string alias, IDeviceAccess deviceAccess, byte objectIdx, byte propertyIdx, IEnumerable<byte> data) : base(deviceAccess)
        {
            _objectIdx = objectIdx;
            _propertyIdx = propertyIdx;
            _data = data;
            Alias = alias;
            // Starts as None. If InvokeFunctionProperty throws, Execute never reaches Set, so a
            // waiter ends with Timeout after its wait.
            Result = ExecutionResult.None;
        }

        public override bool Execute()
        {
            IEnumerable<byte> data = DeviceAccess.InvokeFunctionProperty(Alias, _objectIdx, _propertyIdx, _data);
            Value = data;
            Result = ExecutionResult.Success;
            AutoResetEvent.Set();
            return true;
        }

        public override string ToString()
        {
            // Each byte becomes two-digit uppercase hex, e.g. bytes 1 and 171 give "0x01,0xAB"; a
            // null payload prints "No data".
            var dataString = _data != null ? string.Join(",", _data.Select(d => "0x" + d.ToString("X2"))) : "No data";
            return GetType().Name + " " + Alias + ", Data: " + dataString;
        }
    }
}
