/*
 * Collects template folders from disk, merges each template's XML source into one
 * client_templates.xml per design, and builds a client-side model of the templates that is then
 * written as JSON. ReadTemplatesPath registers a Template for each subdirectory through
 * AddTemplate. MergeTemplates walks Design.Designs and each given template, and WriteTemplate
 * copies each source file into the merged XML. For design_0 only, WriteTemplate also parses the
 * source into a ClientTemplate, using ParsePanel, ParsePopup and their layout and state helpers,
 * and appends it to the shared static ClientTemplates list. WriteClient serializes that list, so
 * it only has content after MergeTemplates has run for design_0.
 */
using de.cyteza.config_lib;
using Velvalin.Datatypes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;


namespace Velvalin.OutputFiles
{
    /// <summary>
    /// Static registry and writer for templates. Its lists live for the whole process and are only
    /// ever appended to, never reset, so calling the readers twice adds duplicate entries.
    /// </summary>
    public static class Templates
    {
        /// <summary>
        /// Filled by AddTemplate, which ReadTemplatesPath calls once for each template
        /// subdirectory.
        /// </summary>
        public static ICollection<Template> Availables { get; private set; }

        public static IList<Template> ProjectTemplates { get; private set; }

        /// <summary>
        /// Filled by WriteTemplate while design_0 is merged. WriteClient writes it out as JSON in
        /// the order the templates were parsed.
        /// </summary>
        public static IList<ClientTemplate> ClientTemplates { get; private set; }

        /// <summary>
        /// These file names start with a backslash because they are appended straight to a
        /// directory string. For example, client folder + design + TemplatesFile gives
        /// "...\client\design_1\client_templates.xml".
        /// </summary>
        private const string TemplatesFile = @"\client_templates.xml";
        private const string JsonTemplatesFile = @"\client_templates.json";
        private const string XmlTemplateFile = @"\template.xml";

        /// <summary>
        /// Creates the collections up front so that AddTemplate and WriteTemplate can add to them
        /// without null checks.
        /// </summary>
        static Templates()
        {
            Availables = new List<Template>();
            ProjectTemplates = new List<Template>();
            ClientTemplates = new List<ClientTemplate>();
        }

        // Every subdirectory of the given path is registered as a template,
        // named after the last segment of its path.
        public static void ReadTemplatesPath(string dataPath)
        {
            // A missing path only logs a warning and registers nothing; no exception is raised to
            // the caller.
            if (Directory.Exists(dataPath))
            {
                string[] subdirectories = Directory.GetDirectories(dataPath);
                foreach (string subDir in subdirectories)
                {
                    if (subDir.CompareTo(".") != 0 && subDir.CompareTo("..") != 0)
                    {
                        string templatePath = subDir;
                        // The template id is the last path segment. For example, a subdirectory
                        // "...\data\lamp" yields the id "lamp".
                        string[] tokens = subDir.Split(Path.DirectorySeparatorChar);
                        string tplInternalID = tokens[tokens.Length - 1];
                        AddTemplate(templatePath, tplInternalID);
                    }
                }

                // The warning is logged only when there are no subdirectories at all. Otherwise
                // each subdirectory found has already been added above.
                if (subdirectories.Length == 0)
                    Logger.LogError(@"Keine Templates gefunden in Pfad: " + dataPath,
                        Logger.ErrorType.Warning, "kwtemnopat");
            }
            else
                Logger.LogError(@"Templatespfad wurde nicht gefunden (" + dataPath + @")",
                    Logger.ErrorType.Warning, "kwtempatnf");
        }

        internal static void AddTemplate(string path, string id)
        {
            Template template = Template.Create(path, id);
            Availables.Add(template);
        }

        /// <summary>
        /// Writes the collected client templates to design_0's client folder. Run MergeTemplates
        /// first, because ClientTemplates stays empty until WriteTemplate has parsed design_0.
        /// </summary>
        public static void WriteClient()
        {
            var outputFileRelativeName = @"\hsupload\quad\client\" + "design_0" + JsonTemplatesFile;
            // StreamWriter replaces any existing file at this path rather than appending to it.
            string outputFileName = Program.OutputPath + outputFileRelativeName;
            var serializer = new Newtonsoft.Json.JsonSerializer();
            using (var streamWriter = new StreamWriter(outputFileName))
            {
                using (Newtonsoft.Json.JsonWriter writer = new Newtonsoft.Json.JsonTextWriter(streamWriter))
                {
                    // do not write default values
                    // so that the client_templates file does not pollute the design file with unnecessary lines
                    serializer.NullValueHandling = Newtonsoft.Json.NullValueHandling.Include;
                    serializer.DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore;
                    
                    // The list is written as one JSON array, with one object for each parsed
                    // template or sub template.
                    serializer.Serialize(writer, ClientTemplates);
                    // Only the path relative to Program.OutputPath is recorded, matching the form
                    // MergeTemplates uses.
                    Systems.Files.Add(outputFileRelativeName);
                }
            }
        }

        /// <summary>
        /// Writes one merged client_templates.xml for each design, each with a root "templates"
        /// element that holds one "template" element per source file. A template with SubTemplates
        /// = 3 produces the entries for indexes 1, 2 and 3, with ids like "lamp_1". A template with
        /// no sub templates produces a single entry with index 0 and the id "lamp".
        /// </summary>
        public static void MergeTemplates(ICollection<Template> templates)
        {
            foreach (string design in Design.Designs)
            {
                Logger.LogInfo("write client_templates for design " + design);

                // The design folder is checked before the XmlTextWriter opens a file inside it.
                FileIO.CheckDirectory(Program.OutputPath + @"\hsupload\quad\client\" + design);

                string outputFileName = @"\hsupload\quad\client\" + design + TemplatesFile;
                // The writer is disposed at the end of each design, which closes that design's
                // file before the next one is opened.
                using (XmlTextWriter xml = new XmlTextWriter(Program.OutputPath + outputFileName, Encoding.UTF8))
                {
                    xml.Formatting = Formatting.Indented;
                    Systems.Files.Add(outputFileName);
                    xml.WriteStartDocument();
                    xml.WriteStartElement("templates");

                    foreach (Template template in templates)
                    {
                        if (template.SubTemplates > 0)
                        {
                            // Indexes start at 1 because index 0 means "no sub templates" both in
                            // DetermineSourceXML and in Write.
                            int index = 1;
                            for (int i = 0; i < template.SubTemplates; i++)
                            {
                                WriteTemplate(xml, design, template, index);
                                index++;
                            }
                        }
                        else
                        {
                            WriteTemplate(xml, design, template, 0);
                        }
                    }

                    xml.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Resolves the source file for this design and index. The file is skipped silently if it
        /// does not exist or if Validator.ValidateXML rejects it. Otherwise it is copied into the
        /// merged XML. For design_0 the same file is read a second time and parsed into a
        /// ClientTemplate, so the JSON model is built once even though every design is merged.
        /// </summary>
        private static void WriteTemplate(XmlTextWriter xml, string design, Template template, int index)
        {
            string templateFileName = DetermineSourceXML(design, template, index);

            if (File.Exists(templateFileName) && Validator.ValidateXML(templateFileName))
            {
                Write(xml, templateFileName, template, index);

                // only read source file for converted client templates for first design
                // all designs apply same templates
                // parse content tag to datastructure
                // write first design to templates
                if (design == "design_0" && File.Exists(templateFileName))
                    try
                    {
                        
                        var clientTemplateReaderSettings = new XmlReaderSettings();
                        clientTemplateReaderSettings.IgnoreComments = true;
                        clientTemplateReaderSettings.IgnoreWhitespace = true;

                        using (XmlReader clientTemplateReader = XmlReader.Create(templateFileName, clientTemplateReaderSettings))
                        {
                            // MoveToContent places the reader on the root element, so the root's
                            // "id" attribute can be read before its children are visited.
                            clientTemplateReader.MoveToContent();
                            // An empty root element adds no ClientTemplate, although Write has
                            // already put an entry for it into the merged XML.
                            if (!clientTemplateReader.IsEmptyElement)
                            {
                                var clientTemplate = new ClientTemplate();
                                clientTemplate.Panels = new List<ClientPanel>();
                                clientTemplate.Popups = new List<ClientPopup>();
                                clientTemplate.Logics = new List<ClientLogic>();
                                clientTemplate.Id = clientTemplateReader.GetAttribute("id");

                                // go to the node after the root node
                                clientTemplateReader.Read();
                                // Each branch must move the reader forward, or the loop never
                                // ends. XmlSerializer.Deserialize consumes the whole element and
                                // leaves the reader after it. ParsePanel and ParsePopup advance
                                // the reader themselves. The default branch's Read steps into an
                                // unknown element, so known elements nested inside it are still
                                // handled.
                                while (!clientTemplateReader.EOF)
                                {
                                    // template elements
                                    if (clientTemplateReader.NodeType == XmlNodeType.Element)
                                    {
                                        switch (clientTemplateReader.Name)
                                        {
                                            case "logic":
                                                var serializeLogic = new System.Xml.Serialization.XmlSerializer(typeof(ClientLogic));
                                                var logic = (ClientLogic)serializeLogic.Deserialize(clientTemplateReader);
                                                clientTemplate.Logics.Add(logic);
                                                break;
                                            case "panel":
                                                ParsePanel(clientTemplateReader, clientTemplate);
                                                break;
                                            case "popup":
                                                ParsePopup(clientTemplateReader, clientTemplate);
                                                break;
                                            case "timer":
                                                var serializeTimer = new System.Xml.Serialization.XmlSerializer(typeof(ClientTimer));
                                                // Only one timer is kept; if a later "timer" element
                                                // appears, it replaces the earlier one.
                                                clientTemplate.Timer = (ClientTimer)serializeTimer.Deserialize(clientTemplateReader);
                                                break;
                                            default:
                                                clientTemplateReader.Read();
                                                break;
                                        }
                                    }
                                    else 
                                    {
                                        clientTemplateReader.Read();
                                    }
                                }

                                // This fallback matches the id that Write puts into the merged
                                // XML. For example, InternalID "lamp" with index 2 gives "lamp_2",
                                // and with index 0 gives "lamp". It is used only when the root has
                                // no "id" attribute of its own.
                                var idSource = index < 1 ? template.InternalID : template.InternalID + "_" + index;
                                if (string.IsNullOrWhiteSpace(clientTemplate.Id))
                                    clientTemplate.Id = idSource;

                                ClientTemplates.Add(clientTemplate);
                            } // empty element
                        }
                    }
                    catch (Exception e)
                    {
                        CLog.Error.Log(@"#error.parse.templates", e);
                    }
            }
        }

        /// <summary>
        /// Builds one ClientPanel from a "panel" element and its children. The panel's generic
        /// on_value/from/to attributes are first turned into visible or enable state.
        /// FillPanelOrGroup then reads the contents, which can inherit that state, and afterwards
        /// the panel's own slot-specific fields are cleared.
        /// </summary>
        private static void ParsePanel(XmlReader clientTemplateReader, ClientTemplate clientTemplate)
        {
            var clientPanel = new ClientPanel();
            clientPanel.IconTexts = new List<ClientIconText>();
            clientPanel.Actions_up = new List<ClientActionUp>();
            clientPanel.Actions_down = new List<ClientActionDown>();
            clientPanel.Actions_repeat = new List<ClientActionRepeat>();

            int pos;
            // TryParse returns false for a missing attribute (null), so Pos and Click keep their
            // default values unless a valid integer is given. The same pos variable is reused as
            // the out target for click.
            if (int.TryParse(clientTemplateReader.GetAttribute("pos"), out pos))
                clientPanel.Pos = pos;

            if (int.TryParse(clientTemplateReader.GetAttribute("click"), out pos))
                clientPanel.Click = pos;

            clientPanel.Layout = clientTemplateReader.GetAttribute("layout");

            clientPanel.Used_param = clientTemplateReader.GetAttribute("used_param");
            clientPanel.Used_on = clientTemplateReader.GetAttribute("used_on");

            clientPanel.Enable_slot = clientTemplateReader.GetAttribute("enable_slot");
            clientPanel.Visible_slot = clientTemplateReader.GetAttribute("visible_slot");
            clientPanel.On_value = clientTemplateReader.GetAttribute("on_value");

            clientPanel.From = clientTemplateReader.GetAttribute("from");
            clientPanel.From_type = clientTemplateReader.GetAttribute("from_type");
            clientPanel.To = clientTemplateReader.GetAttribute("to");
            clientPanel.To_type = clientTemplateReader.GetAttribute("to_type");

            // This must run before FillPanelOrGroup, because InheritVisibleEnabledExtended copies
            // the derived *_visible and *_enable fields, not the raw On_value/From/To.
            UpdateVisibleEnabledExtended(clientPanel);

            // The panel is passed both as the group and as the panel, so top-level actions go into
            // the panel's own action lists.
            FillPanelOrGroup(clientTemplateReader, clientPanel, clientPanel, true);

            // Once the contents hold their inherited state, the panel's own slot and derived range
            // fields are set to null. The generic On_value, From, From_type, To and To_type stay
            // as read.
            clientPanel.Enable_slot = null;
            clientPanel.Visible_slot = null;
            clientPanel.On_value_enable = null;
            clientPanel.On_value_visible = null;
            clientPanel.From_enable = null;
            clientPanel.From_type_enable = null;
            clientPanel.To_enable = null;
            clientPanel.To_type_enable = null;
            clientPanel.From_visible = null;
            clientPanel.From_type_visible = null;
            clientPanel.To_visible = null;
            clientPanel.To_type_visible = null;

            clientTemplate.Panels.Add(clientPanel);
        }

        /// <summary>
        /// Reads the child elements of a panel or group until the first node that is not an
        /// element. Usually that node is the closing tag, and it is consumed. Visual contents are
        /// always added to clientPanel.IconTexts, even inside nested groups, which flattens them
        /// into the panel. Actions go to clientPanelGroup, the innermost container. For example,
        /// with &lt;panel&gt;&lt;text/&gt;&lt;icon/&gt;&lt;/panel&gt;, Read moves to text, which
        /// Deserialize consumes, then icon, then the panel's end tag ends the loop.
        /// </summary>
        private static void FillPanelOrGroup(XmlReader clientTemplateReader, ClientPanelGroup clientPanelGroup, ClientPanel clientPanel, bool copyFromGroup = true)
        {
            bool first = true;
            clientTemplateReader.Read();
            while (first)
            {
                if (clientTemplateReader.NodeType == XmlNodeType.Element)
                {
                    switch (clientTemplateReader.Name)
                    {
                        case "text":
                            var serializeText = new System.Xml.Serialization.XmlSerializer(typeof(ClientText));
                            var text = (ClientText)serializeText.Deserialize(clientTemplateReader);
                            text.ContentType = ClientIconTextType.Text;
                            // Layout and cell are resolved before state handling, because a
                            // content element with a cell but no layout takes clientPanel.Layout.
                            UpdatePanelLayoutCell(clientPanel, text);
                            // The element's own attributes are applied first. Inheritance then
                            // changes nothing if the element has its own visible_slot or
                            // enable_slot.
                            UpdateVisibleEnabledExtended(text);
                            if (copyFromGroup)
                                InheritVisibleEnabledExtended(clientPanelGroup, text);
                            clientPanel.IconTexts.Add(text);
                            break;
                        case "text_dyn":
                            var serializeTextDyn = new System.Xml.Serialization.XmlSerializer(typeof(ClientTextDyn));
                            var textDyn = (ClientTextDyn)serializeTextDyn.Deserialize(clientTemplateReader);
                            textDyn.ContentType = ClientIconTextType.TextDyn;
                            UpdatePanelLayoutCell(clientPanel, textDyn);
                            UpdateVisibleEnabledExtended(textDyn);
                            if (copyFromGroup)
                                InheritVisibleEnabledExtended(clientPanelGroup, textDyn);
                            clientPanel.IconTexts.Add(textDyn);
                            break;
                        case "icon":
                            var serializeIcon = new System.Xml.Serialization.XmlSerializer(typeof(ClientIcon));
                            var icon = (ClientIcon)serializeIcon.Deserialize(clientTemplateReader);
                            icon.ContentType = ClientIconTextType.Icon;
                            UpdatePanelLayoutCell(clientPanel, icon);
                            UpdateVisibleEnabledExtended(icon);
                            if (copyFromGroup)
                                InheritVisibleEnabledExtended(clientPanelGroup, icon);
                            clientPanel.IconTexts.Add(icon);
                            break;
                        case "icon_dyn":
                            var serializeIconDyn = new System.Xml.Serialization.XmlSerializer(typeof(ClientIconDyn));
                            var iconDyn = (ClientIconDyn)serializeIconDyn.Deserialize(clientTemplateReader);
                            iconDyn.ContentType = ClientIconTextType.IconDyn;
                            UpdatePanelLayoutCell(clientPanel, iconDyn);
                            UpdateVisibleEnabledExtended(iconDyn);
                            if (copyFromGroup)
                                InheritVisibleEnabledExtended(clientPanelGroup, iconDyn);
                            clientPanel.IconTexts.Add(iconDyn);
                            break;
                        case "shape":
                            var serializeShape = new System.Xml.Serialization.XmlSerializer(typeof(ClientShape));
                            var shape = (ClientShape)serializeShape.Deserialize(clientTemplateReader);
                            shape.ContentType = ClientIconTextType.Shape;
                            UpdatePanelLayoutCell(clientPanel, shape);
                            UpdateVisibleEnabledExtended(shape);
                            if (copyFromGroup)
                                InheritVisibleEnabledExtended(clientPanelGroup, shape);
                            clientPanel.IconTexts.Add(shape);
                            break;
                        case "action_up":
                            var serializeUp = new System.Xml.Serialization.XmlSerializer(typeof(ClientActionUp));
                            var actionUp = (ClientActionUp)serializeUp.Deserialize(clientTemplateReader);
                            UpdateVisibleEnabledExtended(actionUp);
                            if (copyFromGroup)
                                InheritVisibleEnabledExtended(clientPanelGroup, actionUp);
                            // Actions belong to the innermost container. A group's actions are
                            // moved into its parent later by MoveActionLists.
                            clientPanelGroup.Actions_up.Add(actionUp);
                            break;
                        case "action_down":
                            var serializeDown = new System.Xml.Serialization.XmlSerializer(typeof(ClientActionDown));
                            var actionDown = (ClientActionDown)serializeDown.Deserialize(clientTemplateReader);
                            UpdateVisibleEnabledExtended(actionDown);
                            if (copyFromGroup)
                                InheritVisibleEnabledExtended(clientPanelGroup, actionDown);
                            clientPanelGroup.Actions_down.Add(actionDown);
                            break;
                        case "action_repeat":
                            var serializeRepeat = new System.Xml.Serialization.XmlSerializer(typeof(ClientActionRepeat));
                            var actionRepeat = (ClientActionRepeat)serializeRepeat.Deserialize(clientTemplateReader);
                            UpdateVisibleEnabledExtended(actionRepeat);
                            if (copyFromGroup)
                                InheritVisibleEnabledExtended(clientPanelGroup, actionRepeat);
                            clientPanelGroup.Actions_repeat.Add(actionRepeat);
                            break;
                        // A nested group is not stored in any list. It supplies inherited state to
                        // its children and holds their actions for a while. Its visual children
                        // still go to clientPanel.
                        case "group":
                            var clientGroup = new ClientGroup();
                            clientGroup.ContentType = ClientIconTextType.Group;
                            clientGroup.IconTexts = new List<ClientIconText>();
                            clientGroup.Actions_up = new List<ClientActionUp>();
                            clientGroup.Actions_down = new List<ClientActionDown>();
                            clientGroup.Actions_repeat = new List<ClientActionRepeat>();

                            clientGroup.Enable_slot = clientTemplateReader.GetAttribute("enable_slot");
                            clientGroup.Visible_slot = clientTemplateReader.GetAttribute("visible_slot");

                            clientGroup.On_value = clientTemplateReader.GetAttribute("on_value");

                            clientGroup.From = clientTemplateReader.GetAttribute("from");
                            clientGroup.From_type = clientTemplateReader.GetAttribute("from_type");
                            clientGroup.To = clientTemplateReader.GetAttribute("to");
                            clientGroup.To_type = clientTemplateReader.GetAttribute("to_type");

                            // Like the panel, the group's derived state must exist before its
                            // children inherit from it in the recursive call.
                            UpdateVisibleEnabledExtended(clientGroup);

                            FillPanelOrGroup(clientTemplateReader, clientGroup, clientPanel, true);

                            // This runs after the recursive call, when the group's action lists
                            // are complete, and it moves them into the enclosing panel or group.
                            MoveActionLists(clientPanelGroup, clientGroup);

                            break;
                        default:
                            // Read, unlike Skip, enters an unknown element, so known elements
                            // inside it are handled as if they were direct children.
                            clientTemplateReader.Read();
                            break;
                    }

                }
                else
                {
                    // The first non-element node ends this level. With whitespace and comments
                    // ignored by the reader settings, this is normally the container's end tag.
                    clientTemplateReader.Read();
                    first = false;
                }
            }
        }

        /// <summary>
        /// Moves each of the group's actions into the parent's matching list, keeping their order,
        /// and then empties the group's list. A null or empty list is skipped, because a count of
        /// -1 or 0 fails the &gt; 0 test. An action without an Enable_slot is given the group's
        /// range values and a slot, with the group's Visible_slot preferred.
        /// </summary>
        private static void MoveActionLists(ClientPanelGroup clientPanelGroup, ClientGroup clientGroup)
        {
            // UP

            // when copied to the panel, a missing enable_slot suggests that the action has been copied from the group
            // so restore the action from the group
            var upCount = clientGroup.Actions_up == null ? -1 : clientGroup.Actions_up.Count;
            // Worked case: a group has visible_slot "v1" and no enable_slot. Inheritance has given
            // the action Visible_slot "v1" but left Enable_slot null. So the action gets
            // Enable_slot "v1" together with the group's On_value, From and To.
            if (upCount > 0)
            {
                for (var i = 0; i < upCount; i++)
                {
                    // The action object is added to the parent first and changed afterwards. The
                    // change still shows in the parent's list because it is the same object.
                    clientPanelGroup.Actions_up.Add(clientGroup.Actions_up[i]);

                    if (clientGroup.Actions_up[i].Enable_slot == null)
                    {
                        clientGroup.Actions_up[i].On_value = clientGroup.On_value;
                        clientGroup.Actions_up[i].From = clientGroup.From;
                        clientGroup.Actions_up[i].From_type = clientGroup.From_type;
                        clientGroup.Actions_up[i].To = clientGroup.To;
                        clientGroup.Actions_up[i].To_type = clientGroup.To_type;

                        if (clientGroup.Visible_slot == null)
                            clientGroup.Actions_up[i].Enable_slot = clientGroup.Enable_slot;
                        else
                            clientGroup.Actions_up[i].Enable_slot = clientGroup.Visible_slot;
                    }
                }

                // Clearing the group's list prevents the same actions from being moved twice.
                clientGroup.Actions_up.Clear();
            }

            // DOWN
            var downCount = clientGroup.Actions_down == null ? -1 : clientGroup.Actions_down.Count;
            // Same rule as for the up actions, applied to down actions.
            if (downCount > 0)
            {
                for (var i = 0; i < downCount; i++)
                {
                    clientPanelGroup.Actions_down.Add(clientGroup.Actions_down[i]);

                    if (clientGroup.Actions_down[i].Enable_slot == null)
                    {
                        clientGroup.Actions_down[i].On_value = clientGroup.On_value;
                        clientGroup.Actions_down[i].From = clientGroup.From;
                        clientGroup.Actions_down[i].From_type = clientGroup.From_type;
                        clientGroup.Actions_down[i].To = clientGroup.To;
                        clientGroup.Actions_down[i].To_type = clientGroup.To_type;

                        if (clientGroup.Visible_slot == null)
                            clientGroup.Actions_down[i].Enable_slot = clientGroup.Enable_slot;
                        else
                            clientGroup.Actions_down[i].Enable_slot = clientGroup.Visible_slot;
                    }
                }

                clientGroup.Actions_down.Clear();
            }

            // REPEAT
            var repeatCount = clientGroup.Actions_repeat == null ? -1 : clientGroup.Actions_repeat.Count;
            // Same rule as for the up actions, applied to repeat actions.
            if (repeatCount > 0)
            {
                for (var i = 0; i < repeatCount; i++)
                {
                    clientPanelGroup.Actions_repeat.Add(clientGroup.Actions_repeat[i]);

                    if (clientGroup.Actions_repeat[i].Enable_slot == null)
                    {
                        clientGroup.Actions_repeat[i].On_value = clientGroup.On_value;
                        clientGroup.Actions_repeat[i].From = clientGroup.From;
                        clientGroup.Actions_repeat[i].From_type = clientGroup.From_type;
                        clientGroup.Actions_repeat[i].To = clientGroup.To;
                        clientGroup.Actions_repeat[i].To_type = clientGroup.To_type;
                        if (clientGroup.Visible_slot == null)
                            clientGroup.Actions_repeat[i].Enable_slot = clientGroup.Enable_slot;
                        else
                            clientGroup.Actions_repeat[i].Enable_slot = clientGroup.Visible_slot;
                    }
                }

                clientGroup.Actions_repeat.Clear();
            }
        }

        /// <summary>
        /// Resolves the grid cell of a panel content element. A missing Cell is taken from a
        /// "layout.cell" value; for example, Layout "main.3" becomes Layout "main" and Cell "3". A
        /// value with no dot, or with more than one dot, is left unchanged. A Cell given without a
        /// Layout takes the panel's layout.
        /// </summary>
        private static void UpdatePanelLayoutCell(ClientPanel clientPanel, ClientPanelLayout layout)
        {
            if (string.IsNullOrEmpty(layout.Cell))
            {
                // take grid layout from a concatenated string
                if (!string.IsNullOrEmpty(layout.Layout))
                {
                    var layoutCell = layout.Layout.Split('.');
                    if (layoutCell.Length == 2)
                    {
                        layout.Layout = layoutCell[0];
                        layout.Cell = layoutCell[1];
                    }
                }
            }
            else
            {
                // a standalone grid_cell must have a layout
                // if no layout is set, copy the layout of the panel
                if (string.IsNullOrEmpty(layout.Layout))
                    layout.Layout = clientPanel.Layout;
            }
        }

        /// <summary>
        /// Used for buttons, edits and sliders in popups. When Grid is empty, a "grid+layout" value
        /// is split; for example, "e2+alarm" becomes Grid "e2" and Layout "alarm". When Grid is
        /// already set, nothing changes and an error entry is logged.
        /// </summary>
        private static void UpdatePopupLayout(ClientPopup clientPopup, ClientPopupLayout layout)
        {
            if (string.IsNullOrEmpty(layout.Grid))
            {
                // take grid layout from a concatenated string
                if (!string.IsNullOrEmpty(layout.Layout))
                {
                    var layoutCell = layout.Layout.Split('+');
                    if (layoutCell.Length == 2)
                    {
                        layout.Grid = layoutCell[0];
                        layout.Layout = layoutCell[1];
                    }
                }
            }
            else
            {
                CLog.Error.Log(@"No grid");
            }
        }

        /// <summary>
        /// Two-step split. For 'e2+alarm.18_3', the first step gives Grid "e2" and Layout
        /// "alarm.18_3". The second step gives Layout "alarm" and Cell "18_3". An explicit Grid or
        /// Cell attribute skips its step.
        /// </summary>
        private static void UpdatePopupLayoutCell(ClientPopup clientPopup, ClientPopupLayoutCell layout)
        {
            // if multiple popups in the editor, the layout is of the form 'e2+alarm.18_3'
            if (string.IsNullOrEmpty(layout.Grid) && !string.IsNullOrEmpty(layout.Layout))
            {
                var gridSplit = layout.Layout.Split('+');
                if (gridSplit.Length == 2)
                {
                    layout.Grid = gridSplit[0];
                    layout.Layout = gridSplit[1];
                }
            }
            if (string.IsNullOrEmpty(layout.Cell))
            {
                // if a standalone grid is used, a grid cell in the layout is concatenated with '.'
                if (!string.IsNullOrEmpty(layout.Layout))
                {
                    var layoutCell = layout.Layout.Split('.');
                    if (layoutCell.Length == 2)
                    {
                        layout.Layout = layoutCell[0];
                        layout.Cell = layoutCell[1];
                    }
                }
                // or the popup grid cell is taken from the popup
                else if (!string.IsNullOrEmpty(clientPopup.Layout))
                {
                    var layoutCell = clientPopup.Layout.Split('.');
                    if (layoutCell.Length == 2)
                    {
                        layout.Layout = layoutCell[0];
                        layout.Cell = layoutCell[1];
                    }
                }
            }
        }

        /// <summary>
        /// Builds one ClientPopup from a "popup" element. Its contents keep their own visible and
        /// enable state and inherit nothing from the popup. Text and icon contents resolve a grid
        /// cell, while button, edit and slider resolve a grid and layout. The popup is added even
        /// if it has no content.
        /// </summary>
        private static void ParsePopup(XmlReader clientTemplateReader, ClientTemplate clientTemplate)
        {
            var clientPopup = new ClientPopup();
            clientPopup.PopupContent = new List<ClientPopupContent>();
            clientPopup.Id = clientTemplateReader.GetAttribute("id");
            clientPopup.Layout = clientTemplateReader.GetAttribute("layout");
            clientPopup.Ico = clientTemplateReader.GetAttribute("ico");
            clientPopup.Close_slot = clientTemplateReader.GetAttribute("close_slot");
            clientPopup.On_value = clientTemplateReader.GetAttribute("on_value");
            // The popup's depth separates unknown elements nested inside the popup from elements
            // that come after it.
            int popupDepth = clientTemplateReader.Depth;

            bool first = true;
            clientTemplateReader.Read();
            while (first)
            {
                if (clientTemplateReader.NodeType == XmlNodeType.Element)
                {
                    switch (clientTemplateReader.Name)
                    {
                        case "text":
                            var serializeText = new System.Xml.Serialization.XmlSerializer(typeof(ClientText));
                            var text = (ClientText)serializeText.Deserialize(clientTemplateReader);
                            UpdateVisibleEnabledExtended(text);
                            text.ContentType = ClientPopupContentType.Text;
                            UpdatePopupLayoutCell(clientPopup, text);
                            clientPopup.PopupContent.Add(text);
                            break;

                        case "text_dyn":
                            var serializeTextDyn = new System.Xml.Serialization.XmlSerializer(typeof(ClientTextDyn));
                            var textDyn = (ClientTextDyn)serializeTextDyn.Deserialize(clientTemplateReader);
                            UpdateVisibleEnabledExtended(textDyn);
                            textDyn.ContentType = ClientPopupContentType.TextDyn;
                            UpdatePopupLayoutCell(clientPopup, textDyn);
                            clientPopup.PopupContent.Add(textDyn);
                            break;

                        case "icon":
                            var serializeIcon = new System.Xml.Serialization.XmlSerializer(typeof(ClientIcon));
                            var icon = (ClientIcon)serializeIcon.Deserialize(clientTemplateReader);
                            UpdateVisibleEnabledExtended(icon);
                            icon.ContentType = ClientPopupContentType.Icon;
                            UpdatePopupLayoutCell(clientPopup, icon);
                            clientPopup.PopupContent.Add(icon);
                            break;

                        case "icon_dyn":
                            var serializeIconDyn = new System.Xml.Serialization.XmlSerializer(typeof(ClientIconDyn));
                            var iconDyn = (ClientIconDyn)serializeIconDyn.Deserialize(clientTemplateReader);
                            UpdateVisibleEnabledExtended(iconDyn);
                            iconDyn.ContentType = ClientPopupContentType.IconDyn;
                            UpdatePopupLayoutCell(clientPopup, iconDyn);
                            clientPopup.PopupContent.Add(iconDyn);
                            break;

                        case "button":
                            var serializeButton = new System.Xml.Serialization.XmlSerializer(typeof(ClientButton));
                            var button = (ClientButton)serializeButton.Deserialize(clientTemplateReader);
                            UpdateVisibleEnabledExtended(button);
                            button.ContentType = ClientPopupContentType.Button;
                            UpdatePopupLayout(clientPopup, button);
                            clientPopup.PopupContent.Add(button);
                            break;

                        case "edit":
                            var serializeEdit = new System.Xml.Serialization.XmlSerializer(typeof(ClientEdit));
                            var edit = (ClientEdit)serializeEdit.Deserialize(clientTemplateReader);
                            UpdateVisibleEnabledExtended(edit);
                            edit.ContentType = ClientPopupContentType.Edit;
                            UpdatePopupLayout(clientPopup, edit);
                            clientPopup.PopupContent.Add(edit);
                            break;

                        case "slider":
                            var serializeSlider = new System.Xml.Serialization.XmlSerializer(typeof(ClientSlider));
                            var slider = (ClientSlider)serializeSlider.Deserialize(clientTemplateReader);
                            UpdateVisibleEnabledExtended(slider);
                            slider.ContentType = ClientPopupContentType.Slider;
                            UpdatePopupLayout(clientPopup, slider);
                            clientPopup.PopupContent.Add(slider);
                            break;

                        // An unknown element inside the popup is skipped along with all its
                        // children, so nested known elements are not read, unlike in
                        // FillPanelOrGroup. An element at the popup's own depth or above ends the
                        // loop without being consumed, so the loop in WriteTemplate handles it
                        // next.
                        default:
                            if (clientTemplateReader.Depth > popupDepth)
                                clientTemplateReader.Skip();
                            else
                                first = false;
                            break;
                    }

                }
                else
                {
                    // The popup's end tag, or any other non-element node, is consumed and ends the
                    // popup.
                    clientTemplateReader.Read();
                    first = false;
                }
            }

            clientTemplate.Popups.Add(clientPopup);
        }

        /// <summary>
        /// Copies the generic On_value, From, From_type, To and To_type into the visible set when
        /// Visible_slot is present. Otherwise it copies them into the enable set when Enable_slot
        /// is present. When both slots are set, only the visible set is filled; for example,
        /// visible_slot "v" and enable_slot "e" leave On_value_enable null. With neither slot,
        /// nothing changes.
        /// </summary>
        private static void UpdateVisibleEnabledExtended(ClientVeStateExtended veState)
        {
            if (veState.Visible_slot != null)
            {
                veState.On_value_visible = veState.On_value;
                veState.From_type_visible = veState.From_type;
                veState.From_visible = veState.From;
                veState.To_type_visible = veState.To_type;
                veState.To_visible = veState.To;
            }
            else if (veState.Enable_slot != null)
            {
                veState.On_value_enable = veState.On_value;
                veState.From_type_enable = veState.From_type;
                veState.From_enable = veState.From;
                veState.To_type_enable = veState.To_type;
                veState.To_enable = veState.To;
            }
        }

        /// <summary>
        /// A child that has either slot of its own keeps all its state. Otherwise the parent's two
        /// slots and both derived sets are copied over as one unit, including null values, so the
        /// child ends up with exactly the parent's state.
        /// </summary>
        private static void InheritVisibleEnabledExtended(ClientVeStateExtended parent, ClientVeStateExtended child)
        {
            if (child.Visible_slot == null && child.Enable_slot == null)
            {
                child.Visible_slot = parent.Visible_slot;
                child.On_value_visible = parent.On_value_visible;
                child.From_type_visible = parent.From_type_visible;
                child.From_visible = parent.From_visible;
                child.To_type_visible = parent.To_type_visible;
                child.To_visible = parent.To_visible;

                child.Enable_slot = parent.Enable_slot;
                child.On_value_enable = parent.On_value_enable;
                child.From_type_enable = parent.From_type_enable;
                child.From_enable = parent.From_enable;
                child.To_type_enable = parent.To_type_enable;
                child.To_enable = parent.To_enable;
            }
        }

        /// <summary>
        /// Picks the source file, preferring a design-specific copy and falling back to the file
        /// shared by all designs. Index 0 uses template.xml, and index n uses template_n.xml. The
        /// folder is named after template.ID, while the ids written out use InternalID. The
        /// fallback path is returned even if it does not exist, and WriteTemplate checks it.
        /// </summary>
        private static string DetermineSourceXML(string design, Template template, int index)
        {
            string source = null;

            if (index < 1)
            {
                source = Program.TemplatePath + @"data\" + template.ID + @"\" + design + XmlTemplateFile;
                if (!File.Exists(source))
                    source = Program.TemplatePath + @"data\" + template.ID + @"\" + XmlTemplateFile;
            }
            else
            {
                source = Program.TemplatePath + @"data\" + template.ID + @"\" + design + @"\template_" + index + @".xml";
                if (!File.Exists(source))
                    source = Program.TemplatePath + @"data\" + template.ID + @"\" + @"\template_" + index + @".xml";
            }

            return source;
        }

        /// <summary>
        /// Copies one source file into the merged XML as a "template" element. The source root
        /// element itself is not copied, only its content through WriteContentTo. Of the root's
        /// attributes, only "encoding" is carried over, and only for index 0; the id is always
        /// generated from InternalID and the index.
        /// </summary>
        private static void Write(XmlTextWriter xml, string sourceXML, Template template, int index)
        {
            XmlDocument sourceDoc = new XmlDocument();
            sourceDoc.Load(sourceXML);
            XmlElement sourceRoot = sourceDoc.DocumentElement;

            xml.WriteStartElement("template");
            if (index < 1)
            {
                xml.WriteAttributeString("id", template.InternalID);
                string encoding = sourceRoot.GetAttribute("encoding");
                if (!string.IsNullOrEmpty(encoding))
                    xml.WriteAttributeString("encoding", encoding);
            }
            else
            {
                xml.WriteAttributeString("id", template.InternalID + "_" + index);
            }

            // WriteContentTo writes the root's child nodes in document order into the open
            // "template" element.
            sourceRoot.WriteContentTo(xml);

            xml.WriteEndElement();
        }
    }
}
