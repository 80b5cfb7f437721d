namespace Cyteza.Kim.Common.Interning
{
	/// <summary>
	/// Hands out one shared value per key, made on first request.
	/// </summary>
	public interface IInterning<TKey, TValue>
	{
		TValue GetOrAdd(TKey key);
	}
}
