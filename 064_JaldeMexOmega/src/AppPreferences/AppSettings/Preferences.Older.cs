/*
 * Owns the single in-memory copy of the user preferences and its encrypted Preferences.json file
 * in ConfigSettings.UserDataFolder. The first read of Instance builds it: the file is decrypted
 * with ConfigSettings.GlobalAESKey and deserialized, and if it is missing or anything fails, a
 * default user is created and saved at once. Save copies the current teacher and admin flags from
 * their singletons into Infos, keeps only Infos in the user list, then serializes, encrypts and
 * overwrites the file. Dispose drops the instance, so the next access reloads from disk.
 */
namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using AppSettings.PreferencesSettings;
    using Newtonsoft.Json;
    using NLog;
    using Modules.AESEncrypteDecrypte;
    using Configuration;

    /// <summary>
    /// Preferences class to manage the PreferencesBase.json file.
    /// </summary>
    public sealed class Preferences
    {
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The singleton instance of <see cref="Preferences"/>.
        /// </summary>
        private static Preferences instance = null;

        /// <summary>
        /// Gets the json user settings.
        /// </summary>
        /// <value>
        /// The json user settings.
        /// </value>
        public PreferencesBase JsonUserSettings { get; set; } = null;

        /// <summary>
        /// Gets the information.
        /// </summary>
        /// <value>
        /// The information.
        /// </value>
        public PreferencesUser Infos { get; set; } = null;

        /// <summary>
        /// Gets the user list.
        /// </summary>
        /// <value>
        /// The user list.
        /// </value>
        public List<PreferencesUser> JsonUsers { get; set; } = null;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static Preferences Instance
        {
            get { return instance ?? (instance = new Preferences()); }
        }

        /// <summary>
        /// A quitter l'application
        /// </summary>
        public static void Dispose()
        {
            // This only clears the reference and saves nothing, so changes to Infos are lost
            // unless Save ran first.
            instance = null;
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="Preferences"/> class from being created.
        /// </summary>
        private Preferences()
        {
            if (!Load())
            {
                // The defaults are saved as well, so a file that exists but cannot be read,
                // decrypted or parsed is overwritten by default settings.
                this.DefaultPreferences();
            }
        }

        /// <summary>
        /// Loads this instance.
        /// </summary>
        /// <returns>True if load done, else false.</returns>
        private bool Load()
        {
            try
            {
                string fileName = Path.Combine(ConfigSettings.UserDataFolder, "Preferences.json");

                if (!File.Exists(fileName))
                {
                    return false;
                }

                using (StreamReader sr = new StreamReader(fileName))
                {
                    string decrypteFile = sr.ReadToEnd();
                    sr.Close();

                    string key = ConfigSettings.GlobalAESKey;
                    string jsonDecrypted = AESEncrypteDecrypte.DecrypteStringWithPassword(decrypteFile, key);
                    JsonUserSettings = JsonConvert.DeserializeObject<PreferencesBase>(jsonDecrypted);
                    // JsonUsers becomes a separate list holding the same user objects as USERS, so
                    // adding or removing entries in one list does not change the other.
                    JsonUsers = new List<PreferencesUser>();

                    foreach (var user in JsonUserSettings.USERS)
                    {
                        JsonUsers.Add(user);
                    }

                    // Infos is the first stored user, or null when the stored list is empty.
                    Infos = JsonUsers.FirstOrDefault();
                }

                return true;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Error while loading preferences from file: {0}", ex);
                return false;
            }
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        public void Save()
        {
            // The flags are taken from the live singletons at save time and replace whatever
            // values Infos held.
            this.Infos.ShowTeacherMode = TeacherMode.Instance.IsTeacher;
            this.Infos.ShowAdminMode = KonamiCode.Instance.IsAdmin;

            // After Load, USERS and JsonUsers are different lists, so clearing USERS leaves
            // JsonUsers untouched and the file gets only Infos. After DefaultPreferences they are
            // the same list, so JsonUsers is also reduced to Infos alone.
            JsonUserSettings.USERS.Clear();
            JsonUserSettings.USERS.Add(this.Infos);

            string json = JsonConvert.SerializeObject(JsonUserSettings);
            string key = ConfigSettings.GlobalAESKey;
            string jsonEncrypted = AESEncrypteDecrypte.EncrypteStringWithPassword(json, key);
            File.WriteAllText(Path.Combine(ConfigSettings.UserDataFolder, "Preferences.json"), jsonEncrypted);
        }

        /// <summary>
        /// Sets the default preferences.
        /// </summary>
        private void DefaultPreferences()
        {
            this.JsonUsers = new List<PreferencesUser>();

            // USERS and JsonUsers are set to the same list object here, so the user CreateUser
            // adds is already in USERS when Save runs.
            this.JsonUserSettings = new PreferencesBase
            {
                USERS = this.JsonUsers
            };

            // The default user is named "none", and the Save that follows writes it, so the file
            // exists after the first run.
            this.Infos = this.CreateUser("none");
            this.Save();
        }

        /// <summary>
        /// Creates the user.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The newly created user.</returns>
        private PreferencesUser CreateUser(string name = "none")
        {
            PreferencesUser user = new PreferencesUser
            {
                UserName = name
            };

            // The user is added to JsonUsers, not to USERS directly; only on the default path are
            // those the same list.
            this.JsonUsers.Add(user);
            return user;
        }

        /// <summary>
        /// Checks the user limitation.
        /// </summary>
        private void CheckUserLimitation()
        {
            if (this.JsonUsers.Count > 20)
            {
                int lastConnexion = 0;
                PreferencesUser userToRemove = null;

                foreach (PreferencesUser user in this.JsonUsers)
                {
                    if (user.UserId != "none")
                    {
                        if (lastConnexion == 0 || user.LastConnexion < lastConnexion)
                        {
                            lastConnexion = user.LastConnexion;
                            userToRemove = user;
                        }
                    }
                }

                if (userToRemove != null)
                {
                    this.JsonUsers.Remove(userToRemove);
                }
            }
        }
    }
}
