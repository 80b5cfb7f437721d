/*
 * Models a weather-station entry and its per-value settings for a configuration grid, and supplies
 * the combo-box items that grid offers for value count and number format. CStationItem owns a list
 * of value items and exposes three of its own grid fields; each CStationItemValue adds a format
 * and a unit field after its base tag fields. Changing ValueCount goes through SetValueCount,
 * which tops the list up to three entries, clears the entries beyond the chosen count and reports
 * the new count through the onChange callback. ReadConfig fills the same value entries by position
 * from XML.
 */
using de.cyteza.config_framework;
using de.cyteza.config_framework.Core;
using de.cyteza.config_framework.Core.Util;
using de.cyteza.config_net.data.type;
using System;
using System.Collections.Generic;
using System.Xml;

namespace plugin_Weatherstation
{
    // *******************************
    // Represents a combobox-item for the value-count.
    // *******************************
    internal sealed class CComboValueCount
    {
        /// <summary>
        /// Stays 1 unless the constructor gets a count from 1 to 3; for example, 0 or 5 leaves
        /// Count at 1.
        /// </summary>
        public int Count = 1;

        public CComboValueCount(int count)
        {
            if (count > 0 && count <= 3)
            {
                Count = count;
            }
        }

        public override string ToString()
        {
            // Builds a translation key from the count, such as "#2fach" for 2.
            return CQConfig.FW.Translate("#" + Count + "fach");
        }
    }

    // *******************************
    // Represents a combobox-item for the value-format.
    // *******************************
    internal sealed class CComboFormat
    {
        public string FormatString = string.Empty;

        private string _display = String.Empty;

        /// <summary>
        /// The first argument is only shown in the list; the second is the .NET numeric format
        /// string, empty for the BOOLEAN and TEXT entries.
        /// </summary>
        public CComboFormat(string _disp, string _fmt)
        {
            _display = _disp;
            FormatString = _fmt;
        }

        public override string ToString()
        {
            return this._display;
        }
    }

    internal sealed class CStationItemValue : CTagItem
    {
        /// <summary>
        /// Starting value of the shared InstanceID counter, so the first value item passes 1001 to
        /// the base constructor.
        /// </summary>
        internal const int TagFieldOrigin = 1000;

        [COType(COFormatType.NONE_IN)]
        public override CPluginLinkCObject Tag1 { get; set; }

        private CGridFieldList formatField;
        private CGridFieldStandard unitField;

        private static readonly CComboFormat[] FormatTypes = new CComboFormat[]
        {
            new CComboFormat(@"0", @"F0"),
            new CComboFormat(@"0.0", @"F1"),
            new CComboFormat(@"0.00", @"F2"),
            new CComboFormat(@"0.000", @"F3"),
            new CComboFormat(@"BOOLEAN", String.Empty),
            new CComboFormat(@"TEXT", String.Empty),
        };

        /// <summary>
        /// Hides the base member with a CComboFormat so the format list field can bind to it by the
        /// name "FormatString".
        /// </summary>
        public new CComboFormat FormatString { get; set; }

        public bool Visible { get; set; }

        public string Title { get => Name; set => Name = value; }

        public string Unit { get; set; }

        /// <summary>
        /// Every instance first increments the shared InstanceID and then LinkID, once for each of
        /// its two fields, so each item's field IDs differ from those of earlier items.
        /// </summary>
        public CStationItemValue()
            : base(1, ++InstanceID)
        {
            Tag1Field.Label(@"#KO", "#com_KO", this, Tag1);
            int lfID = CalculateFieldID(++LinkID);
            formatField = new CGridFieldList(lfID, CQConfig.FW.Translate("#format"), CQConfig.FW.Translate("#com_format"), FormatTypes, this, "FormatString");
            int suID = CalculateFieldID(++LinkID);
            unitField = new CGridFieldStandard(suID, CQConfig.FW.Translate("#unit"), CQConfig.FW.Translate("#com_unit"), this, "Unit");
        }

        /// <summary>
        /// Base tag fields come first, then format and unit, which sets their order in the grid.
        /// </summary>
        public override void AppendFields(CGridFields fields)
        {
            base.AppendFields(fields);
            fields.Fields.Add(formatField);
            fields.Fields.Add(unitField);
        }

        internal static int InstanceID = TagFieldOrigin;
    }

    // *******************************
    // Represents a station with icon and its values.
    // *******************************
    internal sealed class CStationItem
    {
        /// <summary>
        /// The three choices for the display-type list, with counts 1 to 3.
        /// </summary>
        private static readonly CComboValueCount[] ValueItemTypes = new CComboValueCount[]
        {
            new CComboValueCount(1),
            new CComboValueCount(2),
            new CComboValueCount(3),
        };

        private CComboValueCount valueCount;
        private Action<int> onChange;

        private CGridFieldList displayTypeField;
        private CGridFieldStandard categoryField;
        private CGridFieldImages imageField;
        /// <summary>
        /// Shared counter for station IDs, advanced when an item is created with createID and
        /// passed by ref to the ID helper in ReadConfig.
        /// </summary>
        private static int Sequence = 1;

        public int ID { get; private set; }

        public string Name { get; set; }

        public CPluginImage Icon { get; set; }

        public List<CBaseItem> Values { get; set; }

        /// <summary>
        /// Setting this from the grid runs SetValueCount, so the list is adjusted and onChange
        /// fires.
        /// </summary>
        public CComboValueCount ValueCount { get => valueCount; set => SetValueCount(value); }

        public CStationItem(string name, CPluginImageManager imageManager, Action<int> onChange, bool createID = true)
        {
            if (createID) ID = Sequence++;
            Name = name;
            this.onChange = onChange;

            Values = new List<CBaseItem>();
            Icon = new CPluginImage();
            Icon.Init(imageManager, "Station", "?");
            // Values must exist before this call, and onChange is already set, so the callback
            // fires with 3 while the constructor is still running.
            SetValueCount(new CComboValueCount(3));

            displayTypeField = new CGridFieldList(100, CQConfig.FW.Translate("#display_type"), CQConfig.FW.Translate("#com_display_type"), ValueItemTypes, this, "ValueCount");
            // Values already holds three entries here, so the label resolves to "#category".
            var cTitle = Values.Count > 1 ? CQConfig.FW.Translate("#category") : CQConfig.FW.Translate("#title");
            categoryField = new CGridFieldStandard(101, cTitle, CQConfig.FW.Translate("#com_category"), this, "Name");
            imageField = new CGridFieldImages(102, CQConfig.FW.Translate("#symbol"), CQConfig.FW.Translate("#com_symbol"), this, "Icon");
        }

        public void AppendFields(CGridFields fields)
        {
            fields.Fields.Add(displayTypeField);
            fields.Fields.Add(categoryField);
            fields.Fields.Add(imageField);
        }

        public void SetValueCount(CComboValueCount cvc)
        {
            valueCount = cvc;

            //Erstellung fehlender Item-Typen im Listen-Programm-Datenobjekt
            for (int i = Values.Count; i < 3; i++)
            {
                // Adds entries until the list holds three; only the entry at index 0 starts
                // visible.
                var item = new CStationItemValue();
                item.Visible = i == 0;
                item.Title = CQConfig.FW.Translate("#new_title");
                item.FormatString = new CComboFormat("0.0", "F1");
                Values.Add(item);
            }

            //Aktivierung und Inhalten anhand der Itemtypen auf Objektebene
            for (int i = Values.Count; i < cvc.Count; i++)
            {
                CStationItemValue ive = Values[i] as CStationItemValue;
                ive.Visible = true;
                ive.Title = CQConfig.FW.Translate("#new_title");
                ive.FormatString = new CComboFormat("0.0", "F1");
                ive.Unit = String.Empty;
            }

            //Deaktivierung und Entleerung auf Objektebene
            for (int i = Values.Count - 1; i >= 0; i--)
            {
                // Clears every entry at an index of cvc.Count or higher; for a count of 2, only
                // index 2 is hidden, unlinked and emptied.
                if (i > cvc.Count - 1)
                {
                    CStationItemValue ive = Values[i] as CStationItemValue;
                    ive.Visible = false;
                    ive.Title = CQConfig.FW.Translate("#new_title");
                    ive.Tag1.ID = 0;
                    ive.Tag1.Text = @"?";
                    // Changes the entry's own CComboFormat object in place rather than replacing
                    // it.
                    ive.FormatString.FormatString = String.Empty;
                    ive.Unit = String.Empty;
                }
            }

            // The count is reported after the list has been adjusted.
            onChange?.Invoke(cvc.Count);
        }

        /// <summary>
        /// Reads one station element. A self-closing element leaves the ID and value entries as
        /// they are and sets the count to 1.
        /// </summary>
        internal void ReadConfig(XmlReader xml, CPluginImageManager imageManager)
        {
            int valuesCounter = 0;
            String iconFile = String.Empty;
            Icon.Init(imageManager, "Station", "?");

            if (!xml.IsEmptyElement)
            {
                xml.MoveToContent();
                if (xml.HasAttributes)
                {
                    // Sequence is passed by ref, so the helper can update the shared counter while
                    // it derives the ID from the "id" attribute.
                    ID = ItemUtils.GetCommonID(xml.GetAttribute("id"), ref Sequence);
                    iconFile = xml.GetAttribute("icon");
                }
                Icon.SetFile(iconFile);

                // Reads until the reader is exhausted, not just to this element's end tag, so
                // every later "value" element in the stream is counted.
                while (xml.Read())
                {
                    XmlNodeType n = xml.NodeType;
                    if (n == XmlNodeType.Element)
                    {
                        switch (xml.Name)
                        {
                            case "value":
                                // Value elements fill Values by position, so there must be no more
                                // of them than Values has entries.
                                if (Values[valuesCounter] is CStationItemValue ive)
                                {
                                    ive.Visible = true;
                                    ive.Title = xml.GetAttribute("title");
                                    // If parsing fails, ID becomes 0; the lookup below then resets
                                    // the link to 0 and "?" if no object matches the ID.
                                    Int32.TryParse(xml.GetAttribute("dpt"), out ive.Tag1.ID);
                                    CHsBase item = CQConfig.FW.GetObject(ive.Tag1.ID);
                                    if (item != null)
                                    {
                                        ive.Tag1.Text = @"" + item.GetCaption();
                                    }
                                    else
                                    {
                                        ive.Tag1.ID = 0;
                                        ive.Tag1.Text = @"?";
                                    }
                                    // The attribute becomes the display text; the format string is
                                    // set to "???".
                                    ive.FormatString = new CComboFormat(xml.GetAttribute("format"), @"???");
                                    ive.Unit = xml.GetAttribute("unit");
                                }
                                valuesCounter++;
                                break;
                        }
                    }
                }
            }
            // Sets the field directly, bypassing SetValueCount, so no entries are cleared and no
            // callback fires; for example, four value elements give a count of 1, because the
            // constructor rejects 4.
            valueCount = new CComboValueCount(valuesCounter);
        }

        /// <summary>
        /// The station's name is the text shown for it in lists.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
