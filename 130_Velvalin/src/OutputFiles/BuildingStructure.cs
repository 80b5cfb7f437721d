/*
 * Collects floors and rooms read from a project XML file, links them into a floor tree, and writes
 * that tree and each room's device group out again as XML or JSON. Read fills the shared static
 * Floors and Rooms lists. Prepare must then run once before any Write or WriteDeviceGroups call,
 * because it builds RootFloors, the child lists and the device-keyed maps, and it replaces Rooms.
 * Nothing here clears the lists, so a second Read or Prepare adds entries on top of the earlier
 * ones.
 */
namespace Velvalin.OutputFiles
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Xml;

    using Velvalin.Datatypes;

    using Newtonsoft.Json.Linq;
    using System.Collections;

    #endregion

    /// <summary>
    /// Used for generating the building strucure part of the project configuration file.
    /// </summary>
    public static class BuildingStructure
    {
        /// <summary>
        /// The lists start out empty so that Read and StructureFloors can add to them without null
        /// checks.
        /// </summary>
        static BuildingStructure()
        {
            RootFloors = new List<Floor>();
            Floors = new List<Floor>();
            Rooms = new List<Room>();
        }

        #region Properties

        /// <summary>
        /// Gets the root floors.
        /// </summary>
        public static IList<Floor> RootFloors { get; private set; }

        /// <summary>
        /// Gets the floors.
        /// </summary>
        public static IList<Floor> Floors { get; private set; }

        /// <summary>
        /// Gets The rooms.
        /// </summary>
        public static IList<Room> Rooms { get; private set; }

        #endregion

        #region Methods

        #region Methods

        /// <summary>
        /// The first two steps fill the child lists that SortRooms walks, so SortRooms has to run
        /// last; AssignRoomsToFloors also needs Devices.Instances to be filled already.
        /// </summary>
        internal static void Prepare()
        {
            StructureFloors();
            AssignRoomsToFloors();
            SortRooms();
        }

        /// <summary>
        /// Links each floor to the floor whose ID equals its ParentID. For example, with floors 1
        /// (parent 0), 2 (parent 1) and 3 (parent 9, no such floor), RootFloors becomes [1], floor
        /// 1 gets child 2, and floor 3 is attached nowhere, so it and its rooms are never written.
        /// </summary>
        private static void StructureFloors()
        {
            foreach (Floor childFloor in Floors)
            {
                Floor parentFloor = Floor.GetFloorByID(childFloor.ParentID, Floors);
                if (parentFloor == null)
                {
                    // A ParentID of 0 with no matching floor marks a top-level floor.
                    if (childFloor.ParentID == 0)
                    {
                        RootFloors.Add(childFloor);
                    }
                }
                else
                {
                    parentFloor.ChildFloors.Add(childFloor);
                    childFloor.IsChild = true;
                }
            }
        }

        /// <summary>
        /// Hangs each room under its floor and turns its device settings, read keyed by device ID,
        /// into maps keyed by Device objects, which the device-group writers use.
        /// </summary>
        private static void AssignRoomsToFloors()
        {
            foreach (Room room in Rooms)
            {
                Floor floor = Floor.GetFloorByID(room.FloorID, Floors);
                // A room whose FloorID matches no floor is attached nowhere, so SortRooms later
                // drops it from Rooms.
                if (floor != null)
                    floor.ChildRooms.Add(room);
                if (room.DeviceIDsToUsergroup.Keys.Count > 0)
                {
                    // An ID that has no entry in Devices.Instances is skipped, so that device is
                    // left out of every output. The other ID-keyed maps are read with the same
                    // key, so each of them needs an entry for it.
                    foreach (long deviceID in room.DeviceIDsToUsergroup.Keys)
                    {
                        Device device = Device.GetDeviceByID(deviceID, Devices.Instances);
                        if (device != null)
                        {
                            room.DevicesToUsergroup[device] = room.DeviceIDsToUsergroup[deviceID];
                            room.DevicesToID[device] = room.DeviceIDsToID[deviceID];
                            room.DevicesToCaption[device] = room.DeviceIDsToCaption[deviceID];
                            room.DevicesToQCVisibility[device] = room.DeviceIDsToQCVisibility[deviceID];
                            room.DevicesToIphoneVisibility[device] = room.DeviceIDsToIphoneVisibility[deviceID];
                            room.DevicesToAndroidVisibility[device] = room.DeviceIDsToAndroidVisibility[deviceID];
                            room.DevicesToNCPVisibility[device] = room.DeviceIDsToNCPVisibility[deviceID];
                            room.DevicesToVisibility[device] = room.DeviceIDsToVisibility[deviceID];
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds Rooms in tree order and drops any room that is not reachable from a root floor.
        /// </summary>
        private static void SortRooms()
        {
            List<Room> rooms = new List<Room>();
            foreach (Floor floor in RootFloors)
            {
                if (floor.IsChild) continue;
                SortRooms(floor, rooms);
            }
            Rooms = rooms;
        }

        /// <summary>
        /// Depth-first: rooms of child floors come before the floor's own rooms. For example, root
        /// A holds room r1 and child floor B holds r2, which gives [r2, r1].
        /// </summary>
        private static void SortRooms(Floor floor, List<Room> rooms)
        {
            foreach (Floor childFloor in floor.ChildFloors)
            {
                SortRooms(childFloor, rooms);
            }
            foreach (Room room in floor.ChildRooms)
            {
                rooms.Add(room);
            }
        }

        /// <summary>
        /// Walks every node after the current content node and picks out floor and room elements at
        /// any depth; all other elements are passed over.
        /// </summary>
        internal static void Read(XmlReader xml)
        {
            xml.MoveToContent();
            while (xml.Read())
            {
                XmlNodeType nType = xml.NodeType;
                if (nType == XmlNodeType.Element)
                {
                    string nodeName = xml.Name;
                    switch (nodeName)
                    { 
                        case "floor":
                            // The floor gets the outer reader itself, so any nodes Floor.Read
                            // consumes are never seen by this loop.
                            Floor floor = new Floor();
                            floor.Read(xml);
                            Floors.Add(floor);
                            Logger.LogInfo("READ floor: " + floor.ToString());
                            break;
                        case "room":
                            Room room = new Room();
                            // A subtree reader keeps Room.Read from reading past the end of the
                            // room element. Disposing it leaves the outer reader on that element's
                            // end, so the loop goes on with the next sibling.
                            using (XmlReader innerReader = xml.ReadSubtree())
                            {
                                room.Read(innerReader);
                            }
                            Rooms.Add(room);
                            Logger.LogInfo("READ room: " + room.ToString());
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the tree flat inside one rooms element: floors and rooms are siblings, and the
        /// nesting survives only in their parent attributes.
        /// </summary>
        internal static void Write(XmlTextWriter xml)
        {
            xml.WriteStartElement("rooms");
            if (General.RoomsBackgroundImage != null)
            {
                //Insert (relative) source path into configuration file
                xml.WriteAttributeString("bg_img", General.RoomsBackgroundImage);
            }
            foreach (Floor floor in RootFloors)
            {
                Write(floor, xml);
            }
            xml.WriteEndElement();
        }

        /// <summary>
        /// Writes the same flat sequence as the XML writer into a places array, with a type entry
        /// telling floors from rooms. JObject.Add throws if project already has a rooms property.
        /// </summary>
        internal static void Write(JObject project)
        {
            JObject rooms = new JObject();

            if (General.RoomsBackgroundImage != null)
            {
                //Insert (relative) source path into configuration file
                rooms.Add("bg_img", General.RoomsBackgroundImage);
            }
            JArray places = new JArray();
            foreach (Floor floor in RootFloors)
            {
                Write(floor, places);
            }
            rooms.Add("places", places);
            project.Add ("rooms", rooms);
        }
        /// <summary>
        /// Writes the floor in pre-order: first the floor itself, then all of its child floors
        /// recursively, then its own rooms. This JSON writer's counterpart also emits visibleinncp;
        /// this one does not.
        /// </summary>
        private static void Write(Floor floor, XmlWriter xml)
        {
            xml.WriteStartElement("floor");
            xml.WriteAttributeString("uid", floor.ID.ToString());
            xml.WriteAttributeString("parent", floor.ParentID.ToString());
            xml.WriteAttributeString("txt", floor.Text);
            xml.WriteAttributeString("group", floor.UserGroups.ToString());
            xml.WriteAttributeString("visible", floor.IsVisible.ToString());
            xml.WriteAttributeString("visibleinqc", floor.VisibleInQC ? "1" : "0");
            xml.WriteAttributeString("visibleiniphone", floor.VisibleInIPhone ? "1" : "0");
            xml.WriteAttributeString("visibleinandroid", floor.VisibleInAndroid ? "1" : "0");
            // The floor element is closed before its children are written, which keeps the output
            // flat.
            xml.WriteEndElement();
            foreach (Floor childFloor in floor.ChildFloors)
            {
                Write(childFloor, xml);
            }
            foreach (Room childRoom in floor.ChildRooms)
            {
                xml.WriteStartElement("room");
                xml.WriteAttributeString("uid", childRoom.ID.ToString());
                xml.WriteAttributeString("parent", childRoom.FloorID.ToString());
                xml.WriteAttributeString("txt", childRoom.Text);
                xml.WriteAttributeString("group", childRoom.UserGroups.ToString());
                // uid, id and device_group all carry the room ID; device_group matches the id
                // attribute that WriteDeviceGroups writes for this room.
                xml.WriteAttributeString("id", childRoom.ID.ToString());
                xml.WriteAttributeString("device_group", childRoom.ID.ToString());
                xml.WriteAttributeString("visible", childRoom.IsVisible.ToString());
                xml.WriteAttributeString("visibleinqc", childRoom.VisibleInQC ? "1" : "0");
                xml.WriteAttributeString("visibleiniphone", childRoom.VisibleInIPhone ? "1" : "0");
                xml.WriteAttributeString("visibleinandroid", childRoom.VisibleInAndroid ? "1" : "0");
                xml.WriteEndElement();
            }
        }

        /// <summary>
        /// Uses the same pre-order as the XML writer, and each floor or room becomes one object in
        /// places.
        /// </summary>
        private static void Write(Floor floor, JArray places)
        {
            JObject floorValues = new JObject();

            floorValues.Add("type", "floor");
            floorValues.Add("uid", floor.ID.ToString());
            floorValues.Add("parent", floor.ParentID.ToString());
            floorValues.Add("txt", floor.Text);
            floorValues.Add("group", floor.UserGroups.ToString());
            floorValues.Add("visible", floor.IsVisible.ToString());
            floorValues.Add("visibleinqc", floor.VisibleInQC ? "1" : "0");
            floorValues.Add("visibleiniphone", floor.VisibleInIPhone ? "1" : "0");
            floorValues.Add( "visibleinandroid", floor.VisibleInAndroid ? "1" : "0" );
            floorValues.Add( "visibleinncp", floor.VisibleInNCP ? "1" : "0" );

            places.Add( floorValues );
            foreach (Floor childFloor in floor.ChildFloors)
            {
                Write(childFloor, places);
            }
            foreach (Room childRoom in floor.ChildRooms)
            {
                // The variable is reused, but a new JObject is created for each room so that the
                // floor's object already in places is left unchanged.
                floorValues = new JObject();
                floorValues.Add( "type", "room" );
                floorValues.Add( "uid", childRoom.ID.ToString() );
                floorValues.Add( "parent", childRoom.FloorID.ToString() );
                floorValues.Add( "txt", childRoom.Text );
                floorValues.Add( "group", childRoom.UserGroups.ToString() );
                floorValues.Add( "id", childRoom.ID.ToString() );
                floorValues.Add( "device_group", childRoom.ID.ToString() );
                floorValues.Add( "visible", childRoom.IsVisible.ToString() );
                floorValues.Add( "visibleinqc", childRoom.VisibleInQC ? "1" : "0" );
                floorValues.Add( "visibleiniphone", childRoom.VisibleInIPhone ? "1" : "0" );
                floorValues.Add( "visibleinandroid", childRoom.VisibleInAndroid ? "1" : "0" );
                floorValues.Add( "visibleinncp", childRoom.VisibleInNCP ? "1" : "0" );

                places.Add( floorValues );
            }
        }

        /// <summary>
        /// Writes one device_group per room in the order SortRooms set, so Prepare has to have run.
        /// The devices come from the keys of DevicesToUsergroup, and the other device-keyed maps
        /// are read with the same key; AssignRoomsToFloors fills all of them together.
        /// </summary>
        internal static void WriteDeviceGroups(XmlTextWriter xml)
        {
            foreach (Room room in Rooms)
            {
                xml.WriteStartElement("device_group");
                xml.WriteAttributeString("id", room.ID.ToString());
                xml.WriteAttributeString("title", room.Text);
                xml.WriteAttributeString("bg_img", room.BackgroundImage);
                foreach (Device device in room.DevicesToUsergroup.Keys)
                {
                    xml.WriteStartElement("device");
                    xml.WriteAttributeString("id", device.ID.ToString());
                    xml.WriteAttributeString("pid", room.DevicesToID[device].ToString());
                    xml.WriteAttributeString("text", room.DevicesToCaption[device]);
                    xml.WriteAttributeString("group", room.DevicesToUsergroup[device].ToString());
                    xml.WriteAttributeString("visibleinqc", room.DevicesToQCVisibility[device] ? "1" : "0");
                    xml.WriteAttributeString("visibleiniphone", room.DevicesToIphoneVisibility[device] ? "1" : "0");
                    xml.WriteAttributeString("visibleinandroid", room.DevicesToAndroidVisibility[device] ? "1" : "0");
                    // The visible_slot attribute is written only for positive values, so a value
                    // of 0 or less leaves it out.
                    if (room.DevicesToVisibility[device] > 0)
                    {
                        xml.WriteAttributeString("visible_slot", room.DevicesToVisibility[device].ToString());
                    }
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();
            }
        }

        /// <summary>
        /// Builds the same groups as the XML writer into the caller's array, adding visibleinncp
        /// and nesting the devices in a devices array.
        /// </summary>
        internal static void WriteDeviceGroups(JArray deviceGroups )
        {
            foreach (Room room in Rooms)
            {
                JObject deviceGroup = new JObject();

                deviceGroup.Add( "id", room.ID.ToString() );
                deviceGroup.Add( "title", room.Text );
                deviceGroup.Add( "bg_img", room.BackgroundImage );

                JArray devices = new JArray();
                foreach (Device device in room.DevicesToUsergroup.Keys)
                {
                    JObject devicesValues = new JObject();
                    devicesValues.Add( "id", device.ID.ToString() );
                    devicesValues.Add( "pid", room.DevicesToID[device].ToString() );
                    devicesValues.Add( "text", room.DevicesToCaption[device] );
                    devicesValues.Add( "group", room.DevicesToUsergroup[device].ToString() );
                    devicesValues.Add( "visibleinqc", room.DevicesToQCVisibility[device] ? "1" : "0" );
                    devicesValues.Add( "visibleiniphone", room.DevicesToIphoneVisibility[device] ? "1" : "0" );
                    devicesValues.Add( "visibleinandroid", room.DevicesToAndroidVisibility[device] ? "1" : "0" );
                    devicesValues.Add( "visibleinncp", room.DevicesToNCPVisibility[device] ? "1" : "0" );
                    // The same rule applies as in the XML writer: visible_slot is written only
                    // when the value is above zero.
                    if (room.DevicesToVisibility[device] > 0)
                    {
                        devicesValues.Add( "visible_slot", room.DevicesToVisibility[device].ToString() );
                    }
                    devices.Add( devicesValues );
                }
                deviceGroup.Add("devices", devices);
                deviceGroups.Add(deviceGroup);
            }
        }
        #endregion

        #endregion
    }
}
