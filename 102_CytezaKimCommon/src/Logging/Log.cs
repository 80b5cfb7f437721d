/*
 * Keeps log messages in a thread-safe stack, so enumeration yields the newest entry first. For
 * each written entry it raises an Add change notification through the given synchronization
 * context rather than on the writing thread.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading;

namespace Cyteza.Kim.Common.Logging
{
	internal class Log : ILogger, INotifyCollectionChanged, IEnumerable<ILogEntry>, IEnumerable
	{
		private readonly ConcurrentStack<LogEntry> entries;
		private readonly SynchronizationContext synchronizationContext;

		public Log(SynchronizationContext synchronizationContext)
		{
			entries = new ConcurrentStack<LogEntry>();
			this.synchronizationContext = synchronizationContext;
		}

		public event NotifyCollectionChangedEventHandler CollectionChanged;

		public void Write(string message)
		{
			var entry = new LogEntry(message);
			entries.Push(entry);
			// Posting rather than sending lets Write return at once; index 0 matches the stack's
			// newest-first order.
			synchronizationContext.Post(
				_ => CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, entry, 0)),
				null);
		}

		public IEnumerator<ILogEntry> GetEnumerator()
		{
			return entries.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
