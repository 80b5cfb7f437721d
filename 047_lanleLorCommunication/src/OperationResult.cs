/*
 * Holds the outcome of one device operation: the property it concerned, an optional channel, the
 * value that was read and the execution result. Callers can set a failure cause and a custom error
 * text afterwards.
 */
using lanleLor.Base;
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Communication {
	public class OperationResult : IOperationResult {
	    private readonly int? _channel;

	    public OperationResult(DeviceInfoProperty property, object value, ExecutionResult executionResult) {
			Property = property;
			Value = value;
			_channel = null;
			Result = executionResult;
		}

		/// <summary>
		/// The first constructor leaves Channel null. This overload chains to it and then sets the
		/// channel.
		/// </summary>
		public OperationResult(DeviceInfoProperty property, int channel, object value, ExecutionResult executionResult)
		    : this(property, value, executionResult) {
		    _channel = channel;
		}

		public DeviceInfoProperty Property { get; }

		public int? Channel => _channel;

		public object Value { get; }

        public OperationResultFailCause FailCause { get; set; }

        public ExecutionResult Result { get; set; }

	    public string CustomMessageInCaseOfError { get; set; }

		/// <summary>
		/// Builds a result with no value for a property that produced no data. By default it is a
		/// success with no fail cause.
		/// </summary>
		public static OperationResult GetEmpty(DeviceInfoProperty property, OperationResultFailCause failCause = OperationResultFailCause.None, ExecutionResult executionResult = ExecutionResult.Success) {
			return new OperationResult(property, null, executionResult) {FailCause = failCause};
		}
	}
}
