/*
 * Runs items of type T through an IExecutor on one background task, taking them from a thread-safe
 * priority queue so higher-priority work goes first. Critical items bypass the queue and run at
 * once on the thread pool. Start launches the worker loop, and Stop clears the working flag and
 * waits for the loop to signal that it has ended; the loop clears the queue on exit. Schedule adds
 * or replaces queued items and raises ElementScheduled, and the worker raises ElementExecuted
 * after each run. The ScheduleAndWait methods put a batch into a shared list and block or await
 * each element's ExecutionEvent.
 */
namespace lanleLor.CommunicationModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using lanleLor.Base;
    using lanleLor.Base.Logger;
    using lanleLor.Base.Interfaces;
    using lanleLor.Utils;
    using lanleLor.CommunicationModel.Interfaces;

    public class PrioritizedExecutor<T> : IPrioritizedExecutor<T>, IDisposable
        where T : class
    {
        #region Fields
        private readonly IExecutor<T> _executor;
        /// <summary>
        /// Shared by the worker, the scheduling methods and the properties. The scheduling paths
        /// also lock on this instance so that a lookup and the insert or removal after it happen
        /// together.
        /// </summary>
        private readonly ThreadSafePriorityQueue<PrioritizedExecutorElement<T>> _priorityQueue 
            = new ThreadSafePriorityQueue<PrioritizedExecutorElement<T>>();
        private bool _disposed = false;
        /// <summary>
        /// Elements added by the ScheduleAndWait methods. Stop disposes their events, and each
        /// waiting call removes its own elements when it returns. Access is locked on the list.
        /// </summary>
        private readonly List<PrioritizedExecutorElementWithWaitingForExecution<T>> _blockingElements 
            = new List<PrioritizedExecutorElementWithWaitingForExecution<T>>();
        private Task _worker;
        private bool _working;
        private AutoResetEvent _stopEvent;
        private CancellationTokenSource _cancellationTokenSource;
        #endregion

        #region Constructor
        public PrioritizedExecutor(IExecutor<T> executor)
        {
            this._executor = executor;
        }
        #endregion

        #region Events
        public event EventHandler<PrioritizedExecutorEventArgs<T>> ElementScheduled;
        public event EventHandler<PrioritizedExecutorEventArgs<T>> ElementExecuted;
        public event EventHandler AllElementsRemoved;
        #endregion Events
        #region Properties

        /// <summary>
        /// Gets the number of all operations.
        /// </summary>
        /// <returns>Operation count.</returns>
        public int NumberOfAllOperations => this._priorityQueue.Count;

        /// <summary>
        /// Gets the number of operations with above normal priority.
        /// </summary>
        /// <returns>Operation count.</returns>
        public int NumberOfOperationsWithAboveNormalPriority => this._priorityQueue.CountElements((int)Priority.Highest);
        /// <summary>
        /// Counts runs the worker takes from the queue. Critical items run directly by Schedule are
        /// not counted, and Clear resets the count to zero.
        /// </summary>
        public int NumberOperationsExecutions { get; private set; } = 0;

        public bool HasCyclicalOperations => this._priorityQueue.Contains(x => x.ExecutionMode == ExecutionMode.Cyclic);
    #endregion

    #region Methods
    #region Public methods
    private async Task BackgroundWorkerDoWork()
    {
        while (this._working)
        {
            PrioritizedExecutorElement<T> retrievedElement;

            // The predicate flags cyclic elements to PeekAndPushBackConditionally. A null result
            // means nothing was taken, which leads to a 100 ms pause before polling again.
            if ((retrievedElement = this._priorityQueue.PeekAndPushBackConditionally(element => element != null && element.ExecutionMode == ExecutionMode.Cyclic)) != null)
            {
                try
                {
                    await this._executor.ExecuteAsync(retrievedElement.Element);
                    // Critical items reach the queue only through the ScheduleAndWait methods,
                    // because Schedule runs them directly. The dynamic access means Element must
                    // expose Name at runtime, or the runtime binder throws.
                    if (retrievedElement.Priority == Priority.Critical)
                    {
                        Console.WriteLine($"Executed {((dynamic)retrievedElement.Element).Name}, elements in queue: {this._priorityQueue.Count}, {this._priorityQueue}");
                    }
                }
                catch (Exception exception)
                {
                    Logger.GetLogger().LogError($"Error when executing priority queue item. Reason {exception.Message}");
                }
                finally
                {
                    // Set in finally, so the element is marked executed even when ExecuteAsync
                    // throws.
                    retrievedElement.WasExecuted = true;
                }
                retrievedElement.NumberOfExecutions++;
                ElementExecuted?.Invoke(this, new PrioritizedExecutorEventArgs<T>(retrievedElement.Element,
                        retrievedElement.Priority,
                        retrievedElement.ExecutionMode));

                this.NumberOperationsExecutions++;
            }
            else
            {
                await Task.Delay(100);
            }
        }
        // Reached once Stop clears _working. The loop finishes its current item, then the queue is
        // cleared and the stop event is set so that Stop's wait can return.
        try
        {
            this.Clear();
            if ((this._worker != null && this._worker.Status == TaskStatus.Created) || (this._worker.Status == TaskStatus.RanToCompletion) || (this._worker.Status == TaskStatus.Faulted))
                this._worker.Dispose();
            this._stopEvent?.Set();
        }
        catch (Exception exception)
        {
            Logger.GetLogger().LogError($"Error when executing priority queue item. Reason {exception.Message}");
        }
    }

    public void Start()
    {
        if (this._working)
            return;
        // A new event is created unsignaled on every start, and the worker sets it when its loop
        // ends.
        this._stopEvent = new AutoResetEvent(false);
        this._working = true;

        this._worker = Task.Run(async () =>
        {
            await this.BackgroundWorkerDoWork();
        });
    }

    public void Stop()
    {
        if (!this._working)
            return;
        this._working = false;
        var result = true;
        // Waits at most five seconds for the worker to signal, and shutdown continues either way.
        if (this._stopEvent != null)
            result = this._stopEvent.WaitOne(5000);
        lock (this._blockingElements)
        {
            foreach (var element in this._blockingElements)
                element.ExecutionEvent.Dispose();
            // The asynchronous wait observes this token, and an OperationCanceledException there is
            // reported as TimeoutForSingleElement.
            this._cancellationTokenSource?.Cancel(true);
            this._blockingElements.Clear();
        }
        this._stopEvent?.Dispose();
        this._stopEvent = null;
    }

        /// <summary>
        /// Resets the execution counter, empties the queue and raises AllElementsRemoved. The
        /// worker also calls this on exit, so stopping discards pending operations.
        /// </summary>
        public void Clear()
        {
            this.NumberOperationsExecutions = 0;
            this._priorityQueue.Clear();
            this.AllElementsRemoved?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Passes the priority to the queue as its integer value, and raises AllElementsRemoved
        /// even though higher-priority items remain.
        /// </summary>
        public void RemoveAllWithSpecifiedOrSmallePriority(Priority priorityToBeRemoved)
        {
            this._priorityQueue.RemoveAllWithSpecifiedOrSmallerPriority((int)priorityToBeRemoved);
            this.AllElementsRemoved?.Invoke(this, EventArgs.Empty);
        }

        public void Schedule(T item, Priority priority, ExecutionMode executionMode)
        {
            // Operations with critical priority run on the thread pool, so they are executed faster than the rest which remain on the priority queue.
            if (priority == Priority.Critical)
            {
                System.Threading.Tasks.Task.Run(async () =>
                {
                    await _executor.ExecuteAsync(item);
                });
            }
            else
            {
                lock(this._priorityQueue)
                {
                    // Matches by the wrapped item's equality. If the queued entry has the same
                    // execution mode, it is removed and replaced by one with the new priority. If
                    // the mode differs, the existing entry is kept and a new one is added beside
                    // it, unless the queue already holds an equal element.
                    if(this._priorityQueue.TryGet(pee => pee.Element.Equals(item), out var retrievedElement))
                    {
                        if(executionMode == retrievedElement.Element.ExecutionMode)
                        {
                            this._priorityQueue.Remove(retrievedElement.Element);
                        }
                        var newExecutableQueueInstance = new PrioritizedExecutorElement<T>(item, priority, executionMode);
                        this.Schedule(newExecutableQueueInstance, true);
                    }
                    else
                    {
                        var newExecutableQueueInstance = new PrioritizedExecutorElement<T>(item, priority, executionMode);
                        this.Schedule(newExecutableQueueInstance, true);
                    }
                }
            }
        }

        public bool ScheduleIfNotAlreadyScheduled(T item, Priority priority, ExecutionMode executionMode)
        {
            // The lock is reentrant, so the nested lock Schedule takes on the same thread does not
            // block; together they make the check and the insert one step.
            lock (_priorityQueue)
            {
                if (_priorityQueue.TryGet(pee => pee.Element.Equals(item), out var retrievedElement))
                {
                    return false;
                }
                else
                {
                    // A Critical item passes the check but is run immediately rather than queued,
                    // so true here does not mean it is waiting in the queue.
                    Schedule(item, priority, executionMode);
                    return true;
                }
            }
        }

        public void Schedule(IEnumerable<T> items, Priority priority, ExecutionMode executionMode)
        {
            foreach (var item in items)
            {
                this.Schedule(item, priority, executionMode);
            }
        }

        public WaitForAllResult ScheduleAndWaitUntilAllExecuted(IEnumerable<T> items, Priority priority, ExecutionMode executionMode)
        {
            if (!_working)

                throw new InvalidOperationException("Executor is not started. You have to start it before it is operational.");
                      // Elements are appended to the shared list. Every entry of this batch is then
                      // enqueued with its live priority and announced, without the duplicate check
                      // that Schedule uses.
                      var added = items.Select(i => new PrioritizedExecutorElementWithWaitingForExecution<T>(i, priority, executionMode)).ToList();
                      lock (this._blockingElements)
                          this._blockingElements.AddRange(added);
            foreach (var ex in added)
            {
                this._priorityQueue.Enqueue(ex, ex.LivePriority);
                ElementScheduled?.Invoke(this, new PrioritizedExecutorEventArgs<T>(ex.Element,
                            ex.Priority,
                            ex.ExecutionMode));
                }

            try
            {
                // Waits on each element in turn for up to 25 seconds, so a batch of four can block
                // the caller for up to 100 seconds. Iterating over this call's own list keeps the
                // loop independent of Stop clearing the shared list.
                foreach (var ex in added)
                {
                    if (!ex.ExecutionEvent.Wait(25000))
                        return WaitForAllResult.TimeoutForSingleElement;
                   
                }
                return WaitForAllResult.OK;
            }
            catch(ObjectDisposedException)
            {
                return WaitForAllResult.ObjectDisposed;
            }
            finally
            {
                // This batch's elements are removed on every exit path, so the next batch starts without them.
                lock (this._blockingElements)
                    this._blockingElements.RemoveAll(e => added.Any(a => ReferenceEquals(a, e)));
            }

        }

        public async Task<WaitForAllResult> ScheduleAndWaitUntilAllExecutedAsync(IEnumerable<T> items, int elementExecutionTimeoutInMs, Priority priority)
        {
            if (!_working)
                throw new InvalidOperationException("Executor is not started. You have to start it before is operational.");
            // A fresh token source for each call lets Stop cancel the wait in progress.
            this._cancellationTokenSource = new CancellationTokenSource();

            var added = items.Select(i => new PrioritizedExecutorElementWithWaitingForExecution<T>(i, priority, ExecutionMode.Once)).ToList();
            lock (this._blockingElements)
                this._blockingElements.AddRange(added);
            foreach (var ex in added)
            {
                this._priorityQueue.Enqueue(ex, ex.LivePriority);
                ElementScheduled?.Invoke(this, new PrioritizedExecutorEventArgs<T>(ex.Element,
                            ex.Priority,
                            ex.ExecutionMode));

            }
            try
            {
                // The first element whose wait times out ends the call with
                // TimeoutForSingleElement, and later elements stay queued without being waited
                // for. With a 500 ms timeout and three elements, the call returns within about 1.5
                // seconds.
                foreach (var ex in added)
                {
                    if (!await ex.ExecutionEvent.WaitAsync(elementExecutionTimeoutInMs, this._cancellationTokenSource.Token))
                        return WaitForAllResult.TimeoutForSingleElement;
                }
                return WaitForAllResult.OK;
            }
            catch (ObjectDisposedException)
            {
                return WaitForAllResult.ObjectDisposed;
            }
            catch (OperationCanceledException)
            {
                return WaitForAllResult.TimeoutForSingleElement;
            }
            finally
            {
                lock (this._blockingElements)
                    this._blockingElements.RemoveAll(e => added.Any(a => ReferenceEquals(a, e)));
            }
        }

        #endregion
        #region Private methods
        private void Schedule(PrioritizedExecutorElement<T> executorElement, bool notifySchedule)
        {
            // An element equal to one already queued is neither enqueued nor announced.
            if (this._priorityQueue.Contains(ee => ee.Equals(executorElement)))
            {
                return;
            }
            this._priorityQueue.Enqueue(executorElement, executorElement.LivePriority);
            if (notifySchedule)
            {
                ElementScheduled?.Invoke(this, new PrioritizedExecutorEventArgs<T>(executorElement.Element,
                        executorElement.Priority,
                        executorElement.ExecutionMode));
            }
        }
        #endregion Private methods

        #region Destructors
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                // Stopping first lets the worker end and clear the queue. The extra Clear empties
                // the queue even when the executor was never started, because Stop returns at once
                // in that case.
                if (disposing)
                {
                    this.Stop();
                    this._priorityQueue.Clear();
                }

                this._disposed = true;
            }
        }

        ~PrioritizedExecutor()
        {
            this.Dispose(false);
        }
        #endregion
        #endregion
    }
}
