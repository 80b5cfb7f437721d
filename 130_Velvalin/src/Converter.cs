/*
 * Builds translation tables from internal IDs to external IDs by reading pipe-separated list files
 * from the project's transfer folder, then works out which user groups may see each external CO.
 * GetCOs is the entry point and fixes the order: the CO table is loaded first, because the
 * user-group mapping looks CO IDs up in it. User-group masks are then gathered from the building
 * tree, functions, terminals, plugins, menus and MyTouch buttons, and after that the archive,
 * message, camera archive, scene and sequence tables are loaded. User groups are bit masks: a CO
 * reached from several places gets the OR of their masks, while masks passed down the floor tree
 * are narrowed with AND. Results live in static properties that other code reads after GetCOs has
 * run, and IDs that cannot be translated are logged as warnings or fatal errors depending on the
 * program mode.
 */
using System;
using System.Collections.Generic;

using Velvalin.Datatypes;
using Velvalin.OutputFiles;

namespace Velvalin
{
    internal static class Converter
    {
        #region Fields
        /// <summary>
        /// All list paths start with a backslash because ReadFromFile appends them straight onto
        /// the project path with no separator of its own.
        /// </summary>
        private const String koList_filename = "\\transfer\\co.lst";
        private const String archList_filename = "\\transfer\\archive.lst";
        private const String msgList_filename = "\\transfer\\msg.lst";
        private const String camArchList_filename = "\\transfer\\ca.lst";
        private const String scene_filename = "\\transfer\\scene.lst";
        private const String sequence_filename = "\\transfer\\seq.lst";
        /// <summary>
        /// Written over a CO's mask rather than OR-ed into it, for the QC header COs and the
        /// terminal COs, which the code gives this full mask.
        /// </summary>
        private const long allUsergroups = 1152921504606846975L;
        #endregion

        #region Properties
        /// <summary>
        /// Keyed by external CO ID; the value is the OR of the user-group masks of all references
        /// found to that CO. Rebuilt from scratch on each mapping run.
        /// </summary>
        internal static Dictionary<long, long> COsToUsergroups { get; private set; }
        /// <summary>
        /// Keyed by the scene ID taken directly from template slots, without going through
        /// InternalToExternalScenes; sequences below are keyed the same way.
        /// </summary>
        internal static Dictionary<long, long> ScenesToUsergroups { get; private set; }
        internal static Dictionary<long, long> SequencesToUsergroups { get; private set; }

        /// <summary>
        /// Filled from the CO list, where each line holds the external ID first and the internal ID
        /// second; it must be loaded before any user-group mapping runs.
        /// </summary>
        internal static Dictionary<long, long> InternalToExternalCOs { get; private set; }
        internal static Dictionary<long, long> InternalToExternalArchives { get; private set; }
        /// <summary>
        /// Column number from the third field of each archive list line, keyed by the same internal
        /// archive ID as InternalToExternalArchives.
        /// </summary>
        internal static Dictionary<long, long> InternalArchivesToColumns { get; private set; }
        internal static Dictionary<long, long> InternalToExternalMessages { get; private set; }
        internal static Dictionary<long, long> InternalToExternalCamArchives { get; private set; }
        internal static Dictionary<long, long> InternalToExternalScenes { get; private set; }
        internal static Dictionary<long, long> InternalToExternalSequences { get; private set; }

        /// <summary>
        /// Keyed by the device's TimerID; collects masks both from function devices and from
        /// devices placed in rooms.
        /// </summary>
        internal static Dictionary<long, long> TimerToUsergroups { get; private set; }
        #endregion

        #region Public methods
        /// <summary>
        /// Runs the conversion in the order the data needs. Calling the mapping step alone would
        /// hit a null InternalToExternalCOs, because only this method assigns it before the
        /// mapping.
        /// </summary>
        public static void GetCOs()
        {
            InternalToExternalCOs = TranslateInternalToExternalCOs();
            MapCOsToUserGroups();
            // Only loads the archive, message, camera archive, scene and sequence tables; none of
            // them reads the user-group results computed just before.
            MapInternalToExternalCOs();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Collects masks in a fixed order: building tree, function devices, fixed system COs,
        /// plugins, menus, MyTouch buttons. The fixed COs are overwritten with allUsergroups after
        /// the tree and function devices have been merged, so masks gathered for them earlier are
        /// replaced, but the later loops can still OR further bits in.
        /// </summary>
        private static void MapCOsToUserGroups()
        {
            // New dictionaries on each call, so masks from an earlier run never carry over into
            // this one.
            COsToUsergroups = new Dictionary<long, long>();
            ScenesToUsergroups = new Dictionary<long, long>();
            SequencesToUsergroups = new Dictionary<long, long>();
            TimerToUsergroups = new Dictionary<long, long>();

            // Each root floor passes its own mask as the inherited mask, so its child floors and
            // rooms are narrowed against it.
            foreach (Floor floor in BuildingStructure.RootFloors)
            {
                MapCOsToUserGroups(floor, floor.UserGroups);
            }

            foreach (Function function in Functions.Instances)
            {
                foreach (FunctionDevice functionDevice in function.FunctionDevices)
                {
                    // A positive visible slot with no external ID is logged as source 1 and adds
                    // nothing; zero or negative means the device has no visibility CO and is
                    // skipped silently.
                    if (functionDevice.VisibleSlot > 0 && !InternalToExternalCOs.ContainsKey(functionDevice.VisibleSlot))
                    {
                        LogCOMappingError(1, Logger.ItemType.FunctionDevice, functionDevice.ID, functionDevice.VisibleSlot);
                    }
                    else if (functionDevice.VisibleSlot > 0)
                    {
                        long externalID = InternalToExternalCOs[functionDevice.VisibleSlot];

                        if (COsToUsergroups.ContainsKey(externalID))
                        {
                            // OR merge: a CO shown by devices with masks 0b0011 and 0b0100 ends up
                            // with 0b0111.
                            COsToUsergroups[externalID] = COsToUsergroups[externalID] | functionDevice.UserGroups;
                        }
                        else
                        {
                            COsToUsergroups[externalID] = functionDevice.UserGroups;
                        }
                    }
                    // Template slots of the linked device: CO slots (number or text) are
                    // translated and merged, while scene and sequence slots are merged under their
                    // untranslated ID.
                    if (functionDevice.Device != null)
                    {
                        // tpl usergroups
                        foreach (Slot slot in functionDevice.Device.TplToSlotIDs.Keys)
                        {
                            if (slot.Type == Slot.SlotType.CONum
                                || slot.Type == Slot.SlotType.COText
                                )
                            {
                                // Zero or negative slot IDs mean the slot is unassigned and are
                                // skipped without an error.
                                if (functionDevice.Device.TplToSlotIDs[slot] > 0)
                                {
                                    if (InternalToExternalCOs.ContainsKey(functionDevice.Device.TplToSlotIDs[slot]))
                                    {
                                        long externalID = InternalToExternalCOs[functionDevice.Device.TplToSlotIDs[slot]];
                                        if (COsToUsergroups.ContainsKey(externalID))
                                        {
                                            COsToUsergroups[externalID] = COsToUsergroups[externalID] | functionDevice.UserGroups;
                                        }
                                        else
                                        {
                                            COsToUsergroups[externalID] = functionDevice.UserGroups;
                                        }
                                    }
                                    else
                                    {
                                        // An untranslatable template CO is logged with source 1,
                                        // the same number as a failed visibility slot above.
                                        LogCOMappingError(1, Logger.ItemType.FunctionDevice, functionDevice.ID, functionDevice.Device.TplToSlotIDs[slot]);
                                    }
                                }
                            }

                            // map tpl scene usergroups
                            if (slot.Type == Slot.SlotType.Scene)
                            {
                                // Unlike the CO slots, there is no positive check and no
                                // translation before the merge.
                                if (ScenesToUsergroups.ContainsKey(functionDevice.Device.TplToSlotIDs[slot]))
                                {
                                    ScenesToUsergroups[functionDevice.Device.TplToSlotIDs[slot]] = ScenesToUsergroups[functionDevice.Device.TplToSlotIDs[slot]] | functionDevice.UserGroups;
                                }
                                else
                                {
                                    ScenesToUsergroups[functionDevice.Device.TplToSlotIDs[slot]] = functionDevice.UserGroups;
                                }
                            }

                            // map tpl sequence usergroups
                            if (slot.Type == Slot.SlotType.Sequence)
                            {
                                if (SequencesToUsergroups.ContainsKey(functionDevice.Device.TplToSlotIDs[slot]))
                                {
                                    SequencesToUsergroups[functionDevice.Device.TplToSlotIDs[slot]] = SequencesToUsergroups[functionDevice.Device.TplToSlotIDs[slot]] | functionDevice.UserGroups;
                                }
                                else
                                {
                                    SequencesToUsergroups[functionDevice.Device.TplToSlotIDs[slot]] = functionDevice.UserGroups;
                                }
                            }

                            // map tpl timer usergroups
                            if (functionDevice.Device.HasTimer)
                            {
                                // This sits inside the slot loop, so it runs once per slot and not
                                // at all for a device without template slots; repeating the OR
                                // with the same mask leaves the value unchanged.
                                if (TimerToUsergroups.ContainsKey(functionDevice.Device.TimerID))
                                {
                                    TimerToUsergroups[functionDevice.Device.TimerID] = TimerToUsergroups[functionDevice.Device.TimerID] | functionDevice.UserGroups;
                                }
                                else
                                {
                                    TimerToUsergroups[functionDevice.Device.TimerID] = functionDevice.UserGroups;
                                }
                            }
                        }
                    }
                }
            }
            // Each QC header CO is set only when present in the CO list; a missing one is skipped
            // without logging.
            if (InternalToExternalCOs.ContainsKey(General.QCHeader_co1))
            {
                long externalID = InternalToExternalCOs[General.QCHeader_co1];
                COsToUsergroups[externalID] = allUsergroups;
            }
            if (InternalToExternalCOs.ContainsKey(General.QCHeader_co2))
            {
                long externalID = InternalToExternalCOs[General.QCHeader_co2];
                COsToUsergroups[externalID] = allUsergroups;
            }
            // The temperature, design, user-change and LCID COs of each terminal get the full
            // mask; untranslatable ones are skipped silently and there is no positive check.
            foreach (Terminal terminal in Terminals.Instances)
            {
                if (InternalToExternalCOs.ContainsKey(terminal.CoTemperature))
                {
                    long externalID = InternalToExternalCOs[terminal.CoTemperature];
                    COsToUsergroups[externalID] = allUsergroups;
                }
                if (InternalToExternalCOs.ContainsKey(terminal.CoDesign))
                {
                    long externalID = InternalToExternalCOs[terminal.CoDesign];
                    COsToUsergroups[externalID] = allUsergroups;
                }
                if (InternalToExternalCOs.ContainsKey(terminal.CoUserChange))
                {
                    long externalID = InternalToExternalCOs[terminal.CoUserChange];
                    COsToUsergroups[externalID] = allUsergroups;
                }
                if (InternalToExternalCOs.ContainsKey(terminal.CoLCID))
                {
                    long externalID = InternalToExternalCOs[terminal.CoLCID];
                    COsToUsergroups[externalID] = allUsergroups;
                }
            }

            // map plugin COs and userrground
            foreach (PluginInstance pluginInstance in Plugins.Instances)
            {
                // Only the plugin's call CO is mapped, with the plugin's own mask; failures are
                // logged as source 2.
                if (pluginInstance.CoCallPlugIn > 0)
                {
                    if (InternalToExternalCOs.ContainsKey(pluginInstance.CoCallPlugIn))
                    {
                        long externalID = InternalToExternalCOs[pluginInstance.CoCallPlugIn];
                        if (COsToUsergroups.ContainsKey(externalID))
                        {
                            COsToUsergroups[externalID] = COsToUsergroups[externalID] | pluginInstance.UserGroups;
                        }
                        else
                        {
                            COsToUsergroups[externalID] = pluginInstance.UserGroups;
                        }
                    }
                    else
                    {
                        LogCOMappingError(2, Logger.ItemType.PluginInstance, pluginInstance.ID, pluginInstance.CoCallPlugIn);
                    }
                }
            }

            // map menu COS and usergroups
            foreach (Menu menu in Menus.Instances)
            {
                // Five menu COs are handled alike with the menu's mask and source 3, except for
                // COState further down.
                if (menu.CO > 0)
                {
                    if (InternalToExternalCOs.ContainsKey(menu.CO))
                    {
                        long externalID = InternalToExternalCOs[menu.CO];
                        if (COsToUsergroups.ContainsKey(externalID))
                        {
                            COsToUsergroups[externalID] = COsToUsergroups[externalID] | menu.UserGroups;
                        }
                        else
                        {
                            COsToUsergroups[externalID] = menu.UserGroups;
                        }
                    }
                    else
                    {
                        LogCOMappingError(3, Logger.ItemType.Menu, menu.ID, menu.CO);
                    }
                }

                if (menu.SecondCo > 0)
                {
                    if (InternalToExternalCOs.ContainsKey(menu.SecondCo))
                    {
                        long externalID = InternalToExternalCOs[menu.SecondCo];
                        if (COsToUsergroups.ContainsKey(externalID))
                        {
                            COsToUsergroups[externalID] = COsToUsergroups[externalID] | menu.UserGroups;
                        }
                        else
                        {
                            COsToUsergroups[externalID] = menu.UserGroups;
                        }
                    }
                    else
                    {
                        LogCOMappingError(3, Logger.ItemType.Menu, menu.ID, menu.SecondCo);
                    }
                }

                if (menu.SecondPinCo > 0)
                {
                    if (InternalToExternalCOs.ContainsKey(menu.SecondPinCo))
                    {
                        long externalID = InternalToExternalCOs[menu.SecondPinCo];
                        if (COsToUsergroups.ContainsKey(externalID))
                        {
                            COsToUsergroups[externalID] = COsToUsergroups[externalID] | menu.UserGroups;
                        }
                        else
                        {
                            COsToUsergroups[externalID] = menu.UserGroups;
                        }
                    }
                    else
                    {
                        LogCOMappingError(3, Logger.ItemType.Menu, menu.ID, menu.SecondPinCo);
                    }
                }

                if (menu.COState > 0)
                {
                    if (InternalToExternalCOs.ContainsKey(menu.COState))
                    {
                        long externalID = InternalToExternalCOs[menu.COState];
                        if (COsToUsergroups.ContainsKey(externalID))
                        {
                            COsToUsergroups[externalID] = COsToUsergroups[externalID] | menu.UserGroups;
                        }
                        else
                        {
                            COsToUsergroups[externalID] = menu.UserGroups;
                        }
                    }
                    else
                    {
                        // An untranslatable COState is reported only in Submit mode and always as
                        // fatal; the other menu COs go through LogCOMappingError, which also
                        // reports in Check and Validate mode as a warning.
                        if (Program.Mode == Mode.Submit)
                        {
                            Logger.LogError("(3) Konnte internes KO '" + menu.COState.ToString() + "' nicht in ein externes übersetzen"
                                , Logger.ErrorType.Fatal, "kfkotrans", Logger.ItemType.Menu, menu.ID);
                        }
                    }
                }

                if (menu.COStateColor > 0)
                {
                    if (InternalToExternalCOs.ContainsKey(menu.COStateColor))
                    {
                        long externalID = InternalToExternalCOs[menu.COStateColor];
                        if (COsToUsergroups.ContainsKey(externalID))
                        {
                            COsToUsergroups[externalID] = COsToUsergroups[externalID] | menu.UserGroups;
                        }
                        else
                        {
                            COsToUsergroups[externalID] = menu.UserGroups;
                        }
                    }
                    else
                    {
                        LogCOMappingError(3, Logger.ItemType.Menu, menu.ID, menu.COStateColor);
                    }
                }
            }

            // map MyTouch correct usergroups
            foreach (MyTouchButtons buttons in MyTouch.Instances)
            {
                foreach (MyTouchButton button in buttons.Buttons)
                {
                    // Each button CO gets the mask that Usergroups returns for the whole button
                    // set, not a per-button mask; failures are logged with the button's ID and
                    // source 4.
                    if (button.CO > 0)
                    {
                        if (InternalToExternalCOs.ContainsKey(button.CO))
                        {
                            long externalID = InternalToExternalCOs[button.CO];
                            if (COsToUsergroups.ContainsKey(externalID))
                            {
                                COsToUsergroups[externalID] = COsToUsergroups[externalID] | Usergroups.GetGroupsForMyTouch(buttons.ID);
                            }
                            else
                            {
                                COsToUsergroups[externalID] = Usergroups.GetGroupsForMyTouch(buttons.ID);
                            }
                        }
                        else
                        {
                            LogCOMappingError(4, Logger.ItemType.MyTouchButtons, button.ID, button.CO);
                        }
                    }
                }
            }

            // Dumps the final mask of each external CO to the info log.
            foreach(long id in COsToUsergroups.Keys)
            {
                Logger.LogInfo("KO id:" + id + " usergrp:" + COsToUsergroups[id]);
            }
        }

        /// <summary>
        /// Walks one floor depth-first. userGroup is the AND of this floor's mask and the masks of
        /// all its ancestors, so a parent with 0b1110 and a child with 0b0111 hand 0b0110 to the
        /// child's subtree. Child floors and rooms are narrowed in place, which changes their
        /// UserGroups for any later reader.
        /// </summary>
        public static void MapCOsToUserGroups(Floor floor, long userGroup)
        {
            foreach (Floor child in floor.ChildFloors)
            {
                // Recursion happens before the child's own mask is narrowed, so inside the call
                // floor.UserGroups is still the child's original value while userGroup is already
                // the intersection.
                MapCOsToUserGroups(child, userGroup & child.UserGroups);
                // Reduces to child.UserGroups & userGroup; the repeated term has no effect.
                child.UserGroups = child.UserGroups & userGroup & child.UserGroups;
            }
            foreach (Room room in floor.ChildRooms)
            {
                // Visibility COs take the room's mask as it stands before the narrowing at the end
                // of this loop, not intersected with the floor.
                foreach (long co in room.DevicesToVisibility.Values)
                {
                    if (co > 0 && InternalToExternalCOs.ContainsKey(co))
                    {
                        long externalID = InternalToExternalCOs[co];
                        if (COsToUsergroups.ContainsKey(externalID))
                        {
                            COsToUsergroups[externalID] = COsToUsergroups[externalID] | room.UserGroups;
                        }
                        else
                        {
                            COsToUsergroups[externalID] = room.UserGroups;
                        }
                    }
                    else if (co > 0)
                    {
                        LogCOMappingError(3, Logger.ItemType.Room, room.ID, co);
                    }
                }
                // Device masks are intersected with the room, floor and inherited masks, so a
                // device only reaches groups allowed at all levels: 0b1111 & 0b0110 & 0b0111 &
                // 0b0110 gives 0b0110.
                foreach (Device device in room.DevicesToUsergroup.Keys)
                {
                    // tpl usergroups
                    if (device.HasTimer)
                    {
                        if (TimerToUsergroups.ContainsKey(device.TimerID))
                        {
                            TimerToUsergroups[device.TimerID] = TimerToUsergroups[device.TimerID] | (room.DevicesToUsergroup[device] & room.UserGroups & floor.UserGroups & userGroup);
                        }
                        else
                        {
                            TimerToUsergroups[device.TimerID] = room.DevicesToUsergroup[device] & room.UserGroups & floor.UserGroups & userGroup;
                        }
                        // The activation CO is checked only for devices with a timer, and it takes
                        // the room mask alone, not the device intersection.
                        if (device.COActivate > 0)
                        {
                            if (InternalToExternalCOs.ContainsKey(device.COActivate))
                            {
                                long externalID = InternalToExternalCOs[device.COActivate];
                                if (COsToUsergroups.ContainsKey(externalID))
                                {
                                    COsToUsergroups[externalID] = COsToUsergroups[externalID] | room.UserGroups;
                                }
                                else
                                {
                                    COsToUsergroups[externalID] = room.UserGroups;
                                }
                            }
                            else
                            {
                                LogCOMappingError(3, Logger.ItemType.Device, device.ID, device.COActivate);
                            }

                        }
                    }
                    // Same slot handling as for function devices, but untranslatable CO slots are
                    // logged with source 5 and the mask is the four-way intersection.
                    foreach (Slot slot in device.TplToSlotIDs.Keys)
                    {
                        if (slot.Type == Slot.SlotType.CONum
                            || slot.Type == Slot.SlotType.COText
                            )
                        {
                            if (device.TplToSlotIDs[slot] > 0)
                            {
                                if (InternalToExternalCOs.ContainsKey(device.TplToSlotIDs[slot]))
                                {
                                    long externalID = InternalToExternalCOs[device.TplToSlotIDs[slot]];
                                    if (COsToUsergroups.ContainsKey(externalID))
                                    {
                                        COsToUsergroups[externalID] = COsToUsergroups[externalID] | (room.DevicesToUsergroup[device] & room.UserGroups & floor.UserGroups & userGroup);
                                    }
                                    else
                                    {
                                        COsToUsergroups[externalID] = room.DevicesToUsergroup[device] & room.UserGroups & floor.UserGroups & userGroup;
                                    }
                                }
                                else
                                {
                                    LogCOMappingError(5, Logger.ItemType.Device, device.ID, device.TplToSlotIDs[slot]);
                                }
                            }
                        }

                        // map tpl scene usergroups
                        if (slot.Type == Slot.SlotType.Scene)
                        {
                            if (ScenesToUsergroups.ContainsKey(device.TplToSlotIDs[slot]))
                            {
                                ScenesToUsergroups[device.TplToSlotIDs[slot]] = ScenesToUsergroups[device.TplToSlotIDs[slot]] | (room.DevicesToUsergroup[device] & room.UserGroups & floor.UserGroups & userGroup);
                            }
                            else
                            {
                                ScenesToUsergroups[device.TplToSlotIDs[slot]] = room.DevicesToUsergroup[device] & room.UserGroups & floor.UserGroups & userGroup;
                            }
                        }

                        // map tpl sequence usergroups
                        if (slot.Type == Slot.SlotType.Sequence)
                        {
                            if (SequencesToUsergroups.ContainsKey(device.TplToSlotIDs[slot]))
                            {
                                SequencesToUsergroups[device.TplToSlotIDs[slot]] = SequencesToUsergroups[device.TplToSlotIDs[slot]] | (room.DevicesToUsergroup[device] & room.UserGroups & floor.UserGroups & userGroup);
                            }
                            else
                            {
                                SequencesToUsergroups[device.TplToSlotIDs[slot]] = room.DevicesToUsergroup[device] & room.UserGroups & floor.UserGroups & userGroup;
                            }
                        }
                    }
                }
                // Narrowed only after all devices are processed, because the steps above read the
                // original room mask.
                room.UserGroups = room.UserGroups & floor.UserGroups & userGroup;
            }
        }

        /// <summary>
        /// Each table is loaded from its own file; none depends on the others.
        /// </summary>
        private static void MapInternalToExternalCOs()
        {
            TranslateInternalToExternalArchives();
            TranslateInternalToExternalMessages();
            TranslateInternalToExternalCamArchives();
            TranslateInternalToExternalScenes();
            TranslateInternalToExternalSequences();
        }

        /// <summary>
        /// Returns a new table instead of setting the property; GetCOs assigns it. Each line is
        /// split at '|' with field 0 as external and field 1 as internal ID, so '500|12' maps 12 to
        /// 500. Lines with one field are skipped, unparsable fields become 0 because TryParse sets
        /// its output to 0 on failure, and a repeated internal ID keeps the last line's value.
        /// </summary>
        private static Dictionary<long, long> TranslateInternalToExternalCOs()
        {
            var dic = new Dictionary<long, long>();
            foreach (var line in FileIO.ReadFromFile(koList_filename))
            {
                var splitted = line.Split('|');
                if (splitted.Length > 1)
                {
                    long internalID = 0, externalID = 0;

                    long.TryParse(splitted[1], out internalID);
                    long.TryParse(splitted[0], out externalID);
                    dic[internalID] = externalID;
                }
            }
            return dic;
        }

        /// <summary>
        /// Needs three fields: '700|9|3' maps internal archive 9 to external 700 and to column 3.
        /// Lines with only two fields are skipped and feed neither table.
        /// </summary>
        private static void TranslateInternalToExternalArchives()
        {
            var dic = new Dictionary<long, long>();
            // Reset before reading, so a missing archive list leaves both tables empty rather than
            // holding values from an earlier run.
            InternalArchivesToColumns = new Dictionary<long, long>();
            foreach (var line in FileIO.ReadFromFile(archList_filename))
            {
                var splitted = line.Split('|');
                if (splitted.Length > 2)
                {
                    long internalID = 0, externalID = 0, columnID = 0;

                    long.TryParse(splitted[1], out internalID);
                    long.TryParse(splitted[0], out externalID);
                    long.TryParse(splitted[2], out columnID);
                    dic[internalID] = externalID;
                    InternalArchivesToColumns[internalID] = columnID;
                }
            }
            InternalToExternalArchives = dic;
        }

        /// <summary>
        /// Same external-then-internal layout and parsing rules as the CO list; a missing file
        /// gives an empty table.
        /// </summary>
        private static void TranslateInternalToExternalMessages()
        {
            var dic = new Dictionary<long, long>();
            foreach (var line in FileIO.ReadFromFile(msgList_filename))
            {
                var splitted = line.Split('|');
                if (splitted.Length > 1)
                {
                    long internalID = 0, externalID = 0;

                    long.TryParse(splitted[1], out internalID);
                    long.TryParse(splitted[0], out externalID);
                    dic[internalID] = externalID;
                }
            }
            InternalToExternalMessages = dic;
        }

        /// <summary>
        /// Same layout and rules as the message list, stored for camera archives.
        /// </summary>
        private static void TranslateInternalToExternalCamArchives()
        {
            var dic = new Dictionary<long, long>();
            foreach (var line in FileIO.ReadFromFile(camArchList_filename))
            {
                var splitted = line.Split('|');
                if (splitted.Length > 1)
                {
                    long internalID = 0, externalID = 0;

                    long.TryParse(splitted[1], out internalID);
                    long.TryParse(splitted[0], out externalID);
                    dic[internalID] = externalID;
                }
            }
            InternalToExternalCamArchives = dic;
        }

        /// <summary>
        /// Same layout and rules; the result translates the scene IDs used as keys in
        /// ScenesToUsergroups.
        /// </summary>
        private static void TranslateInternalToExternalScenes()
        {
            var dic = new Dictionary<long, long>();
            foreach (var line in FileIO.ReadFromFile(scene_filename))
            {
                var splitted = line.Split('|');
                if (splitted.Length > 1)
                {
                    long internalID = 0, externalID = 0;

                    long.TryParse(splitted[1], out internalID);
                    long.TryParse(splitted[0], out externalID);
                    dic[internalID] = externalID;
                }
            }
            InternalToExternalScenes = dic;
        }

        /// <summary>
        /// Same layout and rules; the result translates the sequence IDs used as keys in
        /// SequencesToUsergroups.
        /// </summary>
        private static void TranslateInternalToExternalSequences()
        {
            var dic = new Dictionary<long, long>();
            foreach (var line in FileIO.ReadFromFile(sequence_filename))
            {
                var splitted = line.Split('|');
                if (splitted.Length > 1)
                {
                    long internalID = 0, externalID = 0;

                    long.TryParse(splitted[1], out internalID);
                    long.TryParse(splitted[0], out externalID);
                    dic[internalID] = externalID;
                }
            }
            InternalToExternalSequences = dic;
        }

        /// <summary>
        /// Overload for numeric item IDs; it converts the ID to text and forwards. The number no
        /// tells which source failed: 1 function device, 3 menu, room or device activation, 2
        /// plugin, 4 MyTouch button, 5 device template slot.
        /// </summary>
        internal static void LogCOMappingError(int no, Logger.ItemType itemType, long id, long tag)
        {
            LogCOMappingError(no, itemType, id.ToString(), tag);
        }
        private static void LogCOMappingError(int no, Logger.ItemType itemType, string id, long tag)
        {
            Logger.ErrorType errorType = Logger.ErrorType.Fatal;
            String error = "kfkotrans";
            // Check and Validate only warn under code kwkotrans; any other mode makes the failure
            // fatal under kfkotrans.
            if (Program.Mode == Mode.Check || Program.Mode == Mode.Validate)
            {
                errorType = Logger.ErrorType.Warning;
                error = "kwkotrans";
            }

            Logger.LogError(String.Format("({0}) Konnte internes KO '{1}' nicht in ein externes übersetzen.", no, tag)
                , errorType, error, itemType, id);
        }

        /// <summary>
        /// Reports a missing archive column: no is the column, archiveID the archive, and the
        /// logged item is the plugin given by pluginID.
        /// </summary>
        internal static void LogArchiveMappingError(Int64 no, Int64 archiveID, Int64 pluginID)
        {
            Logger.ErrorType errorType = Logger.ErrorType.Fatal;
            String error = "kfarcnf";
            if (Program.Mode == Mode.Check || Program.Mode == Mode.Validate)
            {
                errorType = Logger.ErrorType.Warning;
                error = "kwkotrans";
            }

            Logger.LogError("Konnte Archivspalte " + no + " von Archiv " + archiveID + " nicht finden.", errorType, error, Logger.ItemType.Archive, pluginID);
        }

        /// <summary>
        /// Only the severity depends on the mode; the code kfcanf2 is used for both the warning and
        /// the fatal report.
        /// </summary>
        internal static void LogCameraArchiveMappingError(Int64 coID, Int64 pluginID)
        {
            Logger.ErrorType errorType = Logger.ErrorType.Fatal;

            if (Program.Mode == Mode.Check || Program.Mode == Mode.Validate)
            {
                errorType = Logger.ErrorType.Warning;
            }

            Logger.LogError("Konnte Kameraarchiv " + coID + " nicht finden.", errorType, "kfcanf2", Logger.ItemType.MsgArchive, pluginID);
        }
        #endregion
    }
}
