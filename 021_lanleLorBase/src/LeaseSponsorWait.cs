/*
 * Blocks the caller until a full wait period passes with no new sponsorship. Wait queues its own
 * time and then waits on an auto-reset event. Each Sponsor call, typically from another thread,
 * replaces the queued time and signals the event. The waiting loop then wakes, dequeues the new
 * time and waits again, and it returns once a wait ends with the queue empty.
 */
using System.Collections.Generic;
using System.Threading;

namespace lanleLor.Base
{
    public sealed class LeaseSponsorWait
    {
        private readonly object _lock = new object();
        private readonly Queue<int> _waitTimes = new Queue<int>();
        private readonly AutoResetEvent _currentAutoResetEvent = new AutoResetEvent(false);
        public void Wait(int waitTimeInMs)
        {
            ResetQueue(waitTimeInMs);
            int waitTime;
            while (TryGetWaitTime(out waitTime))
            {
                // Clears the signal that ResetQueue raised at the start of Wait; without this, the
                // first WaitOne would return at once and Wait would exit without waiting.
                _currentAutoResetEvent.Reset();
                // wait for new sponsor
                _currentAutoResetEvent.WaitOne(waitTime);
            }
        }

        public void Sponsor(int timeInMs)
        {
            ResetQueue(timeInMs);
        }
        private bool TryGetWaitTime(out int waitTime)
        {
            lock (_lock)
            {
                if (_waitTimes.Count == 0)
                {
                    waitTime = int.MinValue;
                    return false;
                }
                waitTime = _waitTimes.Dequeue();
                return true;
            }
        }
        private void ResetQueue(int waitTimeInMs)
        {
            lock (_lock)
            {
                // Only the latest sponsorship counts: after Sponsor(500) and then Sponsor(200)
                // before the waiter wakes, the next wait lasts 200 ms.
                _waitTimes.Clear();
                _waitTimes.Enqueue(waitTimeInMs);
            }
            _currentAutoResetEvent.Set();
        }
    }
}
