using System.Collections.Generic;
using System.IO;
using Pellabex.Binary.Models;
using Pellabex.Binary.XmlGenerators;

namespace Pellabex.Binary.Layout
{
	public interface ILayoutBuilder
	{
		/// <summary>
		/// Builds binary layout
		/// </summary>
		/// <param name="stream">Stram of file that contains layout</param>
		/// <returns>Created layout</returns>
		BinaryLayout Build(Stream stream);

		/// <summary>
		/// Creates collection of nodes that represent elements of the layout (e.g. elements, instructions and attributes)
		/// </summary>
		/// <param name="stream">Stream of the layout file</param>
		/// <returns>Collection of nodes.</returns>
		IEnumerable<IBinarySerializedElementNode> Nodes(Stream stream);
	}
}
