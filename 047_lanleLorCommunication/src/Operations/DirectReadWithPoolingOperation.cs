/*
 * Reads one property again and again through the shared timed command queue. It stops when a
 * caller-supplied condition accepts the value or the attempt limit is reached, and pauses between
 * attempts.
 */
using System;
using System.Collections.Generic;
using lanleLor.Base;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Communication.Commands;
using lanleLor.CommunicationModel;
using lanleLor.Utils;

namespace lanleLor.Communication.Operations {

    public class DirectReadWithPoolingOperation : Operation
	{
	    private readonly int _maxNumberOfPoolings;
	    private readonly int _delayBetwenPoolings;

	    internal Func<byte[], bool> EndPoolingCondition { get; }

        public DirectReadWithPoolingOperation(IOperationRequest operationRequest, DeviceInfo deviceInfo, Func<byte[], bool> endPoolingCondition, int maxNumberOfPoolings, int delayBetwenPoolings) : base(deviceInfo, operationRequest.DeviceInfoProperty)
	    {
	        EndPoolingCondition = endPoolingCondition;
	        _maxNumberOfPoolings = maxNumberOfPoolings;
	        _delayBetwenPoolings = delayBetwenPoolings;
	    }

	    public override IEnumerable<IOperationResult> Execute(IDeviceAccess deviceAccess, int channel, double timerRates)
	    {
	        var results = new List<OperationResult>();
	        try
	        {
	            // At most one result is returned: the first accepted value, or the last value read
	            // if none is accepted. Example with 3 attempts and no match: reads happen at tries
	            // 0, 1 and 2, and the result comes from try 2. A limit of 0 gives no result. An
	            // accepted value breaks out before the pause, while the last failed attempt still
	            // pauses.
	            for (int try_no = 0; try_no < _maxNumberOfPoolings; try_no++)
	            {
	                var command = new ReadPropertyCommand(deviceAccess, DeviceInfoProperty, (byte)channel);
	                TimeDrivenCommandQueue.Instance.Enqueue(command);
	                // Each attempt waits on its own queued command, with a 5000 timeout, before
	                // converting and checking the value.
	                command.WaitForExecution(5000);

	                var value = ArrayUtils.ConvertToByteArray(command.Value);

	                if (EndPoolingCondition(value))
	                {
	                    results.Add(new OperationResult(DeviceInfoProperty, channel, value, command.Result));
	                    break;
	                }

	                if (try_no == _maxNumberOfPoolings - 1)
	                {
	                    results.Add(new OperationResult(DeviceInfoProperty, channel, value, command.Result));
	                }

	                System.Threading.Thread.Sleep(_delayBetwenPoolings);
	            }
	            return results;
	        }
	        catch (Exception)
	        {
	            throw;
	        }
	    }
	}
}
