/*
 * Holds a button's design read from one XML element. Position and size are kept as unparsed
 * strings, there are up to three icon states, and the active and inactive text colors come in two
 * sets, the second read from the w.-prefixed attributes, plus text data from a btn_text child. The
 * constructor reads everything at once, and the icon setters can later replace an icon state.
 */
using System;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace dalnetix
{
    public class CButtonData
    {
        public CButtonData(XmlReader _xml)
        {
            loadXmlData(_xml);
        }

        /// <summary>
        /// A null or empty value is ignored, keeping the icon read from the design; any other value
        /// replaces it with new icon data. The two setters below follow the same rule.
        /// </summary>
        public String _upIcon
        {
            set {
                if (value != null && value.Length > 0) {
                    iconUpData = new CIconVectorData();
                    iconUpData._icon = value;
                }
            }
        }

        public String _downIcon
        {
            set {
                if (value != null && value.Length > 0) {
                    iconDownData = new CIconVectorData();
                    iconDownData._icon = value;
                }
            }
        }

        public String _inactiveIcon
        {
            set {
                if (value != null && value.Length > 0) {
                    iconInactiveData = new CIconVectorData();
                    iconInactiveData._icon = value;
                }
            }
        }

        // privat methods
        private void loadXmlData(XmlReader _xml)
        {
            // Attributes are stored as read and are null when missing; parsing them is left to the
            // code that uses them.
            myLeft = _xml.GetAttribute("left");
            myTop = _xml.GetAttribute("top");
            myWidth = _xml.GetAttribute("width");
            myHeight = _xml.GetAttribute("height");
            String str = _xml.GetAttribute("ico_up");
            if (str != null && str.Length > 0) {
                iconUpData = new CIconVectorData();
                iconUpData._icon = str;
            }
            str = _xml.GetAttribute("ico_down");
            if (str != null && str.Length > 0) {
                iconDownData = new CIconVectorData();
                iconDownData._icon = str;
            }
            str = _xml.GetAttribute("ico_inactive");
            if (str != null && str.Length > 0) {
                iconInactiveData = new CIconVectorData();
                iconInactiveData._icon = str;
            }

            //Font-Color
            if (!_xml.IsEmptyElement) {
                // Walks the children up to this element's end tag. Only btn_text is used, and if
                // it appears more than once, the last one wins.
                String nodeName = _xml.Name;
                while (_xml.Read()) {
                    if (_xml.NodeType == XmlNodeType.EndElement && _xml.Name == nodeName) {
                        break;
                    }
                    if (_xml.NodeType == XmlNodeType.Element) {
                        String elemName = _xml.Name;
                        if (elemName == "btn_text") {
                            str = _xml.GetAttribute("color");
                            if (str != null) {
                                txtColorActive = CTools.String2Color(str);
                            }
                            str = _xml.GetAttribute("w.color");
                            if (str != null) {
                                txtColorActiveDay = CTools.String2Color(str);
                            }

                            // A missing inactive color falls back to the active color as set just
                            // above, or to its white default. Example: with color given and
                            // color_inactive absent, both fields hold the same color.
                            str = _xml.GetAttribute("color_inactive");
                            if (str != null) {
                                txtColorInactive = CTools.String2Color(str);
                            } else {
                                txtColorInactive = txtColorActive;
                            }
                            // The same fallback applies to the w.-prefixed pair, whose defaults
                            // are black.
                            str = _xml.GetAttribute("w.color_inactive");
                            if (str != null) {
                                txtColorInactiveDay = CTools.String2Color(str);
                            } else {
                                txtColorInactiveDay = txtColorActiveDay;
                            }
                            // The text layout is read from the same btn_text element, after its
                            // color attributes.
                            textData = new CTextData(_xml);
                        }
                    }
                }
            }
        }

        // members ====================================
        internal String myLeft;
        internal String myTop;
        internal String myWidth;
        internal String myHeight;
        internal CIconVectorData iconUpData;
        internal CTextData textData;
        internal CIconVectorData iconDownData;
        internal CIconVectorData iconInactiveData;
        /// <summary>
        /// These defaults apply when btn_text or its color attributes are missing: white for the
        /// plain colors, black for the ones with Day in their names.
        /// </summary>
        internal Color txtColorActive = Color.FromRgb(255, 255, 255);
        internal Color txtColorInactive = Color.FromRgb(255, 255, 255);
        internal Color txtColorActiveDay = Color.FromRgb(0, 0, 0);
        internal Color txtColorInactiveDay = Color.FromRgb(0, 0, 0);
    }
} // end of namespace
