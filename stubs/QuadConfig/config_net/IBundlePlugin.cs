// Stand-in for the configurator's plug-in framework: the bundle plug-in, which copies project objects into a
// library and writes or imports it as a bundle file. The host hands it the project's objects by type.
namespace de.cyteza.config_net
{
    public interface IBundlePlugin
    {
        /// <summary>Returns the message to show once the plug-in is loaded.</summary>
        string Init(object items, string lang = "de");
        bool isExportAllowed(int type);
        string Translate(string key, string lang = null);
        int AddObject(object obj, bool up = false, bool down = true);
        void Purge();
        void Manage();
        void WriteBundle(string name, string pfad = null);
        bool Import(string project, string bundle);
    }
}
