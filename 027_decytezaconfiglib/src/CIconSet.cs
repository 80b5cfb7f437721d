using System.Collections.Generic;
using System.Xml;

namespace de.cyteza.config_lib
{
    public class CIconSet
    {
        // singleton
        private static CIconSet myItem;

        public static CIconSet _item
        {
            get { if (myItem == null) myItem = new CIconSet(); return myItem; }
        }

        /// <summary>
        /// Liste aller bekannten Icon-Sets
        /// </summary>
        private Dictionary<string, List<string>> myIcons = new Dictionary<string, List<string>>();


        private CIconSet()
        { }

        /// <summary>
        /// Load icon set data.
        /// </summary>
        /// <param name="myInternalID">prefix of the icon set id</param>
        /// <param name="_xml">reader positioned on the icon set element</param>
        public void loadData(string myInternalID, XmlReader _xml)
        {
            string id = "0";
            List<string> icons = new List<string>();

            id = myInternalID + ":" + _xml.GetAttribute("id");

            if (!_xml.IsEmptyElement)
            {
                string myName = _xml.Name;

                while (_xml.Read())
                {
                    if (_xml.NodeType == XmlNodeType.EndElement && _xml.Name == myName) break;
                    if (_xml.NodeType == XmlNodeType.Element)
                    {
                        switch (_xml.Name)
                        {
                            case "icon":
                                string iconName = _xml.GetAttribute("name");
                                icons.Add(iconName);
                                break;
                        }
                    }
                }
            }

            //we have at least one icon
            if (icons.Count > 0)
            {
                myIcons[id] = icons;
            }
        }

        /// <summary>
        /// Get icon set.
        /// </summary>
        /// <returns>list of icon names or null</returns>
        public List<string> GetIconSet(string _id)
        {
            if (_id == null) return null;

            if (myIcons.ContainsKey(_id)) return myIcons[_id];
            return null;
        }
    }
}
