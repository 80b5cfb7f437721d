/*
 * Keeps the signed-in user's profile and token in a singleton and stores them in an AES-encrypted
 * JSON file. Initialize loads that file, and if loading fails for any reason it resets to defaults
 * and writes a new file. Every Commit writes the current Infos to disk with a fresh
 * last-connection time, then raises UserChanged. Loading, clearing and explicit commits therefore
 * all notify listeners.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using NLog;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Modules.AESEncrypteDecrypte;

namespace JaldeMex.Omega.Services.AppSettings
{
    public class User
    {
        #region Singleton

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        private static User instance;

        /// <summary>
        /// This is a public delegate field, not an event, so any caller can replace or invoke it.
        /// Commit calls it after each save.
        /// </summary>
        public EventHandler UserChanged;

        private User() { }

        public static User Instance
        {
            get
            {
                if (instance == null)
                {
                    // A new instance starts with a default Infos: an empty token and placeholder
                    // profile values.
                    instance = new User { Infos = new UserSettings.Infos() };
                }

                return instance;
            }
        }

        #endregion Singleton

        public UserSettings.Infos Infos { get; set; }

        private static bool LoadFromFile()
        {
            try
            {
                var ConfigSettings = DIHelper.GetRequiredService<IConfigSettings>() as JaldeMex.Omega.Configuration.IConfigSettings;

                var filePath = ConfigSettings.UserProfileFileName;

                // If not found in the current dir then in the application dir
                if (!System.IO.File.Exists(filePath))
                {
                    // If neither the current directory nor the assembly folder holds the file, the
                    // StreamReader throws and the method returns false.
                    filePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), ConfigSettings.UserProfileFileName);
                }

                using (System.IO.StreamReader reader = new System.IO.StreamReader(filePath))
                {
                    String contents = reader.ReadToEnd();

                    reader.Close();

                    string key = ConfigSettings.GlobalAESKey;

                    string decryptedContents = AESEncrypteDecrypte.DecrypteStringWithPassword(contents, key);

                    // Commit saves again the file just read, which updates LastConnection, and
                    // then notifies listeners.
                    Instance.Infos = JsonConvert.DeserializeObject<UserSettings.Infos>(decryptedContents);

                    Instance.Commit();

                    return true;
                }
            }
            catch (Exception error)
            {
                logger.Error(error, "Error while loading user settings from file. \n{0}", error);

                return false;
            }
        }

        /// <summary>
        /// Always writes to the configured name as given, resolved against the current directory,
        /// even when LoadFromFile read the copy beside the assembly.
        /// </summary>
        private static bool SaveToFile()
        {
            try
            {
                var ConfigSettings = DIHelper.GetRequiredService<IConfigSettings>() as JaldeMex.Omega.Configuration.IConfigSettings;

                // Whole seconds since the Unix epoch in UTC, truncated to int. For example, 90.7
                // seconds after the epoch is stored as 90.
                Instance.Infos.LastConnection = (int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;

                string toBeConverted = JsonConvert.SerializeObject(Instance.Infos);

                string key = ConfigSettings.GlobalAESKey;

                string cryptedString = AESEncrypteDecrypte.EncrypteStringWithPassword(toBeConverted, key);

                // The StreamWriter replaces any existing file, and WriteLine adds a line break
                // after the cipher text.
                System.IO.StreamWriter file = new System.IO.StreamWriter(ConfigSettings.UserProfileFileName);

                file.WriteLine(cryptedString);

                file.Close();

                return true;
            }
            catch (Exception error)
            {
                logger.Error(error, "Error while saving user settings to file. \n{0}", error);

                return false;
            }
        }

        public static void Initialize()
        {
            // A load failure covers a missing file, failed decryption and bad JSON. Clear already
            // saves through Commit, so the extra SaveToFile writes the same defaults a second
            // time.
            if (!LoadFromFile())
            {
                Clear();
                SaveToFile();
            }
        }

        public static void Clear()
        {
            Instance.Infos = new UserSettings.Infos();

            Instance.Commit();
        }

        /// <summary>
        /// SaveToFile only logs its failures, so listeners are notified even when nothing was
        /// written. The handler read is the singleton's, and this object is passed as the sender.
        /// </summary>
        public void Commit()
        {
            SaveToFile();

            if (Instance.UserChanged != null)
            {
                Instance.UserChanged(this, EventArgs.Empty);
            }
        }
    }
}
