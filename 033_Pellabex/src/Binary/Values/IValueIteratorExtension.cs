namespace Pellabex.Binary.Values
{
	public interface IValueIteratorExtension
	{
		/// <summary>
		/// Sets count of bytes, that will be read from the strem in next iteration.
		/// </summary>
		/// <param name="count">Count of bytes.</param>
		void SetRequestedBytesCount(int count);

		/// <summary>
		/// Resolves stream path to previous position.
		/// </summary>
		void BackToPreviousPosition();
	}
}
