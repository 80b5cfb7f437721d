/*
 * Supplies the plugin's display name, returning the same fixed text whatever branding mode is
 * passed.
 */
using lanleLor.Base.Interfaces;

namespace Extension.NGFC.Metadata
{
    public class PluginDescription : IPluginDescription
    {
        #region Public

        public string GetPluginDescription(BrandingMode mode)
        {
            return "NGFC i-bus® Tool";
        }

        #endregion
    }
}
