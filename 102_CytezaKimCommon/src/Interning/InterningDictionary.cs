using System.Collections.Concurrent;

namespace Cyteza.Kim.Common.Interning
{
	/// <summary>
	/// Thread-safe pool of one value per key; the value comes from the factory given here or with the call.
	/// </summary>
	public class InterningDictionary<TKey, TValue> : IInterning<TKey, TValue>
	{
		private readonly ConcurrentDictionary<TKey, TValue> values = new();
		private readonly Func<TKey, TValue> factory;

		public InterningDictionary()
		{
		}

		public InterningDictionary(Func<TKey, TValue> factory)
		{
			this.factory = factory ?? throw new ArgumentNullException(nameof(factory));
		}

		public TValue GetOrAdd(TKey key)
		{
			return GetOrAdd(key, factory);
		}

		public TValue GetOrAdd(TKey key, Func<TKey, TValue> valueFactory)
		{
			return values.GetOrAdd(key, valueFactory);
		}
	}
}
