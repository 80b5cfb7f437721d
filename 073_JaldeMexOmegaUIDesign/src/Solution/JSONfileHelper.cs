/*
 * Stores reusable solutions as JSON files in a Solutions folder under the software documents
 * folder, each named from the user name, a save timestamp and the solution Id. Loading reads
 * either every file or one chosen file, and a single loaded file is also copied into the folder
 * through SaveOnFile. Lookup and deletion by Id scan the file names and take the text between the
 * last underscore and the next dot. Before saving, CreateFile also resets the in-memory user
 * preferences: the current user list moves into JsonUserSettings and a new list holding a "none"
 * user replaces it.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.AppPreferences;
using JaldeMex.Omega.AppPreferences.AppSettings.PreferencesSettings;
using AppSettings = JaldeMex.Omega.AppPreferences.AppSettings;

namespace JaldeMex.Omega.UI.Design.Solution
{
    public class JSONfileHelper
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private const string SolutionFolder = "Solutions";
        IConfigSettings configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;

        /// <summary>
        /// Rebuilt on every access, so a change to SoftwareDocumentFolderPath applies to the next
        /// call.
        /// </summary>
        private string SolutionFolderPath { get { return Path.Combine(configSettings.SoftwareDocumentFolderPath, SolutionFolder); } }
        /// <summary>
        /// Loads all solutions from a directory.
        /// </summary>
        /// <returns>
        /// Returns the Object.
        /// </returns>
        public List<SolutionToSerialize> LoadSolutionsFromDirectory()
        {
            try
            {
                var jsonObjectList = new List<SolutionToSerialize>();

                // Creating the folder on first use gives an empty list instead of a
                // DirectoryNotFoundException.
                if (!Directory.Exists(SolutionFolderPath))
                {
                    Directory.CreateDirectory(SolutionFolderPath);
                }
                foreach (var fileName in Directory.GetFiles(SolutionFolderPath))
                {
                    // Each file is read inside its own try, so one unreadable or malformed file is
                    // logged and skipped while the others still load.
                    try
                    {
                        using (StreamReader sr = new StreamReader(fileName))
                        {
                            var reader = sr.ReadToEnd();
                            sr.Close();
                            var objectToDeserialize = JsonConvert.DeserializeObject<SolutionToSerialize>(reader);

                            jsonObjectList.Add(objectToDeserialize);
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex, "Error while loading solution from file {0}. Solution is ignored.\n {1}", fileName, ex);
                    }
                }
                return jsonObjectList;
            }
            catch (Exception ex)
            {
                // Only folder-level failures reach this catch; they are logged and rethrown to the
                // caller.
                logger.Error(ex, "Error while loading solutions: {0}", ex);
                throw;
            }
        }

        public SolutionToSerialize LoadSolutionFromFile(String fileName)
        {
            try
            {
                SolutionToSerialize objectToDeserialize = new SolutionToSerialize();
                // A null fileName skips all I/O and returns a new, empty SolutionToSerialize.
                if (fileName != null)
                {
                  using (StreamReader sr = new StreamReader(fileName))
                    {
                        var reader = sr.ReadToEnd();
                        sr.Close();
                        // Every successful load also writes a new file into the solutions folder
                        // under a fresh timestamped name with the same Id, so loading the same
                        // source twice leaves two files with that Id.
                        objectToDeserialize = JsonConvert.DeserializeObject<SolutionToSerialize>(reader);


                        //We serialize the file to get the needed base64 icon
                        this.SaveOnFile(objectToDeserialize);
                    }
                }
                return objectToDeserialize;
            }
            catch (Exception ex)
            {
                // Failures are logged and rethrown here, whereas the retrieve and delete methods
                // return null or false instead.
                logger.Error(ex, "Error while loading solution from file {0}: {1}", fileName, ex);
                throw;
            }
        }

        /// <summary>
        /// Loads first the file then the solution based on the file name.
        /// </summary>
        /// <param name="solutionToEditId">The solution to edit unique identifier.</param>
        /// <returns>
        /// The object from the file and the filename.
        /// </returns>
        public Tuple<SolutionToSerialize, string> RetrieveSolutionFromFile(string solutionToEditId)
        {
            try
            {
                string filePath = "";
                SolutionToSerialize objectToDeserialize = null;

                // The returned paths start with SolutionFolderPath, so filePath can be opened as
                // is. The loop does not stop at the first match, so when several files carry the
                // same Id the last one listed wins.
                foreach (var tmp in Directory.GetFiles(SolutionFolderPath))
                {
                    var tmpArray = Path.GetFileName(tmp).Split('_');
                    if (tmpArray.Length > 1)
                    {
                        // Example: x1_abc.json splits into "x1" and "abc.json", and the part
                        // before the first dot gives the Id abc. Names without an underscore are
                        // ignored.
                        var tmpguid = tmpArray[tmpArray.Length - 1].Split('.')[0];

                        if (tmpguid != null && tmpguid == solutionToEditId)
                        {
                            filePath = tmp;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(filePath))
                {
                    using (StreamReader sr = new StreamReader(filePath))
                    {
                        var reader = sr.ReadToEnd();
                        sr.Close();
                        objectToDeserialize = JsonConvert.DeserializeObject<SolutionToSerialize>(reader);
                    }
                }

                // No match yields a null solution with an empty path, and an exception yields null
                // instead of a tuple, so callers must check both.
                return new Tuple<SolutionToSerialize, string>(objectToDeserialize, filePath);
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Error while retrieving solution from file. Solution id = {0}: {1}", solutionToEditId, ex);
                return null;
            }

        }

        /// <summary>
        /// Deletes the file.
        /// </summary>
        /// <param name="solutionToDeleteId">The solution to delete unique identifier.</param>
        /// <returns>
        /// True or False.
        /// </returns>
        public bool DeleteFile(string solutionToDeleteId)
        {
            try
            {
                string filePath = "";
                bool isDeleted = false;

                // Uses the same Id matching as RetrieveSolutionFromFile; when several files carry
                // the Id, only the last one listed is deleted.
                foreach (var tmp in Directory.GetFiles(SolutionFolderPath))
                {
                    var tmpArray = Path.GetFileName(tmp).Split('_');
                    if (tmpArray.Length > 1)
                    {
                        // user_test-3.json
                        var tmpguid = tmpArray[tmpArray.Length - 1].Split('.')[0];

                        if (tmpguid != null && tmpguid == solutionToDeleteId)
                        {
                            filePath = tmp;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(filePath))
                {
                    File.Delete(filePath);
                    isDeleted = true;
                }

                // False means either that no file matched or that an exception was caught and
                // logged.
                return isDeleted;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Error while deleting solution file. Solution id = {0}: {1}", solutionToDeleteId, ex);
                return false;
            }
        }

        /// <summary>
        /// Edits the existing file.
        /// </summary>
        /// <param name="objectToSerialize">The object to serialize.</param>
        /// <param name="fileName">Name of the file.</param>
        public void EditExistingFile(SolutionToSerialize objectToSerialize, string fileName)
        {
            // Unlike the other methods, I/O and JSON errors here are not caught and reach the
            // caller.
            string json = File.ReadAllText(fileName);
            var solutionToSerialize = new SolutionToSerialize();
            // The stored file is loaded first so that fields not copied below keep their saved
            // values. Only the name, description, six category flags, image and icon are replaced.
            JsonConvert.PopulateObject(json, solutionToSerialize);

            solutionToSerialize.Name = objectToSerialize.Name;
            solutionToSerialize.Description = objectToSerialize.Description;
            solutionToSerialize.IsHeating = objectToSerialize.IsHeating;
            solutionToSerialize.IsBlinds = objectToSerialize.IsBlinds;
            solutionToSerialize.IsCooling = objectToSerialize.IsCooling;
            solutionToSerialize.IsShutters = objectToSerialize.IsShutters;
            solutionToSerialize.IsVentilation = objectToSerialize.IsVentilation;
            solutionToSerialize.IsLighting = objectToSerialize.IsLighting;
            solutionToSerialize.ImageForSerialization = objectToSerialize.ImageForSerialization;
            solutionToSerialize.IconForSerialization = objectToSerialize.IconForSerialization;

            // ReferenceLoopHandling.Ignore skips self-referencing members instead of throwing
            // during serialization.
            string serializationResult = JsonConvert.SerializeObject(solutionToSerialize, Formatting.None,
                new JsonSerializerSettings
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                });

            if (!Directory.Exists(SolutionFolderPath))
            {
                Directory.CreateDirectory(SolutionFolderPath);
            }
            // Path.Combine returns fileName unchanged when it is already rooted, as with the full
            // path returned by RetrieveSolutionFromFile, so the file read above is the one
            // overwritten.
            fileName = Path.Combine(SolutionFolderPath, fileName);
            StreamWriter writer = new StreamWriter(fileName);
            // WriteLine ends the file with a newline, while SaveOnFile writes the JSON alone.
            writer.WriteLine(serializationResult);
            writer.Close();
        }

        #region save file
        private void SaveOnFile(object objectToSerialize)
        {
            var username = AppSettings.Preferences.Instance.Infos.UserName;
            var jsonSetting = new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore
            };

            string serializationResult = JsonConvert.SerializeObject(objectToSerialize, Formatting.None, jsonSetting);
            // The timestamp is precise to the second, so two saves of the same Id by the same user
            // within one second get the same name and the second overwrites the first.
            string date = System.DateTime.Now.ToString("yyyyMMddHHmmss");
            // A direct cast: a non-null object of another type throws InvalidCastException, while
            // null passes the cast and leaves guid empty.
            var solutionToSerialize = (SolutionToSerialize)objectToSerialize;
            string guid = "";
            if (solutionToSerialize != null && solutionToSerialize.Id != null)
            {
                guid = solutionToSerialize.Id;
            }
            // A missing Id gives a name ending in "_.json", which the Id lookups read as an empty
            // Id.
            var fileName = username + date + "_" + guid + ".json";
            if (!Directory.Exists(SolutionFolderPath))
            {
                Directory.CreateDirectory(SolutionFolderPath);
            }
            fileName = Path.Combine(SolutionFolderPath, fileName);
            // Write the string to a file.
            File.WriteAllText(fileName, serializationResult);
        }
        #endregion

        #region Create file attributes.
        /// <summary>
        /// Creates the file.
        /// </summary>
        /// <param name="objectToSerialize">The object to serialize.</param>
        public void CreateFile(object objectToSerialize)
        {
            // The order matters: CreateBaseFile moves the current user list into JsonUserSettings
            // and empties it, then CreateUser adds a "none" user to the new list before the
            // solution is written.
            CreateBaseFile();
            CreateUser("none");
            this.SaveOnFile(objectToSerialize);
        }


        /// <summary>
        /// Creates the user.
        /// </summary>
        /// <param name="name">The name.</param>
        public static void CreateUser(string name = "none")
        {

            PreferencesUser me = new PreferencesUser { UserName = name };

            // The limit is checked after adding, so the list can hold 21 entries before one is
            // removed.
            AppSettings.Preferences.Instance.JsonUsers.Add(me);
            CheckUserLimitation();

        }

        public static void CheckUserLimitation()
        {
            // More than 20 users removes exactly one user per call, so a list of 22 only drops to
            // 21.
            if (AppSettings.Preferences.Instance.JsonUsers.Count > 20)
            {
                int min = 0;
                PreferencesUser remove = null;

                foreach (PreferencesUser user in AppSettings.Preferences.Instance.JsonUsers)
                {
                    if (user.UserId != "none")
                    {
                        // Users whose UserId is "none" are never removed. Example: LastConnexion
                        // values 5, 3 and 8 set min to 5 and then 3, so the user with 3 is
                        // removed.
                        if (remove == null || user.LastConnexion < min)
                        {
                            min = user.LastConnexion;
                            remove = user;
                        }
                    }
                }
                if (remove != null)
                    AppSettings.Preferences.Instance.JsonUsers.Remove(remove);
            }
        }

        /// <summary>
        /// Creates the base file.
        /// </summary>
        private static void CreateBaseFile()
        {
            // The existing JsonUsers list object is handed to USERS, and JsonUsers then points to
            // a new empty list, so later additions do not appear in USERS.
            AppSettings.Preferences.Instance.JsonUserSettings = new PreferencesBase
            {
                USERS = AppSettings.Preferences.Instance.JsonUsers
            };
            AppSettings.Preferences.Instance.JsonUsers = new List<PreferencesUser>();
        }
        #endregion
    }
}
