/*
 * Event arguments that carry one typed item for a timer-elapsed event, set only in the
 * constructor.
 */
using System;

namespace lanleLor.CommunicationModel
{
    public class TimerElapsedEventArgs<T> : EventArgs
    {
        public TimerElapsedEventArgs(T item)
        {
            Item = item;
        }
        public T Item { get; private set; }
    }
}
