using Pellabex.Binary.Iterator;

namespace Pellabex.Binary.Layout.Tokens
{
	public interface ILayoutToken : IBinaryToken
	{
		/// <summary>
		/// Type of the token.
		/// </summary>
		TagType Type { get; }

		/// <summary>
		/// Value of the tag.
		/// </summary>
		int TagValue { get; }
	}
}
