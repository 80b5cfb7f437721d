/*
 * Immutable event payload that carries one element of type T together with a Priority and an
 * ExecutionMode, all fixed at construction.
 */
using System;

namespace lanleLor.Base
{
    public class PrioritizedExecutorEventArgs<T> : EventArgs
    {
        public T Element { get; }

        public Priority Priority { get; }

        public ExecutionMode ExecutionMode { get; }

        public PrioritizedExecutorEventArgs(T element, Priority priority, ExecutionMode executionMode)
        {
            Element = element;
            Priority = priority;
            ExecutionMode = executionMode;
        }
    }
}
