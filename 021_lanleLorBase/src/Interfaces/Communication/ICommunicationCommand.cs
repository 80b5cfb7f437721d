/*
 * Declares a cancellable command that reports an ExecutionResult, can be waited on with a timeout,
 * and can mark its failure as ignorable.
 */
namespace lanleLor.Base.Interfaces.Communication
{
	public interface ICommunicationCommand
	{
		bool Execute();
		void Cancel();
		ExecutionResult Result { get; }
		bool IgnoreFailure { get; }
		void WaitForExecution(int timeout);
	}
}
