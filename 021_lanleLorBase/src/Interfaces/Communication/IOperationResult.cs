namespace lanleLor.Base.Interfaces.Communication
{
	public enum OperationResultFailCause
	{
		None,
		WorkInProgressTimeout,
		CommandUnknown
	}

	public interface IOperationResult
	{
		DeviceInfoProperty Property { get; }
		int? Channel { get; }
		object Value { get; }
		OperationResultFailCause FailCause { get; set; }
		ExecutionResult Result { get; }

		/// <summary>
		/// In case of error this field can contain custom message to be displayed to the user.
		/// </summary>
		string CustomMessageInCaseOfError { get; set; }
	}
}
