/*
 * Loads a floor-plan XML file by walking its elements and handing the subtree of each floor
 * element to fpFloor.ReadFloorPlan. XmlReadDouble is the helper for numeric attributes.
 */
using Selsatia.QC.Floorplan;
using System;
using System.Xml;

namespace floorplan
{
    class FloorplanReader
    {
        public FloorplanReader()
        {
        }

        /// <summary>
        /// Parses with the invariant culture, so "2.5" reads as 2.5 under any system locale. A
        /// missing, empty or unparsable value such as "2,5" returns defValue.
        /// </summary>
        public static double XmlReadDouble(XmlReader xml, string attribute, double defValue)
        {
            double result = defValue;

            string s = xml.GetAttribute(attribute);
            if (!String.IsNullOrEmpty(s))
                if (double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result))
                    return result;

            return defValue;
        }

        public void ReadFile(string fName)
        {
            using (XmlReader xmlReader = XmlReader.Create(fName))
            {
                xmlReader.MoveToContent();
                if (xmlReader.HasAttributes)
                    xmlReader.GetAttribute("version");
                while (xmlReader.Read())
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (xmlReader.Name)
                            {
                                case "floor":
                                    // The subtree reader confines fpFloor to this element. Once it
                                    // is disposed, the outer reader sits on the floor's end tag,
                                    // so the loop continues with the next sibling.
                                    using (XmlReader subReader = xmlReader.ReadSubtree())
                                    {
                                        fpFloor fpF = new fpFloor(null);
                                        fpF.ReadFloorPlan(subReader);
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
