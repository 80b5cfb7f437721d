/*
 * Declares a disposable queue that runs communication commands at a settable rate. It reports
 * repeated failures, final failures and late successes to the progress monitor passed to Start,
 * and it tracks running time and the average rate achieved.
 */
using System;
using System.Collections.Generic;
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Base.Interfaces
{
	public interface ITimeDrivenCommandQueueProgressMonitor<T>
	{
		/// <summary>
		/// Receives the failure count so far, whereas ExecutionEventuallySucceeded receives a retry
		/// count.
		/// </summary>
		void ExecutionFailing(T element, int numberOfFailures);

		void ExecutionFailed(T element);

		void ExecutionEventuallySucceeded(T element, int numberOfRetries);
	}

	public interface  ITimeDrivenCommandQueue<T> : IDisposable
		where T : ICommunicationCommand
	{
		void Enqueue(IEnumerable<T> command);

		void Enqueue(T command);

		double ExecutionsPerSecond { get; set; }

		TimeSpan RunningTime { get; }

		double AverageExecutionsPerSecond { get; }

		ICommunicationSituationHandler CommunicationSituationHandler { set; }

		void Start(ITimeDrivenCommandQueueProgressMonitor<T> progressMonitor);

		void Stop();
	}
}
