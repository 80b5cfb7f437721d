/*
 * Reads a device description by device file name, using manifest prefixes and an assembly.
 */
using Pellabex.Models;

namespace Pellabex.Xml.Processing
{
	public interface IPipeline
	{
		DeviceDescription ReadDeviceDescription(string deviceFileName, string xmlProjectManifestPrefix, string deviceDefinitionsProjectManifestPrefix, System.Reflection.Assembly assembly);
    }
}
