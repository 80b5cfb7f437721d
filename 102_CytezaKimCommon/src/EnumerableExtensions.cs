namespace Cyteza.Kim.Common
{
	/// <summary>
	/// Single-element look-ups that tell "exactly one" apart from "none" and "several" without throwing.
	/// </summary>
	public static class EnumerableExtensions
	{
		/// <returns>Whether the sequence holds exactly one element; that element is <paramref name="single"/>.</returns>
		public static bool TryGetSingle<T>(this IEnumerable<T> source, out T single) => source.TryGetSingle(_ => true, out single);

		/// <returns>Whether the sequence holds an element; the first one is <paramref name="first"/>.</returns>
		public static bool TryGetFirst<T>(this IEnumerable<T> source, out T first) => source.TryGetFirst(_ => true, out first);

		/// <returns>Whether an element matches <paramref name="predicate"/>; the first one is <paramref name="first"/>.</returns>
		public static bool TryGetFirst<T>(this IEnumerable<T> source, Func<T, bool> predicate, out T first)
		{
			foreach (var element in source)
			{
				if (predicate(element))
				{
					first = element;
					return true;
				}
			}
			first = default;
			return false;
		}

		/// <summary>Lets a key/value pair be deconstructed, as newer frameworks allow.</summary>
		public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> pair, out TKey key, out TValue value)
		{
			key = pair.Key;
			value = pair.Value;
		}

		/// <returns>Whether exactly one element matches <paramref name="predicate"/>; that element is <paramref name="single"/>.</returns>
		public static bool TryGetSingle<T>(this IEnumerable<T> source, Func<T, bool> predicate, out T single)
		{
			single = default;
			var found = false;
			foreach (var element in source)
			{
				if (!predicate(element))
					continue;
				if (found)
				{
					single = default;
					return false;
				}
				single = element;
				found = true;
			}
			return found;
		}
	}
}
