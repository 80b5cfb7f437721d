/*
 * Checks the loaded project model for consistency before output. Validate reads the global
 * collections and passes them to a private pass that checks designs, localization, users, user
 * groups, terminals, templates, floors, rooms, devices, functions, menus, plugins, MyTouch buttons
 * and browsers, in that order. Each problem is logged with a severity, an error key and the item's
 * ID. No section returns early, so one run logs every problem it finds, and a single retval
 * records whether any failing check was hit. ValidateXML separately checks that a file parses.
 */
using System;
using Velvalin.Datatypes;
using Velvalin.OutputFiles;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Text.RegularExpressions;
using Selsatia.Common.Core;


namespace Velvalin
{
	internal static class Validator
	{
		/// <summary>
		/// Returns true only if the full pass succeeds, and some warning-level findings also fail
		/// it, such as missing floors, rooms, devices, templates or menus.
		/// </summary>
		internal static bool Validate() 
		{
			bool retval = false;
			Logger.LogInfo("START Validation");
			if (Validate(Devices.Instances, BuildingStructure.Floors, BuildingStructure.Rooms, Templates.Availables, Users.Instances, Usergroups.Instances, Terminals.Instances))
			{
				Logger.LogInfo("Validation OK");
				retval = true;
			}
			else
			{
				Logger.LogInfo("Validation FAILED");
				retval = false;
			}
			return retval;
		}

        static readonly IPasswordValidator PasswordValidator = new PasswordValidator();

        /// <summary>
        /// The pass also reads globals directly, such as Design, Localization, Program, Functions,
        /// Menus, Plugins and BuildingStructure.RootFloors. retval starts true and is only ever set
        /// to false, so each check can fail the result independently.
        /// </summary>
        private static bool Validate(ICollection<Device> devices, ICollection<Floor> floors, ICollection<Room> rooms,
									ICollection<Template> templates, ICollection<User> users,
									ICollection<Usergroup> usergroups, ICollection<Terminal> terminals)
		{
			bool retval = true;
			Logger.LogInfo("START validate designs");
			if (!Design.UseDesign.Any)
			{
				Logger.LogError("Keine Designs ausgewählt.", Logger.ErrorType.Fatal, "kfnodesign", Logger.ItemType.None , Design.ID);
				retval = false;
			}
			if (Localization.UseL10N)
			{
				Logger.LogInfo("START validate L10N");
				// The default language must be among the project languages, and this is only
				// checked when localization is enabled.
				if (!Localization.ProjectLanguages.Contains(Localization.DefaultLanguage))
				{
					Logger.LogError(string.Format("DefaultLanguage [{0}] missing in ProjectLanguages.", Localization.DefaultLanguage)
						, Logger.ErrorType.Fatal, "kfMissingDefaultLanguage", Logger.ItemType.Localization , Localization.ID);
					retval = false;
				}


			}
			
            Logger.LogInfo("START validate users");
			
			if(users != null && users.Count > 0)
			{
                // With IgnorePasswordPolicy set, password failures are logged as warnings instead
                // of fatal errors and no longer clear retval.
                Logger.ErrorType PWPolicy = Program.IgnorePasswordPolicy ? Logger.ErrorType.Warning : Logger.ErrorType.Fatal;
                bool bHasAdmin = false;
				bool isAdminUserGroup = false;
				// Maps each user group seen to whether it has at least one System or Admin user; a
				// group left false produces a warning after the loop.
				Dictionary<long, bool> userGroupHasAdmin = new Dictionary<long, bool>();
                foreach (User u in users)
				{
					// Valid groups are 1 to 60, the same range the plugin check counts in its
					// 61-slot array, where index 0 is unused.
					if(u.UserGroup <= 0 || u.UserGroup > 60)
					{
						Logger.LogError("Benutzergruppe '" + u.UserGroup + "' liegt außerhalb des Gültigkeitsbereichs bei Benutzer '" + u.ToString() + "'.", Logger.ErrorType.Fatal, "kfusergoor", Logger.ItemType.User , u.ID);
						retval = false;
					}
					if (u.UserType == UserType.Admin)
					{
						bHasAdmin = true;
					}
					
					isAdminUserGroup = u.UserType == UserType.System || u.UserType == UserType.Admin;
					
					// A group's first user creates its entry, and afterwards the entry can only
					// flip to true. For example, a plain user, then an Admin, then a plain user in
					// one group give false, then true, and it stays true.
					if (userGroupHasAdmin.ContainsKey(u.UserGroup)) {
						if(isAdminUserGroup) { userGroupHasAdmin[u.UserGroup] = isAdminUserGroup; }
					}
					else {
						userGroupHasAdmin.Add(u.UserGroup, isAdminUserGroup); 
						
					}
					

					bool bValid = ValidatePassword(u, PWPolicy);

					// A bad password clears retval only when the policy is enforced.
					if (!Program.IgnorePasswordPolicy && retval && !bValid)
						retval = bValid;
					
					// Each user is compared with every other, so a duplicate pair is logged twice,
					// once under each user's ID. A repeated login name fails validation, while a
					// repeated caption is only a warning.
					foreach (User u2 in users)
					{
						if (u2.ID != u.ID)
						{
						  	if (u2.Name == u.Name)
							{
								Logger.LogError("Login-Name '" + u.Name + "' für Benutzer wurde mehrfach vergeben", Logger.ErrorType.Fatal, "kfmultipleloginname", Logger.ItemType.User , u.ID);
								retval = false;
							}
							if (u2.Caption == u.Caption)
							{
								Logger.LogError("Bezeichnung '" + u.Caption + "' für Benutzer wurde mehrfach vergeben", Logger.ErrorType.Warning, "kfmultipleusername", Logger.ItemType.User, u.ID);
							}
						}
						
					}
					// The pattern matches any single character outside A-Z, digits and the listed
					// ASCII punctuation, so a name like 'Müller' or one containing a space is
					// rejected.
					if (Regex.IsMatch(u.Name, "[^A-Za-z0-9!\\\"#$%&\\\'()*+,-./:;<=>?@\\^_`{|}\\]\\[~\\\\]", RegexOptions.IgnoreCase))
					{
						Logger.LogError("Benutzer '" + u.Name + "' verwendet Umlaute oder nicht gültige Sonderzeichen im Benutzernamen.", Logger.ErrorType.Fatal, "kfuserchar", Logger.ItemType.User, u.ID);
						retval = false;
					}
				}
				foreach (bool hasAdmin in userGroupHasAdmin.Values) {
					if(!hasAdmin) { Logger.LogError("Es gibt Benutzer in einer Gruppe, zu der es keinen Gruppen-Verwalter gibt.", Logger.ErrorType.Warning, "kfnogroupadmin", Logger.ItemType.User, 0); }
				}
				// At least one user must be of type Admin; a System user does not satisfy this,
				// although it counts as group administrator above.
				if (!bHasAdmin)
				{
					Logger.LogError("Es wurde kein Benutzer mit dem System-Verwalter-Recht festgelegt.", Logger.ErrorType.Fatal, "kfnosystemuser", Logger.ItemType.User, 0);
					retval = false;
				}
			}
			else 
			{
				Logger.LogError("Keine Benutzer vorhanden.", Logger.ErrorType.Fatal, "kwnousers", Logger.ItemType.None , 0);
				retval = false;
			}


			if(usergroups != null && usergroups.Count > 0)
			{
				foreach (Usergroup ug in usergroups)
				{
					// Because && binds tighter than ||, this is three tests: Function1 repeated in
					// 2 to 4, Function2 repeated in 3 or 4, and Function3 equal to Function4. Each
					// test is skipped when its first key is None. The result is only a warning,
					// and retval is unchanged.
					if ((ug.Function1 != FunctionKeyType.None) && ((ug.Function1 == ug.Function2 || ug.Function1 == ug.Function3 || ug.Function1 == ug.Function4))
					|| (ug.Function2 != FunctionKeyType.None) && ((ug.Function2 == ug.Function3 || ug.Function2 == ug.Function4))
					|| (ug.Function3 != FunctionKeyType.None) && (ug.Function3 == ug.Function4))
					{
						Logger.LogError("Die Funktionstasten wurden mit gleichen Funktion belegt.", Logger.ErrorType.Warning, "kfsamefunktionkey", Logger.ItemType.Usergroup, ug.ID);
					}
					
				}
			}
			
			if(terminals != null)
			{
				foreach (Terminal t in terminals)
				{
					// The flag starts true and is cleared by any duplicate. Only shortcuts above
					// zero are compared with later ones, so several unset shortcuts of 0 do not
					// count. For example, Shortcut2 = 7 and Shortcut4 = 7 clear it.
					bool hasDoubleUserAssigned = true;
					if (t.Shortcut1 > 0)
					{
						if ((t.Shortcut1 == t.Shortcut2) || (t.Shortcut1 == t.Shortcut3) || (t.Shortcut1 == t.Shortcut4))
						{
							hasDoubleUserAssigned = false;
						}
					}
					
					if (t.Shortcut2 > 0 )
					{
						if ((t.Shortcut2 == t.Shortcut3) || (t.Shortcut2 == t.Shortcut4))
						{
							hasDoubleUserAssigned = false;
						}
					}
					if (t.Shortcut3 > 0)
					{
						if (t.Shortcut3 == t.Shortcut4)
						{
							hasDoubleUserAssigned = false;
						}
					}
					// Although it is logged as a warning, a duplicate shortcut still fails the
					// validation.
					if (hasDoubleUserAssigned == false )
					{
						Logger.LogError("Für das Endgerät '" + t.Caption + "' wurden identische Benutzer für die Schnellwahltasten festgelegt.", Logger.ErrorType.Warning, "kfmultipleshortcut", Logger.ItemType.None, 0);
						retval = false;
					}
				}
				
			}
			
			Logger.LogInfo("START validate templates");
			
			if(templates == null || templates.Count == 0)
			{
				Logger.LogError("Keine Templates vorhanden.", Logger.ErrorType.Warning, "kwnotempl", Logger.ItemType.None , 0);
				retval = false;
			}
			
			Logger.LogInfo("START validate floors");
			if (floors != null && floors.Count > 0)
			{
				// Holds the IDs seen so far. A repeated ID is reported and still added, so three
				// floors with ID 9 give two errors.
				List<long> floorIds= new List<long>();
				foreach (Floor f in floors)
				{
					if (floorIds.Contains(f.ID) == true )
					{
						Logger.LogError("FloorID (" + f.ID + ") ist doppelt." , Logger.ErrorType.Fatal, "kfdoubfloo", Logger.ItemType.Floor, f.ID );
						retval = false;
					}
					floorIds.Add(f.ID);
					
					// A floor with ParentID 0 must itself be in the root floor list, and any other
					// parent must be a floor in the same collection.
					if (f.ParentID == 0)
					{
						if(Floor.GetFloorByID(f.ID,BuildingStructure.RootFloors) == null)
						{
							Logger.LogError("Floor " + f + ": Elternfloor nicht registriert", Logger.ErrorType.Fatal, "kffloopar", Logger.ItemType.Floor, f.ID);
							retval = false;
						}
					}
					else if (Floor.GetFloorByID(f.ParentID, floors) == null)
					{
						Logger.LogError("Floor " + f + ": Elternfloor nicht gefunden", Logger.ErrorType.Fatal, "kffloopar", Logger.ItemType.Floor, f.ID );
						retval = false;
					}
					if (f.ID == f.ParentID)
					{
						Logger.LogError("Floor " + f + ": darf kein eigener Elternfloor sein", Logger.ErrorType.Fatal, "kfflooown", Logger.ItemType.Floor, f.ID );
						retval = false;
					}
				}
				// CheckFloorsRecursive only logs, walking each floor's subtree, so a nested floor
				// can be logged once from each call whose subtree contains it. Only the direct
				// test on each listed floor sets retval, relying on the call just before it for
				// the log entry.
				foreach(Floor f in floors)
				{
					CheckFloorsRecursive(f);
					if (f.ChildFloors.Count > 0 && f.ChildRooms.Count > 0)
					{
						retval = false;
					}
				}
				
			}
			else 
			{
				Logger.LogError("Keine Floors vorhanden.", Logger.ErrorType.Warning, "kwnofloo", Logger.ItemType.None , 0);
				retval = false;
			}

			Logger.LogInfo("START validate rooms");
			if (rooms != null && rooms.Count > 0)
			{
				List<long> roomIds = new List<long>();
				foreach (Room r in rooms)
				{
					
					// Duplicate IDs are handled as for floors, and each room's FloorID must name a
					// floor in the floor collection.
					if (roomIds.Contains(r.ID) == true)
					{
						Logger.LogError("RaumID (" + r.ID + ") ist doppelt.", Logger.ErrorType.Fatal, "kfdoubroom", Logger.ItemType.Room, r.ID );
						retval = false;
					}
					roomIds.Add(r.ID);
					
					if (Floor.GetFloorByID(r.FloorID, floors) == null)
					{
						Logger.LogError("Raum " + r + ": Elternraum nicht gefunden.", Logger.ErrorType.Fatal, "kfroompar", Logger.ItemType.Room, r.ID );
						retval = false;
					}
				}
				
				// This repeats the recursive floor check, so an offending floor is logged again,
				// but retval is not changed here.
				foreach (Floor f in floors)
				{
					CheckFloorsRecursive(f);
				}
				
			}
			else 
			{
				Logger.LogError("Keine Räume vorhanden.", Logger.ErrorType.Warning, "kwnoroom", Logger.ItemType.None, 0 );
				retval = false;
			}

			Logger.LogInfo("START validate devices");
			if (devices != null && devices.Count > 0)
			{
				foreach (Device d in devices)
				{ 
					// A slot mapped to 0 counts as unconnected, and this only fails for slots
					// marked Required.
					foreach(Slot s in d.TplToSlotIDs.Keys)
					{
						if(d.TplToSlotIDs[s] == 0 && s.Required == true) 
						{ 
							Logger.LogError("Slot " + s + " im Gerät " + d + " ist nicht verbunden.", Logger.ErrorType.Fatal, "kwslotcon", Logger.ItemType.Device, d.ID ); 
							retval = false;
						}
					}

					foreach(Parameter p in d.Tpl2Params.Keys) 
					{
						if(p.Type == Parameter.ParameterType.Float || p.Type == Parameter.ParameterType.Integer) 
						{
							double value = 0;
							// Float and Integer parameters are both parsed as double with
							// invariant culture and NumberStyles.Float. "1e3" becomes 1000, while
							// "1,5" does not parse and is skipped with no message. The bounds are
							// inclusive, and a value outside them is only a warning.
							if(double.TryParse(d.Tpl2Params[p], System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out value))
							{

                               
				                    if (value < p.MinValue || value > p.MaxValue)
				                    { 
				                        Logger.LogError("Wert " + p.ID + " im Gerät " + d + " nicht in den Min/Max Grenzen.( "
				                                        + p.MinValue.ToString() + " <= " + value + " <= " + p.MaxValue.ToString() + " )",
				                                        Logger.ErrorType.Warning, "kwparamvalueminmax", Logger.ItemType.Device, d.ID);
				                    }
				                

							}
						}
					}
				
					if(d.HasTimer && d.TimerID == 0) 
					{ 
						Logger.LogError("TimerID=0 in Gerät: " + d, Logger.ErrorType.Fatal, "kfdevtim", Logger.ItemType.Device , d.ID  ); 
						retval = false;
					}
				}
			}
			else 
			{
				Logger.LogError("Keine Geräte vorhanden." , Logger.ErrorType.Warning, "kwnodev", Logger.ItemType.None , 0);
				retval = false;
			}
			
			Logger.LogInfo("START validate functions");
			if (Functions.Instances != null)
			{
				foreach (Function func in Functions.Instances)
				{
					if (func.FunctionDevices != null)
					{
						foreach(FunctionDevice device in func.FunctionDevices)
						{
							// Every device a function references must exist in the validated
							// device collection; a function with null FunctionDevices is skipped.
							if (Device.GetDeviceByID(device.DeviceID, devices) == null)
							{
								Logger.LogError("Konnte Gerät '" + device.DeviceID  + "' für Funktion '" + func.Caption  + "' nicht finden.", Logger.ErrorType.Fatal, "kffundevnf", Logger.ItemType.Floor, func.ID );
								retval = false;
							}
						}
					}
				}
			}
			
			Logger.LogInfo("START validate menus");
			// A missing or empty menu list fails validation. Within each menu the checks below are
			// independent, so one menu can log several errors.
			if(Menus.Instances != null && Menus.Instances.Count > 0)
			{
				foreach (Menu m in Menus.Instances)
				{
					// The target that must exist depends on List: 2 needs a room, 3 a function and
					// 4 a floor, while 5 only warns on an unbound app URL. Other values are not
					// checked.
					switch(m.List) 
					{
						case 2:
							if(Room.GetRoomByID(m.RoomID, rooms) == null) 
							{
								Logger.LogError("Menu " + m + ": Raum nicht gefunden.", Logger.ErrorType.Fatal, "kfmenuroom", Logger.ItemType.Menu, m.ID ); 
								retval = false;
							}
							break;
						case 4:
							if(Floor.GetFloorByID(m.FloorID, floors) == null) 
							{ 
								Logger.LogError("Menu " + m + ": Gebäudeteil nicht gefunden.", Logger.ErrorType.Fatal, "kfmenufloor", Logger.ItemType.Menu, m.ID ); 
								retval = false;
							}
							break;
						case 3:
							if(Function.GetFunctionByID(m.FunctionID.ToString(), Functions.Instances) == null)
							{ 
								Logger.LogError("Menu " + m + ": Funktion nicht gefunden.", Logger.ErrorType.Fatal, "kfmenufunc", Logger.ItemType.Menu, m.ID ); 
								retval = false;
							}
							break;
                        case 5:
                        	if(m.HasUnboundAppUrl)
                            {
                                Logger.LogError(string.Format("Menu \"{0}\": Potentially invalid AppUrl.", m), Logger.ErrorType.Warning, "kwinvalidappurl", Logger.ItemType.Menu, m.ID);
                            }
							break;
					}

					// Every state type except None needs COState, and Color also needs
					// COStateColor; the other cases below add nothing.
					if(m.StateType != StateType.None && m.COState == 0)
					{
						Logger.LogError("Menu " + m + ": K.-Objket nicht belegt.", Logger.ErrorType.Fatal, "kf_co_not_assigned", Logger.ItemType.Menu, m.ID );
						retval = false;
					}
					
					switch(m.StateType)
					{
					case StateType.Color:
						if(m.COStateColor == 0)
						{
							Logger.LogError("Menu " + m + ": K.-Objket nicht belegt.", Logger.ErrorType.Fatal, "kf_co_not_assigned", Logger.ItemType.Menu, m.ID );
							retval = false;
						}
						break;
					case StateType.Int:
						break;
					case StateType.Onoff:
						break;
					case StateType.String:
						break;
					case StateType.Value:
						break;
					}
					
					// Long-press targets by SecondAction: 1 needs a room, 4 a function, and 2 or 3
					// a nonzero SecondCo. Values 0 and any others need nothing.
					switch(m.SecondAction) {
						case 1:
							if(Room.GetRoomByID(m.SecondRoom, rooms) == null) 
							{ 
								Logger.LogError("Menu " + m + ": Raum für langen Tastendruck nicht gefunden.", Logger.ErrorType.Fatal, "kfmenuroom", Logger.ItemType.Menu, m.ID ); 
								retval = false;
							}
							break;
						case 4:
							if(Function.GetFunctionByID(m.SecondFunction.ToString(), Functions.Instances) == null) 
							{ 
								Logger.LogError("Menu " + m + ": Gewerk für langen Tastendruck nicht gefunden.", Logger.ErrorType.Fatal, "kfmenufunc", Logger.ItemType.Menu, m.ID ); 
								retval = false;
							}
							break;
						case 0:
							break;
						case 2:
						case 3:
							if(m.SecondCo == 0) 
							{ 
								Logger.LogError("Menu " + m + ": K.-Objket für langen Tastendruck nicht belegt.", Logger.ErrorType.Fatal, "kf_co_not_assigned", Logger.ItemType.Menu, m.ID ); 
								retval = false;
							}
							break;
					}
					
					// The long-press pin object is required when SecondUsePin is set, except on
					// Color state menus.
					if(m.StateType != StateType.Color && m.SecondUsePin && m.SecondPinCo == 0) 
					{ 
						Logger.LogError("Menu " + m + ": K.-Objket für langen Tastendruck Pin-Schutz nicht belegt.", Logger.ErrorType.Fatal, "kf_co_not_assigned" , Logger.ItemType.Menu, m.ID ); 
						retval = false;
					}
					
					if(m.Icon == null || m.Icon == "") 
					{ 
						Logger.LogError("Menu " + m + ": Symbol fehlt.", Logger.ErrorType.Fatal, "kfmenusymnf", Logger.ItemType.Menu, m.ID ); 
						retval = false;
					}
					
					// Browser mode requires a non-empty Url0, and the same rule is applied to
					// MyTouch buttons and Browser instances below.
					if (m.UrlMode == (int)TYPE_UrlMode.INTERNETBROWSER) 
					{
						if ((m.Url0 == null) || (m.Url0 == ""))
						{
							Logger.LogError("URL des Browser ist ungültig",Logger.ErrorType.Fatal, "kfbrowsempty", Logger.ItemType.Menu, m.ID );
							retval = false;
						}
					}
				}
			}
			else 
			{
				Logger.LogError("Kein Menü vorhanden.", Logger.ErrorType.Warning, "kwnomenu", Logger.ItemType.None, 0 );
				retval = false;
			}

			Logger.LogInfo("START validate plugins");
			// Plugins, MyTouch buttons and browsers are optional, so an empty list logs nothing. A
			// plugin is limited only when InstanceCount is above zero.
			if(Plugins.ProjectPlugins != null && Plugins.ProjectPlugins.Count > 0)
			{
				foreach(Plugin p in Plugins.ProjectPlugins) 
				{
					if(p.InstanceCount > 0)
					{
						int[] userCounts = new int[61]; int max = 0; String overflowUsers = "";
						for(int i = 0; i < userCounts.Length; i ++) { userCounts[i] = 0; }
						foreach(PluginInstance pi in Plugins.Instances) 
						{
							if(pi.ParentPlugin == p) 
							{
								// Group i is read from bit i-1, since (2L << (i-1)) >> 1 equals 1L
								// << (i-1); group 3 uses mask 4. For i = 0 the shift count -1 is
								// masked to 63, the mask becomes 0, and slot 0 stays zero.
								for(int i = 0; i < userCounts.Length; i ++) { userCounts[i] += ((pi.UserGroups & (2L << (i-1)) >> 1) > 0 ? 1 : 0); }
							}
						}
						overflowUsers = "";
						for(int i = 1; i < userCounts.Length; i++) 
						{
							if(max < userCounts[i]) { max = userCounts[i]; }
							if(userCounts[i] > p.InstanceCount) { overflowUsers = overflowUsers + i.ToString() + ", "; }
						}
						// Example: with InstanceCount 2 and three instances each in groups 1 and
						// 3, the counts are 3 and 3, max is 3 > 2, and overflowUsers is "1, 3, ".
						// Each of those instances is logged with "1, 3". When max exceeds the
						// limit, some group did too, so the list is not empty and trimming two
						// characters is valid.
						if(max > p.InstanceCount)
						{
							foreach(PluginInstance pi in Plugins.Instances) 
							{
								if(pi.ParentPlugin == p) 
								{
									Logger.LogError("Maximale Anzahl bei Instanzen eines Plugins überschritten", Logger.ErrorType.Fatal, "kfmaxplug", Logger.ItemType.Plugin, pi.ID, overflowUsers.Substring(0,overflowUsers.Length-2));
									retval = false;
								}
							}
						}
					}
				}
			}
			Logger.LogInfo("START validate MyTouchButtons");
			if(MyTouch.Instances != null && MyTouch.Instances.Count > 0)
			{
				foreach(MyTouchButtons pi in MyTouch.Instances) 
				{
					foreach(MyTouchButton mtb in pi.Buttons)
					{
						if(mtb.Icon == null || mtb.Icon == "") 
						{ 
							Logger.LogError("MyTouchbutton " + mtb + ": Symbol fehlt.", Logger.ErrorType.Fatal, "kfmytosymnf", Logger.ItemType.MyTouchButton, mtb.ID ); 
							retval = false;
						}
						
						if (mtb.UrlMode == (int)TYPE_UrlMode.INTERNETBROWSER) 
						{
							if ((mtb.Url0 == null) || (mtb.Url0 == ""))
							{
								Logger.LogError("URL des Browser ist ungültig",Logger.ErrorType.Fatal, "kfbrowsempty", Logger.ItemType.MyTouchButton, mtb.ID );
								retval = false;
							}
						}
					}
				}
			}
			Logger.LogInfo("START validate Browsers");
			if(Browsers.Instances != null && Browsers.Instances.Count > 0)
			{
				foreach(Browser pi in Browsers.Instances) 
				{
					if (pi.UrlMode == (int)TYPE_UrlMode.INTERNETBROWSER) 
					{
						if ((pi.Url0 == null) || (pi.Url0 == ""))
						{
							Logger.LogError("URL des Browser ist ungültig",Logger.ErrorType.Fatal, "kfbrowsempty", Logger.ItemType.Browser, pi.ID );
							retval = false;
						}
					}
				}
			}	
			
			return retval;    
		}

		/// <summary>
		/// Only checks that the file loads as well-formed XML, with no schema. A null XmlResolver
		/// means no external DTDs or entities are fetched. Any exception, including a missing file,
		/// is logged as fatal and returns false.
		/// </summary>
		internal static bool ValidateXML(string filename)
		{
			try
			{
				XmlDocument xml = new XmlDocument();
				xml.XmlResolver = null;
				xml.Load(filename);
			}
			catch (Exception e)
			{
				Logger.LogError("XML-Datei '" + filename + "' ist ungültig (" + e + ")", Logger.ErrorType.Fatal , "kfxmlval", Logger.ItemType.None , 0 );
				return false;
			}
			return true;
		}

		/// <summary>
		/// Logs a fatal error, but returns nothing, for each floor in the subtree that holds both
		/// child floors and rooms; callers decide whether retval changes.
		/// </summary>
		private static void CheckFloorsRecursive(Floor floor)
		{
			if (floor.ChildFloors.Count > 0 && floor.ChildRooms.Count > 0)
			{
				Logger.LogError("Ebene enthält Ebenen und Räume", Logger.ErrorType.Fatal , "kfflooroom", Logger.ItemType.Floor , floor.ID );
			}
			foreach(Floor child in floor.ChildFloors)
			{
				CheckFloorsRecursive(child);
			}		
		}

        private static bool ValidatePassword(User user, Logger.ErrorType errorType = Logger.ErrorType.Fatal)
        {
            // The validator's result is cast to int and must be above 1 to count as valid.
            // Failures are logged at the given severity, which is fatal by default.
            bool bValid = (int)PasswordValidator.Validate(user.Password, user.Name) > 1;
            if (!bValid)
            {
                Logger.LogError("Password invalid!", errorType, "kfpwdinvalid", Logger.ItemType.User, user.ID);
            }
            return bValid;
        }
		
	}
}
