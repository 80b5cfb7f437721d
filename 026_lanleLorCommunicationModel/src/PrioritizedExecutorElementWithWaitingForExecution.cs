/*
 * Wraps a prioritized executor element with a semaphore that starts at zero and is released
 * whenever WasExecuted is set to true, so a caller can wait on ExecutionEvent until the executor
 * marks the element as run.
 */
using System;
using System.Threading;

using lanleLor.Base;

namespace lanleLor.CommunicationModel
{
    internal class PrioritizedExecutorElementWithWaitingForExecution<T> : PrioritizedExecutorElement<T>, IDisposable
    {
        public SemaphoreSlim ExecutionEvent { get; } = new SemaphoreSlim(0);

        internal PrioritizedExecutorElementWithWaitingForExecution(T element, Priority priority, ExecutionMode executionMode) : base(element, priority, executionMode)
        {
        }

        private bool _wasExecuted;
        public override bool WasExecuted
        {
            get => _wasExecuted;
            set
            {
                _wasExecuted = value;

                // Each true assignment adds one release, so setting it true twice lets two waits
                // through, while setting it false releases nothing.
                if (value)
                {
                    ExecutionEvent.Release();
                }
            }
        }

        public void Dispose()
        {
            ExecutionEvent.Dispose();
        }
    }
}
