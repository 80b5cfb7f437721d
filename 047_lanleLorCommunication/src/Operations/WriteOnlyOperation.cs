/*
 * Writes one property value to the device through the shared timed command queue and reports the
 * outcome without a value.
 */
using System.Collections.Generic;
using lanleLor.Base;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Communication.Commands;
using lanleLor.CommunicationModel;
using lanleLor.Utils;

namespace lanleLor.Communication.Operations {

    public class WriteOnlyOperation : Operation
    {
		public WriteOnlyOperation(IOperationRequest operationRequest, DeviceInfo deviceInfo) : base(deviceInfo, operationRequest.DeviceInfoProperty, operationRequest.Value) {
		}

		public override IEnumerable<IOperationResult> Execute(IDeviceAccess deviceAccess, int channel, double timerRates) {
			var elements = 1;

			// When no value was given, the comma-separated Data string is parsed instead. An
			// array's length becomes the element count, so a 4-byte array writes 4 elements, while
			// any other value writes 1.
			var value = Value ?? ArrayUtils.ConvertToByteArray(DeviceInfoProperty.Data, ',');
			if (value.GetType().IsArray) {
				elements = ((System.Array) value).Length;
			}

			var command = new WritePropertyCommand(deviceAccess, DeviceInfoProperty, (byte)channel, elements, value);
			TimeDrivenCommandQueue.Instance.Enqueue(command);
			command.WaitForExecution(5000);
			return new[] {new OperationResult(DeviceInfoProperty, null, command.Result)};
		}
	}
}
