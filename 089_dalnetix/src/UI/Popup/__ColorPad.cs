/*
 * Keeps per-device sets of color presets and shows them as a grid of slot buttons in a popup. A
 * ColorPreset holds one slot's color, optionally with tunable-white temperature and brightness,
 * and a ColorSet gathers presets by slot ID and turns them to and from XML, either at full byte
 * scale for user settings or divided by 2.55 into percent for compact storage strings.
 * CColorPadPopup keeps one ColorSet per device ID, picks the current one in SelectColorSet and
 * redraws slot markers from it; slot clicks arrive as key codes and branch into save, clear or
 * recall depending on save mode and the delete toggle. Its layout comes from a static Data loaded
 * once from design XML, which must be in place before Run builds the buttons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using dalnetix.Core.Extension;
using dalnetix.Data;
using dalnetix.UI.Components;
using dalnetix.UI.Extension;

namespace dalnetix.UI.Popup
{
    using Panel = System.Windows.Controls.Panel;
    public class ColorPreset
    {
        /// <summary>
        /// Slot index; UpdateColorSlots uses it directly as an index into the popup's slot buttons.
        /// </summary>
        public int ID;
        public RGBValue RGB;
        public bool isTunableWhite;
        /// <summary>
        /// Set only by ColorSet.ReadXML when the stored preset carried tunable-white attributes;
        /// only then do the writers emit them.
        /// </summary>
        internal bool hasXml4Tw;
        /// <summary>
        /// Defaults for a preset without tunable-white data: brightness 100 and color temperature
        /// 50.
        /// </summary>
        public int Brightness = 100;
        public int ColorTemperature = 50;

        public ColorPreset(int id, RGBValue rgb)
        {
            ID = id;
            RGB = rgb;
        }

        /// <summary>
        /// Argument order is temperature before brightness.
        /// </summary>
        public ColorPreset(int id, RGBValue rgb, bool isTW,  int tw, int br)
        {
            ID = id;
            RGB = rgb;
            isTunableWhite = isTW;
            Brightness = br;
            ColorTemperature = tw;
        }

        /// <summary>
        /// Copies the color into a new RGBValue so the clone does not share it; hasXml4Tw is not
        /// carried over, so the clone writes no tunable-white attributes.
        /// </summary>
        public ColorPreset GetClone()
        {
            RGBValue tt = new RGBValue(0, 0, 0);
            tt.CopyColorFromRGB(RGB);
            return new ColorPreset(ID, tt, isTunableWhite, ColorTemperature, Brightness);
        }

        /// <summary>
        /// Channels are divided by factor and rounded to whole numbers; with factor 2.55 a red of
        /// 255 is written as 100, with factor 1 it stays 255. A preset whose RGB is null writes
        /// nothing.
        /// </summary>
        public void WriteXML(XmlWriter xml, double factor)
        {
            if (RGB != null)
            {
                xml.WriteStartElement("preset");
                xml.WriteAttributeString("id", ID.ToString());
                xml.WriteAttributeString("red", (RGB.ColorRed / factor).ToString("0"));
                xml.WriteAttributeString("green", (RGB.ColorGreen / factor).ToString("0"));
                xml.WriteAttributeString("blue", (RGB.ColorBlue / factor).ToString("0"));
                xml.WriteAttributeString("white", (RGB.ColorWhite / factor).ToString("0"));
                if (hasXml4Tw)
                {
                    xml.WriteAttributeString("is_tw", isTunableWhite ? "1" : "0");
                    xml.WriteAttributeString("tw", ColorTemperature.ToString());
                    xml.WriteAttributeString("br", Brightness.ToString());
                }

                xml.WriteEndElement();
            }
        }

        /// <summary>
        /// Same content as WriteXML under single-letter element and attribute names; ReadXML
        /// accepts both spellings.
        /// </summary>
        public void WriteXMLShort(XmlWriter xml, double factor)
        {
            if (RGB != null)
            {
                xml.WriteStartElement("p");
                xml.WriteAttributeString("i", ID.ToString());
                xml.WriteAttributeString("r", (RGB.ColorRed / factor).ToString("0"));
                xml.WriteAttributeString("g", (RGB.ColorGreen / factor).ToString("0"));
                xml.WriteAttributeString("b", (RGB.ColorBlue / factor).ToString("0"));
                xml.WriteAttributeString("w", (RGB.ColorWhite / factor).ToString("0"));
                if (hasXml4Tw)
                {
                    xml.WriteAttributeString("t", isTunableWhite ? "1" : "0");
                    xml.WriteAttributeString("c", ColorTemperature.ToString());
                    xml.WriteAttributeString("h", Brightness.ToString());
                }
                xml.WriteEndElement();
            }
        }
    }

    public class ColorSet
    {
        public int ID;
        /// <summary>
        /// Filled through ReadXML or UpdatePreset it holds at most one preset per ID, and lookups
        /// return the first match.
        /// </summary>
        public List<ColorPreset> ColorPresets;

        /// <summary>
        /// Built from XML, values are read as percentages and scaled by 2.55 back to bytes.
        /// </summary>
        public ColorSet(XmlReader xml)
        {
            ColorPresets = new List<ColorPreset>();
            ReadXML(xml, 2.55);
        }

        public ColorSet(int id)
        {
            ColorPresets = new List<ColorPreset>();
            ID = id;
        }

        /// <summary>
        /// A null color removes an existing preset; a non-null color replaces the existing preset's
        /// RGB (keeping its tunable-white fields) or adds a new plain preset. With no existing
        /// preset and a null color, a preset with null RGB is added, which the writers then skip.
        /// </summary>
        public void UpdatePreset(int id, RGBValue color)
        {
            ColorPreset cp = PresetByID(id);

            if (cp != null)
            {
                if (color != null)
                    cp.RGB = color;
                else
                    ColorPresets.Remove(cp);
            }
            else
            {
                ColorPresets.Add(new ColorPreset(id, color));
            }
        }

        /// <summary>
        /// Deep copy: each preset is cloned, so edits to the clone leave this set untouched.
        /// </summary>
        public ColorSet GetClone()
        {
            ColorSet cp = new ColorSet(ID);
            foreach (ColorPreset preset in ColorPresets)
            {
                cp.ColorPresets.Add(preset.GetClone());
            }

            return cp;
        }

        public ColorPreset PresetByID(int id)
        {
            foreach (ColorPreset preset in ColorPresets)
            {
                if (preset.ID == id)
                    return preset;
            }

            return null;
        }

        /// <summary>
        /// Writes an empty set element when ID is negative; otherwise the id and every preset
        /// follow.
        /// </summary>
        public void WriteXML(XmlWriter xml, double factor)
        {
            xml.WriteStartElement("set");

            if (ID >= 0)
            {
                xml.WriteAttributeString("id", ID.ToString());

                foreach (ColorPreset preset in ColorPresets)
                {
                    preset.WriteXML(xml, factor);
                }
            }

            xml.WriteEndElement();
        }

        /// <summary>
        /// Builds a colorpad element holding a presets list, without the set id, in the long form
        /// first.
        /// </summary>
        public string CreateStorageString(double factor)
        {
            StringWriter wr = new StringWriter();
            XmlWriterSettings set = null;

            /// Use XML shortcuts to save space if the xml-string for storage gets too long...
            set = new XmlWriterSettings();
            set.OmitXmlDeclaration = true;
            using (XmlWriter xml = XmlWriter.Create(wr, set))
            { 
                xml.WriteStartElement("colorpad");
                xml.WriteStartElement("presets");

                foreach (ColorPreset preset in ColorPresets)
                {
                    preset.WriteXML(xml, factor);
                }

                xml.WriteEndElement();
                xml.WriteEndElement();

                xml.Close();
            }

            // A long form of 1016 characters or more is rebuilt in the short form; e.g. 1020
            // characters are replaced by the short version, while 1015 keep the long one.
            if (wr.ToString().Length >= 1016)
            {
                wr = new StringWriter();
                using (XmlWriter xml = XmlWriter.Create(wr, set))
                {
                    xml.WriteStartElement("a");
                    xml.WriteStartElement("s");

                    foreach (ColorPreset preset in ColorPresets)
                    {
                        preset.WriteXMLShort(xml, factor);
                    }

                    xml.WriteEndElement();
                    xml.WriteEndElement();

                    xml.Close();
                }
            }

            return wr.ToString();
        }

        /// <summary>
        /// Replaces all presets with those read from the element the reader is on, up to that
        /// element's end tag. On a freshly created reader the current name is empty, so the loop
        /// runs through the whole document and picks up preset and p elements wherever they are.
        /// </summary>
        public void ReadXML(XmlReader xml, double factor)
        {
            ColorPresets.Clear();
            string elName = xml.Name;

            if (xml.HasAttributes)
            {
                // int.TryParse sets ID to 0 when the id attribute is missing or not a number.
                int.TryParse(xml.GetAttribute("id"), out ID);
            }

            if (xml.IsEmptyElement)
                return;

            while (xml.Read())
            {
                if (xml.NodeType == XmlNodeType.EndElement && xml.Name == elName)
                    break;

                switch (xml.NodeType)
                {
                    case XmlNodeType.Element:

                        switch (xml.Name)
                        {
                            case "preset":
                            case "p":
                                int id = 0;
                                // Each attribute is looked up by its long name first, then its
                                // short one, so both forms of CreateStorageString read back.
                                int.TryParse(xml.GetAttribute("id") ?? xml.GetAttribute("i"), out id);

                                byte red = 0;
                                byte.TryParse(xml.GetAttribute("red") ?? xml.GetAttribute("r"), out red);
                                // Scaling happens after parsing into a byte: with factor 2.55, 100
                                // becomes 255 and 50 becomes 127 (127.5 truncated); a value that
                                // does not parse as a byte, such as 300, becomes 0.
                                red = (byte)(red * factor);

                                byte green = 0;
                                byte.TryParse(xml.GetAttribute("green") ?? xml.GetAttribute("g"), out green);
                                green = (byte)(green * factor);

                                byte blue = 0;
                                byte.TryParse(xml.GetAttribute("blue") ?? xml.GetAttribute("b"), out blue);
                                blue = (byte)(blue * factor);

                                byte white = 0;
                                byte.TryParse(xml.GetAttribute("white") ?? xml.GetAttribute("w"), out white);
                                white = (byte)(white * factor);

                                bool isTunable = false;
                                bool hasData = false;
                                double tw = 50;
                                double br = 100;

                                string isTW = xml.GetAttribute("is_tw") ?? xml.GetAttribute("t");
                                // The presence of is_tw or t alone marks tunable-white data; tw
                                // and br start at 50 and 100, but a failed double.TryParse resets
                                // them to 0.
                                if (!string.IsNullOrEmpty(isTW))
                                {
                                    hasData = true;
                                    isTunable = isTW == "1";

                                    double.TryParse(xml.GetAttribute("tw") ?? xml.GetAttribute("c"), out tw);
                                    double.TryParse(xml.GetAttribute("br") ?? xml.GetAttribute("h"), out br);
                                }

                                if (hasData)
                                {
                                    ColorPreset cp = new ColorPreset(id, new RGBValue(red, green, blue, white), isTunable, (int)tw, (int)br);
                                    cp.hasXml4Tw = true;
                                    // If an ID appears more than once, the first preset read wins.
                                    if (this.PresetByID(id) == null)
                                        this.ColorPresets.Add(cp);
                                }
                                else
                                {
                                    if (this.PresetByID(id) == null)
                                        this.ColorPresets.Add(new ColorPreset(id, new RGBValue(red, green, blue, white)));
                                }

                                break;
                        }

                        break;
                }
            }
        }
    }

    /// <summary>
    /// Singleton popup whose slot buttons mirror the presets of the selected ColorSet; save,
    /// recall, restore and settings actions are empty virtual hooks here.
    /// </summary>
    public class CColorPadPopup : CDesignPopup, IUserSettings
    {
        /// <summary>
        /// One set per device ID, kept across SelectColorSet calls and written out as user
        /// settings.
        /// </summary>
        List<ColorSet> colorSets;

        ColorSet colorSet;

        bool saveMode;
        bool autoClose;
        
        protected static Data data;

        dalnetix.UI.Components.CPopupDesignButton[] clickSlot;
        dalnetix.UI.Components.CPopupDesignButton btnDelete;

        bool deleteMode = false;

        /// <summary>
        /// Snapshot taken by StoreColorSlots; while it is non-null, SelectColorSet swaps the
        /// matching device set for a clone of it, and key 1 clears it.
        /// </summary>
        ColorSet tempColorSet;

        int currentDeviceID;

        public bool DeleteMode
        {
            get { return deleteMode; }
        }

        public bool AutoClose
        {
            get { return autoClose; }
            set { autoClose = value; }
        }

        private static CColorPadPopup item;
        public static CColorPadPopup Item
        {
            get 
            {
                if (item == null){
                    item = new CColorPadPopup();
                }

                return item;
            }
        }

        public ColorSet ColorSet
        {
            get
            {
                return colorSet;
            }
        }

        protected CPopupDesignButton[] ClickSlot
        {
            get { return clickSlot; }
            private set { clickSlot = value; }
        }

        public bool SaveMode
        {
            get { return saveMode; }
            set { setSaveMode(value); }
        }

        /// <summary>
        /// Needs btnDelete, so Run must have built the buttons before SaveMode is set.
        /// </summary>
        private void setSaveMode(bool value)
        {
            saveMode = value;
            if (saveMode)
                btnDelete.Visibility = Visibility.Visible;
            else
                btnDelete.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Cleared on each Show; ParseStorageString keeps the first non-null storage string seen
        /// after that.
        /// </summary>
        protected string lastStorage = "";

        public CColorPadPopup()
        {
            colorSets = new List<ColorSet>();
            SecondButton = saveMode;
        }

        public static void LoadDesignData(XmlReader xml)
        {
            if (data == null)
                data = new Data(xml);
        }

        /// <summary>
        /// Each set element is read with factor 1, matching writeUserSettings. The first set read
        /// becomes current; if none are found, colorSet keeps whatever it held before.
        /// </summary>
        public virtual void onLoadUserSettings(XmlReader xml)
        {
            colorSets.Clear();

            while (xml.Read())
            {
                switch (xml.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xml.Name)
                        {
                            case "set":
                                ColorSet cs = new ColorSet(0);
                                cs.ReadXML(xml, 1);
                                colorSets.Add(cs);
                                break;
                        }
                        break;
                }
            }

            if (colorSets.Count > 0)
                colorSet = colorSets[0];
        }

        /// <summary>
        /// Byte values are written unscaled (factor 1), so onLoadUserSettings reads them back
        /// unchanged.
        /// </summary>
        public virtual void writeUserSettings(XmlWriter xml)
        {
            xml.WriteStartElement("colorpad");
            
            foreach (var i in colorSets)
            {
                i.WriteXML(xml, 1);
            }

            xml.WriteEndElement();
        }

        /// <summary>
        /// Picks or creates the set for deviceID and redraws the slots. With a pending
        /// tempColorSet, the found set is removed and a clone of the snapshot appended in its
        /// place, carrying the snapshot's ID; without a match a new empty set is added.
        /// </summary>
        public void SelectColorSet(int deviceID)
        {
            this.currentDeviceID = deviceID;
            colorSet = null;
            foreach (ColorSet cset in colorSets)
            {
                if (cset.ID == deviceID)
                {
                    if (tempColorSet == null)
                    {
                        colorSet = cset;
                        break;
                    }
                    else
                    {
                        ColorSet nc = new ColorSet(cset.ID);
                        nc = tempColorSet.GetClone();
                        colorSets.Remove(cset);
                        colorSets.Add(nc);
                        colorSet = nc;
                        break;
                    }
                }
            }

            if (colorSet == null)
            {
                colorSet = new ColorSet(deviceID);
                colorSets.Add(colorSet);
            }

            UpdateColorSlots();
        }

        /// <summary>
        /// Returns 195 at 0 percent, climbing to 255 at 50 and holding 255 above; e.g. 25 gives 195
        /// + 60 * 25 / 50 = 225.
        /// </summary>
        private byte CalculateRed(byte percent)
        {
            if (percent > 50)
                return 0xff;
            else
                return (byte)(0xC3 + 0x3C * percent / 50);
        }

        /// <summary>
        /// Rises from 225 at 0 to 255 at 50, then falls back to 225 at 100; e.g. 75 gives 255 - 30
        /// * 25 / 50 = 240.
        /// </summary>
        private byte CalculateGreen(byte percent)
        {
            if (percent < 50)
                return (byte)(0xE1 + 0x1E * percent / 50);
            else
                return (byte)(0xff - 0x1E * (percent - 50) / 50);
        }

        /// <summary>
        /// Holds 255 up to 50 percent, then falls to 195 at 100; e.g. 75 gives 255 - 60 * 25 / 50 =
        /// 225.
        /// </summary>
        private byte CalculateBlue(byte percent)
        {
            if (percent < 50)
                return 0xff;
            else
                return (byte)(0xff - 0x3C * (percent - 50) / 50);
        }

        /// <summary>
        /// Clears every marker first so slots without a preset show none, then marks each preset's
        /// slot: tunable-white presets by a preview from temperature and brightness, others by
        /// their normalized RGBW color, and presets with null RGB stay unmarked. A preset ID
        /// outside the slot array throws.
        /// </summary>
        private void UpdateColorSlots()
        {
            foreach (var i in clickSlot)
            {
                if (i != null) 
                    i.RGBMarker = null;
            }

            foreach (var i in ColorSet.ColorPresets)
            {
                    if (i.isTunableWhite)
                    {
                        var marker = RGBValue.TwPreview(i.ColorTemperature, i.Brightness);
                        clickSlot[i.ID].RGBMarker = marker;
                    }
                    else
                    {
                        if (i.RGB != null)
                        {
                            clickSlot[i.ID].RGBMarker = i.RGB.NormalizeRGBW();
                        }
                    }
            }
        }

        /// <summary>
        /// Snapshots the current set so SelectColorSet can apply it to the next device selected.
        /// </summary>
        private void StoreColorSlots()
        {
            tempColorSet = ColorSet.GetClone();
        }

        protected virtual void RestoreColorSlots()
        {
        }

        /// <summary>
        /// Returns the preset's own RGBValue, not a copy, or a new black value when the slot is
        /// empty.
        /// </summary>
        protected RGBValue GetRGBValue(int id)
        {
            foreach (var i in colorSet.ColorPresets)
            {
                if (i.ID == id)
                    return i.RGB;
            }

            return new RGBValue(0, 0, 0);
        }

        /// <summary>
        /// Slot buttons get key codes 100 plus their index and the delete button 200, the values
        /// onKeyUp branches on. Without design data no buttons are built.
        /// </summary>
        public override void Run(Panel display)
        {
            base.Run(display);

            if (data != null)
            {
                clickSlot = new CPopupDesignButton[data.ClickSlotData.Length];

                for (var i = 0; i < data.ClickSlotData.Length; i++)
                {
                    clickSlot[i] = CPopupDesignButton.create(this, data.ClickSlotData[i], this, 100 + i, data.ShapeType);
                }

                btnDelete = CPopupDesignButton.create(this, data.ButtonDeleteData, this, 200);
            }
        }

        /// <summary>
        /// SecondButton is refreshed from saveMode before showing.
        /// </summary>
        public override void Show(string title, Action<PopupResult> onFinish)
        {
            SecondButton = saveMode;
            base.Show(title, onFinish);

            if (BackgroundIcon != null)
                BackgroundIcon._icon = data.BackgroundIconName;
        }

        /// <summary>
        /// Setting SaveMode also shows or hides the delete button; in save mode the delete toggle
        /// starts unselected.
        /// </summary>
        public void Show(string title, Action<PopupResult> onFinish, IMarkableCanvas owner, bool sMode, bool aClose, bool locking)
        {
            Owner = owner;
            IsLocking = locking;

            SaveMode = sMode;
            AutoClose = aClose;

            if (SaveMode)
            {
                btnDelete.Selected = false;
            }

            lastStorage = string.Empty;

            Show(title, onFinish);
        }

        /// <summary>
        /// After hiding, IsLocking is set back to true whatever Show was given.
        /// </summary>
        protected override void Hidden()
        {
            base.Hidden();
            
            IsLocking = true;
        }

        /// <summary>
        /// Codes of 100 and up other than 200 select slot code minus 100, e.g. 103 is slot 3;
        /// outside save mode with AutoClose, any such key then closes through OnOk. Key 1 drops the
        /// snapshot and, in save mode, saves settings before the base handles it; key 2 runs
        /// RestoreColorSlots first; 200 toggles delete mode.
        /// </summary>
        public override void onKeyUp(int key, bool isPrimary)
        {
            switch (key)
            {
                default:
                    if (key >= 100) /// OnClickSlot
                        onClickSlot(key - 100);

                    if (!saveMode && AutoClose)
                        OnOk();

                    break;

                case 1:

                    tempColorSet = null;

                    if (saveMode)
                        onSaveSettings();

                    base.onKeyUp(key, isPrimary);
                    break;

                case 2:

                    RestoreColorSlots();
                    base.onKeyUp(key, isPrimary);
                    break;

                case 200:

                    btnDelete.Selected = !btnDelete.Selected;
                    deleteMode = btnDelete.Selected;

                    break;
            }
        }

        /// <summary>
        /// In save mode a slot click clears the slot when the delete toggle is on and saves to it
        /// otherwise; outside save mode it recalls the slot.
        /// </summary>
        protected virtual void onClickSlot(int slot)
        {
            if (saveMode)
            {
                if (btnDelete.Selected)
                {
                    onClearSlot(slot);
                }
                else
                {
                    onSaveSlot(slot);
                }
            }
            else
            {
                onRecallSlot(slot);
            }
        }

        protected virtual void onSaveSlot(int slot)
        {
        }

        /// <summary>
        /// Removes the slot's preset from the current set by passing a null color.
        /// </summary>
        protected virtual void onClearSlot(int slot)
        {
            ColorSet.UpdatePreset(slot, null);
        }

        protected virtual void onRecallSlot(int slot)
        {
        }

        protected virtual void onSaveSettings()
        {
        }

        /// <summary>
        /// Storage strings hold percent values, hence factor 2.55. Null input is ignored; the
        /// parsed presets replace the current set's presets and the slots are redrawn.
        /// </summary>
        protected virtual void ParseStorageString(string cStorage)
        {
            if (cStorage != null)
            {
                if (string.IsNullOrEmpty(lastStorage))
                    lastStorage = cStorage;

                using (XmlReader xml = XmlReader.Create(new StringReader(cStorage)))
                {
                    ColorSet.ReadXML(xml, 2.55);
                    UpdateColorSlots();
                }
            }
        }

        /// <summary>
        /// Design data for the pad: background icon, click areas, slot buttons with their marker
        /// shape, and the delete button.
        /// </summary>
        protected class Data : CDesignPopup.Data
        {
            public CPopupClickAreaData ClickTestButtonData { get; private set; }
            public CPopupClickAreaData ClickSaveButtonData { get; private set; }

            public CPopupDesignButtonData[] ClickSlotData { get; private set; }

            public string BackgroundIconName {get; private set;} 

            public SHAPE_TYPE ShapeType {get;set;}

            public CPopupDesignButtonData ButtonDeleteData { get; private set; }

            public Data(XmlReader xml)
                : base(xml)
            {
            }

            /// <summary>
            /// Reads the slots element: count sizes the slot array (1 when the element has no
            /// attributes, but 0 when it has attributes without a usable count), marker sets
            /// ShapeType, and unused_bg, with its extension changed to xaml, becomes each slot's
            /// alternative background. Slot elements beyond count are skipped, and array entries
            /// for missing slots stay null.
            /// </summary>
            private void LoadSlots(XmlReader xml)
            {
                int count = 1;
                int slot = 0;
                string unusedBG = "";

                xml.MoveToContent();
                if (xml.HasAttributes)
                {
                    int.TryParse(xml.GetAttribute("count"), out count);

                    string marker = xml.GetAttribute("marker");
                    unusedBG = xml.GetAttribute("unused_bg");
                    unusedBG = Path.ChangeExtension(unusedBG, "xaml");

                    if (!string.IsNullOrEmpty(marker))
                    {
                        ShapeType = ShapeType.Parse<SHAPE_TYPE>(marker, true);
                    }
                }
                ClickSlotData = new CPopupDesignButtonData[count];

                while (xml.Read())
                {    
                    switch (xml.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (xml.Name)
                            {
                                case "slot":
                                    if (slot < count)
                                    {
                                        ClickSlotData[slot] = new CPopupDesignButtonData(xml);
                                        if (!string.IsNullOrEmpty(unusedBG))
                                        {
                                            ClickSlotData[slot].alternativeBG = unusedBG;
                                        }
                                    }
                                    slot++;
                                    break;
                            }
                            break;
                    }
                }
            }

            /// <summary>
            /// Reads design elements until the reader ends; slots is read through its own subtree
            /// so LoadSlots stops at its end tag, and any other element goes to the base reader as
            /// a subtree.
            /// </summary>
            protected override void LoadDataAdditions(XmlReader xml)
            {
                while (xml.Read())
                {
                    switch (xml.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (xml.Name)
                            {
                                case "popup":
                                    BackgroundIconName = xml.GetAttribute("bg");
                                    break;

                                case "click_test":
                                    ClickTestButtonData = new CPopupClickAreaData(xml);
                                    break;

                                case "click_save":
                                    ClickSaveButtonData = new CPopupClickAreaData(xml);
                                    break;

                                case "slots":
                                    LoadSlots(xml.ReadSubtree());
                                    break;

                                case "btn_delete":
                                    ButtonDeleteData = new CPopupDesignButtonData(xml);
                                    break;

                                default:
                                    using (XmlReader subxml = xml.ReadSubtree())
                                    {
                                        base.LoadDataAdditions(subxml);
                                    }
                                    break;
                            }
                            break;
                    }
                }
            }


        }
    }
}
