using System.Collections.Generic;
using System.IO;
using Pellabex.Binary.XmlGenerators;

namespace Pellabex.Binary.Layout.Tokens
{
	public interface IBinaryLayoutElementsGenerator
	{
		/// <summary>
		/// Creates collection of nodes that represent elements of the layout (e.g. elements, instructions and attributes)
		/// </summary>
		/// <param name="stream">Stream of the layout file</param>
		/// <returns>Collection of nodes.</returns>
		IEnumerable<IBinarySerializedElementNode> Generate(Stream stream);
	}
}
