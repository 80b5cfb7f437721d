/*
 * Builds the labels and background of a chart's vertical axis, for either one axis or two.
 * ChartSingleAxisYData reads one axis's unit, max-value and origin label templates. ChartYAxisData
 * reads two backgrounds and three axis blocks: one for the single-axis case and one for each side
 * of the two-axis case. ChartYAxis picks the set that matches use2Axis, builds the controls, and
 * places or removes them through run and clear.
 */
using dalnetix.Core.Util;
using System.Windows.Controls;
using System.Xml;

namespace dalnetix.UI.Module.Chart {
    internal class ChartSingleAxisYData {
        internal CTextData lblUnitData;
        internal CTextData lblMaxValueData;
        internal CTextData lblOriginData;

        public ChartSingleAxisYData(XmlReader _xml) {
            loadXmlData(_xml);
        }

        /// <summary>
        /// Stops at the end tag with the same name as the element it started on, so the caller's
        /// reader resumes after this axis block. An empty element yields no templates, and all
        /// three fields stay null.
        /// </summary>
        private void loadXmlData(XmlReader _xml) {
            if (!_xml.IsEmptyElement) {
                string currElem = _xml.Name;
                while (_xml.Read()) {
                    if ((_xml.NodeType == XmlNodeType.EndElement) && (_xml.Name == currElem)) break;
                    if (_xml.NodeType == XmlNodeType.Element) {
                        switch (_xml.Name) {
                            case "label_unit": lblUnitData = new CTextData(_xml); break;
                            case "label_maxvalue": lblMaxValueData = new CTextData(_xml); break;
                            case "label_origin": lblOriginData = new CTextData(_xml); break;
                        }
                    }
                }                
            }            
        }
    }

    internal class ChartYAxisData {
        internal CIconVectorData myIconBG1_Data;
        internal CIconVectorData myIconBG2_Data;
        internal ChartSingleAxisYData myChartAxisYData;
        internal ChartSingleAxisYData myChartAxisY1Data;
        internal ChartSingleAxisYData myChartAxisY2Data;

        /// <summary>
        /// Not read from XML; they must be assigned before constructing ChartYAxis, which copies
        /// them into the unit labels.
        /// </summary>
        internal string Unit1 { get; set; }
        internal string Unit2 { get; set; }

        internal ChartYAxisData(XmlReader _xml) {
            loadXmlData(_xml);
        }

        /// <summary>
        /// An empty element is skipped entirely. Otherwise every remaining node of the reader is
        /// scanned, and each axis block is handed to ChartSingleAxisYData, which consumes it up to
        /// its own end tag.
        /// </summary>
        private void loadXmlData(XmlReader _xml) {
            if (!_xml.IsEmptyElement) {
                _xml.MoveToContent();

                while (_xml.Read()) {
                    switch(_xml.NodeType) {
                        case XmlNodeType.Element:
                            switch (_xml.Name) {
                                case "ico_bg1": myIconBG1_Data = new CIconVectorData(_xml); break;
                                case "ico_bg2": myIconBG2_Data = new CIconVectorData(_xml); break;
                                case "axis_y": myChartAxisYData = new ChartSingleAxisYData(_xml); break;
                                case "axis_y1": myChartAxisY1Data = new ChartSingleAxisYData(_xml); break;
                                case "axis_y2": myChartAxisY2Data = new ChartSingleAxisYData(_xml); break;
                            }
                            break;                       
                    }                    
                }
            }            
        }        
    }

    internal class ChartYAxis {
        internal CIconVector icoBG;
        internal CText lblUnit1;
        internal CText lblMaxValue1;
        internal CText lblOrigin1;

        internal CText lblUnit2;
        internal CText lblMaxValue2;
        internal CText lblOrigin2;

        /// <summary>
        /// Without use2Axis, the first background and the "axis_y" templates are used and the
        /// second-axis labels stay null; with it, the second background and the "axis_y1"/"axis_y2"
        /// templates are used. Only the unit labels get text here; origin and max-value labels keep
        /// whatever their templates hold.
        /// </summary>
        internal ChartYAxis(ChartYAxisData _data, bool use2Axis) {
            // create icons
            if (!use2Axis) {
                icoBG = new CIconVector(_data.myIconBG1_Data);

                // create labels 
                lblUnit1 = new CText(_data.myChartAxisYData.lblUnitData);
                lblUnit1._text = _data.Unit1;

                lblOrigin1 = new CText(_data.myChartAxisYData.lblOriginData);

                lblMaxValue1 = new CText(_data.myChartAxisYData.lblMaxValueData);
            }
            else {
                icoBG = new CIconVector(_data.myIconBG2_Data);

                // create labels 
                lblUnit1 = new CText(_data.myChartAxisY1Data.lblUnitData);
                lblUnit1._text = _data.Unit1;

                lblOrigin1 = new CText(_data.myChartAxisY1Data.lblOriginData);

                lblMaxValue1 = new CText(_data.myChartAxisY1Data.lblMaxValueData);

                lblUnit2 = new CText(_data.myChartAxisY2Data.lblUnitData);
                lblUnit2._text = _data.Unit2;

                lblOrigin2 = new CText(_data.myChartAxisY2Data.lblOriginData);

                lblMaxValue2 = new CText(_data.myChartAxisY2Data.lblMaxValueData);
            }            
        }

        /// <summary>
        /// Every field is null-checked, so both the single-axis layout, whose second-axis labels
        /// are null, and an instance already cleared run without placing the missing controls.
        /// </summary>
        internal void run(Canvas _parent) {
            if (icoBG != null) icoBG.run(_parent);
            if (lblUnit1 != null) lblUnit1.run(_parent);
            if (lblOrigin1 != null) lblOrigin1.run(_parent);
            if (lblMaxValue1 != null) lblMaxValue1.run(_parent);
            
            if (lblUnit2 != null) lblUnit2.run(_parent);
            if (lblOrigin2 != null) lblOrigin2.run(_parent);
            if (lblMaxValue2 != null) lblMaxValue2.run(_parent);            
        }

        /// <summary>
        /// Clears each existing control once and drops the reference, so repeated calls are
        /// harmless and a later run places nothing.
        /// </summary>
        internal void clear() {
            if (icoBG != null) {
                icoBG.clear();
                icoBG = null;
            }
            if (lblUnit1 != null) {
                lblUnit1.clear();
                lblUnit1 = null;
            }
            if (lblOrigin1 != null) {
                lblOrigin1.clear();
                lblOrigin1 = null;
            }
            if (lblMaxValue1 != null) {
                lblMaxValue1.clear();
                lblMaxValue1 = null;
            }
            if (lblUnit2 != null) {
                lblUnit2.clear();
                lblUnit2 = null;
            }
            if (lblOrigin2 != null) {
                lblOrigin2.clear();
                lblOrigin2 = null;
            }
            if (lblMaxValue2 != null) {
                lblMaxValue2.clear();
                lblMaxValue2 = null;
            }
        }        
    }
}
