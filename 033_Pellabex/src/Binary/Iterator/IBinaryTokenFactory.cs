namespace Pellabex.Binary.Iterator
{
	public interface IBinaryTokenFactory
	{
		/// <summary>
		/// Creates instance of <see cref="IBinaryToken"/> for given bytes.
		/// </summary>
		/// <param name="bytes">Bytes that will be used to create token</param>
		/// <returns>Instance of <see cref="IBinaryToken"/></returns>
		IBinaryToken Create(byte[] bytes);
	}
}
