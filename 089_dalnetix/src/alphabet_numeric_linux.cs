/*
 * Builds a popup header with a title and a hint text. CAlphaPopupHeaderData reads both text
 * descriptions from the title and hint children of one XML element. CAlphaPopupHeader creates the
 * two text controls from them in run, lets callers change their texts, and removes them again in
 * clear.
 */
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;

namespace dalnetix
{
    public class CAlphaPopupHeaderData
    {
        internal CTextData myTitleData;
        internal CTextData myHintData;
        public CAlphaPopupHeaderData(XmlReader xml)
        {
            loadXmlData(xml);
        }
        // private methods =========================================
        private void loadXmlData(XmlReader reader)
        {
            // ReadSubtree keeps reading inside this element, and disposing it moves the outer
            // reader to the element's end tag. A missing child leaves its data null.
            using (XmlReader xml = reader.ReadSubtree())
            {
                xml.MoveToContent();
                if (!xml.IsEmptyElement) {
                    while (xml.Read()) {
                        if (xml.NodeType == XmlNodeType.Element) {
                            switch (xml.Name) {
                                case "title":
                                    myTitleData = new CTextData(xml);
                                    break;
                                case "hint":
                                    myHintData = new CTextData(xml);
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }

    public class CAlphaPopupHeader
    {
        private CAlphaPopupHeaderData headerData;
        private CText myTitle;
        private CText myHint;
        private Canvas parentCanvas;

        public CAlphaPopupHeader(CAlphaPopupHeaderData data)
        {
            headerData = data;
        }

        public string _title
        {
            internal get {
                return myTitle._text;
            }

            set {
                // Before run there is no control, so the new text is dropped; _hint behaves the
                // same way.
                if (myTitle != null) {
                    myTitle._text = value;
                }
            }
        }

        public string _hint
        {
            internal get {
                return myHint._text;
            }

            set {
                if (myHint != null) {
                    myHint._text = value;
                }
            }
        }

        // public methods ==========================================
        public void run(Canvas parent)
        {
            parentCanvas = parent;
            myTitle = CText.create(headerData.myTitleData, parentCanvas);
            myHint = CText.create(headerData.myHintData, parentCanvas);
        }

        public void clear()
        {
            // Does nothing if run was never called; otherwise it removes both controls and sets
            // them to null.
            if (parentCanvas != null) {
                if (myTitle != null) {
                    myTitle.clear();
                    myTitle = null;
                }
                if (myHint != null) {
                    myHint.clear();
                    myHint = null;
                }
            }
        }
    }
} // end of namespace
