/*
 * Polls a value on a timer thread and hands each result to the UI dispatcher, either forever or
 * for a fixed span after which it stops and raises a stop callback. Each tick runs requestAction
 * off the UI thread, then queues updateAction with the result on the dispatcher at Render
 * priority. The remaining span is the only state the tick handler changes, and Start reloads it,
 * so each Start begins a fresh countdown. The dispatcher is required; a null callback is skipped.
 */
using System;
using System.Threading;
using System.Windows.Threading;
using System.Timers;

namespace dalnetix.UI.Util
{
    public sealed class CyclicRequester<T> : IDisposable
    {
        private Dispatcher dispatcher;
        private Func<T> requestAction;
        private Action<T> updateAction;
        private Action stopAction;

        private System.Timers.Timer timer;
        private TimeSpan interval;
        private TimeSpan period;
        private TimeSpan timeSpan;
        private bool disposed;
        private bool perpetual;

        /// <summary>
        /// Perpetual form: interval is in milliseconds, and period is unused and passed as zero.
        /// </summary>
        public CyclicRequester(Dispatcher dispatcher, Func<T> requestAction, Action<T> updateAction, Action stopAction, int interval) :
            this(dispatcher, requestAction, updateAction, stopAction, 0, interval, true)
        {
        }
        public CyclicRequester(Dispatcher dispatcher, Func<T> requestAction, Action<T> updateAction, Action stopAction, int period, int interval) :
            this(dispatcher, requestAction, updateAction, stopAction, period, interval, false)
        {
        }
        /// <summary>
        /// The integer period is read as seconds and the interval as milliseconds, so period 3 with
        /// interval 500 allows six polling ticks.
        /// </summary>
        public CyclicRequester(Dispatcher dispatcher, Func<T> requestAction, Action<T> updateAction, Action stopAction, int period, int interval, bool perpetual) :
            this(dispatcher, requestAction, updateAction, stopAction, TimeSpan.FromSeconds(period), TimeSpan.FromMilliseconds(interval), perpetual)
        {
        }
        public CyclicRequester(Dispatcher dispatcher, Func<T> requestAction, Action<T> updateAction, Action stopAction, TimeSpan period, TimeSpan interval, bool perpetual)
        {
            if (dispatcher == null)
                throw new ArgumentNullException("dispatcher");
            this.dispatcher = dispatcher;
            this.requestAction = requestAction;
            this.updateAction = updateAction;
            this.stopAction = stopAction;
            this.period = period;
            this.interval = interval;
            this.perpetual = perpetual;

            CreateTimer();
        }

        public bool IsRunning
        {
            get { return timer != null && timer.Enabled; }
        }

        public void Start()
        {
            Start(true);
        }

        public void Start(bool runAhead)
        {
            if (!perpetual)
                timeSpan = period;

            if (runAhead)
                ThreadPool.QueueUserWorkItem((o) => { Trigger(); });

            if (timer == null)
                CreateTimer();

            timer.Start();
        }

        public void Stop()
        {
            Stop(false);
        }

        public void Stop(bool notify)
        {
            timer.Stop();
            if (notify && stopAction != null)
                dispatcher.BeginInvoke(stopAction, DispatcherPriority.Background);
        }

        private void CreateTimer()
        {
            timer = new System.Timers.Timer(interval.TotalMilliseconds);
            if (perpetual)
                timer.Elapsed += OnPerpetualTimerElapsed;
            else
                timer.Elapsed += OnTemporaryTimerElapsed;
        }

        private void OnPerpetualTimerElapsed(object sender, ElapsedEventArgs args)
        {
            Trigger();
        }

        private void OnTemporaryTimerElapsed(object sender, ElapsedEventArgs args)
        {
            // Example: period 3 s and interval 1 s give ticks at 3, 2 and 1 remaining that each
            // poll, and the fourth tick sees zero and stops with notification.
            if (timeSpan > TimeSpan.Zero)
            {
                Trigger();
                timeSpan -= interval;
            }
            else
            {
                Stop(true);
            }
        }

        private void Trigger()
        {
            T value = default(T);

            if (requestAction != null)
                value = requestAction();

            if (updateAction != null)
                dispatcher.BeginInvoke(updateAction, DispatcherPriority.Render, value);
        }

        public void Dispose() { Dispose(true); }
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing && timer != null)
                    timer.Close();

                timer = null;
                disposed = true;
            }
        }
    }
}
