/*
 * Represents one touch page and its ordered list of buttons. Read fills the page settings and the
 * buttons from XML. The two Write methods serialize the page as a mytouch XML element or as a JSON
 * object, passing each button to MyTouchButton together with the page mode and a 1-based position.
 * The group value comes from Usergroups.GetGroupsForMyTouch for this page's id, so Read should run
 * first to set that id.
 */
using System.Collections.Generic;
using System.Xml;
using Newtonsoft.Json.Linq;

namespace Velvalin.Datatypes
{
    public class MyTouchButtons
    {
        #region [ Variables ]

        private string bg;
        private long id;
        private int mode;

        #endregion
        public MyTouchButtons()
        {
            this.Buttons = new List<MyTouchButton>();
        }

        #region [ Properties ]

        #region [ Public ]

        internal List<MyTouchButton> Buttons { get; private set; }

        internal long ID { get { return id; } }

        #endregion
        #endregion

        /// <summary>
        /// Takes the page attributes from the first content element. It then reads every remaining
        /// node to the end of the input, not just to the page's end tag, and adds a button for each
        /// mytouchbtn element in document order.
        /// </summary>
        internal void Read(XmlReader xml)
        {
            xml.MoveToContent();
            if (xml.HasAttributes)
            {
                bg = xml.GetAttribute("bg");
                int.TryParse(xml.GetAttribute("mode"), out mode);
                long.TryParse(xml.GetAttribute("id"), out id);
                string caption = xml.GetAttribute("caption");
            }
            while (xml.Read())
            {
                XmlNodeType type = xml.NodeType;
                switch (type)
                {
                    case XmlNodeType.Element:
                        switch (xml.Name)
                        {
                            case "mytouchbtn":
                                var b = new MyTouchButton();
                                b.Read(xml);
                                Buttons.Add(b);
                                break;
                        }
                        break;
                }
            }
        }

        internal void Write(XmlTextWriter xml)
        {
            xml.WriteStartElement("mytouch");
            xml.WriteAttributeString("multi", mode.ToString());
            xml.WriteAttributeString("bg_img", bg);
            long usergroups = Usergroups.GetGroupsForMyTouch(this.ID);
            xml.WriteAttributeString("group", usergroups.ToString());
            
            // Positions start at 1 and follow list order; with mode 0 each button writes 0
            // instead.
            int i = 1;
            foreach (var b in Buttons)
            {
                b.Write(xml, mode, i++);
            }
            xml.WriteEndElement();
        }

        internal void Write(Newtonsoft.Json.Linq.JObject mytouch)
        {
         
            mytouch.Add("multi", mode.ToString());
            mytouch.Add("bg_img", bg);
            long usergroups = Usergroups.GetGroupsForMyTouch(this.ID);
            mytouch.Add("group", usergroups.ToString());

            int i = 1;
            var buttons = new JArray();
            foreach (var b in Buttons)
            {
                JObject button;
                // Each button gets its own JObject, since JObject.Add throws on a repeated
                // property name.
                button = new JObject();
                b.Write(button, mode, i++);
                buttons.Add(button);
            }
            mytouch.Add("buttons", buttons);
        }

    }
}
