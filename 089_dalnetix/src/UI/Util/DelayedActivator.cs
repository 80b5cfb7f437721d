/*
 * Fires one callback on the UI dispatcher a set delay after Start, then stops its timer and can
 * notify through a second callback. The timer is recreated on Start if it was released, and each
 * Start after a stop waits the full delay again.
 */
using System;
using System.Windows.Threading;
using System.Timers;

namespace dalnetix.UI.Util
{
    public sealed class DelayedActivator : IDisposable
    {
        private Dispatcher dispatcher;
        private Action fireAction;
        private Action stopAction;

        private Timer timer;
        private TimeSpan period;
        private bool disposed;

        public DelayedActivator(Dispatcher dispatcher, Action fireAction, int period)
            : this(dispatcher, fireAction, null, period)
        {
        }
        /// <summary>
        /// The integer period is in milliseconds and is turned into a TimeSpan.
        /// </summary>
        public DelayedActivator(Dispatcher dispatcher, Action fireAction, Action stopAction, int period)
            : this(dispatcher, fireAction, stopAction, new TimeSpan(0, 0, 0, 0, period))
        {
        }

        public DelayedActivator(Dispatcher dispatcher, Action fireAction, Action stopAction, TimeSpan period)
        {
            if (dispatcher == null)
                throw new ArgumentNullException("dispatcher");
            this.dispatcher = dispatcher;
            this.fireAction = fireAction;
            this.stopAction = stopAction;
            this.period = period;

            CreateTimer();
        }

        public bool IsRunning
        {
            get { return timer != null && timer.Enabled; }
        }

        public void Start()
        {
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
            timer = new Timer(period.TotalMilliseconds);
            timer.Elapsed += OnTimerElapsed;
        }

        private void OnTimerElapsed(object sender, ElapsedEventArgs args)
        {
            // The timer repeats by default, so stopping right after the first tick is what makes
            // the activator one-shot. The fire callback is queued at Render and the stop notice at
            // the lower Background priority, so the fire callback runs first.
            Trigger();
            Stop(true);
        }

        private void Trigger()
        {
            // A null fireAction still lets the timer stop and notify.
            if (fireAction != null)
                dispatcher.BeginInvoke(fireAction, DispatcherPriority.Render);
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
