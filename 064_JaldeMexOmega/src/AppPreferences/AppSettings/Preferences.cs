/*
 * Keeps the user preferences as one shared object, read from an encrypted JSON file in the user
 * data folder. First access resolves the config settings, then loads and decrypts the file, and on
 * any failure builds defaults and writes them at once. Save copies the current teacher and admin
 * flags into the active user and writes the whole set back with only that user.
 */
using Newtonsoft.Json;
using NLog;
using JaldeMex.Omega.AppPreferences.AppSettings.PreferencesSettings;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Infrastructure;
using JaldeMex.Omega.Modules.AESEncrypteDecrypte;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    public sealed class Preferences
    {
        private static Preferences instance;
        private static readonly object instanceLock = new object();
        private readonly IConfigSettings configSettings;

        #region Instance and Properties

        public PreferencesBase JsonUserSettings { get; set; }

        public PreferencesUser Infos { get; set; }

        public List<PreferencesUser> JsonUsers { get; set; }

        /// <summary>
        /// Created on first access; after Dispose, the next access builds a new object and reads
        /// the file again. Built under a lock: InterfaceHelper's live-check loop reads it from a
        /// pool thread at start.
        /// </summary>
        public static Preferences Instance
        {
            get { lock (instanceLock) { return instance ?? (instance = new Preferences()); } }
        }

        public static void Dispose()
        {
            instance = null;
        }

        #endregion Instance and Properties

        #region Constructors

        private Preferences()
        {
            // File location and key both come from these settings, so construction stops with an
            // exception when none are available.
            configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;
            if (configSettings == null)
            {
                throw new Exception();
            }

            // Any load failure, including a file that cannot be decrypted or parsed, leads to
            // defaults that overwrite the file on disk.
            if (!Load())
            {
                DefaultPreferences();
            }
        }

        #endregion Constructors

        #region Load and Save

        // Charge un fichier et désérialise le JSON dans l'objet PreferencesBase
        private bool Load()
        {
            try
            {
                var filename = Path.Combine(configSettings.UserDataFolder, configSettings.PreferencesFileName);
                
                logger.Info("Loading preferences from: {0}", filename);
                
                if (!File.Exists(filename))
                {
                    return false;
                }

                using (var sr = new StreamReader(filename))
                {
                    var settings = sr.ReadToEnd();
                    sr.Close();

                    var key = configSettings.GlobalAESKey;
                    var json = AESEncrypteDecrypte.DecrypteStringWithPassword(settings, key);

                    JsonUserSettings = JsonConvert.DeserializeObject<PreferencesBase>(json);

                    JsonUsers = new List<PreferencesUser>();
                    // Copies the users into a new list, so JsonUsers and USERS are separate after
                    // a load. The first user becomes Infos, or Infos stays null if the file holds
                    // none. A file without USERS throws here and counts as a failed load.
                    foreach (var s in JsonUserSettings.USERS)
                    {
                        JsonUsers.Add(s);
                    }
                    Infos = JsonUsers.FirstOrDefault();

                    return true;
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "Error while loading preferences from file: {0}", e);
                return false;
            }
        }

        // Sérialise chaque objet utile en JSON et sauvegarde le tout dans un fichier
        public void Save()
        {
            // Infos must be set before saving; the teacher and admin flags are copied into it
            // first so the file reflects the current session.
            Infos.ShowTeacherMode = TeacherMode.Instance.IsTeacher;

            // Save user personnal settings
            Infos.ShowAdminMode = KonamiCode.Instance.IsAdmin;

            // Save Preferences in file
            JsonUserSettings.USERS.Clear();
            // Only Infos is written, so any other users read from the file are dropped on the next
            // save.
            JsonUserSettings.USERS.Add(Infos);

            var strSettings = JsonConvert.SerializeObject(JsonUserSettings);
            var key = configSettings.GlobalAESKey;
            var encryptSettings = AESEncrypteDecrypte.EncrypteStringWithPassword(strSettings, key);

            var filename = Path.Combine(configSettings.UserDataFolder, configSettings.PreferencesFileName);
            if (!Directory.Exists(configSettings.UserDataFolder))
            {
                Directory.CreateDirectory(configSettings.UserDataFolder);
            }

            File.WriteAllText(filename, encryptSettings);
        }

        #endregion Load and Save

        #region Preferences

        private void DefaultPreferences()
        {
            JsonUsers = new List<PreferencesUser>();
            // USERS and JsonUsers are the same list here, so the user that CreateUser adds appears
            // in both, and Save clears it and adds it back, leaving one entry.
            JsonUserSettings = new PreferencesBase()
            {
                USERS = JsonUsers,
            };
            Infos = CreateUser();

            Save();
        }

        #endregion Preferences

        #region User

        private PreferencesUser CreateUser(string name = "none")
        {
            var user = new PreferencesUser()
            {
                UserName = name
            };
            JsonUsers.Add(user);
            return user;
        }

        /// <summary>
        /// Static, so it is ready before the constructor calls Load even though it is declared
        /// last.
        /// </summary>
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        #endregion User
    }
}
