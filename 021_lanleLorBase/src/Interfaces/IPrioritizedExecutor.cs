/*
 * Declares a disposable executor that queues reference-type items by Priority and ExecutionMode,
 * raising events when items are scheduled or executed and when all are removed. Items can be
 * scheduled one at a time, in batches, only when not already scheduled, or as a batch the caller
 * waits on. That wait can be synchronous or a Task with a per-element timeout in milliseconds.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace lanleLor.Base.Interfaces
{
	/// <summary>
	/// Returned by the wait methods, and distinguishes a timeout for a single element from an
	/// overall timeout.
	/// </summary>
	public enum WaitForAllResult
	{
		AllExecuted,
		OK,
		ObjectDisposed,
		TimeoutForSingleElement,
		Interrupted,
		Timeout
	}
	
	public interface IPrioritizedExecutor<T> : IDisposable
		where T : class
	{
		event EventHandler<PrioritizedExecutorEventArgs<T>> ElementScheduled;
		event EventHandler<PrioritizedExecutorEventArgs<T>> ElementExecuted;
		event EventHandler AllElementsRemoved;
		
		int NumberOfAllOperations { get; }
		int NumberOfOperationsWithAboveNormalPriority { get; }
		int NumberOperationsExecutions { get; }
		bool HasCyclicalOperations { get; }
		void Start();
		void Stop();
		void Clear();
		void RemoveAllWithSpecifiedOrSmallePriority(Priority priorityToBeRemoved);
		void Schedule(T item, Priority priority, ExecutionMode executionMode);
		bool ScheduleIfNotAlreadyScheduled(T item, Priority priority, ExecutionMode executionMode);
		void Schedule(IEnumerable<T> items, Priority priority, ExecutionMode executionMode);
		WaitForAllResult ScheduleAndWaitUntilAllExecuted(IEnumerable<T> items, Priority priority, ExecutionMode executionMode);
		Task<WaitForAllResult> ScheduleAndWaitUntilAllExecutedAsync(IEnumerable<T> items, int elementExecutionTimeoutInMs, Priority priority);
	}
}
