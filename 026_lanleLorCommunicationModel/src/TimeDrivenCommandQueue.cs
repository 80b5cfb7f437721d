/*
 * Runs queued communication commands one at a time, paced by a System.Timers.Timer whose interval
 * comes from ExecutionsPerSecond. Enqueue adds commands only while the queue is running, so Start
 * must come first. Each timer tick dequeues one command under _commandExecutionLock and executes
 * it, retrying failures recursively up to three attempts before asking the situation handler
 * whether to try again. The progress monitor passed to Start receives the failure and success
 * notifications. Stop cancels every pending command and the one in flight and disposes the timer,
 * and Dispose simply calls Stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.CommunicationModel
{
    public class TimeDrivenCommandQueue : ITimeDrivenCommandQueue<ICommunicationCommand>, IDisposable
    {
        private const int MaximumNumberOfRetriesInCaseOfFailure = 3;

        private ITimeDrivenCommandQueueProgressMonitor<ICommunicationCommand> _progressMonitor;
        private ICommunicationCommand _currentCommand;

        private double _timerInterval; // implicitly in ms
        private Timer _timer;
        private readonly object _timerLock;
        private int _numberOfExecutions;
        private DateTime _startTime;
        private readonly Queue<ICommunicationCommand> _queue = new Queue<ICommunicationCommand>();
        private readonly object _commandExecutionLock = new object();

        private bool _isRunning;

        private static readonly Base.Logger.Logger Log = Base.Logger.Logger.GetLogger();

        /// <summary>
        /// The default of 3 per second gives an interval of 1000 / 3, about 333.3 ms; the timer
        /// itself is created only in Start.
        /// </summary>
        internal TimeDrivenCommandQueue()
        {
            _timerLock = new object();
            ExecutionsPerSecond = 3;
        }

        private const int NumberOfMilisecondsInSecond = 1000;

        /// <summary>
        /// Timer events can arrive on several threads, so a tick is skipped while stopped or busy,
        /// and the lock serializes any ticks that get past that check.
        /// </summary>
        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (!_isRunning || _currentCommand != null)
                return;
            lock (_commandExecutionLock)
            {
                // The queue has its own lock, shared with Enqueue and Stop, and it is held only
                // for the dequeue so callers can add commands while one executes.
                lock (_queue)
                {
                    if (!_queue.Any())
                        return;
                    _currentCommand = _queue.Dequeue();
                }
                // A null command can be enqueued, and it is dropped here, using up the tick.
                if (_currentCommand == null)
                    return;
                ExecuteCommunicationCommand(_currentCommand, 1);
                // Cleared so the next tick can run; Stop may also cancel and clear it.
                _currentCommand = null;
            }
        }

        /// <summary>
        /// numberOfExecutions is the attempt number, starting at 1; each retry is a recursive call
        /// with the number raised by one.
        /// </summary>
        private void ExecuteCommunicationCommand(ICommunicationCommand communicationCommand, int numberOfExecutions)
        {
            if (!_isRunning)
                return;
            if (communicationCommand != null)
            {
                var isExecuted = false;
                try
                {
                    isExecuted = communicationCommand.Execute();
                }
                catch (Exception e)
                {
                    // An exception counts as a failed attempt; unless the handler declines to
                    // continue, control falls through with isExecuted false into the retry path.
                    if (CommunicationSituationHandler?.ShouldContinueAfterFirstFailure(communicationCommand) == false)
                    {
                        _progressMonitor?.ExecutionFailed(communicationCommand);
                        Log.LogDebug(e, $"{CommunicationSituationHandler} decided to not continue after first failure of {communicationCommand}");
                        return;
                    }
                }
                // Counts every attempt, retries included, and feeds AverageExecutionsPerSecond.
                _numberOfExecutions++;
                if (!isExecuted)
                {
                    if (communicationCommand.IgnoreFailure)
                    {
                        Log.LogWarning($"Command {communicationCommand} has failed but it asks to ignore it.");
                        return;
                    }
                    // Example: attempts 1 and 2 fail and recurse with 2 and 3; a failure at 3
                    // notifies the monitor, and only a handler that agrees restarts the count at
                    // 1, otherwise the command is dropped.
                    if (numberOfExecutions == MaximumNumberOfRetriesInCaseOfFailure)
                    {
                        _progressMonitor?.ExecutionFailed(communicationCommand);
                        if (CommunicationSituationHandler != null && CommunicationSituationHandler.ShouldAttemptAgainAfterFailure(communicationCommand, numberOfExecutions))
                        {
                            Log.LogDebug(null, $"Repeating {communicationCommand} after user confirmation");
                            ExecuteCommunicationCommand(communicationCommand, 1);
                        }
                        return;
                    }
                    _progressMonitor?.ExecutionFailing(communicationCommand, numberOfExecutions);
                    Log.LogDebug(null, $"Repeating {communicationCommand} {numberOfExecutions} time");
                    ExecuteCommunicationCommand(communicationCommand, numberOfExecutions + 1);
                    return;
                }
                if (numberOfExecutions > 1)
                    Log.LogDebug(null, $"{communicationCommand} eventually succeeded after {numberOfExecutions} executions");
                _progressMonitor?.ExecutionEventuallySucceeded(communicationCommand, numberOfExecutions);
                // After a success the timer is enabled, when one exists.
                if (_timer != null)
                    _timer.Enabled = true;
            }
        }

        public void Enqueue(IEnumerable<ICommunicationCommand> commands)
        {
            lock (_queue)
            {
                if (!_isRunning)
                    return;
                foreach (var communicationCommand in commands)
                    _queue.Enqueue(communicationCommand);
            }
        }

        public void Enqueue(ICommunicationCommand command)
        {
            lock (_queue)
            {
                if (!_isRunning)
                    return;
                _queue.Enqueue(command);
            }
        }

        public double ExecutionsPerSecond
        {
            // With the default 333.3 ms interval this returns 3.
            get => NumberOfMilisecondsInSecond / _timerInterval;
            set
            {
                // For example, 4 per second gives 250 ms, and a running timer takes the new
                // interval at once.
                _timerInterval = NumberOfMilisecondsInSecond / value;
                if (_timer != null)
                    _timer.Interval = _timerInterval;
            }
        }

        public TimeSpan RunningTime => DateTime.Now.Subtract(_startTime);

        /// <summary>
        /// Counts attempts, not distinct commands: 30 attempts over 10 seconds gives 3.
        /// </summary>
        public double AverageExecutionsPerSecond => _numberOfExecutions / RunningTime.TotalSeconds;

        public ICommunicationSituationHandler CommunicationSituationHandler { get; set; }

        /// <summary>
        /// Clears leftover commands and resets the start time and attempt count, so the rate
        /// statistics cover only this run.
        /// </summary>
        public void Start(ITimeDrivenCommandQueueProgressMonitor<ICommunicationCommand> progressMonitor)
        {
            if (_isRunning)
                return;
            _queue.Clear();
            _isRunning = true;
            if (_timer != null)
                return;
            _progressMonitor = progressMonitor;
            _timer?.Dispose();
            _startTime = DateTime.Now;
            _numberOfExecutions = 0;
            _timer = new Timer();
            _timer.Elapsed += TimerElapsed;
            _timer.Interval = _timerInterval;
            _timer.Start();
        }

        public void Stop()
        {
            // Holding the queue lock stops Enqueue from adding commands while the pending ones are
            // cancelled and cleared.
            lock (_queue)
            {
                _isRunning = false;
                if (_timer != null)
                {
                    lock (_timerLock)
                    {
                        _timer?.Stop();
                        _timer?.Dispose();
                        _timer = null;
                    }
                }
                foreach (var communicationCommand in _queue)
                    communicationCommand?.Cancel();
                _queue.Clear();
                _currentCommand?.Cancel();
                _currentCommand = null;
            }
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// The constructor is internal, so other assemblies use this shared instance.
        /// </summary>
        public static TimeDrivenCommandQueue Instance { get; } = new TimeDrivenCommandQueue();
    }
}
