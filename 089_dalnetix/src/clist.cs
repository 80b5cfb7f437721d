/*
 * Turns an XML layout description for lists into plain data objects, and holds the content of list
 * entries in CListeDataItem. CQuadListeData.onDesignData reads from a start element up to its
 * matching end tag, building four header variants and seven button definitions. Each header in
 * turn reads row, scroll and line_hor, and a row reads its two text styles and two icons. The
 * readers use XmlReader.Read, which descends into every nested element, so recognised names match
 * at any depth, while unknown names are skipped. CListeRowDataText later turns a parsed text style
 * into new CText objects.
 */
using System;

using System.Collections.Generic; //List
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data; // CollectionViewSource;
using System.Windows.Input; //MouseButton
using System.Windows.Media;   //ScaleTransform 
using System.Xml;

namespace dalnetix
{
    /// <summary>
    /// Holds the geometry of the horizontal divider lines, read from a "line_hor" element.
    /// </summary>
    class CListeLineData
    {
        internal int myLeft;
        internal int myTop;
        internal int myWidth;
        internal int myHeight;
        internal int myOffset;
        internal int myCount;
        internal string myIcoBgName = "";

        internal void onDesignData(XmlReader _xml)
        {
            // All six numeric attributes are required: a missing one makes GetAttribute return
            // null and Int32.Parse throw, and a non-numeric one throws FormatException.
            myTop = Int32.Parse(_xml.GetAttribute("top"));
            myLeft = Int32.Parse(_xml.GetAttribute("left"));
            myWidth = Int32.Parse(_xml.GetAttribute("width"));
            myHeight = Int32.Parse(_xml.GetAttribute("height"));
            myOffset = Int32.Parse(_xml.GetAttribute("offset"));
            myCount = Int32.Parse(_xml.GetAttribute("count"));
            // The attribute is optional, and when it is absent the "" default is overwritten with
            // null.
            myIcoBgName = _xml.GetAttribute("ico_bg");
        }
    }
    /// <summary>
    /// One list entry's content: two texts, a status and an action icon, a highlight flag, and Tag
    /// for any object the caller wants to attach.
    /// </summary>
    public class CListeDataItem
    {
        public string myText1;
        public string myText2;
        public string myIcon;
        public string myActionIcon;
        public Boolean isHighlighted;
        public Object Tag;
    }
    class CListeRowDataText
    {
        internal CTextData txtData;
        internal int txtWidthShort;
        internal int txtWidthLong;
        /// <summary>
        /// By default active and inactive text are white and highlighted text is green; the Day
        /// variants, read from "w."-prefixed attributes, default to black, with magenta for
        /// highlighted text.
        /// </summary>
        internal System.Windows.Media.Color txtColorActive = System.Windows.Media.Color.FromRgb(255, 255, 255);
        internal System.Windows.Media.Color txtColorInactive = System.Windows.Media.Color.FromRgb(255, 255, 255);
        internal System.Windows.Media.Color txtColorHighlighted = System.Windows.Media.Color.FromRgb(00, 255, 00);
        internal System.Windows.Media.Color txtColorActiveDay = System.Windows.Media.Color.FromRgb(0x00, 0x00, 0x00);
        internal System.Windows.Media.Color txtColorInactiveDay = System.Windows.Media.Color.FromRgb(0x00, 0x00, 0x00);
        internal System.Windows.Media.Color txtColorHighlightedDay = System.Windows.Media.Color.FromRgb(255, 0, 255);

        internal void onDesignData(XmlReader _xml)
        {
            string color;
            
            // Each colour attribute is optional and replaces its default only when present.
            color = _xml.GetAttribute("color");
            if (color != null) txtColorActive = CTools.String2Color(color);
            color = _xml.GetAttribute("color_inactive");
            if (color != null) txtColorInactive = CTools.String2Color(color);
            color = _xml.GetAttribute("color_highlighted");
            if (color != null) txtColorHighlighted = CTools.String2Color(color);
            color = _xml.GetAttribute("w.color");
            if (color != null) txtColorActiveDay = CTools.String2Color(color);
            color = _xml.GetAttribute("w.color_inactive");
            if (color != null) txtColorInactiveDay = CTools.String2Color(color);
            color = _xml.GetAttribute("w.color_highlighted");
            if (color != null) txtColorHighlightedDay = CTools.String2Color(color);
            
            // The variable color is reused for the widths; a missing width leaves the field at 0.
            color = _xml.GetAttribute("width_short");
            if (color != null) txtWidthShort = Int32.Parse(color);
            color = _xml.GetAttribute("width");
            if (color != null) txtWidthLong = Int32.Parse(color);

            // The base text style is built last, from the same element whose attributes were just
            // read.
            txtData = new CTextData(_xml);
        }
        /// <summary>
        /// Every call returns a new CText. With _short set, e.g. width_short="120", _width becomes
        /// 120; otherwise the width coming from txtData stays.
        /// </summary>
        internal CText createText(Boolean _short)
        {
            CText txt_ = new CText(txtData);
            if (_short) txt_._width = txtWidthShort;
            return txt_;
        }
    }
    class CListeRowData
    {
        internal int myLeft;
        internal int myTop;
        internal int myWidth;
        internal int myHeight;
        internal int myOffset;
        internal int myCount;
        internal string myIconDownName = "";
        internal CListeRowDataText myText1Data;
        internal CListeRowDataText myText2Data;
        internal CIconVectorData myIconStatusData;
        internal CIconVectorData myIconActionData;

        internal void onDesignData(XmlReader _xml)
        {
            // The six geometry attributes are required here as in CListeLineData, while ico_down
            // is optional.
            myTop = Int32.Parse(_xml.GetAttribute("top"));
            myLeft = Int32.Parse(_xml.GetAttribute("left"));
            myWidth = Int32.Parse(_xml.GetAttribute("width"));
            myHeight = Int32.Parse(_xml.GetAttribute("height"));
            myOffset = Int32.Parse(_xml.GetAttribute("offset"));
            myCount = Int32.Parse(_xml.GetAttribute("count"));
            myIconDownName = _xml.GetAttribute("ico_down");

            // A self-closing <row/> has no end tag, so without this check Read would move on past
            // it and consume sibling elements.
            if (!_xml.IsEmptyElement)
            {
                while (_xml.Read())
                {
                    // Stops at the row's end tag, leaving the reader there so the caller's loop
                    // continues with the next sibling.
                    if(_xml.NodeType == XmlNodeType.EndElement && _xml.Name == "row") break;
                    if (_xml.NodeType == XmlNodeType.Element)
                    {
                        switch (_xml.Name)
                        {
                            // A repeated child element replaces the object built earlier for the
                            // same name.
                            case "txt_1": myText1Data = new CListeRowDataText(); myText1Data.onDesignData(_xml); break;
                            case "txt_2": myText2Data = new CListeRowDataText(); myText2Data.onDesignData(_xml); break;
                            case "ico_status": myIconStatusData = new CIconVectorData(_xml); break;
                            case "ico_action": myIconActionData = new CIconVectorData(_xml); break;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Layout for one list variant: row template, optional scroll bar and divider lines; any child
    /// not present stays null.
    /// </summary>
    class CQuadListeHeader
    {
        internal CListeRowData rowData;
        internal CListeLineData lineData;
        internal CPanelScrollData dataScrollBar;

        internal void onDesignData(XmlReader _xml)
        {
            // The name is saved before reading because Read moves the reader away; the loop then
            // ends at the end tag of whichever header variant started it.
            string tagName_ = _xml.Name;
            if (!_xml.IsEmptyElement)
            {
                while (_xml.Read())
                {
                    if (_xml.NodeType == XmlNodeType.EndElement && _xml.Name == tagName_) break;
                    if (_xml.NodeType == XmlNodeType.Element)
                    {
                        switch (_xml.Name)
                        {
                            case "row":
                                rowData = new CListeRowData();
                                rowData.onDesignData(_xml);
                                break;
                            case "scroll":
                                dataScrollBar = new CPanelScrollData(_xml);
                                break;
                            case "line_hor":
                                lineData = new CListeLineData();
                                lineData.onDesignData(_xml);
                                break;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Collects the four header variants (full or sub, single or double) and the seven navigation
    /// buttons; any element missing from the XML leaves its field null.
    /// </summary>
    class CQuadListeData
    {
        internal CQuadListeHeader dataHeaderFullSingle;
        internal CQuadListeHeader dataHeaderFullDouble;
        internal CQuadListeHeader dataHeaderSubSingle;
        internal CQuadListeHeader dataHeaderSubDouble;
        internal CButtonData dataBtnBack;
        internal CButtonData dataBtnPrevPage;
        internal CButtonData dataBtnNextPage;
        internal CButtonData dataBtnPrevLine;
        internal CButtonData dataBtnNextLine;
        internal CButtonData dataBtnTreeTop;
        internal CButtonData dataBtnTreeBack;

        internal void onDesignData(XmlReader _xml)
        {
            if (!_xml.IsEmptyElement)
            {
                // Here the name is taken inside the empty-element check, but it has the same
                // effect, since a self-closing element reads nothing.
                string tagName_ = _xml.Name;
                while (_xml.Read())
                {
                    if (_xml.NodeType == XmlNodeType.EndElement && _xml.Name == tagName_) break;
                    if (_xml.NodeType == XmlNodeType.Element)
                    {
                        switch (_xml.Name)
                        {
                            case "header_full_single":
                                dataHeaderFullSingle = new CQuadListeHeader();
                                dataHeaderFullSingle.onDesignData(_xml);
                                break;
                            case "header_full_double":
                                dataHeaderFullDouble = new CQuadListeHeader();
                                dataHeaderFullDouble.onDesignData(_xml);
                                break;
                            case "header_sub_single":
                                dataHeaderSubSingle = new CQuadListeHeader();
                                dataHeaderSubSingle.onDesignData(_xml);
                                break;
                            case "header_sub_double":
                                dataHeaderSubDouble = new CQuadListeHeader();
                                dataHeaderSubDouble.onDesignData(_xml);
                                break;
                            case "btn_back":
                                dataBtnBack = new CButtonData(_xml);
                                break;
                            case "btn_prev_page":
                                dataBtnPrevPage = new CButtonData(_xml);
                                break;
                            case "btn_next_page":
                                dataBtnNextPage = new CButtonData(_xml);
                                break;
                            case "btn_prev_line":
                                dataBtnPrevLine = new CButtonData(_xml);
                                break;
                            case "btn_next_line":
                                dataBtnNextLine = new CButtonData(_xml);
                                break;
                            case "btn_tree_top":
                                dataBtnTreeTop = new CButtonData(_xml);
                                break;
                            case "btn_tree_back":
                                dataBtnTreeBack = new CButtonData(_xml);
                                break;
                        }
                    }
                }
            }
        }
    }
}
