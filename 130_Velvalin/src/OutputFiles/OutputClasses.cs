using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System;
using System.Collections;
using Velvalin.Datatypes;
using System.Xml.XPath;
using Newtonsoft.Json.Linq;

/*
 * This classes represent output creation for "static" datasets such as
 * locales, devices and menu entries.
 */
namespace Velvalin.OutputFiles {
    public static class General {
        public static string MenuBackgroundImage { get; private set; }
        public static string RoomsBackgroundImage { get; private set; }

        public static long QCHeader_co1 { get; private set; }
        public static long QCHeader_co2 { get; private set; }

        /**
         * If true, there must be exactly one root entry (PageToSet) in the menu
         * tree and it must point to the actual start page.
         * If false, there are one or more fixed buttons at the top of the tree
         * structure which lead to whatever root entries there are.
         */
        public static bool GeneratePluginPage { get; private set; }

        public static bool UnitSpace { get; private set; }

        /// <summary>
        /// Determines if the device buttons show icons or not.
        /// </summary>
        public static bool ShowSymbols { get; private set; }
        /// <summary>
        /// Sames as above, but overrides the default project setting on IPhone/IPad.
        /// </summary>
        public static bool ShowSymbolsIos { get; private set; }
        /// <summary>
        /// Sames as above, but overrides the default project setting on Android.
        /// </summary>
        public static bool ShowSymbolsAndroid { get; private set; }
        public static bool ShowSymbolsNCP { get; private set; }

        /// <summary>
        /// Settings and password for the (optional) admin page for projects.
        /// Can be set via dq.inf 
        /// </summary>
        public static string Masterpassword { get; private set;}

        static General() {
            // Having no background defined in dq.inf means the converter uses the qc default
            RoomsBackgroundImage = String.Empty;
        }

        /* Read and write general settings from/to dq.inf in the form
         * to_qc may expect it 
         */

        internal static void Read(XmlReader xml) {
            GeneratePluginPage = false;
            xml.MoveToContent();
            while (xml.Read()) {
                switch (xml.NodeType) {
                    case XmlNodeType.Element:
                        switch (xml.Name) {
                            case "l10n":
                                Localization.Read(xml);
                                break;
                            case "qcheader":
                                ReadHeader(xml);
                                break;
                            case "bgimages":
                                RoomsBackgroundImage = xml.GetAttribute("roomlist");
                                MenuBackgroundImage = xml.GetAttribute("menu");
                                break;
                            case "qcbrowser":
                                long timeout;
                                if (long.TryParse(xml.GetAttribute("timeout"), out timeout)) {
                                    Browsers.Timeout = timeout;
                                }
                                break;
                            case "qcdesigns":
                                Design.DetermineDesigns(xml);
                                break;
                            case "qcsettings":
                                bool pluginPage = false;
                                if (bool.TryParse(xml.GetAttribute("plugin_page"), out pluginPage)) {
                                    GeneratePluginPage = pluginPage;
                                }

                                bool unitSpace = true;
                                if (bool.TryParse(xml.GetAttribute("unit_space"), out unitSpace)) {
                                    UnitSpace = unitSpace;
                                }

                                bool showSymbols = true;
                                if (bool.TryParse(xml.GetAttribute("show_symbols"), out showSymbols)) {
                                    ShowSymbols = showSymbols;
                                }
                                showSymbols = true;
                                if (bool.TryParse(xml.GetAttribute("show_symbols_ios"), out showSymbols)) {
                                    ShowSymbolsIos = showSymbols;
                                }
                                showSymbols = true;
                                if (bool.TryParse(xml.GetAttribute("show_symbols_android"), out showSymbols)) {
                                    ShowSymbolsAndroid = showSymbols;
                                }
                                if (bool.TryParse(xml.GetAttribute("show_symbols_ncp"), out showSymbols)) {
                                    ShowSymbolsNCP = showSymbols;
                                }

                                Masterpassword = xml.GetAttribute("master_password");
                                break;
                        }
                        break;
                }
            }
        }

        internal static void Write(XmlTextWriter xml) {
            Localization.Write(xml);
            WriteHeader(xml);
        }

        internal static void Write(JObject project) {
            Localization.Write(project);
            WriteHeader(project);
        }

        #region QC-Headers

        private static void ReadHeader(XmlReader xml) {
            long header;
            if (long.TryParse(xml.GetAttribute("co1"), out header)) {
                QCHeader_co1 = header;
            }
            if (long.TryParse(xml.GetAttribute("co2"), out header)) {
                QCHeader_co2 = header;
            }
        }

        private static void WriteHeader(XmlTextWriter xml) {
            xml.WriteStartElement("header"); 
            xml.WriteStartElement("temp_in");
            xml.WriteAttributeString("tag", QCHeader_co1.ToString());
            xml.WriteEndElement();
            xml.WriteStartElement("temp_out");
            xml.WriteAttributeString("tag", QCHeader_co2.ToString());
            xml.WriteEndElement();
            xml.WriteEndElement();
        }

        private static void WriteHeader(JObject project) {
            JObject jHeader = new JObject();
            jHeader.Add("temp_in", QCHeader_co1.ToString());
            jHeader.Add("temp_out", QCHeader_co2.ToString());
            project.Add("header", jHeader);
        }

        #endregion
        
    }

    /// <summary>
    /// Static access to the user-created device instances.
    /// </summary>
    public static class Devices {

        /// <summary>
        /// Lists all device instances that were defined by the end user.
        /// Used to access devices during runtime only.
        /// </summary>
        public static IList<Device> Instances { get; private set; }

        static Devices() {
            Instances = new List<Device>();
        }

        #region Parsers

        /// <summary>
        /// Input the "devices.xml" data exported from dq.mdb.
        /// </summary>
        internal static void Read(XmlReader xml) {
            xml.MoveToContent();
            while (xml.Read()) {
                switch (xml.NodeType) {
                    case XmlNodeType.Element:
                        switch (xml.Name) {
                            case "device":
                                Device device = new Device();
									 device.Read(xml);
                                Instances.Add(device);
										  Logger.LogInfo("READ device: " + device.ToString());
                                break;
                        }
                        break;
                }
            }
        }

        internal static void Write(XmlTextWriter xml) {

            xml.WriteStartElement("devices");
            xml.WriteAttributeString("unit_space", General.UnitSpace.ToString());
            xml.WriteAttributeString("show_symbols", General.ShowSymbols.ToString());
            xml.WriteAttributeString("show_symbols_ios", General.ShowSymbolsIos.ToString());
            xml.WriteAttributeString("show_symbols_android", General.ShowSymbolsAndroid.ToString());
            foreach (Device device in Instances) {
                device.Write(xml);
            }
            xml.WriteEndElement();
        }

        internal static void Write(JObject project) {

            JArray jDevices = new JArray();
            foreach (Device device in Instances) {
                JObject jDevice = new JObject();
                device.Write(jDevice);
                jDevices.Add(jDevice);
            }
            JObject jSettings = new JObject();
            jSettings.Add("unit_space", General.UnitSpace.ToString());
            jSettings.Add("show_symbols", General.ShowSymbols.ToString());
            jSettings.Add("show_symbols_ios", General.ShowSymbolsIos.ToString());
            jSettings.Add("show_symbols_android", General.ShowSymbolsAndroid.ToString());
            jSettings.Add("show_symbols_ncp", General.ShowSymbolsNCP.ToString());
            jSettings.Add("devices", jDevices);
            project.Add("devices", jSettings);
        }

        #endregion
    }

    /// <summary>
    /// Static access to the user-created Function instances.
    /// </summary>
    public static class Functions {

        /// <summary>
        /// Lists all function instances that were defined by the end user.
        /// Used for XML output only.
        /// </summary>
        public static ICollection<Function> Instances { get; private set; }

        static Functions() {
            Instances = new List<Function>();
        }

        #region Parsers

        /// <summary>
        /// Establish cross-references between "functions" and "devices".
        /// Must be called after all other content files have been read. 
        /// </summary>
        internal static void Prepare()
        {
            foreach (Function function in Functions.Instances)
            {
                if (function.FunctionDevices != null)
                {
                    foreach (FunctionDevice FunctionDevice in function.FunctionDevices)
                    {
                        Device device = Device.GetDeviceByID(FunctionDevice.DeviceID, Devices.Instances);
                        if (device != null)
                        {
                            FunctionDevice.Device = device;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Input the "functions.xml" data exported from dq.mdb.
        /// </summary>
        internal static void Read(XmlReader xml) {
            xml.MoveToContent();
            while (xml.Read()) {
                switch (xml.NodeType) {
                    case XmlNodeType.Element:
                        switch (xml.Name) {
                            case "function":
                                Function function = new Function();
                                using (XmlReader r = xml.ReadSubtree())
                                {
                                    function.Read(r);
                                }
                                Instances.Add(function);
                                break;
                        }
                        break;
                }
            }
        }

        #endregion

        #region Writers (4.6.6 inkl. RoomText)

        /* This method writes all functions, including the room-dependent device texts.
         *  For every function all device groups will be exported, for each
         *  device group the room texts are constructed:
         *  - Find all rooms which contain at least one device of the device group
         *  - Create a device instance: Text = roonText, Group = the groupID of the
         *     first device in the current device group
         */
        internal static void WriteDeviceGroups(XmlTextWriter xml)
        {
            foreach (Function function in Functions.Instances)
            {
                xml.WriteStartElement("device_group");
                xml.WriteAttributeString("id", function.ID); // 1...n
                xml.WriteAttributeString("title", function.Caption);
                xml.WriteAttributeString("bg_img", function.BackgroundImage);

                if (function.UseRoomText)
                {
                    // Create lookup datastructures
                    Dictionary<FunctionDevice, Device> deviceLookup = new Dictionary<FunctionDevice, Device>(); // fd->d
                    Dictionary<Device, FunctionDevice> deviceLookup2 = new Dictionary<Device, FunctionDevice>(); // d->fd
                    foreach (FunctionDevice fd in function.FunctionDevices)
                    {
                        if (fd.Device != null)
                        {
                            deviceLookup[fd] = fd.Device;
                            deviceLookup2[fd.Device] = fd;
                        }
                    }

                    // remove all devices in deviceLookup2 which are part of a room
                    foreach (Room room in BuildingStructure.Rooms)
                    {
                        foreach (Device device in room.DevicesToUsergroup.Keys)
                        {
                            if (new List<Device>(deviceLookup2.Keys).Contains(device))
                            {
                                deviceLookup2.Remove(device);
                            }
                        }
                    }

                    // remove all fd in deviceLookup which are stored in deviceLookup2
                    foreach (FunctionDevice fd in deviceLookup2.Values)
                    {
                        deviceLookup.Remove(fd);
                    }

                    // don't forget: device (setting) XML tags get created by the last write() call
                    foreach (FunctionDevice fd in deviceLookup2.Values)
                    {
                        fd.Write(xml);
                    }

                    // Create one device instance per room which has at least one device in the * device group
                    List<Device> usedDevices = new List<Device>(); // d
                    foreach (Room room in BuildingStructure.Rooms)
                    {
                        bool firstDone = false; // flag: room tag was written already?
                        foreach (Device device in room.DevicesToUsergroup.Keys)
                        { // lets go for a quick hack (allowing more than one device)
                            if (new List<Device>(deviceLookup.Values).Contains(device) && !usedDevices.Contains(device))
                            {
                                if (!firstDone)
                                {
                                    xml.WriteStartElement("device");
                                    xml.WriteAttributeString("id", "0");
                                    xml.WriteAttributeString("roomID", room.ID.ToString()); // 1..n (order of rooms from end user @ buildings)
                                    xml.WriteAttributeString("text", room.FText);
                                    xml.WriteAttributeString("group", room.DevicesToUsergroup[device].ToString()); // 0..127, but must not overlap anything else in this area
                                    xml.WriteEndElement();
                                    firstDone = true;
                                }
                                //Write devices down
                                FunctionDevice fDevice = null;
                                foreach (FunctionDevice fd in deviceLookup.Keys)
                                {
                                    if (deviceLookup[fd].ID == device.ID)
                                    {
                                        fDevice = fd;
                                    }
                                }
                                fDevice.Write(xml);
                                usedDevices.Add(fDevice.Device);
                            }
                        }
                    }

                }
                else
                {
                    // Write devices as they were loaded from mdb
                    foreach (FunctionDevice FunctionDevice in function.FunctionDevices)
                    {
                        FunctionDevice.Write(xml);
                    }
                }
                xml.WriteEndElement();
            } // next device group
        }




        /* This method writes all functions, including the room-dependent device texts.
         *  For every function all device groups will be exported, for each
         *  device group the room texts are constructed:
         *  - Find all rooms which contain at least one device of the device group
         *  - Create a device instance: Text = roonText, Group = the groupID of the
         *     first device in the current device group
         */
        internal static void WriteDeviceGroups(JArray deviceGroups) {
            foreach (Function function in Functions.Instances) {
                JObject deviceGroup = new JObject();
                deviceGroup.Add("id", function.ID); // 1...n
                deviceGroup.Add("title", function.Caption);
                deviceGroup.Add("bg_img", function.BackgroundImage);

                JArray devices = new JArray();
                if (function.UseRoomText) {
                    // Create lookup datastructures
                    Dictionary<FunctionDevice, Device> deviceLookup = new Dictionary<FunctionDevice, Device>(); // fd->d
                    Dictionary<Device, FunctionDevice> deviceLookup2 = new Dictionary<Device, FunctionDevice>(); // d->fd
                    foreach (FunctionDevice fd in function.FunctionDevices) {
                        if (fd.Device != null) {
                            deviceLookup[fd] = fd.Device;
                            deviceLookup2[fd.Device] = fd;
                        }
                    }

                    // remove all devices in deviceLookup2 which are part of a room
                    foreach (Room room in BuildingStructure.Rooms) {
                        foreach (Device device in room.DevicesToUsergroup.Keys) {
                            if (new List<Device>(deviceLookup2.Keys).Contains(device)) {
                                deviceLookup2.Remove(device);
                            }
                        }
                    }

                    // remove all fd in deviceLookup which are stored in deviceLookup2
                    foreach (FunctionDevice fd in deviceLookup2.Values) {
                        deviceLookup.Remove(fd);
                    }

                    // don't forget: device (setting) XML tags get created by the last write() call
                    foreach (FunctionDevice fd in deviceLookup2.Values) {
                        JObject jFunctionDevice = new JObject();
                        fd.Write(jFunctionDevice);
                        devices.Add(jFunctionDevice);
                    }

                    // Create one device instance per room which has at least one device in the * device group
                    List<Device> usedDevices = new List<Device>(); // d
                    foreach (Room room in BuildingStructure.Rooms) {
                        bool firstDone = false; // flag: room tag was written already?
                        foreach (Device device in room.DevicesToUsergroup.Keys) { // lets go for a quick hack (allowing more than one device)
                            if (new List<Device>(deviceLookup.Values).Contains(device) && !usedDevices.Contains(device)) {
                                if (!firstDone) {
                                    JObject jDevice = new JObject();
                                    jDevice.Add("id", "0");
                                    jDevice.Add("roomID", room.ID.ToString()); // 1..n (order of rooms from end user @ buildings)
                                    jDevice.Add("text", room.FText);
                                    jDevice.Add("group", room.DevicesToUsergroup[device].ToString()); // 0..127, but must not overlap anything else in this area
                                    devices.Add(jDevice);
                                    firstDone = true;
                                }
                                //Write devices down
                                FunctionDevice fDevice = null;
                                foreach (FunctionDevice fd in deviceLookup.Keys) {
                                    if (deviceLookup[fd].ID == device.ID) {
                                        fDevice = fd;
                                    }
                                }
                                JObject jFunctionDevice = new JObject();
                                fDevice.Write(jFunctionDevice);
                                devices.Add(jFunctionDevice);
                                usedDevices.Add(fDevice.Device);
                            }
                        }
                    }

                } else {
                    // Write devices as they were loaded from mdb
                    foreach (FunctionDevice fd in function.FunctionDevices) {
                        JObject jFunctionDevice = new JObject();
                        fd.Write(jFunctionDevice);
                        devices.Add(jFunctionDevice);
                    }
                }

                deviceGroup.Add("devices", devices);
                deviceGroups.Add(deviceGroup);
            } // next device group
        }

        #endregion

    }

    /// <summary>
    /// Static access to the user-created menu instances.
    /// </summary>
    public static class Menus {

        /// <summary>
        /// Lists all menu instances that were defined by the end user.
        /// Used for XML output only.
        /// </summary>
        public static ICollection<Menu> Instances { get; private set; }

        static Menus() {
            Instances = new List<Menu>();
        }

        #region Parsers

        /// <summary>
        /// Establish cross-references between "menu-items" and whatever
        /// non-menu stuff it does point to.
        /// Must be called after all other content files have been read. 
        /// Okay, parent-menus are established in Read() of Menu*
        /// </summary>
        internal static void Prepare() {
            foreach (Menu menu in Menus.Instances) {
                Room room = Room.GetRoomByID(menu.RoomID, BuildingStructure.Rooms);
                if (room != null) {
                    menu.Room = room;
                }

                Floor floor = Floor.GetFloorByID(menu.FloorID, BuildingStructure.Floors);
                if (floor != null) {
                    menu.Floor = floor;
                }

                Function function = Function.GetFunctionByID(menu.FunctionID.ToString(), Functions.Instances);
                if (function != null) {
                    menu.Function = function;
                }

                // Fix external url (otherwise repetier will use file-references ...)
                // QC keeps the pure url in the (empty) status field, so I could use this data but I won't do that (it again is not fully documented either).
                switch (menu.UrlMode) {
                    case 1: // single url redirect
                        if (!menu.Url0.StartsWith("http://") && !menu.Url0.StartsWith("https://")) {
                            menu.Url0 = "http://" + menu.Url0;
                        }
                        break;
                    case 2: // device status
                            // Fix urls and status within device status array
                        if (!menu.Url1.Equals("") && !menu.Url1.StartsWith("http://") && !menu.Url1.StartsWith("https://")) {
                            menu.Url1 = "http://" + menu.Url1;
                        }
                        if (!menu.Url2.Equals("") && !menu.Url2.StartsWith("http://") && !menu.Url2.StartsWith("https://")) {
                            menu.Url2 = "http://" + menu.Url2;
                        }
                        if (!menu.Url3.Equals("") && !menu.Url3.StartsWith("http://") && !menu.Url3.StartsWith("https://")) {
                            menu.Url3 = "http://" + menu.Url3;
                        }
                        if (!menu.Url4.Equals("") && !menu.Url4.StartsWith("http://") && !menu.Url4.StartsWith("https://")) {
                            menu.Url4 = "http://" + menu.Url4;
                        }
                        if (!menu.Url5.Equals("") && !menu.Url5.StartsWith("http://") && !menu.Url5.StartsWith("https://")) {
                            menu.Url5 = "http://" + menu.Url5;
                        }
                        break;
                    case 0: // normal
                        break;
                }
            }
        }

        /// <summary>
        /// Input the "menu.xml" data exported from dq.mdb.
        /// Menu Items hold references to arbitrary objects defined in the tree such
        /// as the menus content, who's stored in the "page.xml" data.
        /// </summary>
        internal static void Read(XmlReader xml) {
            xml.MoveToContent();
            while (xml.Read()) {
                switch (xml.NodeType) {
                    case XmlNodeType.Element:
                        switch (xml.Name) {
                            case "menu":
                                Menu menu = new Menu();
                                menu.Read(xml);
                                Instances.Add(menu);
                                break;
                            //  optional:
                            case "page":
                                Menu page = new Menu();
                                page.ReadPage(xml);
                                Instances.Add(page);
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Add an item that triggers generation of the PlugIn folder.
        /// Should be called before cross-references are created (ResolveReferences()),
        /// but after Plugins are already defined.
        /// </summary>
        internal static void CreatePlugInFolder() {
            // This happens beforehand to make sure references can be built.
            long pageId = Reader.GetNextMID();
            Menu page = new Menu(pageId.ToString(), "PlugIns", "5-100_mnu_btn_ico_archiv.xaml", true) {
                PageID = 0,
                IsGenerated = true
            };
            Menus.Instances.Add(page);

            long userGroupWithPluginMenus = 0;
            Menu generatedMenu = null;
            foreach (PluginInstance PlugIn in Plugins.Instances) {
                generatedMenu = new Menu(
                    Reader.GetNextMID().ToString(),
                    PlugIn.Caption,
                    PlugIn.DefaultIcon,
                    false
                    ) {
                        PluginID = PlugIn.Parent,
                        IsGenerated = true,
                        VisibleInNCP = PlugIn.visibleInNCP
                    };
                // register menus which lead to a plugins management interface
                // and make sure they occur inside the default location (might get overridden)
                if (PlugIn.Quadrant2Position == 1) {
                    generatedMenu.Plugin1ID = PlugIn.ID;
                } else if (PlugIn.Quadrant2Position == 2) {
                    generatedMenu.Plugin2ID = PlugIn.ID;
                }
                generatedMenu.UserGroups = PlugIn.UserGroups;
                userGroupWithPluginMenus |= generatedMenu.UserGroups;
                generatedMenu.PageID = pageId;
                Menus.Instances.Add(generatedMenu);
            }
            page.UserGroups = userGroupWithPluginMenus;
        }

        #endregion

        #region Writers

        /* All (type=page) User-innerHTML have page-IDs from 100 ... n
         * and this configurator uses m-IDs from 1 ... n. The id attribute
         * is used in places where a "link" to a page is made from a menu button.
         * I will go with incremented fake-page-ids that come before the user ones.
         */
        private static void NormalizePageIdentifier() {
            // paged get an increased ID without breaking the ID range of
            // regular menu items
            int pageID = 0;
            Dictionary<string, int> map = new Dictionary<string, int>();
            foreach (Menu menu in Menus.Instances) {
                if (menu.IsPage) {
                    pageID++;
                    map.Add(menu.ID, pageID);
                    menu.PageID = pageID;
                }
            }
            foreach (Menu menu in Menus.Instances) {
                if (!menu.IsPage && menu.PageID > 0) {
                    // changes reference to the new id
                    int id;
                    if (map.TryGetValue(menu.PageID.ToString(), out id)) {
                        menu.PageID = id;
                    }
                }
            }
        }

        /// <summary>
        /// Writes all menu- and page- items from the "datapool". 
        /// </summary>
        /// <param name="xml"></param>
        internal static void Write(XmlTextWriter xml) {
            // must be called before menus are used
            NormalizePageIdentifier();

            // Write the menu tree here
            xml.WriteStartElement("menu");

            if (General.MenuBackgroundImage != null) {
                xml.WriteAttributeString("bg_img", General.MenuBackgroundImage);
            }

            foreach (Menu menu in Menus.Instances) {
                menu.Write(xml);
            }

            xml.WriteEndElement(); // MenuItems
        }

        /// <summary>
        /// Writes all menu- and page- items from the "datapool". 
        /// </summary>
        /// <param name="project"></param>
        internal static void Write(JObject project) {
            // must be called before menus are used
            NormalizePageIdentifier();

            // Write the menu tree here
            JObject jMenu = new JObject();

            if (General.MenuBackgroundImage != null) {
                jMenu.Add("bg_img", General.MenuBackgroundImage);
            }

            JArray jMenuItems = new JArray();
            foreach(Menu menu in Menus.Instances) {
                menu.Write(jMenuItems);
            }
            jMenu.Add("menu_items", jMenuItems);

            project.Add("menu", jMenu); 
           
        }

        #endregion
    }

    #region My Touches

    /// <summary>
    /// Static access to the user-created mytouches instances.
    /// </summary>
    public static class MyTouch {

        /// <summary>
        /// Lists all myTouch instances that were defined by the end user.
        /// Used for XML output only.
        /// </summary>
        public static ICollection<MyTouchButtons> Instances { get; private set; }

        static MyTouch() {
            Instances = new List<MyTouchButtons>();
        }

        #region Parsers

        /// <summary>
        /// Establish cross-references between...
        /// Must be called after all other content files have been read. 
        /// Okay, parent-menus are established in Read() of Menu*
        /// </summary>
        internal static void Prepare() {
            foreach (MyTouchButtons btns in MyTouch.Instances) {
                foreach(MyTouchButton button in btns.Buttons) {
                    // Fix external url in myTouches  (otherwise repetier will use file-references ...)
                    // QC keeps the pure url in the (empty) status field, so I could use this data but I won't do that (it again is not fully documented either).
                    switch (button.UrlMode) {
                        case 1: // single url redirect
                            if (!button.Url0.StartsWith("http://") && !button.Url0.StartsWith("https://")) {
                                button.Url0 = "http://" + button.Url0;
                            }
                            break;
                        case 2: // device status
                                // Fix urls and status within device status array
                            if (!button.Url1.Equals("") && !button.Url1.StartsWith("http://") && !button.Url1.StartsWith("https://")) {
                                button.Url1 = "http://" + button.Url1;
                            }
                            if (!button.Url2.Equals("") && !button.Url2.StartsWith("http://") && !button.Url2.StartsWith("https://")) {
                                button.Url2 = "http://" + button.Url2;
                            }
                            if (!button.Url3.Equals("") && !button.Url3.StartsWith("http://") && !button.Url3.StartsWith("https://")) {
                                button.Url3 = "http://" + button.Url3;
                            }
                            if (!button.Url4.Equals("") && !button.Url4.StartsWith("http://") && !button.Url4.StartsWith("https://")) {
                                button.Url4 = "http://" + button.Url4;
                            }
                            if (!button.Url5.Equals("") && !button.Url5.StartsWith("http://") && !button.Url5.StartsWith("https://")) {
                                button.Url5 = "http://" + button.Url5;
                            }
                            break;
                        case 0: // normal
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Input the "mytouch.xml" data exported from dq.mdb.
        /// </summary>
        internal static void Read(XmlReader xml) {
            xml.MoveToContent();
            while (xml.Read()) {
                switch (xml.NodeType) {
                    case XmlNodeType.Element:
                        switch (xml.Name) {
                            case "mytouchbtns":
                                using (XmlReader r = xml.ReadSubtree()) {
                                    MyTouchButtons mt = new MyTouchButtons();
                                    mt.Read(r);
                                    MyTouch.Instances.Add(mt);
                                }
                                break;
                        }
                        break;
                }
            }
        }

        #endregion

        #region Writers

        /// <summary>
        /// Writes all myTouch- items from the "datapool". 
        /// </summary>
        /// <param name="xml"></param>
        internal static void Write(XmlTextWriter xml) {
            xml.WriteStartElement("mytouches");
            foreach (MyTouchButtons mt in MyTouch.Instances) {
                mt.Write(xml);
            }
            xml.WriteEndElement();
        }

        /// <summary>
        /// Writes all myTouch- items from the "datapool". 
        /// </summary>
        /// <param name="project"></param>
        internal static void Write(JObject project) {
            JArray jMyTouches = new JArray();
            foreach (MyTouchButtons mt in MyTouch.Instances) {
                JObject jMyTouch = new JObject();
                mt.Write(jMyTouch);
                jMyTouches.Add(jMyTouch);
            }
            project.Add("mytouches", jMyTouches);
        }

        #endregion
    }

    #endregion

}
