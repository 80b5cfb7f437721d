/*
 * Builds a REST-style description of one user group's project from the building structure and
 * function instances, and copies a client app archive into a script folder. ReadProject is the
 * entry point, and the order of its calls matters. Reading floors and trades fills the private
 * device and caption lists, UpdateFunctionList turns those devices into GdsFunction entries and
 * records data points in the caller's dictionary, and the clean-up steps drop location and trade
 * references to functions that were never added. Group membership is a bit test on a user-group
 * mask throughout, and because no list is cleared, a second ReadProject call on one instance
 * appends to the first call's results.
 */
using System.Collections.Generic;
using Selsatia.Common.GDS_RestApi;
using GdsBase = Selsatia.Common.GDS_RestApi.GdsBase;
using ConstrainType = de.cyteza.config_lib.ConstrainType;
using Velvalin.Datatypes;
using System;
using System.Linq;
using Newtonsoft.Json;
using System.IO;
using Newtonsoft.Json.Linq;
using System.IO.Compression;
using System.ComponentModel;

namespace Velvalin.OutputFiles
{
    /// <summary>
    /// Serialized through data contract attributes; the three public lists appear under the names
    /// functions, locations and trades.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class RestApi : GdsBase
    {
        [System.Runtime.Serialization.DataMemberAttribute(Name = "functions")]
        public System.Collections.Generic.List<GdsFunction> FunctionList { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Name = "locations")]
        public System.Collections.Generic.List<GdsLocation> LocationList { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(Name = "trades")]
        public System.Collections.Generic.List<GdsTrade> TradeList { get; set; }
        /// <summary>
        /// Devices gathered while reading rooms and trades; the same device can be added more than
        /// once, since both readers add to this list.
        /// </summary>
        private System.Collections.Generic.List<Device> deviceList;
        /// <summary>
        /// Uid and caption pairs used by GetDisplayName; one uid may have several captions.
        /// </summary>
        private System.Collections.Generic.List<FunctionDescription> descritionList;
        public RestApi()
        {
            FunctionList = new System.Collections.Generic.List<GdsFunction>();
            LocationList = new System.Collections.Generic.List<GdsLocation>();
            TradeList = new System.Collections.Generic.List<GdsTrade>();
            deviceList = new System.Collections.Generic.List<Device>();
            descritionList = new System.Collections.Generic.List<FunctionDescription>();
        }

        /// <summary>
        /// User group n maps to bit n-1 of groupinfo. Example: group ID 3 gives mask 4, so
        /// groupinfo 5 (binary 101) is a member and groupinfo 2 is not.
        /// </summary>
        private bool BelongsToGroup(Usergroup group, long groupinfo)
        {
            long mask = 1;
            var usrgrp = (int)group.ID;
            mask = mask << usrgrp - 1;
            return ((groupinfo & mask) > 0);
        }

        /// <summary>
        /// Keeps the first data point stored under a uid and ignores later ones; the result is
        /// always true.
        /// </summary>
        private bool AppendToDataPointList(Dictionary<string, GdsToHSDataPoint> dpList, ConvertDataPoint dp)
        {
            if (!dpList.ContainsKey(dp.Uid))
            {
                dpList.Add(dp.Uid, dp.DataPoint);
            }
            return true;
        }

        public void ReadFunctions(Usergroup group)
        {
            var listOfDevices = new Dictionary<FunctionDevice, Device>();
            //  First get a list of functions. This way we know all the devices to search for
            foreach (var f in Functions.Instances)
            {
                foreach(var fd in f.FunctionDevices)
                {
                    if (fd.Device != null)
                    {
                        listOfDevices[fd] = fd.Device;
                    }
                }
            }
            foreach (var d in deviceList)
            {

            }
        }

        /// <summary>
        /// Creates one trade per function instance, named by its caption, even when no device
        /// qualifies; CleanUpTrades later removes trades left without functions.
        /// </summary>
        private void ReadTrades(Usergroup group)
        {
            foreach (var f in Functions.Instances)
            {
                GdsTrade trades = new GdsTrade();
                trades.DisplayName = f.Caption;
                // Keys not listed here get the placeholder type "-".
                switch (f.Key)
                {
                    case "light":
                        trades.TradeType = "Lighting";
                        break;
                    case "shutter_jalousie":
                        trades.TradeType = "Covering";
                        break;
                    case "change_toggle":
                        trades.TradeType = "Switching";
                        break;
                    case "firing":
                        trades.TradeType = "HVAC";
                        break;
                    case "door":
                        trades.TradeType = "Switching";
                        break;
                    case "window":
                        trades.TradeType = "Switching";
                        break;
                    default:
                        trades.TradeType = "-";
                        break;
                }

                foreach (var fd in f.FunctionDevices)
                {
                    // A device counts only if it is set, belongs to the user group, and its
                    // template has at least one channel; UpdateFunctionList builds functions only
                    // from devices collected here and in ReadFloor.
                    if (fd.Device != null && BelongsToGroup(group, fd.UserGroups) && fd.Device.Tpl.Channels.Count > 0)
                    {
                        deviceList.Add(fd.Device);
                        // Trade references and captions use the "f" prefix followed by an id, the
                        // same form UpdateFunctionList gives function uids, so the clean-up steps
                        // can compare them directly.
                        trades.FunctionIDs.Add("f" + fd.DeviceID.ToString());
                        var lladrFuncName = "f" + fd.Device.ID.ToString();
                        var funcName = fd.Caption;
                        descritionList.Add(new FunctionDescription { Uid = lladrFuncName, Caption = funcName });
                    }
                }
                TradeList.Add(trades);
            }
        }

        /// <summary>
        /// Joins the distinct captions recorded for uid with "; " in first-seen order. Example:
        /// captions Lamp, Lamp, Desk give "Lamp; Desk"; no match gives an empty string.
        /// </summary>
        private string GetDisplayName(string uid, string deviceName)
        {
            var foundDisplayNames = new List<string>();
            foreach (var desc in descritionList)
            {
                if (desc.Uid == uid)
                {
                    if (!foundDisplayNames.Contains(desc.Caption))
                    {
                        foundDisplayNames.Add(desc.Caption);
                    }
                }
            }
            return string.Join("; ", foundDisplayNames);
        }

        /// <summary>
        /// Builds at most one GdsFunction per device uid and returns one more than the largest
        /// Reader.MID plus matched slot id. Example: Reader.MID 1000 and a highest matched slot id
        /// of 25 return 1026; with no matched slots the result is Reader.MID + 1.
        /// </summary>
        private long UpdateFunctionList(Dictionary<string, GdsToHSDataPoint> dpList)
        {
            long slotRefIdMax = Reader.MID;
            foreach (var f in deviceList)
            {
                long minID = 0;
                // Every channel builds a function with the same uid, so only the first channel
                // that passes its checks is added; BelongsToFunctionList drops later channels and
                // repeated devices.
                foreach (var c in f.Tpl.Channels)
                {
                    bool has_connections = true;
                    GdsFunction function = new GdsFunction();
                    function.Uid = "f" + f.ID.ToString(); // Must be unique
                    function.DisplayName = GetDisplayName(function.Uid, f.Caption);
                    function.FunctionType = c.FunctionType;
                    function.ChannelType = c.ChannelType;
                    // Each connection resets the flag to true only when the connection is
                    // optional. A required connection with no matching slot leaves the flag false
                    // and ends the loop, so the channel is not added.
                    foreach (var cl in c.connections)
                    {
                        has_connections = !cl.Required;
                        foreach (var slot in f.TplToSlotIDs.Keys)
                        {
                            if (slot.ID == cl.SlotName)
                            {
                                f.TplToSlotIDs.TryGetValue(slot, out minID);
                                long curMaxID = Reader.MID + minID;
                                if (slotRefIdMax < curMaxID)
                                {
                                    slotRefIdMax = curMaxID;
                                }
                                GdsDataPointDefinition dataPoint = new GdsDataPointDefinition();
                                dataPoint.Name = cl.DpName;
                                dataPoint.Id = minID;
                                dataPoint.CanWrite = true;
                                dataPoint.CanRead = true;
                                dataPoint.CanEvent = dataPoint.CanWrite;
                                has_connections = true;
                                function.DataPoints.Add(dataPoint);
                                // The dictionary is keyed by the converted uid, so a data point
                                // reached from another device or channel is stored only once.
                                AppendToDataPointList(dpList, ConvertDataPoint.Create(minID, minID));
                                break;
                            }
                        }
                        if (!has_connections)
                        {
                            break;
                        }
                    }
                    // Each template parameter whose ID equals ParameterName is copied under
                    // ParameterKey. Numeric values are shifted by Offset, so "5" with Offset 1
                    // becomes "6"; non-numeric text is copied unchanged.
                    foreach (var par in c.parameters)
                    {
                        foreach (var jk in f.Tpl2Params.Keys)
                        {
                            if (jk.ID == par.ParameterName)
                            {
                                GdsParameter p = new GdsParameter();
                                p.Key = par.ParameterKey;
                                int value = 0;
                                if (int.TryParse(f.Tpl2Params[jk], out value))
                                {
                                    p.Value = (value + par.Offset).ToString();
                                } else
                                {
                                    p.Value = f.Tpl2Params[jk];
                                }
                                function.Parameters.Add(p);
                            }
                        }
                        if (f.Tpl2Params.ContainsValue(par.ParameterName))
                        {
                            GdsParameter xp = new GdsParameter();
                        }
                    }
                    // Slot constraints can only reject the channel: an Assigned constraint needs a
                    // nonzero id for its slot, and an unassigned one needs the slot to be absent
                    // or 0. Parameter constraints and other types are ignored.
                    foreach (var con in c.constrains)
                    {
                        // Reset for each constraint so an id from the previous constraint is not
                        // reused when this constraint's slot is not found.
                        minID = 0;
                        switch (con.Type)
                        {
                            case ConstrainType.Slot:
                                foreach (var slot in f.TplToSlotIDs.Keys)
                                {
                                    if (slot.ID == con.Name)
                                    {
                                        if (!f.TplToSlotIDs.TryGetValue(slot, out minID))
                                        {
                                            minID = 0;
                                        }
                                    }
                                }
                                if ((minID == 0 && con.Assigned) || (minID > 0 && !con.Assigned))
                                {
                                    has_connections = false;
                                }
                                break;
                            default:
                            case ConstrainType.Parameter:
                                break;
                        }
                    }
                    // Functions that fail a connection or constraint check, and repeats of an
                    // existing uid, are left out here; the clean-up methods then remove references
                    // to them.
                    if (has_connections && !BelongsToFunctionList(function.Uid))
                    {
                        FunctionList.Add(function);
                    }
                }
            }
            return slotRefIdMax + 1;
        }
        private bool BelongsToFunctionList(string uid)
        {
            foreach (var fun in FunctionList)
            {
                if (fun.Uid == uid)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Walks indices downwards so RemoveAt does not shift entries that have not been checked
        /// yet, then recurses into nested locations; a location left empty stays in place.
        /// </summary>
        private void CleanUpLocation(GdsLocation location)
        {
            for (int j = location.FunctionIDs.Count - 1; j >= 0; j--)
            {
                if (!BelongsToFunctionList(location.FunctionIDs[j]))
                {
                    location.FunctionIDs.RemoveAt(j);
                }
            }
            foreach (var l in location.Locations)
            {
                CleanUpLocation(l);
            }
        }
        private void CleanUpLocations()
        {
            foreach (var location in LocationList)
            {
                CleanUpLocation(location);
            }
        }

        /// <summary>
        /// Both levels iterate downwards for the same reason; a trade is removed once none of its
        /// function ids names an added function.
        /// </summary>
        private void CleanUpTrades()
        {
            for (int i = TradeList.Count - 1; i >= 0; i--)
            {
                for (int j = TradeList[i].FunctionIDs.Count - 1; j >= 0; j--)
                {
                    if (!BelongsToFunctionList(TradeList[i].FunctionIDs[j]))
                    {
                        TradeList[i].FunctionIDs.RemoveAt(j);
                    }
                }
                if (TradeList[i].FunctionIDs.Count == 0)
                {
                    TradeList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Fills the given location from the floor and recursively adds child floors in the group.
        /// A room is added only when it holds at least one qualifying device, while floors are kept
        /// even when empty.
        /// </summary>
        private void ReadFloor(Floor floor, Usergroup group, GdsLocation location)
        {
            location.Id = floor.ID;
            location.DisplayName = floor.Text;
            location.LocationType = "Floor";
            // Recursive
            foreach (var floor2 in floor.ChildFloors)
            {
                if (BelongsToGroup(group, floor2.UserGroups))
                {
                    GdsLocation newlocation = new GdsLocation();
                    ReadFloor(floor2, group, newlocation);
                    location.Locations.Add(newlocation);
                }
            }

            // Rooms
            foreach (var room in floor.ChildRooms)
            {
                if (BelongsToGroup(group, room.UserGroups))
                {
                    bool has_connections = false;
                    GdsLocation newlocation = new GdsLocation();
                    newlocation.SetIDWithPrefix("r", room.ID);
                    newlocation.DisplayName = room.Text;
                    newlocation.LocationType = "Room";
                    foreach (var device in room.DevicesToUsergroup.Keys)
                    {
                        // Same device test as in ReadTrades, but using the room's own group mask
                        // for this device.
                        if (BelongsToGroup(group, room.DevicesToUsergroup[device]) && device.Tpl.Channels.Count > 0)
                        {
                            this.deviceList.Add(device);
                            var funcId = "f" + device.ID.ToString();
                            // Every qualifying device's ID must be a key of DeviceIDsToCaption;
                            // otherwise the indexer throws KeyNotFoundException.
                            var funcName = room.DeviceIDsToCaption[device.ID];
                            this.descritionList.Add(new FunctionDescription { Uid = funcId, Caption = funcName });
                            newlocation.FunctionIDs.Add(funcId);
                            has_connections = true;
                        }
                    }
                    if (has_connections)
                    {
                        location.Locations.Add(newlocation);
                    }
                }
            }
        }
        /// <summary>
        /// Starts the recursion at each root floor whose mask includes the group.
        /// </summary>
        private void ReadBuildingStructure(Usergroup group)
        {
            foreach (var floor in BuildingStructure.RootFloors)
            {
                if (BelongsToGroup(group, floor.UserGroups))
                {
                    GdsLocation newlocation = new GdsLocation();
                    ReadFloor(floor, group, newlocation);
                    LocationList.Add(newlocation);
                }
            }
        }

        /// <summary>
        /// dpList is the caller's dictionary; it receives entries only inside UpdateFunctionList,
        /// and entries already present are kept.
        /// </summary>
        public void ReadProject(Usergroup group, Dictionary<string, GdsToHSDataPoint> dpList)
        {
            this.ReadBuildingStructure(group);
            this.ReadTrades(group);
            long refMaxId = this.UpdateFunctionList(dpList);
            CleanUpLocations();
            CleanUpTrades();

            // Random.Next returns a non-negative int, so Id is refMaxId plus a random offset and
            // never below refMaxId.
            Random rnd = new Random();
            Id = refMaxId + rnd.Next();
        }
    }
    // Copy the client app archive to the node script folder
    static class Scripts
    {
        /// <summary>
        /// Does nothing when the source folder or the archive is missing. Otherwise it creates the
        /// destination folder if needed and overwrites any earlier copy of the archive.
        /// </summary>
        public static void CopyScripts()
        {
            if (Directory.Exists(Program.HsClientAppFolder))
            {
                string nodeScriptprojectpath = Path.Combine(Program.NodeScriptFolder, "hs-client-app");
                if (!Directory.Exists(Program.NodeScriptFolder))
                {
                    Directory.CreateDirectory(Program.NodeScriptFolder);
                }
                string filename = Path.Combine(Program.HsClientAppFolder, "hs-client-app.zip");
                string destFilename = Path.Combine(Program.NodeScriptFolder, "hs-client-app.zip");
                if (File.Exists(filename))
                {
                    File.Copy(filename, destFilename, true);
                }
            }
        }
    }
}
