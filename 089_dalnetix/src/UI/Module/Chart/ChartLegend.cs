/*
 * Builds a two-icon chart legend from XML: ChartLegendData reads the settings for a series icon
 * and a series-color icon, and ChartLegend creates both icons from that data, places them on a
 * canvas in run and removes them in clear.
 */
using dalnetix.Core.Util;
using System.Xml;
using System.Windows.Controls;

namespace dalnetix.UI.Module.Chart {
    public class ChartLegendData {
        internal CIconVectorData icoLegendSerialData;
        internal CIconVectorData icoLegendSerialColorData;

        public ChartLegendData(XmlReader _xml) {
            loadXmlData(_xml);
        }
        /// <summary>
        /// Reads every following node to the end of the reader, so a later matching element
        /// replaces an earlier one; an element that never appears leaves its field null.
        /// </summary>
        private void loadXmlData(XmlReader _xml) {

            _xml.MoveToContent();
            while (_xml.Read()) {
                switch (_xml.NodeType) {
                    case XmlNodeType.Element:
                        switch (_xml.Name) {
                            case "ico_legend_serial":
                                icoLegendSerialData = new CIconVectorData(_xml);
                                break;
                            case "ico_legend_serial_color":
                                icoLegendSerialColorData = new CIconVectorData(_xml);
                                break;
                        }
                        break;
                }
            }
        }
    }

    public class ChartLegend {
        private CIconVector icoLegendSerial;
        private CIconVector icoLegendSerialColor;

        internal string IconName { get; set; }

        public ChartLegend(ChartLegendData _data) {
            icoLegendSerial = new CIconVector(_data.icoLegendSerialData);
            icoLegendSerialColor = new CIconVector(_data.icoLegendSerialColorData);
        }

        /// <summary>
        /// The series icon keeps its configured icon unless IconName is non-empty, while the color
        /// icon's name always comes from the bar color and layout type.
        /// </summary>
        public void run(Canvas _parent, BAR_COLOR _color, LAYOUT_TYPE _ltype) {
            icoLegendSerial.run(_parent);
            if (!string.IsNullOrEmpty(IconName)) {
                icoLegendSerial._icon = IconName;
            }
            icoLegendSerialColor.run(_parent);
            icoLegendSerialColor._icon = BarChart_BarIconData.GetLegendIconName(_color, _ltype);
        }
        public void clear() {
            icoLegendSerial.clear();
            icoLegendSerialColor.clear();
        }
    }
}
