/*
 * Kinds of generated XML file, fixed as Description 0 and Layout 1.
 */
namespace Pellabex.Binary.XmlGenerators
{
	public enum XmlFileType
	{
		Description = 0,
		Layout = 1
	}
}
