/*
 * Lays out a row of three statistics (minimum, maximum and average), each with an icon and one or
 * two value labels. ChartStatisticInfoData reads a block origin, width, column count and icon
 * names from attributes, and the element templates from child elements. ChartStaticticInfo builds
 * the controls from that data, shifting each template by the block origin plus a column offset. In
 * single-axis layout each column gets one label, otherwise two, one per axis. Values are pushed in
 * through write-only properties that format them with a per-axis format and unit; run then places
 * the controls on a canvas and clear removes them.
 */
using dalnetix.Core.Util;
using System.Xml;
using System.Windows.Controls;

namespace dalnetix.UI.Module.Chart {
    internal class ChartStatisticInfoData {
        internal string icoNameMin = "";
        internal string icoNameMax = "";
        internal string icoNameAverage = "";
        /// <summary>
        /// Default of three columns, kept when the count attribute is missing or not an integer;
        /// width divided by count gives each column's offset.
        /// </summary>
        internal int count = 3;
        internal CIconVectorData ico_InfoMin_Data;
        internal CIconVectorData ico_InfoMax_Data;
        internal CIconVectorData ico_InfoAverage_Data;

        internal CTextData lbl_InfoMin_Data;
        internal CTextData lbl_InfoMin1_Data;
        internal CTextData lbl_InfoMin2_Data;
        internal CTextData lbl_InfoMax_Data;
        internal CTextData lbl_InfoMax1_Data;
        internal CTextData lbl_InfoMax2_Data;
        internal CTextData lbl_InfoAverage_Data;
        internal CTextData lbl_InfoAverage1_Data;
        internal CTextData lbl_InfoAverage2_Data;

        /// <summary>
        /// Block origin and size; int.TryParse and double.TryParse leave each at zero when its
        /// attribute is missing or unparsable.
        /// </summary>
        internal int left;
        internal int top;
        internal double width;
        internal double height;

        public ChartStatisticInfoData(XmlReader _xml) {
            loadXmlData(_xml);
        }

        private void loadXmlData(XmlReader _xml) {
            _xml.MoveToContent();

            int parsedCount;
            // TryParse writes zero into its out variable on failure, so count is only assigned
            // through parsedCount to keep the default.
            if (int.TryParse(_xml.GetAttribute("count"), out parsedCount)) count = parsedCount;
            int.TryParse(_xml.GetAttribute("left"), out left);
            int.TryParse(_xml.GetAttribute("top"), out top);
            double.TryParse(_xml.GetAttribute("width"), out width);
            double.TryParse(_xml.GetAttribute("height"), out height);

            // XmlReader.GetAttribute returns null for a missing attribute, so in that case these
            // overwrite the empty-string defaults with null.
            icoNameMin = _xml.GetAttribute("ico_min");
            icoNameMax = _xml.GetAttribute("ico_max");
            icoNameAverage = _xml.GetAttribute("ico_average");

            // Reads every remaining node of the reader. Each template element fills the matching
            // field of all three columns, so the columns start from the same template and differ
            // only by the offsets added in ChartStaticticInfo.
            while (_xml.Read()) {
                switch (_xml.NodeType) {
                    case XmlNodeType.Element:
                        switch (_xml.Name) {
                            case "ico":
                                ico_InfoMin_Data = new CIconVectorData(_xml);
                                ico_InfoMax_Data = new CIconVectorData(_xml);
                                ico_InfoAverage_Data = new CIconVectorData(_xml);
                                break;
                            case "txt":
                                lbl_InfoMin_Data = new CTextData(_xml);
                                lbl_InfoMax_Data = new CTextData(_xml);
                                lbl_InfoAverage_Data = new CTextData(_xml);
                                break;
                            case "txt1":
                                lbl_InfoMin1_Data = new CTextData(_xml);
                                lbl_InfoMax1_Data = new CTextData(_xml);
                                lbl_InfoAverage1_Data = new CTextData(_xml);
                                break;
                            case "txt2":
                                lbl_InfoMin2_Data = new CTextData(_xml);
                                lbl_InfoMax2_Data = new CTextData(_xml);
                                lbl_InfoAverage2_Data = new CTextData(_xml);
                                break;
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Holds the statistic controls built from ChartStatisticInfoData; positions are fixed in the
    /// constructor and texts are filled later through the value properties.
    /// </summary>
    internal class ChartStaticticInfo {
        internal CIconVector ico_InfoMin;
        internal CIconVector ico_InfoMax;
        internal CIconVector ico_InfoAverage;
        internal CText lbl_InfoMin1;
        internal CText lbl_InfoMin2;
        internal CText lbl_InfoMax1;
        internal CText lbl_InfoMax2;
        internal CText lbl_InfoAverage1;
        internal CText lbl_InfoAverage2;

        internal string IconNameMin { get; set; }
        internal string IconNameMax { get; set; }
        internal string IconNameAverage { get; set; }

        internal double MinValue1 { set { SetMinValue1(value); } }
        internal double MinValue2 { set { SetMinValue2(value); } }

        internal double MaxValue1 { set { SetMaxValue1(value); } }
        internal double MaxValue2 { set { SetMaxValue2(value); } }

        internal double AverageValue1 { set { SetAverageValue1(value); } }
        internal double AverageValue2 { set { SetAverageValue2(value); } }

        /// <summary>
        /// Units and formats must be set before a value property, because each setter reads them at
        /// the moment it writes the label text.
        /// </summary>
        internal string Unit1 { get; set; }
        internal string Unit2 { get; set; }

        internal string DatumFormat1 { get; set; }
        internal string DatumFormat2 { get; set; }

        /// <summary>
        /// The column offset is left + k × (width / count), truncated to int, for k = 0, 1, 2 (min,
        /// max, average). Example: left 10, width 300 and count 3 give min at +10, max at +110 and
        /// average at +210, each added to the template's own position. Top is shifted by the same
        /// amount for all three.
        /// </summary>
        internal ChartStaticticInfo(ChartStatisticInfoData _data, LAYOUT_TYPE _type) {
            ico_InfoMin = new CIconVector(_data.ico_InfoMin_Data);
            ico_InfoMin._left += _data.left;
            ico_InfoMin._top += _data.top;
            ico_InfoMin._icon = _data.icoNameMin;

            ico_InfoMax = new CIconVector(_data.ico_InfoMax_Data);
            ico_InfoMax._left += _data.left + (int)(_data.width / _data.count);
            ico_InfoMax._top += _data.top;
            ico_InfoMax._icon = _data.icoNameMax;

            ico_InfoAverage = new CIconVector(_data.ico_InfoAverage_Data);
            ico_InfoAverage._left += _data.left + (int)(2 * (_data.width / _data.count));
            ico_InfoAverage._top += _data.top;
            ico_InfoAverage._icon = _data.icoNameAverage;

            // Single-axis layout takes the "txt" templates for the first label row and leaves the
            // second-row labels null; any other layout uses "txt1" and "txt2" for two rows.
            if (_type == LAYOUT_TYPE.SINGLE_AXIS) {
                lbl_InfoMin1 = new CText(_data.lbl_InfoMin_Data);
                lbl_InfoMin1._left += _data.left;
                lbl_InfoMin1._top += _data.top;

                lbl_InfoMax1 = new CText(_data.lbl_InfoMax_Data);
                lbl_InfoMax1._left += _data.left + (int)(_data.width / _data.count);
                lbl_InfoMax1._top += _data.top;

                lbl_InfoAverage1 = new CText(_data.lbl_InfoAverage_Data);
                lbl_InfoAverage1._left += _data.left + (int)(2 * (_data.width / _data.count));
                lbl_InfoAverage1._top += _data.top;
            }
            else {
                lbl_InfoMin1 = new CText(_data.lbl_InfoMin1_Data);
                lbl_InfoMin1._left += _data.left;
                lbl_InfoMin1._top += _data.top;

                lbl_InfoMax1 = new CText(_data.lbl_InfoMax1_Data);
                lbl_InfoMax1._left += _data.left + (int)(_data.width / _data.count);
                lbl_InfoMax1._top += _data.top;

                lbl_InfoAverage1 = new CText(_data.lbl_InfoAverage1_Data);
                lbl_InfoAverage1._left += _data.left + (int)(2 * (_data.width / _data.count));
                lbl_InfoAverage1._top += _data.top;

                lbl_InfoMin2 = new CText(_data.lbl_InfoMin2_Data);
                lbl_InfoMin2._left += _data.left;
                lbl_InfoMin2._top += _data.top;

                lbl_InfoMax2 = new CText(_data.lbl_InfoMax2_Data);
                lbl_InfoMax2._left += _data.left + (int)(_data.width / _data.count);
                lbl_InfoMax2._top += _data.top;

                lbl_InfoAverage2 = new CText(_data.lbl_InfoAverage2_Data);
                lbl_InfoAverage2._left += _data.left + (int)(2 * (_data.width / _data.count));
                lbl_InfoAverage2._top += _data.top;
            }        
        }

        /// <summary>
        /// Icons and first-row labels exist in both layouts, so only the second row is
        /// null-checked. Because clear nulls every field, run cannot be called after clear on the
        /// same instance.
        /// </summary>
        internal void run(Canvas _parent) {
            ico_InfoMin.run(_parent);
            ico_InfoMax.run(_parent);
            ico_InfoAverage.run(_parent);

            lbl_InfoMin1.run(_parent);
            lbl_InfoMax1.run(_parent);
            lbl_InfoAverage1.run(_parent);

            if (lbl_InfoMin2 != null) lbl_InfoMin2.run(_parent);
            if (lbl_InfoMax2 != null) lbl_InfoMax2.run(_parent);
            if (lbl_InfoAverage2 != null) lbl_InfoAverage2.run(_parent);
        }

        /// <summary>
        /// Each control is cleared once and its field set to null, so a second clear call does
        /// nothing.
        /// </summary>
        internal void clear() {
            if (ico_InfoMin != null) {
                ico_InfoMin.clear();
                ico_InfoMin = null;
            }
            if(ico_InfoMax != null) {
                ico_InfoMax.clear();
                ico_InfoMax = null;
            }
            if(ico_InfoAverage != null) {
                ico_InfoAverage.clear();
                ico_InfoAverage = null;
            }
            if(lbl_InfoMin1 != null) {
                lbl_InfoMin1.clear();
                lbl_InfoMin1 = null;
            }
            if (lbl_InfoMin2 != null) {
                lbl_InfoMin2.clear();
                lbl_InfoMin2 = null;
            }
            if(lbl_InfoMax1 != null) {
                lbl_InfoMax1.clear();
                lbl_InfoMax1 = null;
            }
            if(lbl_InfoMax2 != null) {
                lbl_InfoMax2.clear();
                lbl_InfoMax2 = null;
            }
            if(lbl_InfoAverage1 != null) {
                lbl_InfoAverage1.clear();
                lbl_InfoAverage1 = null;
            }
            if(lbl_InfoAverage2 != null) {
                lbl_InfoAverage2.clear();
                lbl_InfoAverage2 = null;
            }
        }

        /// <summary>
        /// Writes the value formatted with DatumFormat1, then a space and Unit1. For example, 12.34
        /// with "0.0" and "kWh" gives "12.3 kWh", with the decimal separator taken from the current
        /// culture; a null unit leaves a trailing space.
        /// </summary>
        private void SetMinValue1(double value) {
            lbl_InfoMin1._text = value.ToString(DatumFormat1) + " " + Unit1;
        }
        /// <summary>
        /// The second-row setters need the dual-axis layout; in single-axis layout lbl_InfoMin2 and
        /// its siblings are null.
        /// </summary>
        private void SetMinValue2(double value) {
            lbl_InfoMin2._text = value.ToString(DatumFormat2) + " " + Unit2;
        }
        private void SetMaxValue1(double value) {
            lbl_InfoMax1._text = value.ToString(DatumFormat1) + " " + Unit1;
        }
        private void SetMaxValue2(double value) {
            lbl_InfoMax2._text = value.ToString(DatumFormat2) + " " + Unit2;
        }
        private void SetAverageValue1(double value) {
            lbl_InfoAverage1._text = value.ToString(DatumFormat1) + " " + Unit1;
        }
        private void SetAverageValue2(double value) {
            lbl_InfoAverage2._text = value.ToString(DatumFormat2) + " " + Unit2;
        }
    }
}
