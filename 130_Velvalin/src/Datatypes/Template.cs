/*
 * Loads one template from a folder holding version.xml and interface.xml, and exposes its slots,
 * parameters, actions, channels, function types and optional HS logic interface data. Create sets
 * the ID, reads the header file and then the interface file, logging a failure in either and still
 * returning the template with whatever was read. ReadData streams interface.xml once and keeps
 * state between elements: slots must come before the cmd elements that name them, a timer element
 * must come before the actions it marks as tracked, and each cmd is attached to the most recent
 * action. Templates compare equal, and hash, by ID alone.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using de.cyteza.config_lib;
using de.cyteza.config_lib.Addons;
using Velvalin.OutputFiles;

namespace Velvalin.Datatypes
{
    public class Template
    {
        private string caption;
        private bool hasTimer;

        /// <summary>
        /// Strings start empty rather than null, and TrackingType starts at none, which ReadData
        /// checks when deciding whether actions are tracked.
        /// </summary>
        public Template()
        {
            this.Slots = new List<Slot>();
            this.Parameters = new List<Parameter>();
            this.Actions = new List<Action>();
            this.Channels = new List<TemplateChannel>();
            this.FunctionTypes = new List<FunctionType>();

            this.TrackingType = TrackingType.none;

            this.ID = string.Empty;
            this.InternalID = string.Empty;
            this.Name = string.Empty;
            this.Version = string.Empty;
            this.caption = string.Empty;
        }

        #region Properties

        public string ID { get; set; }

        public string InternalID { get; private set; }

        public string Name { get; private set; }

        public string Version { get; private set; }

        public int SubTemplates { get; private set; }

        public HSLogicInterfaceData HSLogic { get; private set; }

        public ICollection<Slot> Slots { get; private set; }

        public ICollection<Parameter> Parameters { get; private set; }

        public TrackingType TrackingType { get; set; }

        public ICollection<Action> Actions { get; private set; }

        public ICollection<TemplateChannel> Channels { get; private set; }

        public ICollection<FunctionType> FunctionTypes { get; private set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns the first template with an equal ID under ordinal string comparison. Returns
        /// null when the collection is null or has no match.
        /// </summary>
        public static Template GetTemplateByID(string id, ICollection<Template> templates)
        {
            if (templates == null) return null;
            return templates.FirstOrDefault((x) => x.ID == id);
        }

        #endregion Methods

        #region Overrides + Comparer

        /// <summary>
        /// Equality and the hash use only ID, so templates loaded from different folders under the
        /// same ID count as one in a HashSet or dictionary. GetHashCode throws if ID has been set
        /// to null.
        /// </summary>
        public override bool Equals(object obj)
        {
            var template = obj as Template;
            return ((template != null) && this.ID == template.ID);
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        public override string ToString()
        {
            // The caption comes from the description element's name attribute, giving for example
            // "Dimmer [T1]", or " [T1]" when none was read.
            return this.caption + " [" + this.ID + "]";
        }

        #endregion Overrides + Comparer

        #region Read

        /// <summary>
        /// The two reads are independent: an exception in the header read is logged as a warning
        /// and the data read still runs. Either failure still returns the partly filled template
        /// rather than null.
        /// </summary>
        internal static Template Create(string path, string id)
        {
            var template = new Template();
            template.ID = id;

            var version = Path.Combine(path, "version.xml");

            try
            {
                Logger.LogInfo("START readTemplateHeader (" + version + ")");
                template.ReadHeader(version);
            }
            catch (Exception exception)
            {
                Logger.LogError("Error reading Template's [" + version + "]: " + exception, Logger.ErrorType.Warning, "kwtemread", Logger.ItemType.None, 0L);
            }

            var file = Path.Combine(path, "interface.xml");

            try
            {
                Logger.LogInfo("START readTemplateData (" + file + ")");
                template.ReadData(file);
            }
            catch (Exception exception)
            {
                Logger.LogError("Error reading Template's [" + file + "]: " + exception, Logger.ErrorType.Warning, "kwtempread", Logger.ItemType.None, 0L);
            }

            return template;
        }

        /// <summary>
        /// Picks up id, name and version elements at any depth. A missing file or an empty root
        /// element leaves the empty-string defaults in place.
        /// </summary>
        private void ReadHeader(string file)
        {
            if (File.Exists(file))
            {
                using (var xml = XmlReader.Create(file))
                {
                    xml.MoveToContent();
                    if (xml.IsEmptyElement)
                        return;

                    // ReadElementContentAsString already moves the reader past the end tag onto
                    // the next node, so calling Read again would skip that node. The flag makes
                    // the next pass examine the current node instead. Without it,
                    // <id>a</id><name>b</name> with no whitespace between would lose name.
                    var positioned = false;
                    while (positioned || xml.Read())
                    {
                        positioned = false;
                        if (xml.NodeType != XmlNodeType.Element)
                            continue;

                        switch (xml.Name)
                        {
                            case "id":
                                this.InternalID = xml.ReadElementContentAsString();
                                positioned = true;
                                break;

                            case "name":
                                this.Name = xml.ReadElementContentAsString();
                                positioned = true;
                                break;

                            case "version":
                                this.Version = xml.ReadElementContentAsString();
                                positioned = true;
                                break;
                        }
                    }
                }
            }
        }

        private void ReadData(string file)
        {
            // The most recently read action, to which following cmd elements are appended. A cmd
            // read before any action is dropped.
            Action lastAction = null;

            if (File.Exists(file))
            {
                using (var xml = XmlReader.Create(file))
                {
                    xml.MoveToContent();
                    if (xml.IsEmptyElement)
                        return;

                    while (xml.Read())
                    {
                        if (xml.NodeType != XmlNodeType.Element)
                            continue;

                        switch (xml.Name)
                        {
                            case "template":
                                // has_timer counts only when it reads "true" in any letter case;
                                // absent means false.
                                this.hasTimer = ((xml.GetAttribute("has_timer") ?? string.Empty).ToLower() == "true");
                                continue;

                            case "description":
                                // The caption is used by ToString and in the missing-slot error
                                // message below.
                                this.caption = xml.GetAttribute("name");
                                continue;

                            case "slot":
                                {
                                    var slot = new Slot();
                                    slot.ID = xml.GetAttribute("id");
                                    slot.Text = xml.GetAttribute("text");
                                    slot.SetSlotType(xml.GetAttribute("type"));

                                    // Required stays at the Slot default of true unless the
                                    // attribute parses as a boolean.
                                    var required = true;
                                    if (bool.TryParse(xml.GetAttribute("required"), out required))
                                        slot.Required = required;

                                    this.Slots.Add(slot);
                                    continue;
                                }
                            case "parameter":
                                {
                                    var parameter = new Parameter();
                                    parameter.ID = xml.GetAttribute("id");
                                    parameter.Text = xml.GetAttribute("text");
                                    parameter.SetParameterType(xml.GetAttribute("type"));
                                    if (parameter.Type == Parameter.ParameterType.Text)
                                    {
                                        var useL10n = false;
                                        // Only text parameters get UseL10N, defaulting to true
                                        // when the attribute is absent or not a boolean.
                                        parameter.UseL10N = bool.TryParse(xml.GetAttribute("useL10N"), out useL10n) ? useL10n : true;
                                    }
                                    var min = xml.GetAttribute("min");
                                    if (!String.IsNullOrEmpty(min))
                                    {
                                        var minValue = 0.0;
                                        // The invariant culture is tried first, then the current
                                        // culture. So "1.5" parses, and "1,5" parses as 1.5 only
                                        // where comma is the current decimal separator. If both
                                        // fail, TryParse leaves 0. An absent or empty min gives
                                        // Double.MinValue.
                                        if (!double.TryParse(min, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out minValue))
                                            double.TryParse(min, NumberStyles.Float, NumberFormatInfo.CurrentInfo, out minValue);
                                        parameter.MinValue = minValue;
                                    }
                                    else
                                        parameter.MinValue = Double.MinValue;
                                    // max is parsed the same way, falling back to Double.MaxValue
                                    // when absent or empty.
                                    var max = xml.GetAttribute("max");
                                    if (!String.IsNullOrEmpty(max))
                                    {
                                        var maxValue = 0.0;
                                        if (!double.TryParse(max, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out maxValue))
                                            double.TryParse(max, NumberStyles.Float, NumberFormatInfo.CurrentInfo, out maxValue);
                                        parameter.MaxValue = maxValue;
                                    }
                                    else
                                        parameter.MaxValue = Double.MaxValue;
                                    this.Parameters.Add(parameter);
                                    continue;
                                }
                            case "subtemplate":
                                // Only the number of subtemplate elements is kept, not their
                                // content.
                                this.SubTemplates++;
                                continue;

                            case "timer":
                                {
                                    var TrakingType = TrackingType.none;

                                    // The tracking text is lowercased and parsed as a TrackingType
                                    // name. A missing or unparsable value keeps the current
                                    // TrackingType.
                                    var atrribut = xml.GetAttribute("tracking");
                                    if ((!String.IsNullOrEmpty(atrribut))
                                        && (Enum.TryParse(atrribut.ToLower(), out TrakingType)))
                                    {
                                        this.TrackingType = TrakingType;
                                    }

                                    continue;
                                }

                            case "action":
                                {
                                    var action = new Action();

                                    // When the template tracks, every action is tracked unless its
                                    // tracking attribute equals EXCLUDE in any letter case. This
                                    // depends on the timer element having been read earlier in the
                                    // file.
                                    if (this.TrackingType != TrackingType.none)
                                    {
                                        string tracking = xml.GetAttribute("tracking");
                                        if ((tracking == null) || (tracking.ToUpper() != "EXCLUDE"))
                                            action.Tracking = true;
                                    }

                                    action.Text = xml.GetAttribute("text");

                                    action.Used_param = xml.GetAttribute("used_param");
                                    // used_on is read only when used_param is non-empty.
                                    if (!String.IsNullOrEmpty(action.Used_param))
                                    {
                                        action.Used_on = xml.GetAttribute("used_on");
                                    }

                                    var subTemplates = xml.GetAttribute("used_on_subtemplate");
                                    if (!string.IsNullOrEmpty(subTemplates))
                                    {
                                        // Entries that are not integers are skipped, so "1;x;3"
                                        // yields [1, 3]. An absent or empty attribute leaves
                                        // Used_Subtemplates untouched.
                                        var list = subTemplates.Split(';');
                                        var intValue = 0;
                                        action.Used_Subtemplates = new List<int>();

                                        foreach (var subTemplate in list)
                                        {
                                            if (int.TryParse(subTemplate, out intValue))
                                            {
                                                action.Used_Subtemplates.Add(intValue);
                                            }
                                        }
                                    }
                                    lastAction = action;
                                    this.Actions.Add(action);
                                    continue;
                                }

                            case "cmd":
                                {
                                    ActionCmd cmd = new ActionCmd();
                                    cmd.SetCommand(xml.GetAttribute("op"));
                                    cmd.SlotID = xml.GetAttribute("slot_id");

                                    var sourceID = xml.GetAttribute("src");
                                    // Only slots already read are searched, so a slot declared
                                    // after this cmd is not found. With duplicate IDs the last
                                    // matching slot wins, because the loop does not stop at the
                                    // first match.
                                    foreach (Slot slot in this.Slots)
                                    {
                                        if (cmd.SlotID != null && cmd.SlotID.Equals(slot.ID))
                                            cmd.Slot = slot;
                                        if (!String.IsNullOrEmpty(sourceID) && sourceID.Equals(slot.ID))
                                            cmd.Source = slot;
                                    }

                                    // The missing slot is logged as fatal, but the cmd is still
                                    // built and attached to the action with a null Slot.
                                    if (cmd.Slot == null)
                                    {
                                        Logger.LogError("Fehler in Template '" + this.caption + "': konnte den Slot '" + cmd.SlotID + "' nicht finden", Logger.ErrorType.Fatal, "kftemact", Logger.ItemType.Slot, cmd.SlotID);
                                    }

                                    var valueData = xml.GetAttribute("value");
                                    if (!string.IsNullOrEmpty(valueData))
                                    {
                                        // A leading $ names a parameter, so "$level" sets
                                        // ValueByParam to "level"; the numeric parse below then
                                        // fails and leaves Value unchanged. A plain number such as
                                        // "2.5" is parsed with the invariant culture, and an
                                        // absent value gives 0.0.
                                        if (valueData[0] == '$')
                                        {
                                            cmd.ValueByParam = valueData.Substring(1);
                                        }
                                        var value = 0.0;
                                        if (Double.TryParse(valueData, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out value))
                                        {
                                            cmd.Value = value;
                                        }
                                    }
                                    else
                                    {
                                        cmd.Value = 0.0;
                                    }

                                    if (lastAction != null)
                                        lastAction.Actions.Add(cmd);
                                    continue;
                                }

                            case "internal":
                                {
                                    // Internal elements become generated, optional slots that
                                    // carry a back-reference to this template. Their type stays
                                    // CONum because no type attribute is read.
                                    var slot = new Slot();
                                    slot.ID = xml.GetAttribute("id");
                                    slot.Connector = xml.GetAttribute("connect");
                                    slot.DType = xml.GetAttribute("dtype");
                                    slot.Generated = true;
                                    slot.Template = this;
                                    slot.Required = false;

                                    this.Slots.Add(slot);
                                    continue;
                                }

                            case "hslogic":
                                {
                                    // Only the ids cp and tw produce interface data. Any other id
                                    // is ignored, and a later hslogic element replaces an earlier
                                    // one.
                                    switch (xml.GetAttribute("id"))
                                    {
                                        case "cp":
                                            {
                                                var hSLogicData = new HSLogicCPInterfaceData();
                                                // ReadSubtree limits the nested reader to this
                                                // element, and disposing it leaves the outer reader
                                                // on the element's end tag, so the main loop
                                                // continues with the next node.
                                                using (var sub = xml.ReadSubtree())
                                                {
                                                    hSLogicData.ReadXml(sub);
                                                }
                                                this.HSLogic = hSLogicData;
                                                continue;
                                            }

                                        case "tw":
                                            {
                                                var hSLogicData = new HSLogicTWInterfaceData();
                                                using (var sub = xml.ReadSubtree())
                                                {
                                                    hSLogicData.ReadXml(sub);
                                                }
                                                this.HSLogic = hSLogicData;
                                                continue;
                                            }
                                    }
                                    continue;
                                }

                            case "channel":
                                {
                                    // The constructor receives the reader positioned on the
                                    // channel element.
                                    var channel = new TemplateChannel(xml);
                                    this.Channels.Add(channel);
                                    continue;
                                }

                            case "function":
                                {
                                    var function = new FunctionType(xml);
                                    this.FunctionTypes.Add(function);
                                    continue;
                                }
                        }
                    }
                }
            }
        }

        #endregion Read

    }
}
