/*
 * Maps translation keys to texts for one language and applies them to Windows Forms controls. Lng
 * and Help are independent, lazily created dictionaries. Texts come from an XML file through Open,
 * where each text element carries a default and per-language values, or from widget JSON through
 * Add. Both pick entries by LanguageCode, so it must be set before loading. Lookups only consult
 * the dictionary for keys starting with "#", and the control helpers build keys as "#" + form key
 * + "." + control name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace de.cyteza.config_lib
{
    public class CTranslate
    {
        /// <summary>
        /// Only the starting size; the dictionary grows past it as needed.
        /// </summary>
        private const int InitialCapacity = 2000;

        private static CTranslate lng;
        private static CTranslate help;

        private Dictionary<string, string> data;

        private string languageCode = string.Empty;

        //singelton
        public static CTranslate Lng
        {
            get { if (lng == null) lng = new CTranslate(); return lng; }
        }

        public static CTranslate Help
        {
            get { if (help == null) help = new CTranslate(); return help; }
        }

        public string LanguageCode
        {
            get { return languageCode; }
            // Changing the code does not reload texts already stored; they stay in the language
            // they were loaded in.
            set { languageCode = value; }
        }


        public CTranslate()
        {
            data = new Dictionary<string, string>(InitialCapacity);
        }

        public string Translate(string key)
        {
            // A missing key comes back as the key itself, e.g. an unloaded "#main.title" returns
            // "#main.title".
            return Translate(key, key);
        }

        public string Translate(string key, string defaultValue)
        {
            // Keys without a leading "#" are never looked up, so plain text passed in returns
            // defaultValue unchanged.
            if (!String.IsNullOrEmpty(key) && key.StartsWith("#"))
            {
                string text = null;
                if (data.TryGetValue(key, out text)) return text;
            }

            return defaultValue;
        }

        /// <summary>
        /// Adds the texts of a widget package ("i18n": { "&lt;lang&gt;": { "&lt;key&gt;": "&lt;text&gt;" } })
        /// for the current language (else English) under "#&lt;identifier&gt;.&lt;key&gt;".
        /// </summary>
        public void Add(object i18n, string identifier)
        {
            var languages = i18n as Newtonsoft.Json.Linq.JObject;
            if (languages == null) return;
            // Falls back to the "en" block when the current language has none; if neither is a
            // JSON object, nothing is added.
            var texts = (languages[languageCode] ?? languages["en"]) as Newtonsoft.Json.Linq.JObject;
            if (texts == null) return;
            foreach (var text in texts.Properties())
            {
                // Example: identifier "clock" and property "title" give the key "#clock.title"; an
                // existing entry with that key is overwritten.
                data["#" + identifier + "." + text.Name] = text.Value.ToString();
            }
        }

        public void Open(string file)
        {
            if (!System.IO.File.Exists(file)) return;
            try
            {

                LoadData(file);

            }
            catch (Exception e)
            {
                // The file name is logged first so the exception entry that follows can be matched
                // to it.
                CLog.Error.Log(file);
                CLog.Error.Log(e);
            }
        }

        /// <summary>
        /// Example: key "main" and a button named btnOk look up "#main.btnOk", and the form caption
        /// uses "#main.wincaption"; when no entry exists, the lookup key itself becomes the text.
        /// </summary>
        public void TranslateForm(Form form, string key)
        {
            for (int i = 0; i < form.Controls.Count; i++)
            {
                Control c = form.Controls[i];

                TranslateControl(c, key);
            }

            form.Text = Translate("#" + key + ".wincaption");
        }

        /// <summary>
        /// Exactly one branch runs per control. Types not listed, such as TextBox or CheckBox
        /// (which derives from ButtonBase, not Button), keep their text. LinkLabel is handled as a
        /// Label, and MenuStrip, being a ToolStrip, would reach the same call either way.
        /// </summary>
        private void TranslateControl(Control c, string key)
        {
            if (c is ListView)
            {
                foreach (ColumnHeader h in (c as ListView).Columns)
                {
                    // Column headers have no name, so the current header text forms the key; the
                    // designer text of each header must therefore hold the key suffix.
                    h.Text = Translate("#" + key + "." + h.Text);
                }

                return;
            }

            if (c is Button)
            {
                c.Text = Translate("#" + key + "." + c.Name);

                return;
            }

            if (c is Label)
            {
                c.Text = Translate("#" + key + "." + c.Name);

                return;
            }

            // Panel subclasses such as FlowLayoutPanel are searched too; the panel itself has no
            // translated text.
            if (c is Panel)
            {
                TranslateSubPanel((c as Panel), key);

                return;
            }

            if (c is GroupBox)
            {
                TranslateGroupBox((c as GroupBox), key);

                return;
            }

            if (c is MenuStrip)
            {
                TranslatePopup((c as MenuStrip).Items, key);

                return;
            }

            if (c is ToolStrip)
            {
                TranslatePopup((c as ToolStrip).Items, key);

                return;
            }

            if (c is TabControl)
            {
                TranslateTabPage((c as TabControl), key);

                return;
            }
        }

        private void TranslateGroupBox(GroupBox c, string key)
        {
            c.Text = Translate("#" + key + "." + c.Name);

            for (int n = 0; n < c.Controls.Count; n++)
            {
                Control cn = c.Controls[n];

                TranslateControl(cn, key);
            }
        }

        private void TranslateSubPanel(Panel c, string key)
        {
            for (int n = 0; n < c.Controls.Count; n++)
            {
                Control cn = c.Controls[n];

                TranslateControl(cn, key);
            }
        }

        /// <summary>
        /// Menu items recurse into their drop-downs and show the lookup key when no text exists.
        /// ToolStripButtons pass null as the default, so a missing entry clears their text and a
        /// missing ".tooltip" entry clears their tooltip. Other items, such as separators, are
        /// skipped.
        /// </summary>
        public void TranslatePopup(ToolStripItemCollection items, string key)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] is ToolStripMenuItem)
                {
                    items[i].Text = Translate("#" + key + "." + items[i].Name);
                    if ((items[i] as ToolStripMenuItem).DropDownItems.Count > 0)
                    {
                        TranslatePopup((items[i] as ToolStripMenuItem).DropDownItems, key);
                    }
                }
                else if (items[i] is ToolStripButton)
                {
                    (items[i] as ToolStripButton).Text = Translate("#" + key + "." + items[i].Name, null);
                    (items[i] as ToolStripButton).ToolTipText = Translate("#" + key + "." + items[i].Name + ".tooltip", null);
                }
            }
        }

        /// <summary>
        /// Each page caption is looked up by the page's name, and each page's controls go through
        /// TranslateControl.
        /// </summary>
        public void TranslateTabPage(TabControl tab, string key)
        {
            foreach (TabPage p in tab.TabPages)
            {
                p.Text = Translate("#" + key + "." + p.Name);

                for (int n = 0; n < p.Controls.Count; n++)
                {
                    Control cn = p.Controls[n];

                    TranslateControl(cn, key);
                }
            }
        }

        private void LoadData(string file)
        {
            try
            {
                using (System.Xml.XmlReader xml = System.Xml.XmlReader.Create(file))
                {
                    // The root must have content; its descendants are then read in document order.
                    xml.MoveToContent();
                    if (!xml.IsEmptyElement)
                    {
                        string section = string.Empty;

                        while (xml.Read())
                        {
                            if (xml.NodeType == System.Xml.XmlNodeType.Element)
                            {
                                switch (xml.Name)
                                {
                                    case "section":
                                        // The section prefix applies to every text element until
                                        // the section's closing tag; e.g. section s and key k are
                                        // stored under s.k.
                                        section = xml.GetAttribute("key");
                                        break;
                                    case "text":
                                        string key = xml.GetAttribute("key");
                                        string text = xml.GetAttribute("default");
                                        // A missing or empty section key leaves the text key
                                        // without a prefix.
                                        if (section != null && section.Length > 0)
                                        {
                                            key = section + "." + key;
                                        }
                                        // SeekTranslation moves the reader to the end of this text
                                        // element, so this loop never sees its lang children.
                                        SeekTranslation(key, text, xml);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else if (xml.NodeType == System.Xml.XmlNodeType.EndElement)
                            {
                                // Clears the prefix so text elements after the section are stored
                                // under their bare key.
                                if (xml.Name.CompareTo("section") == 0)
                                {
                                    section = string.Empty;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Entries stored before the failure stay in the dictionary.
                CLog.Error.Log(file);
                CLog.Error.Log(e);
            }
        }

        /// <summary>
        /// Stores the value of the lang child whose id equals LanguageCode, or else the text's
        /// default. When several children match, the last one wins, and a later text with the same
        /// key overwrites an earlier one. With an empty LanguageCode only a lang with id="" would
        /// match, so the defaults are used.
        /// </summary>
        private void SeekTranslation(string key, string text, System.Xml.XmlReader xml)
        {
            bool found = false;

            if (!xml.IsEmptyElement)
            {
                string elementName = xml.Name;

                while (xml.Read())
                {
                    if (xml.NodeType == System.Xml.XmlNodeType.EndElement && xml.Name == elementName) break;
                    if (xml.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        switch (xml.Name)
                        {
                            case "lang":
                                string lang = xml.GetAttribute("id");
                                string translation = xml.GetAttribute("value");

                                if (lang == languageCode)
                                {
                                    found = true;
                                    data[key] = translation;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            if (!found)
            {
                // Also reached for an empty text element, which has no lang children.
                data[key] = text;
            }
        }
    }
}
