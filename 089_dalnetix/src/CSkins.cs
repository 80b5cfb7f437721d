/*
 * Keeps a static table of button skins read from design XML and resolves skin icon file names for
 * the menu, room and device areas. onDesignData builds one CSkinItem per skin element, holding its
 * button type and color list. onDesignLayout or the _layout setters choose which skin id each area
 * uses. getSkin maps an area constant to its skin, and getIconName cycles through that skin's
 * colors by position.
 */
namespace dalnetix
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    //---------------------------------------------------------------------------------------------
    public class CSkinItem
    {
        private String myName = "";
        private String myBtnType = "";
        private List<String> myColorList;
        internal int myId;

        public CSkinItem()
        {
        }
        //-----------------------------------------------------------------------------------------
        public String getIconName(int _pos)
        {

            // Fallback name returned when the color list is missing or empty or the position is
            // negative; if the modulo itself fails, pos is still 9999 when it is logged.
            String retVal = "skin_dummy.xaml";
            int pos = 9999;
            try
            {
                // Colors repeat by position: with three colors, position 4 gives 4 % 3 = 1, the
                // second color. An empty list throws a division by zero, and a negative position
                // leaves a negative remainder that is out of range; both cases end in the catch.
                pos = _pos % myColorList.Count;
                retVal = "skin_" + myBtnType + "_" + myColorList[pos] + ".xaml";

            }
            catch
            {
                CLog.logError("CSkinItem " + myBtnType + " / " + pos);
            }

            return retVal;
        }
        //-----------------------------------------------------------------------------------------
        internal void onDesignData(XmlReader _xml)
        {
            // Expects the reader on a skin element; a missing or non-numeric id throws to the
            // caller, since this method has no catch.
            myId = System.Int32.Parse(_xml.GetAttribute("id"));
            myName = _xml.GetAttribute("name");
            myBtnType = _xml.GetAttribute("btn_type");

            myColorList = new List<String>();

            if (!_xml.IsEmptyElement)
            {
                while (_xml.Read())
                {
                    // Stops at the first closing skin tag; color elements without an id are
                    // skipped, so positions count only the colors that have one.
                    if (_xml.NodeType == XmlNodeType.EndElement && _xml.Name == "skin") break;
                    else if (_xml.NodeType == XmlNodeType.Element)
                    {
                        String elementName = _xml.Name;
                        switch (elementName)
                        {
                            case "color":
                                String id = _xml.GetAttribute("id");

                                if (id != null)
                                {
                                    myColorList.Add(id);
                                }
                                break;
                        }
                    }
                }
            }

        }
    }




    public class CSkins
    {
        public const int kMenu = 1;
        public const int kRooms = 2;
        public const int kDevices = 3;

        /// <summary>
        /// Skins by id, replaced on each onDesignData call and null until the first one.
        /// </summary>
        private static Dictionary<int, CSkinItem> hSkins;

        /// <summary>
        /// Skin id per area, where 0 means none has been chosen.
        /// </summary>
        private static int layoutMenu;
        public static int _layoutMenu { set { layoutMenu = value; } }
        private static int layoutRooms;
        public static int _layoutRooms { set { layoutRooms = value; } }
        private static int layoutDevices;
        public static int _layoutDevices { set { layoutDevices = value; } }

        public CSkins()
        {

        }
        //-----------------------------------------------------------------------------------------
        public static CSkinItem getSkin(int _type)
        {

            try
            {
                // An unknown area, or an area whose id is 0 or less, returns null; an id with no
                // loaded skin throws inside the try, is logged, and also returns null.
                switch (_type)
                {
                    case kMenu:
                        if (layoutMenu > 0)
                            return hSkins[layoutMenu];
                        break;

                    case kRooms:
                        if (layoutRooms > 0)
                            return hSkins[layoutRooms];
                        break;

                    case kDevices:
                        if (layoutDevices > 0)
                            return hSkins[layoutDevices];
                        break;
                }
            }
            catch (Exception ex)
            {
                CLog.logError(ex.ToString());
            }

            return null;
        }

        //-----------------------------------------------------------------------------------------
        public static void onDesignData(XmlReader _xml)
        {
            // A new table is built on every call, so skins from an earlier design are dropped; a
            // repeated id keeps the last skin read.
            hSkins = new Dictionary<int, CSkinItem>();
            if (!_xml.IsEmptyElement)
            {
                String endName = _xml.Name;
                while (_xml.Read())
                {
                    if (_xml.NodeType == XmlNodeType.EndElement && _xml.Name == endName) break;
                    else if (_xml.NodeType == XmlNodeType.Element)
                    {
                        String elementName = _xml.Name;
                        switch (elementName)
                        {
                            case "skin":
                                CSkinItem skin = new CSkinItem();
                                skin.onDesignData(_xml);
                                hSkins[skin.myId] = skin;
                                break;
                        }
                    }
                }
            }
        }
        //-----------------------------------------------------------------------------------------
        public static void onDesignLayout(XmlReader _xml)
        {
            if (!_xml.IsEmptyElement)
            {
                String endName = _xml.Name;
                while (_xml.Read())
                {
                    if (_xml.NodeType == XmlNodeType.EndElement && _xml.Name == endName) break;
                    else if (_xml.NodeType == XmlNodeType.Element)
                    {
                        String elementName = _xml.Name, id;
                        switch (elementName)
                        {
                            case "menu":
                                id = _xml.GetAttribute("skin");
                                // An area keeps the first non-empty id it sees, because the value
                                // is parsed only while it is still 0, although the _layout setters
                                // can still override it. A non-numeric id throws out of this
                                // method.
                                if (id != null && id.Length > 0 && layoutMenu == 0)
                                    layoutMenu = System.Int32.Parse(id);
                                break;
                            case "rooms":
                                id = _xml.GetAttribute("skin");
                                if (id != null && id.Length > 0 && layoutRooms == 0)
                                    layoutRooms = Int32.Parse(id);
                                break;
                            case "devices":
                                id = _xml.GetAttribute("skin");
                                if (id != null && id.Length > 0 && layoutDevices == 0)
                                    layoutDevices = System.Int32.Parse(id);
                                break;
                        }
                    }
                }
            }
        }
    }
}
