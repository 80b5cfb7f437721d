/*
 * CyclicActivator repeatedly posts fireAction to a Dispatcher from a System.Timers.Timer, whose
 * ticks run off the dispatcher thread. It runs either without end or for a limited period, after
 * which stopAction is posted. Start can fire once right away and always restarts the countdown;
 * Stop halts the timer, and Dispose closes it.
 */
using System;
using System.Windows.Threading;
using System.Threading;
using Timer = System.Timers.Timer;
using System.Timers;

namespace dalnetix.UI.Util
{
    public sealed class CyclicActivator : IDisposable
    {
        private readonly Dispatcher dispatcher;
        private readonly Action fireAction;
        private readonly Action stopAction;

        private Timer timer;
        private TimeSpan interval;
        private TimeSpan period;
        private TimeSpan timeSpan;
        private bool disposed;
        private bool perpetual;

        public CyclicActivator(Dispatcher dispatcher, Action fireAction, Action stopAction, int interval)
            : this(dispatcher, fireAction, stopAction, 0, interval, true)
        { }

        public CyclicActivator(Dispatcher dispatcher, Action fireAction, Action stopAction, int period, int interval)
            : this(dispatcher, fireAction, stopAction, period, interval, false)
        { }

        /// <summary>
        /// The period is given in seconds and the interval in milliseconds.
        /// </summary>
        public CyclicActivator(Dispatcher dispatcher, Action fireAction, Action stopAction, int period, int interval, bool perpetual)
            : this(dispatcher, fireAction, stopAction, new TimeSpan(0, 0, period), new TimeSpan(0, 0, 0, 0, interval), perpetual)
        { }

        /// <summary>
        /// A null dispatcher throws, since every action is posted through it; null actions are
        /// allowed and are simply not posted.
        /// </summary>
        public CyclicActivator(Dispatcher dispatcher, Action fireAction, Action stopAction, TimeSpan period, TimeSpan interval, bool perpetual)
        {
            if (dispatcher == null)
                throw new ArgumentNullException("dispatcher");

            this.dispatcher = dispatcher;
            this.fireAction = fireAction;
            this.stopAction = stopAction;
            this.period = period;
            this.interval = interval;
            this.perpetual = perpetual;

            this.CreateTimer();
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
            {
                // The immediate fire goes through the thread pool and does not count against the
                // period.
                ThreadPool.QueueUserWorkItem(o =>
                {
                    Trigger();
                });
            }

            // The timer is recreated here after Dispose has set it to null.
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
            timer = new Timer(interval.TotalMilliseconds);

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
            // With a period of 2 s and an interval of 500 ms, the ticks at 0.5, 1.0, 1.5 and 2.0 s
            // fire with 2000, 1500, 1000 and 500 ms left. The tick at 2.5 s stops the timer and
            // posts stopAction.
            if (timeSpan > TimeSpan.Zero)
            {
                Trigger();
                timeSpan -= interval;
            }
            else Stop(true);
        }

        private void Trigger()
        {
            // fireAction is posted at Render priority, above the Background priority used for
            // stopAction.
            if (fireAction != null)
                dispatcher.BeginInvoke(fireAction, DispatcherPriority.Render);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (timer != null)
                        timer.Close();
                }

                timer = null;
                disposed = true;
            }
        }
    }
}
