/*
 * Returns a plugin's description text for a given BrandingMode.
 */
namespace lanleLor.Base.Interfaces
{
	public interface IPluginDescription
	{
		string GetPluginDescription(BrandingMode mode);
	}
}
