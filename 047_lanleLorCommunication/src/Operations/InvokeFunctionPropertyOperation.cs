/*
 * Calls a function property on a device by queueing an invoke command. It passes the raw result
 * bytes to an optional handler, pauses if asked to, and reports one result.
 */
using System;
using System.Collections.Generic;
using lanleLor.Base;
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Communication.Operations {

    public class InvokeFunctionPropertyOperation : Operation
	{
        private readonly byte _objectIdx;
        private readonly byte _propertyIdx;
        private readonly IEnumerable<byte> _value;
	    private readonly Action<byte[]> _resultHandler;

	    public int SleepTimeAfterExecution { get; }

        /// <summary>
        /// The property is named from its indexes: objectIdx 3 and propertyIdx 51 give
        /// Object3.Property51. The payload also becomes the operation's Value.
        /// </summary>
        public InvokeFunctionPropertyOperation(byte objectIdx, byte propertyIdx, IEnumerable<byte> value, Action<byte[]> resultHandler, int sleepTimeAfterExecutiuon = 0)
            : base(
                null,
                new DeviceInfoProperty
                {
                    ObjectId = objectIdx,
                    PropertyId = propertyIdx,
                    Name = $"Object{objectIdx}.Property{propertyIdx}"
                }, value)
        {
            _objectIdx = objectIdx;
            _propertyIdx = propertyIdx;
            _value = value;
	        _resultHandler = resultHandler;
	        SleepTimeAfterExecution = sleepTimeAfterExecutiuon;
	    }

	    public override IEnumerable<IOperationResult> Execute(IDeviceAccess deviceAccess, int channel, double timerRates)
	    {
	        // The alias comes from DeviceInfoProperty.Name at execution time, so renaming the
	        // property later changes what is sent.
	        var command = new Commands.InvokePropertyFunctionCommand(DeviceInfoProperty.Name, deviceAccess, _objectIdx, _propertyIdx, _value);
            CommunicationModel.TimeDrivenCommandQueue.Instance.Enqueue(command);
            command.WaitForExecution(5000);

	        // The cast needs the command value to be a byte array or null.
	        var value = (byte[]) command.Value;
            _resultHandler?.Invoke(value);

	        if (SleepTimeAfterExecution > 0) {
	            System.Threading.Thread.Sleep(SleepTimeAfterExecution);
	        }
            // Always reports channel 0, whatever the channel argument.
            return new[] {new OperationResult(DeviceInfoProperty, 0, value, command.Result)};
        }
	}
}
