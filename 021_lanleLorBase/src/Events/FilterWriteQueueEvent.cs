using System;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.Base.Events
{
    /// <summary>
    /// Asks the write queues to drop the queued items whose key matches the predicate.
    /// </summary>
    public class FilterWriteQueueEvent<TK> : CompositePresentationEvent<Func<TK, bool>>
    {
    }
}
