/*
 * Loads device template folder definitions from an XML file into a dictionary keyed by their key
 * attribute, then answers icon and path lookups from it, falling back to defaults supplied by the
 * caller for unknown keys. Devices is a lazily created shared instance, but the public constructor
 * also allows separate ones. Each Load replaces the previous contents.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;


namespace de.cyteza.config_lib
{
    public class CPlugInFolder
    {
        /// <summary>
        /// Singleton for config data
        /// </summary>
        private static CPlugInFolder _Devices;

        //singelton
        public static CPlugInFolder Devices
        {
            get
            {
                if (_Devices == null)
                {
                    _Devices = new CPlugInFolder();
                }
                return _Devices;
            }
        }
        public Dictionary<string, CPlugInFolderItem> _Folder = new Dictionary<string, CPlugInFolderItem>();

        public CPlugInFolder()
        {
        }

        public void Load(string _file)
        {
            _Folder.Clear();

            // The dictionary was already cleared, so a missing file leaves it empty.
            if (!File.Exists(_file)) return;

            XmlReader xml = null;

            try
            {
                xml = XmlReader.Create(_file);

                // devicetpl elements are picked up at any depth; all other elements are ignored.
                while (xml.Read())
                {
                    if (xml.NodeType == XmlNodeType.Element)
                    {
                        switch (xml.Name)
                        {
                            case "devicetpl":
                                CPlugInFolderItem item = new CPlugInFolderItem();
                                // The icons keep the CPlugInFolderItem defaults unless the
                                // attribute is present.
                                if (xml.GetAttribute("folder_icon") != null) item.FolderIcon = xml.GetAttribute("folder_icon");
                                if (xml.GetAttribute("entry_icon") != null) item.EntryIcon = xml.GetAttribute("entry_icon");
                                item.Key = xml.GetAttribute("key");
                                // The text attribute is translated, so Load should run after
                                // CTranslate.Lng has its texts; a text without a leading "#" is
                                // used literally.
                                item.Path = CTranslate.Lng.Translate(xml.GetAttribute("text"));

                                // Entries without a key are dropped. A duplicate key makes
                                // Dictionary.Add throw, which leaves this method through the
                                // finally with only the earlier entries loaded.
                                if (item.Key != null && item.Key.Length > 0) _Folder.Add(item.Key, item);

                                break;
                        }
                    }
                }
            }
            finally
            {
                if (xml != null) xml.Close();
            }

        }

        public string GetEntryIcon(string _key, string _default)
        {
            if (_key != null && _Folder.ContainsKey(_key) && _Folder[_key].EntryIcon != null)
            {
                return _Folder[_key].EntryIcon;
            }

            return _default;
        }

        public string GetFolderIcon(string _key, string _default)
        {
            if (_key != null && _Folder.ContainsKey(_key) && _Folder[_key].FolderIcon != null)
            {
                return _Folder[_key].FolderIcon;
            }

            return _default;
        }

        /// <summary>
        /// Unknown keys yield an empty string rather than a default.
        /// </summary>
        public string GetPath(string _key)
        {
            if (_Folder.ContainsKey(_key))
            {
                return _Folder[_key].Path;
            }
            return "";
        }
    }


    public class CPlugInFolderItem
    {
        public string Path = "";
        public string Key = "";
        public string FolderIcon = "folder.ico";
        public string EntryIcon = "qdevicetpl.ico";

        public CPlugInFolderItem()
        { }

    }
}
