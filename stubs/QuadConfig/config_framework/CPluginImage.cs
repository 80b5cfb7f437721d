// Stand-in for the configurator's plug-in framework: the images a plug-in package brings (folder images/ beside its
// plugin_config.dll, one subfolder per image group) and the image a plug-in object shows.
using System.IO;

namespace de.cyteza.config_framework
{
    public class CPluginImageManager
    {
        public CPluginImageManager(string pluginFolder)
        {
            Folder = Path.Combine(pluginFolder, "images");
        }

        public string Folder { get; private set; }

        /// <summary>The file of an image or image group: the one for the language when the package has it, else the common one.</summary>
        public string Translate(string name, string lang)
        {
            if (!string.IsNullOrEmpty(lang))
            {
                string local = Path.Combine(Folder, lang, name);
                if (File.Exists(local) || Directory.Exists(local))
                {
                    return local;
                }
            }
            return Path.Combine(Folder, name);
        }
    }
}

namespace de.cyteza.config_framework.Core
{
    /// <summary>The image of one plug-in object: a file of one image group of the package.</summary>
    public class CPluginImage
    {
        private string file = string.Empty;

        public void Init(CPluginImageManager manager, string group, string defaultFile)
        {
            file = defaultFile;
        }

        public void SetFile(string file)
        {
            this.file = file ?? string.Empty;
        }

        public string GetFile()
        {
            return file;
        }

        public override string ToString()
        {
            return file;
        }
    }

    /// <summary>A row that chooses the image of an object among the files of its group.</summary>
    public class CGridFieldImages : CGridField
    {
        public CGridFieldImages(int id, string caption, string comment, object owner, string propertyName)
            : base(id, caption, comment, owner, propertyName)
        {
        }

        public override void SetText(string text)
        {
            ((CPluginImage)GetValue()).SetFile(text);
        }
    }
}
