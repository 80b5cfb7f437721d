// The dialogs' button images (the designer's resource class, missing from the part). The images are blank
// placeholders, embedded beside this file.
using System.Drawing;

namespace de.cyteza.bundle_plugin.Properties
{
    internal static class Resources
    {
        internal static Bitmap qcconfig_imexport_edit
        {
            get { return Load("qcconfig_imexport_edit"); }
        }

        internal static Bitmap qcconfig_imexport_trash
        {
            get { return Load("qcconfig_imexport_trash"); }
        }

        internal static Bitmap qcconfig_imexport_refresh
        {
            get { return Load("qcconfig_imexport_refresh"); }
        }

        private static Bitmap Load(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("de.cyteza.bundle_plugin.Properties." + name + ".png"));
        }
    }
}
