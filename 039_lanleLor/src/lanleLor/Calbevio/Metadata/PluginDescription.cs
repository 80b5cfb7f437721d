using lanleLor.Base.Interfaces;

namespace lanleLor.Calbevio.Metadata
{
    /// <summary>Names the weather sensor extension in the tool's list of extensions.</summary>
    public class PluginDescription : IPluginDescription
    {
        public string GetPluginDescription(BrandingMode mode)
        {
            return "WZ/S weather sensor";
        }
    }
}
