namespace lanleLor.Base.Interfaces.Communication
{
    /// <summary>
    /// The one result of a CompositeOperation: the first child result with the joined bytes of all children,
    /// or the failure code of a failed run.
    /// </summary>
    public class CompositeOperationResult : IOperationResult
    {
        public CompositeOperationResult(IOperationResult firstResult, byte[] value)
        {
            Property = firstResult.Property;
            Channel = firstResult.Channel;
            Result = firstResult.Result;
            FailCause = firstResult.FailCause;
            CustomMessageInCaseOfError = firstResult.CustomMessageInCaseOfError;
            Value = value;
        }

        public CompositeOperationResult(int channel, ExecutionResult result)
        {
            Channel = channel;
            Result = result;
        }

        public DeviceInfoProperty Property { get; }
        public int? Channel { get; }
        public object Value { get; }
        public OperationResultFailCause FailCause { get; set; }
        public ExecutionResult Result { get; }
        public string CustomMessageInCaseOfError { get; set; }
    }
}
