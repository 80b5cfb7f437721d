namespace Cyteza.Kim.DataStructures
{
	/// <summary>
	/// A queue that takes each element at most once over its whole life: an element enqueued before,
	/// even one already dequeued, is not enqueued again.
	/// </summary>
	public class QueueMaxOnce<T>
	{
		private readonly Queue<T> queue = new();
		private readonly HashSet<T> seen = new();

		public int Count => queue.Count;

		/// <returns>Whether the element was new and is now queued.</returns>
		public bool Enqueue(T element)
		{
			if (!seen.Add(element))
				return false;
			queue.Enqueue(element);
			return true;
		}

		public T Dequeue() => queue.Dequeue();
	}
}
