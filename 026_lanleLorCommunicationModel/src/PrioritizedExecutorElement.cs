/*
 * One element scheduled on the PrioritizedExecutor: the item with its priority and execution mode,
 * and what the executor records about its runs.
 */
using lanleLor.Base;

namespace lanleLor.CommunicationModel
{
    public class PrioritizedExecutorElement<T>
    {
        public PrioritizedExecutorElement(T element, Priority priority, ExecutionMode executionMode)
        {
            Element = element;
            Priority = priority;
            ExecutionMode = executionMode;
        }

        public T Element { get; }
        public Priority Priority { get; }
        public ExecutionMode ExecutionMode { get; }

        /// <summary>
        /// The priority the queue orders by: the higher, the earlier.
        /// </summary>
        public int LivePriority => (int)Priority;

        public virtual bool WasExecuted { get; set; }
        public int NumberOfExecutions { get; set; }

        protected bool Equals(PrioritizedExecutorElement<T> other)
        {
            return Equals(Element, other.Element) && Priority == other.Priority && ExecutionMode == other.ExecutionMode;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj is PrioritizedExecutorElement<T> other && Equals(other);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((Element != null ? Element.GetHashCode() : 0) * 397) ^ (int)Priority ^ ((int)ExecutionMode << 8);
            }
        }

        public override string ToString() => $"{Element} ({Priority}, {ExecutionMode})";
    }
}
