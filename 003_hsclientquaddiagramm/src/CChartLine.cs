/*
 * Reads one chart line from an XML element and keeps its settings: a title or localisation key, a
 * colour slot, a calc value, an axis, a live tag id and up to five archive ids indexed by the
 * period constants of CQuadDiagramm. After construction, run() subscribes the tag through the
 * environment. Each tag update is stored and passed on, with the line's colour slot, to whatever
 * callback was set.
 */
using System;
using System.Xml;

namespace hs_client_quad_diagramm
{
    class CChartLine
    {
        private string myTitle;
        private int myColor;
        /// <summary>
        /// One archive id per period, from index 0 (hour) to 4 (year); 0 means the line has no
        /// archive for that period.
        /// </summary>
        private int[] myArchivId;
        private int myCalc;
        private int myTagId;
        private dlgOnTagChanged cbTagChanged;
        /// <summary>
        /// Stays NaN until the first tag update arrives.
        /// </summary>
        private double myTagValue = double.NaN;
        private int myAxis;

        /// <summary>
        /// The archive array must exist before loadXmlData fills it. On return the reader sits on
        /// the line's end element, or still on the element itself if it was empty.
        /// </summary>
        public CChartLine(XmlReader xml, string l10nPrefix)
        {
            myArchivId = new int[5];
            loadXmlData(xml, l10nPrefix);
        }

        internal dlgOnTagChanged _onTagChanged
        {
            set { cbTagChanged = value; }
        }
        internal int ID { get; private set; }
        internal double _tagValue
        {
            get { return myTagValue; }
        }
        internal int _color
        {
            get { return myColor; }
        }
        internal string _title
        {
            get { return myTitle; }
        }
        internal int[] _archivId
        {
            get { return myArchivId; }
        }
        internal int Calc
        {
            get { return myCalc; }
        }
        internal int Axis
        {
            get { return myAxis; }
        }

        private void loadXmlData(XmlReader xml, string l10nPrefix)
        {
            int t;
            // A missing or non-numeric id leaves ID at 0, and that 0 still ends up in the
            // localisation key.
            if (int.TryParse(xml.GetAttribute("id"), out t))
                ID = t;

            myTitle = xml.GetAttribute("title");
            // With localisation on, a non-empty title is replaced by a key built from the prefix
            // and ID. For example, prefix "chart." and ID 4 give "chart.4.line". An empty or
            // missing title is kept as it is.
            if (dalnetix.CQuadEnvironment._item.UseL10N && !string.IsNullOrEmpty(myTitle))
                myTitle = l10nPrefix + ID + ".line";

            String attr = xml.GetAttribute("color");
            if (attr != null)
            {
                // Colour is 1-based in the XML, so 1..3 become slots 0..2, and any other number
                // leaves slot 0. int.Parse throws on non-numeric text.
                int c = int.Parse(attr);
                if (c >= 1 && c <= 3)
                    myColor = c - 1;
            }

            attr = xml.GetAttribute("calc");
            if (attr != null)
            {
                myCalc = int.Parse(attr);
            }

            attr = xml.GetAttribute("tag");
            if (attr != null)
            {
                myTagId = int.Parse(attr);
            }

            attr = xml.GetAttribute("axis");
            if (attr != null)
            {
                // Axis is 1-based in the XML and stored 0-based, so axis 2 becomes 1.
                myAxis = int.Parse(attr) - 1;
            }

            if (!xml.IsEmptyElement)
            {
                String tagName = xml.Name;
                // Reads child elements until the matching end tag. Unknown children are skipped,
                // and a repeated archive element overwrites the earlier id.
                while (xml.Read())
                {
                    if (xml.NodeType == XmlNodeType.EndElement)
                        if (xml.Name == tagName)
                            return;

                    if (xml.NodeType == XmlNodeType.Element)
                    {
                        switch (xml.Name)
                        {
                            case "archiv_hour":
                                myArchivId[CQuadDiagramm.kChartHour] = int.Parse(xml.GetAttribute("id"));
                                break;
                            case "archiv_day":
                                myArchivId[CQuadDiagramm.kChartDay] = int.Parse(xml.GetAttribute("id"));
                                break;
                            case "archiv_week":
                                myArchivId[CQuadDiagramm.kChartWeek] = int.Parse(xml.GetAttribute("id"));
                                break;
                            case "archiv_month":
                                myArchivId[CQuadDiagramm.kChartMonth] = int.Parse(xml.GetAttribute("id"));
                                break;
                            case "archiv_year":
                                myArchivId[CQuadDiagramm.kChartYear] = int.Parse(xml.GetAttribute("id"));
                                break;
                        }
                    }
                }
            }
        }

        internal void run()
        {
            // A tag id of 0 or below means the line has no live value, so nothing is registered.
            if (myTagId > 0)
            {
                dalnetix.CQuadEnvironment._item.registerTag(myTagId, onTagChanged);
            }
        }

        /// <summary>
        /// Environment callback: _tagId and _textValue are not used, only the numeric value.
        /// </summary>
        public void onTagChanged(int _tagId, double _numValue, string _textValue)
        {
            myTagValue = _numValue;

            if (cbTagChanged != null)
                cbTagChanged(myColor, myTagValue);
        }

        /// <summary>
        /// Receives the line's 0-based colour slot and the new numeric value.
        /// </summary>
        internal delegate void dlgOnTagChanged(int _color, double _value);
    }
}
