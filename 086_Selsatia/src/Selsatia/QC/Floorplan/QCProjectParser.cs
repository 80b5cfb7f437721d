/*
 * Reads an XML project file into HS_Floor trees and HS_Room entries, linking each room to a floor
 * and each floor to its parent through the floorid attribute rather than through XML nesting. The
 * constructor drives this through ParseFile, which collects every room and floor element in one
 * forward pass. Items whose target floor is not yet known wait in the unassigned lists and are
 * placed after the pass. FloorList holds the top-level floors, and RoomList backs name lookups by
 * room ID.
 */
using Selsatia.QC.Floorplan;

using System.IO;
using System.Collections.Generic;
using System.Xml;

namespace Selsatia.QC.Floorplan
{
    public class QCProjectParser
    {
        private List<HS_Room> RoomList;
        /// <summary>
        /// Rooms whose floor was not found when they were read; they stay in this list even after
        /// the final placement pass.
        /// </summary>
        private List<HS_Room> UnassignedRoomList;
        public List<HS_Floor> FloorList;
        /// <summary>
        /// Floors waiting for their parent floor, removed from here as their parents are found.
        /// </summary>
        private List<HS_Floor> UnassignedFloorList;

        public QCProjectParser(string projectFile)
        {
            RoomList = new List<HS_Room>();
            UnassignedRoomList = new List<HS_Room>();
            FloorList = new List<HS_Floor>();
            UnassignedFloorList = new List<HS_Floor>();
            if (File.Exists(projectFile))
                ParseFile(projectFile);
        }

        /// <summary>
        /// The first room with the ID wins. Returns null when nothing matches or when the file was
        /// missing.
        /// </summary>
        public string RoomNameByID(int id)
        {
            foreach (var hsRoom in RoomList)
            {
                if (hsRoom.ID == id)
                    return hsRoom.Name;
            }
            return (null);
        }

        /// <summary>
        /// Depth-first: each floor is tested before its sub-floors, so the first match in tree
        /// order is returned, or null.
        /// </summary>
        private HS_Floor FindFloor(List<HS_Floor> floors, int id)
        {
            foreach (HS_Floor fl in floors)
            {
                if (fl.ID == id)
                    return fl;

                if (fl.Floors.Count > 0)
                {
                    HS_Floor foundFloor = FindFloor(fl.Floors, id);
                    if (foundFloor != null)
                        return foundFloor;
                }
            }
            return null;
        }

        private void ParseFile(string fName)
        {
            RoomList.Clear();

            if (!string.IsNullOrEmpty(fName))
            {
                // Depth is ignored, so every room or floor element anywhere below the root is
                // handled. The root element itself is skipped, because Read moves past it before
                // the first check.
                using (XmlReader xml = XmlReader.Create(fName))
                {
                    xml.MoveToContent();

                    while (xml.Read())
                    {
                        switch (xml.NodeType)
                        {
                            case XmlNodeType.Element:
                                switch (xml.Name)
                                {
                                    case "room":
                                        HS_Room room = new HS_Room();
                                        // id and floorid are read with 0 as the given default, and
                                        // a missing caption leaves Name null because GetAttribute
                                        // returns null.
                                        room.ID = fpComponent.XmlReadInteger(xml, "id", 0);
                                        room.Name = xml.GetAttribute("caption");
                                        room.FloorID = fpComponent.XmlReadInteger(xml, "floorid", 0);
                                        RoomList.Add(room);

                                        // The room is in RoomList either way; if its floor appears
                                        // later in the document, it goes to UnassignedRoomList for
                                        // now.
                                        HS_Floor fl = FindFloor(FloorList, room.FloorID);
                                        if (fl != null)
                                            fl.Rooms.Add(room);
                                        else
                                            UnassignedRoomList.Add(room);
                                        break;
                                    case "floor":
                                        HS_Floor floor = new HS_Floor();
                                        floor.ID = fpComponent.XmlReadInteger(xml, "id", 0);
                                        floor.Name = xml.GetAttribute("caption");
                                        floor.FloorID = fpComponent.XmlReadInteger(xml, "floorid", 0);

                                        // A FloorID of 0 marks a top-level floor.
                                        if (floor.FloorID == 0)
                                            FloorList.Add(floor);
                                        else
                                        {
                                            HS_Floor superFloor = FindFloor(FloorList, floor.FloorID);
                                            if (superFloor != null && floor.FloorID == 0)
                                                superFloor.Floors.Add(floor);
                                            else
                                                UnassignedFloorList.Add(floor);
                                        }
                                        break;
                                    default:
                                        break;
                                }
                                break;
                        }
                    }
                    // Repeats passes until the list is empty or a pass attaches nothing. Because
                    // FindFloor searches sub-floors, a floor can attach under a parent that was
                    // placed in an earlier pass or earlier in the same pass. With [3 (parent 2), 2
                    // (parent 1)], pass one skips 3 and attaches 2 under 1, and pass two attaches
                    // 3 under 2.
                    while (UnassignedFloorList.Count > 0)
                    {
                        List<int> toDelete = new List<int>();

                        foreach (HS_Floor fl in UnassignedFloorList)
                        {
                            HS_Floor superFloor = FindFloor(FloorList, fl.FloorID);
                            if (superFloor != null)
                            {
                                superFloor.Floors.Add(fl);
                                toDelete.Add(fl.ID);
                            }
                        }
                        // When a pass makes no progress, the remaining floors can never be placed,
                        // so stopping here prevents an endless loop.
                        if (toDelete.Count == 0)
                            break;
                        // Iterating backward keeps the remaining indices valid while items are
                        // removed.
                        for (int i = UnassignedFloorList.Count - 1; i >= 0; i--)
                        {
                            HS_Floor toCompareFl = UnassignedFloorList[i];
                            foreach (var id in toDelete)
                            {
                                if (id == toCompareFl.ID)
                                    UnassignedFloorList.Remove(toCompareFl);
                            }
                        }

                    }
                    // Gives rooms whose floor came later in the file, or was attached in the loop
                    // above, a second chance. Rooms that still find no floor remain only in
                    // RoomList and UnassignedRoomList.
                    foreach (var room in UnassignedRoomList)
                    {
                        HS_Floor fl = FindFloor(FloorList, room.FloorID);
                        if (fl != null)
                        {
                            fl.Rooms.Add(room);
                        }
                    }
                }
            }
        }

        private void ReadRooms(XmlReader xml)
        {
            xml.MoveToContent();

            while (xml.Read())
            {
                switch (xml.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xml.Name)
                        {
                            case "room":
                                break;
                            case "floor":
                                break;
                            default:
                                break;
                        }
                        break;
                }
            }
        }

    }
}
