/*
 * Counts executed operations against a total and reports each operation's description and
 * ExecutionResult. It returns a status view model either synchronously or as a Task.
 */
using System.Threading.Tasks;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Base.ViewModels;

namespace lanleLor.Base.Interfaces
{
	public interface IExtensionInitializationProgressController
	{
		int NumberOfExecutedOperations { get; set; }
		int TotalNumberOfOperationsToBeExecuted { get; set; }
		OperationExecutionStatusViewModel ReportOperationExecution(string description, ExecutionResult executionResult);
		Task<OperationExecutionStatusViewModel> ReportOperationExecutionAsync(string description, ExecutionResult executionResult);
	}
}
