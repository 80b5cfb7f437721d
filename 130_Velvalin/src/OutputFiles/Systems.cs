/*
 * Writes the system, client and public index files that map objects (communication objects,
 * archives, messages, camera archives, scenes, sequences, timers, plugin files) to user-group
 * values, plus the user lists. Write produces the per-object files from the mappings held by
 * Converter, Plugins, Users and Devices. As a side effect, the user list writers append their
 * relative paths to Files. Register writes index_fix.txt from Files and from PublicFiles, which
 * Public.Process fills. It must therefore run after Write and after the public scan, or those
 * entries are missing. Most system files are plain text lines joined with "|".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Velvalin.Datatypes;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using User = Velvalin.Datatypes.User;
using Newtonsoft.Json.Serialization;

namespace Velvalin.OutputFiles
{
    internal static class Systems
    {
        /// <summary>
        /// Path fragments start and end with a backslash so they can be appended directly to
        /// Program.OutputPath or to a file name.
        /// </summary>
        internal const string SystemDir = "\\hsupload\\quad\\system\\";
        internal const string ClientDir = "\\hsupload\\quad\\client\\";
        internal const string PublicDir = "\\hsupload\\quad\\public\\";
        //System
        const string user_ko_file = ("\\hsupload\\" + "quad\\system\\user_ko.txt");
        const string user_arch_file = (Systems.SystemDir + "user_arch.txt");
        const string user_msg_file = (Systems.SystemDir + "user_msg.txt");
        const string user_camarch_file = (Systems.SystemDir + "user_camarch.txt");
        const string user_scene_file = (Systems.SystemDir + "user_szene.txt");
        const string user_sequence_file = (Systems.SystemDir + "user_sequenz.txt");
        const string trans_ko_file = (Systems.SystemDir + "trans_ko.txt");
        const string trans_arch_file = (Systems.SystemDir + "trans_arch.txt");
        const string trans_msg_file = (Systems.SystemDir + "trans_msg.txt");
        const string trans_camarch_file = (Systems.SystemDir + "trans_camarch.txt");
        const string trans_scene_file = (Systems.SystemDir + "trans_szene.txt");
        const string trans_sequence_file = (Systems.SystemDir + "trans_sequenz.txt");
        const string user_stamm_file = (Systems.SystemDir + "user_stamm.txt");
        const string index_var_file = (Systems.SystemDir + "index_var.txt");
        const string index_fix_file = (Systems.SystemDir + "index_fix.txt");
        const string user_uhr_file = (Systems.SystemDir + "user_uhr.txt");
        //Client
        const string user_list = (Systems.ClientDir + "users.xml");
        const string userJsonFile = (Systems.ClientDir + "users.json");
        //Public
        const string terminal_list = (Systems.PublicDir + "terminals.xml");

        /// <summary>
        /// Initialises both lists once, so Files and PublicFiles are never null. They are only
        /// appended to and are not cleared anywhere in this class.
        /// </summary>
        static Systems()
        {
            Files = new List<string>();
            PublicFiles = new List<string>();
        }

        /// <summary>
        /// Relative paths, starting with "\hsupload\", of client files written by this class.
        /// write_index_fix lists them with the combined user-group bits.
        /// </summary>
        internal static List<string> Files
        {
            get;
            private set;
        }
        /// <summary>
        /// Relative paths, starting with "quad\public\", added by Public.Process. write_index_fix
        /// lists them with -1.
        /// </summary>
        internal static List<string> PublicFiles
        {
            get;
            private set;
        }

        /// <summary>
        /// Each trans_ and user_ pair reads the same dictionary. The two user list writers come
        /// last and add their paths to Files, which Register needs afterwards.
        /// </summary>
        public static void Write()
        {
            write_user_ko(Converter.COsToUsergroups);
            write_trans_ko(Converter.COsToUsergroups);

            write_trans_arch(Plugins.ArchivesToUserGroups);
            write_user_arch(Plugins.ArchivesToUserGroups);

            write_trans_msg(Plugins.MessagesToUserGroups);
            write_user_msg(Plugins.MessagesToUserGroups);

            write_trans_camarch(Plugins.CameraArchivesToUserGroups);
            write_user_camarch(Plugins.CameraArchivesToUserGroups);

            write_trans_scene(Converter.ScenesToUsergroups);
            write_user_scenes(Converter.ScenesToUsergroups);

            write_trans_sequence(Converter.SequencesToUsergroups);
            write_user_sequences(Converter.SequencesToUsergroups);

            write_user_stamm(Users.Instances);
            write_index_var(Users.Instances);
            write_user_uhr();

            writeUserList(Users.Instances);
            writeUserListJson(Users.Instances);
        }

        /// <summary>
        /// Kept apart from Write because index_fix.txt has to see every entry added to Files and
        /// PublicFiles beforehand.
        /// </summary>
        public static void Register()
        {
            write_index_fix(Users.Instances);
        }

        #region System
        /// <summary>
        /// Writes one line per internal communication object as externalId|groups|groups. Then it
        /// adds a line for every generated logic slot of each device, with the same fixed constant
        /// in both group columns.
        /// </summary>
        private static void write_user_ko(Dictionary<long, long> kosToUsergroups)
        {
            var result = new List<string>();

            foreach (long key in kosToUsergroups.Keys)
            {
                long extkey = 0;

                // Reverse lookup in a map from external to internal ids. The last matching entry
                // wins, and if none matches, extkey stays 0 and 0 is written.
                foreach (var tp in Converter.InternalToExternalCOs)
                {
                    if (tp.Value == key)
                    {
                        extkey = tp.Key;
                    }
                }

                result.Add(string.Join("|",
                    extkey.ToString(),
                    kosToUsergroups[key].ToString(),
                    kosToUsergroups[key].ToString()));
            }

            foreach (Device d in Devices.Instances)
            {
                if (d.HSLogic != null)
                {
                    foreach (GeneratedSlot slot in d.HSLogic.slotList)
                    {
                        result.Add(string.Join("|", slot.id.ToString(), "1152921504606846975", "1152921504606846975"));
                    }
                }
            }

            FileIO.WriteToFile(result, user_ko_file);
        }

        /// <summary>
        /// Writes key|groups|groups for every archive key exactly as stored, so unlike trans_arch
        /// the keys are not divided by 100.
        /// </summary>
        private static void write_user_arch(Dictionary<long, long> archivesToUsergroups)
        {
            var result = new List<string>();

            foreach (long key in archivesToUsergroups.Keys)
            {
                result.Add(string.Join("|",
                    key.ToString(),
                    archivesToUsergroups[key].ToString(),
                    archivesToUsergroups[key].ToString()));
            }

            FileIO.WriteToFile(result, user_arch_file);
        }

        /// <summary>
        /// Same key|groups|groups format as write_user_arch, applied to message archives.
        /// </summary>
        private static void write_user_msg(Dictionary<long, long> archivesToUsergroups)
        {
            var result = new List<string>();

            foreach (long key in archivesToUsergroups.Keys)
            {
                result.Add(string.Join("|",
                    key.ToString(),
                    archivesToUsergroups[key].ToString(),
                    archivesToUsergroups[key].ToString()));
            }

            FileIO.WriteToFile(result, user_msg_file);
        }

        /// <summary>
        /// Same key|groups|groups format, applied to camera archives.
        /// </summary>
        private static void write_user_camarch(Dictionary<long, long> archivesToUsergroups)
        {
            var result = new List<string>();
            foreach (long key in archivesToUsergroups.Keys)
            {
                result.Add(string.Join("|",
                    key.ToString(),
                    archivesToUsergroups[key].ToString(),
                    archivesToUsergroups[key].ToString()));
            }

            FileIO.WriteToFile(result, user_camarch_file);
        }

        /// <summary>
        /// Same key|groups|groups format, applied to scenes.
        /// </summary>
        private static void write_user_scenes(Dictionary<long, long> archivesToUsergroups)
        {
            var result = new List<string>();
            foreach (long key in archivesToUsergroups.Keys)
            {
                result.Add(string.Join("|",
                    key.ToString(),
                    archivesToUsergroups[key].ToString(),
                    archivesToUsergroups[key].ToString()));
            }

            FileIO.WriteToFile(result, user_scene_file);
        }


        /// <summary>
        /// Same key|groups|groups format, applied to sequences.
        /// </summary>
        private static void write_user_sequences(Dictionary<long, long> archivesToUsergroups)
        {
            var result = new List<string>();
            foreach (long key in archivesToUsergroups.Keys)
            {
                result.Add(string.Join("|",
                    key.ToString(),
                    archivesToUsergroups[key].ToString(),
                    archivesToUsergroups[key].ToString()));
            }

            FileIO.WriteToFile(result, user_sequence_file);
        }

        /// <summary>
        /// Writes externalId|internalId for each communication object, using the same reverse
        /// lookup as write_user_ko, where an unmatched key gives 0.
        /// </summary>
        private static void write_trans_ko(Dictionary<long, long> kosToUsergroups)
        {
            var result = new List<string>();
            foreach (long key in kosToUsergroups.Keys)
            {
                long extkey = 0;
                foreach (var tp in Converter.InternalToExternalCOs)
                {
                    if (tp.Value == key)
                    {
                        extkey = tp.Key;
                    }
                }

                result.Add(string.Join("|",
                    extkey.ToString(),
                    key.ToString()));
            }

            foreach (Device d in Devices.Instances)
            {
                if (d.HSLogic != null)
                {
                    foreach (GeneratedSlot slot in d.HSLogic.slotList)
                    {
                        // Generated slots map to themselves, so their id appears in both columns.
                        result.Add(string.Join("|", slot.id.ToString(), slot.id.ToString()));
                    }
                }
            }

            FileIO.WriteToFile(result, trans_ko_file);
        }

        /// <summary>
        /// Archive keys are grouped by dividing by 100, and each resulting archive id is written
        /// once as id|externalId.
        /// </summary>
        private static void write_trans_arch(Dictionary<long, long> archivesToUsergroups)
        {
            var result = new List<string>();
            List<long> archivesFound = new List<long>();

            foreach (long keyLong in archivesToUsergroups.Keys)
            {
                // Integer division, so 1234 and 1299 both give 12. The Contains check keeps 12
                // from being listed twice.
                long key = keyLong / 100;

                if (!archivesFound.Contains(key))
                {
                    archivesFound.Add(key);
                }
            }

            foreach (long key in archivesFound)
            {
                if (Converter.InternalToExternalArchives.ContainsKey(key))
                {
                    result.Add(string.Join("|", key.ToString(), Converter.InternalToExternalArchives[key].ToString()));
                }
                else
                {
                    // Ids missing from InternalToExternalArchives are logged as fatal and left out
                    // of the file, while the loop continues.
                    Logger.LogError("Konnte Archiv " + key.ToString() + " nicht finden.", Logger.ErrorType.Fatal, "kfarcnf2", Logger.ItemType.Archive, key);
                }
            }

            FileIO.WriteToFile(result, trans_arch_file);
        }

        /// <summary>
        /// Writes key|externalId for each message archive key that has an external mapping.
        /// Unmapped keys are logged and skipped.
        /// </summary>
        private static void write_trans_msg(Dictionary<long, long> messagesToUsergroups)
        {
            var result = new List<string>();

            foreach (long key in messagesToUsergroups.Keys)
            {
                if (Converter.InternalToExternalMessages.ContainsKey(key))
                {
                    result.Add(string.Join("|", key.ToString(), Converter.InternalToExternalMessages[key].ToString()));
                }
                else
                {
                    Logger.LogError("Konnte Nachrichtenarchiv " + key.ToString() + " nicht finden.", Logger.ErrorType.Fatal, "kfmsgnf2", Logger.ItemType.MsgArchive, key);
                }
            }
            FileIO.WriteToFile(result, trans_msg_file);
        }

        /// <summary>
        /// Writes key|externalId for mapped camera archives. Keys without a mapping are dropped
        /// without any log entry.
        /// </summary>
        private static void write_trans_camarch(Dictionary<long, long> cameraArchivesToUsergroups)
        {
            var result = new List<string>();

            foreach (long key in cameraArchivesToUsergroups.Keys)
            {
                if (Converter.InternalToExternalCamArchives.ContainsKey(key))
                {
                    result.Add(string.Join("|", key.ToString(), Converter.InternalToExternalCamArchives[key].ToString()));
                }
            }

            FileIO.WriteToFile(result, trans_camarch_file);
        }

        /// <summary>
        /// Same key|externalId pattern for scenes, logging keys that have no mapping.
        /// </summary>
        private static void write_trans_scene(Dictionary<long, long> scenesToUsergroups)
        {
            var result = new List<string>();

            foreach (long key in scenesToUsergroups.Keys)
            {
                if (Converter.InternalToExternalScenes.ContainsKey(key))
                {
                    result.Add(string.Join("|", key.ToString(), Converter.InternalToExternalScenes[key].ToString()));
                }
                else
                {
                    Logger.LogError("Konnte Szene " + key.ToString() + " nicht finden.", Logger.ErrorType.Fatal, "kfscenf", Logger.ItemType.None, key);
                }
            }

            FileIO.WriteToFile(result, trans_scene_file);
        }

        /// <summary>
        /// Same key|externalId pattern for sequences, logging keys that have no mapping.
        /// </summary>
        private static void write_trans_sequence(Dictionary<long, long> sequencesToUsergroups)
        {
            var result = new List<string>();

            foreach (long key in sequencesToUsergroups.Keys)
            {
                if (Converter.InternalToExternalSequences.ContainsKey(key))
                {
                    result.Add(string.Join("|", key.ToString(), Converter.InternalToExternalSequences[key].ToString()));
                }
                else
                {
                    Logger.LogError("Konnte Sequenz " + key.ToString() + " nicht finden.", Logger.ErrorType.Fatal, "kfseqnf", Logger.ItemType.None, key);
                }
            }
            FileIO.WriteToFile(result, trans_sequence_file);
        }

        /// <summary>
        /// Writes user_stamm.txt, one line per login: "login"|"password"|group followed by four 1/0
        /// flags.
        /// </summary>
        private static void write_user_stamm(ICollection<User> users)
        {
            var result = new List<string>();

            // Room-control logins are written only when a master password is set, and they come
            // before the regular users.
            if (!string.IsNullOrEmpty(General.Masterpassword))
            {
                foreach (var terminal in Terminals.Instances)
                {
                    if (terminal.IsRoomControl)
                    {
                        // The login is "ROOM-CONTROL-" plus the MAC address with colons turned
                        // into dashes and upper-cased. The line uses the master password, the
                        // terminal's group and the flags 1,0,0,0.
                        result.Add(string.Join("|", "\"ROOM-CONTROL-" + terminal.MacAddress.Replace(':', '-').ToUpper() + "\"", "\"" + General.Masterpassword + "\"", terminal.UserGroup.ToString(), "1", "0", "0", "0"));
                    }
                }
            }

            foreach (User user in users)
            {
                if (!string.IsNullOrEmpty(user.Name))
                {
                    result.Add(string.Join("|", "\"" + user.Name + "\"", "\"" + user.Password + "\"", user.UserGroup.ToString(), user.su ? "1" : "0", user.rsu ? "1" : "0", user.rsy ? "1" : "0", user.rno ? "1" : "0"));
                }
                else
                {
                    // Users with an empty name are left out of the file and logged as fatal. The
                    // Caption and ID identify them in the log.
                    Logger.LogError("Benutzername für " + user.Caption + " ist nicht definiert.", Logger.ErrorType.Fatal, "kfusernd", Logger.ItemType.User, user.ID);
                }
            }

            FileIO.WriteToFile(result, user_stamm_file);
        }
        #endregion

        #region Client
        /// <summary>
        /// Writes client/users.xml with one user element per named user that has VisibleInList set.
        /// Missing folders on the path are created first.
        /// </summary>
        private static void writeUserList(ICollection<User> users)
        {
            var userListPath = Path.GetDirectoryName(Program.OutputPath + user_list);
            if (!Directory.Exists(userListPath))
            {
                Directory.CreateDirectory(userListPath);
            }

            using (XmlTextWriter writer = new XmlTextWriter(Program.OutputPath + user_list, System.Text.Encoding.UTF8))
            {
                writer.Formatting = System.Xml.Formatting.Indented;
                writer.WriteStartDocument();

                writer.WriteStartElement("users");

                foreach (var user in users)
                {
                    if (!string.IsNullOrEmpty(user.Name))
                    {
                        if (user.VisibleInList)
                        {
                            writer.WriteStartElement("user");
                            writer.WriteAttributeString("id", user.ID.ToString());
                            writer.WriteAttributeString("userid", user.UserNo.ToString());
                            writer.WriteAttributeString("name", user.Caption);
                            writer.WriteAttributeString("login", user.Name);
                            writer.WriteAttributeString("type", user.UserType.ToString());
                            writer.WriteAttributeString("saving_permission", user.PasswordSavingPermission.ToString());
                            writer.WriteAttributeString("culture", user.Culture);
                            writer.WriteEndElement();
                        }
                    }
                }

                writer.WriteEndElement();
                writer.WriteEndDocument();

                writer.Close();
            }

            // Registers the relative path so write_index_fix gives it the combined bits of all
            // user groups.
            Files.Add(user_list);
        }

        /// <summary>
        /// JSON counterpart of writeUserList, written as {"users":[...]}. It applies the same
        /// filter to users and then appends one entry per room-control terminal.
        /// </summary>
        private static void writeUserListJson(ICollection<User> users)
        {
            var file = Program.OutputPath + userJsonFile;
            var userListPath = Path.GetDirectoryName(file);
            if (!Directory.Exists(userListPath))
            {
                Directory.CreateDirectory(userListPath);
            }

            JArray userArray = new JArray();
            foreach (var user in users)
            {
                if (!string.IsNullOrEmpty(user.Name))
                {
                    
                    if (user.VisibleInList)
                    {
                        JObject userObj = new JObject();
                        userArray.Add(userObj);
                        // All values, including roomcontrol and the numeric ids, are stored as
                        // JSON strings.
                        userObj.Add("roomcontrol", "false");
                        userObj.Add("id", user.ID.ToString());
                        userObj.Add("userid", user.UserNo.ToString());
                        userObj.Add("name", user.Caption);
                        userObj.Add("login", user.Name);
                        userObj.Add("type", user.UserType.ToString());
                        userObj.Add("saving_permission", user.PasswordSavingPermission.ToString());
                        userObj.Add("culture", user.Culture);
                    }
                }
            }

            foreach (var term in Terminals.Instances)
            {
                // Terminals are included under the same condition as in write_user_stamm, so the
                // logins here match the ones that file accepts.
                if (!term.IsRoomControl || string.IsNullOrEmpty(General.Masterpassword)) continue;
                JObject userObj = new JObject();
                userArray.Add(userObj);
                userObj.Add("roomcontrol", "true");
                userObj.Add("id", term.ID.ToString());
                userObj.Add("userid", "0");
                userObj.Add("name", term.Caption);
                userObj.Add("login", "ROOM-CONTROL-" + term.MacAddress.Replace(':', '-').ToUpper());
                userObj.Add("type", term.UserType.ToString());
                userObj.Add("saving_permission", "false");
                userObj.Add("culture", term.Culture);
            }

            var serializer = new JsonSerializer();
            using (var sw = new StreamWriter(file))
            using (var jw = new JsonTextWriter(sw))
            {
                JObject rv = new JObject();
                rv.Add("users", userArray);
                serializer.Serialize(jw, rv);
            }

            Files.Add(userJsonFile);
        }

        private static void writeTerminalList(ICollection<Terminal> terminals)
        {
            var terminalListPath = Path.GetDirectoryName(Program.OutputPath + terminal_list);
            if (!Directory.Exists(terminalListPath))
            {
                Directory.CreateDirectory(terminalListPath);
            }

            using (XmlTextWriter writer = new XmlTextWriter(Program.OutputPath + terminal_list, System.Text.Encoding.UTF8))
            {
                writer.Formatting = System.Xml.Formatting.Indented;
                writer.WriteStartDocument();

                writer.WriteStartElement("terminals");

                foreach (var terminal in terminals)
                {
                    if (!string.IsNullOrEmpty(terminal.Caption))
                    {
                        writer.WriteStartElement("terminal");
                        writer.WriteAttributeString("id", terminal.ID.ToString());
                        writer.WriteAttributeString("name", terminal.Caption);
                        writer.WriteAttributeString("type", terminal.TerminalType.ToString());
                        writer.WriteEndElement();
                    }
                }

                writer.WriteEndElement();
                writer.WriteEndDocument();

                writer.Close();
            }

            Files.Add(terminal_list);
        }
        #endregion

        #region Specials
        private static void write_index_var(ICollection<User> users)
        {
            List<long> usergroups = new List<long>();

            var result = new List<string>();

            foreach (User user in users)
            {
                // Each user group is handled once. Its value is 2^group shifted right by one,
                // which is 2^(group-1): group 3 gives 8 >> 1 = 4, and group 0 gives 1 >> 1 = 0.
                if (!usergroups.Contains(user.UserGroup))
                {
                    // favoriten
                    result.Add(string.Join("|", "\"favorites/usergroup_" + user.UserGroup.ToString() + ".xml\"", ((ulong)Math.Pow(2, user.UserGroup) >> 1).ToString(), ((ulong)Math.Pow(2, user.UserGroup) >> 1).ToString()));
                    // user settings
                    result.Add(string.Join("|", "\"settings/usergroup_" + user.UserGroup.ToString() + ".xml\"", ((ulong)Math.Pow(2, user.UserGroup) >> 1).ToString(), ((ulong)Math.Pow(2, user.UserGroup) >> 1).ToString()));
                    // urls
                    result.Add(string.Join("|", "\"urls/usergroup_" + user.UserGroup.ToString() + ".xml\"", ((ulong)Math.Pow(2, user.UserGroup) >> 1).ToString(), ((ulong)Math.Pow(2, user.UserGroup) >> 1).ToString()));

                    // registered user settings
                    result.Add(string.Join("|", "\"registeredsettings/usergroup_" + user.UserGroup.ToString() + ".xml\"", ((ulong)Math.Pow(2, user.UserGroup) >> 1).ToString(),                              ((ulong)Math.Pow(2, user.UserGroup) >> 1).ToString()));

                    usergroups.Add(user.UserGroup);
                }
            }

            // System Settings
            result.Add(string.Join("|", "\"settings/system.xml\"", "1152921504606846975", "1152921504606846975")); //alle sehen

            // Plugin settings
            foreach (PluginInstance pi in Plugins.Instances)
            {
                // Each plugin's userdef .dat and addins settings .json files get that plugin's own
                // UserGroups value in both columns.
                result.Add(string.Join("|", "\"plugins/userdef/userdef" + pi.ID.ToString() + ".dat\"", pi.UserGroups.ToString(), pi.UserGroups.ToString()));
                result.Add(string.Join("|", "\"addins/settings" + pi.ID.ToString() + ".json\"", pi.UserGroups.ToString(), pi.UserGroups.ToString()));
            }

            FileIO.WriteToFile(result, index_var_file);
        }

        /// <summary>
        /// Writes index_fix.txt: every path in Files with the OR of all users' group bits, and
        /// every path in PublicFiles with -1.
        /// </summary>
        private static void write_index_fix(ICollection<User> users)
        {
            ulong allbits = 0;

            List<string> result = new List<string>();

            foreach (User user in users)
            {
                // For example, users in groups 1 and 3 give 1 | 4 = 5. Users sharing a group leave
                // the result unchanged.
                allbits |= (ulong)Math.Pow(2, user.UserGroup) >> 1;
            }

            foreach (string file in Files)
            {
                result.Add("\"" + file.Replace("\\hsupload\\", "").Replace('\\', '/') + "\"|" + allbits.ToString());
            }

            foreach (string file in PublicFiles)
            {
                // Public paths have no "\hsupload\" prefix, so only the slashes change.
                result.Add("\"" + file.Replace("\\hsupload\\", "").Replace('\\', '/') + "\"|-1");
            }

            FileIO.WriteToFile(result, index_fix_file);
        }

        /// <summary>
        /// Writes TimerID|groups|groups for each device that has a timer and an entry in
        /// Converter.TimerToUsergroups. Devices without such an entry are skipped.
        /// </summary>
        private static void write_user_uhr()
        {
            var result = new List<string>();

            foreach (Device d in Devices.Instances)
            {
                if (d.HasTimer && Converter.TimerToUsergroups.ContainsKey(d.TimerID))
                {
                    result.Add(string.Join("|", d.TimerID.ToString(), Converter.TimerToUsergroups[d.TimerID].ToString(), Converter.TimerToUsergroups[d.TimerID].ToString()));
                }
            }

            FileIO.WriteToFile(result, user_uhr_file);
        }
        #endregion
    }
}
