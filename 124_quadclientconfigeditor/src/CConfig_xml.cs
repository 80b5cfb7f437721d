/*
 * Holds the settings of one client configuration and converts them to and from an XML file.
 * readFile walks every element with an XmlReader and copies attributes into the backing fields. It
 * then raises QCVersion to the program version and derives the list-item selections (display
 * profile, fullscreen, centering, culture, keyboards) from the raw values; a nonzero display
 * profile overrides design, width, fullscreen and border. saveFileAs writes fixed elements back
 * from the properties and items, so CultureItem, the keyboard items, size_fullscreen and
 * size_center must be set first, as readFile does.
 */
using Selsatia.Common.Core;
using Selsatia.Common.Core.Extension;
using Selsatia.Common.L10N;
using Selsatia.QC.Config.Xml;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace quad_client_config_editor
{
    // Xml class
    public class CConfig_xml
    {
        /// <summary>
        /// Profile read from the displayProfile element, with portrait variants folded into their
        /// landscape counterparts; a nonzero value makes the matching DisplayProfileItem override
        /// design and size settings.
        /// </summary>
        private DisplayProfile displayProfile;
        private DisplayProfileItem displayProfileItem;
        private PropertyListItem _size_fullscreen;
        private PropertyListItem _size_center;
        private PropertyListItem _design_key;
        private String filename = String.Empty;
        /// <summary>
        /// Raw key attribute of the language element, passed to CultureItem.Create together with
        /// language and country.
        /// </summary>
        private String _language_key = string.Empty;
        /// <summary>
        /// language and country start from the constructor's culture code and are replaced only by
        /// nonempty file attributes.
        /// </summary>
        private string language;
        private string country;
        /// <summary>
        /// Keyboard languages default to the culture's language and "en" when a culture code is
        /// given; otherwise they stay empty until a keyboard element supplies them.
        /// </summary>
        private String _keyboard_lang_1 = string.Empty;
        private String _keyboard_lang_2 = string.Empty;
        /// <summary>
        /// -1 in size_left, size_top and size_full marks a value the file did not give;
        /// InitializeSizeSettings picks automatic centering when left and top are both -1.
        /// </summary>
        private int _size_left = -1;
        private int _size_top = -1;
        private int _size_width;
        private int _size_height;
        private int _size_full = -1;
        private String _logging_error = string.Empty;
        private String _logging_info = string.Empty;
        private String _homeserver_ip = string.Empty;
        /// <summary>
        /// Starts at -1, but becomes 0 once a homeserver element with a missing or non-numeric port
        /// is read, because int.TryParse writes 0 on failure.
        /// </summary>
        private int _homeserver_port = -1;
        private String _login_user = string.Empty;
        private String _login_pw = string.Empty;
        private bool _design_border;
        private int _images_scale;
        private String _images_dir = string.Empty;
        private int _cameras_scale;
        /// <summary>
        /// Skin ids start at -1; reading a skin element replaces each with the parsed value, or 0
        /// on failure.
        /// </summary>
        private int _skin_menu = -1;
        private int _skin_rooms = -1;
        private int _skin_devices = -1;
        private int _splash_duration;
        private int _clean_duration;
        /// <summary>
        /// QCVersion starts as 0.0, so a file without qcVersion compares lower than the program
        /// version and is raised to it after reading.
        /// </summary>
        public CConfig_xml(String cultureCode = null)
        {
            QCVersion = new Version();
            InitializeCultureCodes(cultureCode);
        }

        private void InitializeCultureCodes(string cultureCode)
        {
            // An empty or null code leaves language, country and keyboards unset. Example: "de-AT"
            // gives language "de", country "AT", keyboards "de" and "en"; "fr" gives no country.
            if(!string.IsNullOrEmpty(cultureCode))
            {
                string[] parts = cultureCode.Split('-');
                language = parts[0];
                if(parts.Length > 1)
                {
                    country = parts[1];
                }
                _keyboard_lang_1 = language;
                _keyboard_lang_2 = "en";
            }
        }

        internal Version QCVersion { get; set; }

        // Properties

        public String Filename
        {
            get
            {
                return filename;
            }

            set
            {
                filename = value;
            }
        }

        public DisplayProfileItem DisplayProfileItem
        {
            get
            {
                return displayProfileItem;
            }

            set
            {
                displayProfileItem = value;
                // Caches the profile enum so that saveFileAs writes the profile of the chosen
                // item.
                displayProfile = displayProfileItem.DisplayProfile;
                // Profile 0 keeps design, width, fullscreen and border as read from the file; any
                // other profile overrides them from the item, falling back to DesignItems[3] and
                // ScreenItems[2] when the item's ids match nothing.
                if(displayProfile != 0)
                {
                    design_key = CMyPropertyGrid.DesignItems.FirstOrDefault(displayProfileItem.Design, 3);
                    size_width = displayProfileItem.Width;
                    size_fullscreen = CMyPropertyGrid.ScreenItems.FirstOrDefault(displayProfileItem.Fullscreen, 2);
                    design_border = displayProfileItem.Border;
                    // Keeps size_full in step with the chosen fullscreen item, because
                    // InitializeSizeSettings reselects size_fullscreen from size_full right after
                    // this setter runs.
                    size_full = size_fullscreen.ID;
                }
            }
        }
        
        public PropertyListItem size_fullscreen
        {
            get { return _size_fullscreen; }
            set { _size_fullscreen = value; }
        }

        public PropertyListItem size_center
        {
            get { return _size_center; }
            set { _size_center = value; }
        }

        public PropertyListItem design_key
        {
            get { return _design_key; }
            set { _design_key = value; }
        }

        public int size_left
        {
            get { return _size_left; }
            set { _size_left = value; }
        }

        public int size_top
        {
            get { return _size_top; }
            set { _size_top = value; }
        }

        public int size_width
        {
            get { return _size_width; }
            set { _size_width = value; }
        }

        public int size_height
        {
            get { return _size_height; }
            set { _size_height = value; }
        }

        public int size_full
        {
            get { return _size_full; }
            set { _size_full = value; }
        }

        public String logging_error
        {
            get { return _logging_error; }
            set { _logging_error = value; }
        }

        public String logging_info
        {
            get { return _logging_info; }
            set { _logging_info = value; }
        }

        public String homeserver_ip
        {
            get { return _homeserver_ip; }
            set { _homeserver_ip = value; }
        }

        public int homeserver_port
        {
            get { return _homeserver_port; }
            set { _homeserver_port = value; }
        }

        public String login_user
        {
            get { return _login_user; }
            set { _login_user = value; }
        }

        public String login_pw
        {
            get { return _login_pw; }
            set { _login_pw = value; }
        }

        [TypeConverter(typeof(CustomBooleanConverter))]
        public bool design_border
        {
            get { return _design_border; }
            set { _design_border = value; }
        }

        public int images_scale
        {
            get { return _images_scale; }
            set { _images_scale = value; }
        }

        public String images_dir
        {
            get { return _images_dir; }
            set { _images_dir = value; }
        }

        public int cameras_scale
        {
            get { return _cameras_scale; }
            set { _cameras_scale = value; }
        }

        public int skin_menu
        {
            get { return _skin_menu; }
            set { _skin_menu = value; }
        }

        public int skin_rooms
        {
            get { return _skin_rooms; }
            set { _skin_rooms = value; }
        }

        public int skin_devices
        {
            get { return _skin_devices; }
            set { _skin_devices = value; }
        }

        public int splash_duration
        {
            get { return _splash_duration; }
            set { _splash_duration = value; }
        }

        public int clean_duration
        {
            get { return _clean_duration; }
            set { _clean_duration = value; }
        }

        /// <summary>
        /// Built by InitializeCultureSettings; saveFileAs reads Language, Lang and Country from it.
        /// </summary>
        public CultureItem CultureItem { get; set; }

        /// <summary>
        /// Built from the two keyboard language fields; saveFileAs writes their Lang values.
        /// </summary>
        public KeyboardItem Keyboard1Item { get; set; }

        public KeyboardItem Keyboard2Item { get; set; }

        [TypeConverter(typeof(CustomBooleanConverter))]
        public bool PlainTextPassword{ get; set; }

        // read file
        public void readFile(String filename)
        {
            // Any exception while opening or parsing is swallowed. Fields keep whatever was read
            // up to that point, and the version bump and item initialization below still run.
            try
            {
                this.Filename = filename;
                // A missing file is not an error: constructor defaults are kept, and the items are
                // still built from them.
                if (File.Exists(filename))
                {
                    using (XmlReader reader = XmlReader.Create(filename))
                    {
                        // read file
                        reader.MoveToContent();
                        // qcVersion is read from the root element's attributes before Read moves
                        // past it; an empty root element skips all parsing.
                        if (!reader.IsEmptyElement)
                        {                            
                            SetQCVersion(reader.GetAttribute("qcVersion"));
                            // Read visits every descendant, so matching is by element name at any
                            // depth, and a repeated element overwrites the values of an earlier
                            // one.
                            while (reader.Read())
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    String eName = reader.Name;
                                    switch (eName)
                                    {
                                        case "language":
                                            Assign(ref language, reader.GetAttribute("code"));
                                            // Assigned directly, so a language element without a
                                            // key sets it to null rather than keeping the previous
                                            // value.
                                            this._language_key = reader.GetAttribute("key");
                                            break;
                                        case "country":
                                            Assign(ref country, reader.GetAttribute("code"));
                                            break;
                                        case "displayProfile":
                                            // A missing or unknown id leaves displayProfile at the
                                            // enum's zero value, so no profile overrides apply.
                                            Enum.TryParse(reader.GetAttribute("id"), out displayProfile);
                                            if(displayProfile == DisplayProfile.C9_1_Portrait)
                                            {
                                                displayProfile = DisplayProfile.C9_1;
                                            }
                                            if(displayProfile == DisplayProfile.C9_2_Portrait)
                                            {
                                                displayProfile = DisplayProfile.C9_2;
                                            }
                                            break;
                                        case "size":
                                            // A missing or non-numeric width or height becomes 0,
                                            // which saveFileAs then omits.
                                            int.TryParse(reader.GetAttribute("width"), out _size_width);
                                            int.TryParse(reader.GetAttribute("height"), out _size_height);
                                            // TryParse writes 0 on failure, so full, top and left
                                            // are reset to -1 explicitly to keep the "not given"
                                            // marker.
                                            if (!int.TryParse(reader.GetAttribute("full"), out _size_full))
                                            {
                                                _size_full = -1;
                                            }
                                            if (!int.TryParse(reader.GetAttribute("top"), out _size_top))
                                            {
                                                _size_top = -1;
                                            }
                                            if (!int.TryParse(reader.GetAttribute("left"), out _size_left))
                                            {
                                                _size_left = -1;
                                            }
                                            break;
                                        case "logging":
                                            Assign(ref _logging_error, reader.GetAttribute("error"));
                                            Assign(ref _logging_info, reader.GetAttribute("info"));
                                            break;
                                        case "homeserver":
                                            // ip is assigned directly, so a missing attribute
                                            // yields null.
                                            _homeserver_ip = reader.GetAttribute("ip");
                                            int.TryParse(reader.GetAttribute("port"), out _homeserver_port);
                                            break;
                                        case "login":
                                            string pw = reader.GetAttribute("password");
                                            // The password passes through FromBase64 only when the
                                            // file's own qcVersion exceeds Program.Version51;
                                            // otherwise the attribute is kept as is. This must run
                                            // before the version bump after the loop. Example: a
                                            // file without qcVersion stays at 0.0, and its
                                            // password is taken literally.
                                            if (QCVersion > Program.Version51)
                                            {
                                                Assign(ref _login_pw, Encoding.UTF8.FromBase64(pw));
                                            }
                                            else
                                                Assign(ref _login_pw, pw);
                                            Assign(ref _login_user, reader.GetAttribute("user"));
                                            break;
                                        case "keyboard":
                                            Assign(ref _keyboard_lang_1, reader.GetAttribute("lang_1"));
                                            Assign(ref _keyboard_lang_2, reader.GetAttribute("lang_2"));
                                            break;
                                        case "design":
                                            // A missing or unparsable key becomes 1, then keys 1
                                            // and 3 are remapped to 4 and 2 while other values
                                            // pass through. The lookup falls back to
                                            // DesignItems[3] when no item has the resulting id.
                                            // Example: key="3" selects the item with id 2.
                                            int designKey = 1;
                                            if (!int.TryParse(reader.GetAttribute("key"), out designKey))
                                            {
                                                designKey = 1;
                                            }
                                            if (designKey == 1) designKey = 4;
                                            if (designKey == 3) designKey = 2;
                                            this.design_key = CMyPropertyGrid.DesignItems.FirstOrDefault(designKey, 3);
                                            // Only the exact string "1" turns the border on;
                                            // "true" or a missing attribute gives false.
                                            _design_border = (reader.GetAttribute("border") == "1");
                                            break;
                                        case "images":
                                            int.TryParse(reader.GetAttribute("scale"), out _images_scale);
                                            // dir is assigned directly and may become null.
                                            _images_dir = reader.GetAttribute("dir");
                                            break;
                                        case "splash":
                                            int.TryParse(reader.GetAttribute("duration"), out _splash_duration);
                                            break;
                                        case "clean":
                                            int.TryParse(reader.GetAttribute("duration"), out _clean_duration);
                                            break;
                                        case "cameras":
                                            int.TryParse(reader.GetAttribute("scale"), out _cameras_scale);
                                            break;
                                        case "skin":
                                            int.TryParse(reader.GetAttribute("menu"), out _skin_menu);
                                            int.TryParse(reader.GetAttribute("rooms"), out _skin_rooms);
                                            int.TryParse(reader.GetAttribute("devices"), out _skin_devices);
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            // Runs even after a swallowed exception, so after reading QCVersion is at least
            // Program.Version, and the next save writes that version.
            if(Program.Version > QCVersion)
            {
                QCVersion = (Version)Program.Version.Clone();
            }

            // Both run even when the file is missing, so the item properties are set before
            // saveFileAs needs them.
            InitializeSizeSettings();
            InitializeCultureSettings();
        }

        /// <summary>
        /// Keeps the existing value when content is null or empty, so missing attributes do not
        /// wipe defaults.
        /// </summary>
        private static void Assign(ref string field, string content)
        {
            if(!string.IsNullOrEmpty(content))
            {
                field = content;
            }
        }

        /// <summary>
        /// Keeps only major and minor, and unparsable parts become 0. Example: "5.2.1" gives 5.2,
        /// "6" gives 6.0, "x" gives 0.0. An empty value leaves QCVersion unchanged.
        /// </summary>
        private void SetQCVersion(string qcVersion)
        {
            if(!string.IsNullOrEmpty(qcVersion))
            {
                string[] parts = qcVersion.Split('.');
                int mayor = 0;
                int minor = 0;
                int.TryParse(parts[0], out mayor);
                if(parts.Length > 1)
                {
                    int.TryParse(parts[1], out minor);
                }
                QCVersion = new Version(mayor, minor);
            }
        }

        private void InitializeSizeSettings()
        {
            // Selects the first profile item whose enum matches; its setter may overwrite
            // size_full, which the fullscreen mapping below relies on.
            this.DisplayProfileItem = CMyPropertyGrid.DisplayProfiles.FirstOrDefault(p => p.DisplayProfile == displayProfile);

            // Centering via CenterItems[1] is chosen, and the coordinates zeroed, only when both
            // left and top were absent. If just one was given, the other stays -1 and
            // CenterItems[0] is used.
            if (size_left == -1 && size_top == -1)
            {
                size_center = CMyPropertyGrid.CenterItems[1];
                size_left = 0;
                size_top = 0;
            }
            else
            {
                size_center = CMyPropertyGrid.CenterItems[0];
            }
            // initalize item by size_full
            if (size_full <= 0) size_fullscreen = CMyPropertyGrid.ScreenItems[0];
            // Values 1 and 2 pick the matching ScreenItems entry; values above 2 leave
            // size_fullscreen as the profile setter or an earlier call left it.
            if (size_full == 1) size_fullscreen = CMyPropertyGrid.ScreenItems[1];
            if (size_full == 2) size_fullscreen = CMyPropertyGrid.ScreenItems[2];
        }

        private void InitializeCultureSettings()
        {
            // Built from the culture fields after reading, so file values override constructor
            // defaults.
            this.CultureItem = CultureItem.Create(language, country, _language_key);
            this.Keyboard1Item = KeyboardItem.Create(_keyboard_lang_1);
            this.Keyboard2Item = KeyboardItem.Create(_keyboard_lang_2);
        }

        // save file
        public void saveFile()
        {
            // Writes to the last file read or saved; Filename is empty until readFile, saveFileAs
            // or the setter sets it.
            this.saveFileAs(this.Filename);
        }

        // save file as
        public void saveFileAs(String filename)
        {
            try
            {
                // Filename is updated before writing, so a failed write still changes the target
                // used by saveFile.
                this.Filename = filename;

                // The using block closes the writer; unlike readFile, errors propagate to the
                // caller.
                using (XmlTextWriter writer = new XmlTextWriter(filename, System.Text.Encoding.UTF8))
                {
                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartDocument();
                    writer.WriteStartElement("config");
                    // Writes only two components, matching what SetQCVersion parses back.
                    writer.WriteAttributeString("qcVersion", this.QCVersion.ToString(2));

                    // writer brand element
                    writer.WriteStartElement("brand");
                    // The brand element is always written with id 0, and readFile does not read
                    // it.
                    writer.WriteAttributeString("id", "0");
                    writer.WriteEndElement();

                    // writer language element
                    writer.WriteStartElement("language");
                    writer.WriteAttributeString("code", this.CultureItem.Language);
                    writer.WriteAttributeString("key", this.CultureItem.Lang);
                    writer.WriteEndElement();

                    // writer country element
                    writer.WriteStartElement("country");
                    writer.WriteAttributeString("code", this.CultureItem.Country);
                    writer.WriteEndElement();

                    // writer keyboard element
                    writer.WriteStartElement("keyboard");
                    writer.WriteAttributeString("lang_1", this.Keyboard1Item.Lang);
                    writer.WriteAttributeString("lang_2", this.Keyboard2Item.Lang);
                    writer.WriteEndElement();

                    // writer displayProfile element
                    writer.WriteStartElement("displayProfile");
                    // Written as the enum name, which Enum.TryParse in readFile accepts.
                    writer.WriteAttributeString("id", displayProfile.ToString());
                    writer.WriteEndElement();

                    // writer size element
                    writer.WriteStartElement("size");
                    // full is written only for a nonzero fullscreen item, and width and height
                    // only when positive; omitted values read back as -1 for full and 0 for width
                    // and height.
                    if (size_fullscreen.ID > 0) writer.WriteAttributeString("full", size_fullscreen.ID.ToString());
                    if (size_width > 0) writer.WriteAttributeString("width", this.size_width.ToString());
                    if (size_height > 0) writer.WriteAttributeString("height", this.size_height.ToString());
                    // top and left are written only when both the fullscreen and center items have
                    // ID 0. Example: top 10 and left 20 are written and restored, and since they
                    // are not both -1 readFile picks CenterItems[0]. When omitted, they read back
                    // as -1, and readFile picks CenterItems[1] with 0, 0.
                    if (size_fullscreen.ID == 0 && size_center.ID == 0)
                    {
                        writer.WriteAttributeString("top", this.size_top.ToString());
                        writer.WriteAttributeString("left", this.size_left.ToString());
                    }
                    writer.WriteEndElement();

                    // writer logging element
                    writer.WriteStartElement("logging");
                    writer.WriteAttributeString("error", logging_error);
                    writer.WriteAttributeString("info", logging_info);
                    writer.WriteEndElement();

                    // writer homeserver element
                    writer.WriteStartElement("homeserver");
                    writer.WriteAttributeString("ip", homeserver_ip);
                    writer.WriteAttributeString("port", homeserver_port.ToString());
                    writer.WriteEndElement();

                    // writer login element
                    writer.WriteStartElement("login");
                    writer.WriteAttributeString("user", login_user);
                    // Always written through ToBase64, while readFile applies FromBase64 only when
                    // qcVersion exceeds Program.Version51, so the qcVersion written above decides
                    // how this value is read back.
                    writer.WriteAttributeString("password", Encoding.UTF8.ToBase64(login_pw));
                    writer.WriteEndElement();

                    // writer design element
                    writer.WriteStartElement("design");
                    // A null design_key omits key; readFile then treats it as 1 and remaps it to
                    // 4.
                    if (design_key != null) writer.WriteAttributeString("key", design_key.ID.ToString());
                    // Border is written as 0 whenever a fullscreen item is selected, so readFile
                    // loads it as off unless the display profile sets it.
                    writer.WriteAttributeString("border", ((design_border == true) && (size_fullscreen.ID == 0)) ? "1" : "0");
                    writer.WriteEndElement();

                    // writer images element
                    writer.WriteStartElement("images");
                    writer.WriteAttributeString("scale", images_scale.ToString());
                    writer.WriteAttributeString("dir", images_dir);
                    writer.WriteEndElement();

                    writer.WriteStartElement("splash");
                    writer.WriteAttributeString("duration", _splash_duration.ToString());
                    writer.WriteEndElement();

                    writer.WriteStartElement("clean");
                    writer.WriteAttributeString("duration", _clean_duration.ToString());
                    writer.WriteEndElement();

                    // writer cameras element
                    writer.WriteStartElement("cameras");
                    writer.WriteAttributeString("scale", cameras_scale.ToString());
                    writer.WriteEndElement();

                    // writer skin element
                    writer.WriteStartElement("skin");
                    // Skin ids are written even when -1 and read back unchanged by int.TryParse.
                    writer.WriteAttributeString("menu", skin_menu.ToString());
                    writer.WriteAttributeString("rooms", skin_rooms.ToString());
                    writer.WriteAttributeString("devices", skin_devices.ToString());
                    writer.WriteEndElement();

                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }
            catch
            {
                throw;
            }            
        }        

        /// <summary>
        /// Combines fields with XOR, so order does not matter and equal values cancel: size_left =
        /// size_top = 5 contributes 0. Null item references add -1, while null strings and culture
        /// or keyboard items add 0. Filename, QCVersion and PlainTextPassword are not included, and
        /// the value changes as properties are edited.
        /// </summary>
        public override int GetHashCode()
        {
            return (CultureItem != null ? CultureItem.GetHashCode() : 0)  ^
                (_size_full ^ _size_left ^ _size_top ^ _size_width ^ _size_height) ^
                (_logging_error != null ? _logging_error.GetHashCode() : 0) ^
                (_logging_info != null ? _logging_info.GetHashCode() : 0) ^
                (_homeserver_ip != null ? _homeserver_ip.GetHashCode() : 0) ^ 
                _homeserver_port ^
                (_login_pw != null ? _login_pw.GetHashCode() : 0) ^ 
                (_login_user != null ? _login_user.GetHashCode() : 0) ^
                (Keyboard1Item != null ? Keyboard1Item.GetHashCode() : 0) ^
                (Keyboard2Item != null ? Keyboard2Item.GetHashCode() : 0) ^
                (int)displayProfile ^
                (_size_fullscreen != null ? _size_fullscreen.GetHashCode() : -1) ^
                (_size_center != null ? _size_center.GetHashCode() : -1) ^
                (_design_key != null ? _design_key.GetHashCode() : -1) ^
                _design_border.GetHashCode() ^
                _images_scale ^ (_images_dir != null ? _images_dir.GetHashCode() : 0) ^
                _splash_duration ^
                _clean_duration ^ _cameras_scale ^ _skin_menu ^ _skin_rooms ^ _skin_devices;
        }
    }
}
