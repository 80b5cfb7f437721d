/*
 * Keeps the type attribute of a function element: the constructor reads it from the caller's
 * reader, then passes the element's subtree to LoadData, which steps through the child elements
 * without using any, leaving the caller's reader at the element's end.
 */
using System.Xml;

using de.cyteza.config_lib.Widget;

namespace de.cyteza.config_lib
{
    public class FunctionType
    {
        public string FunctionTypeName
        {
            get; set;
        }

        public FunctionType(XmlReader xml)
        {
            this.FunctionTypeName = xml.GetAttribute("type");

            using (XmlReader sr = xml.ReadSubtree())
            {
                this.LoadData(sr);
            }
        }

        private void LoadData(XmlReader xml)
        {
            xml.MoveToContent();

            while (xml.Read())
            {
                if (xml.NodeType == XmlNodeType.Element)
                {
                    switch (xml.Name)
                    {
                        default:
                            continue;
                    }
                }
            }
        }
    }
}
