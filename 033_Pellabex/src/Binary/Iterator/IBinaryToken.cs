namespace Pellabex.Binary.Iterator
{
	public interface IBinaryToken
	{
		/// <summary>
		/// Gets bytes of the token.
		/// </summary>
		byte[] Value { get; }
	}
}
