/*
 * Keeps one open project in the static CurrentProject and drives the project database through
 * DatabaseFactory, which holds one current database at a time, so methods close dialog windows and
 * the current database before opening another. A project on disk is a database file, created from
 * a template when missing, plus a JSON metadata file beside it with the metadata extension and an
 * optional thumbnail image. The Project object itself lives as a JSON blob inside that database.
 * Creating, opening and duplicating write metadata, open the database, then save or load the blob
 * in that order. Scans across projects, such as the third-party device queries, open each
 * project's database in turn and reopen the current project's database afterwards. Dialog windows
 * registered through AddWindow are kept in a shared list so any project switch can close them all.
 */
namespace JaldeMex.Omega.Services.ProjectManagement
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    using NLog;

    using Welsaria.Omega.Core.Design;
    using Welsaria.Omega.Core.Library.Products;
    using Welsaria.Omega.Core.Model;

    using JaldeMex.Omega.Common.Controls;
    using JaldeMex.Omega.Common.Toolkit;
    using JaldeMex.Omega.Configuration;
    using JaldeMex.Omega.Services.AppSettings;
    using JaldeMex.Omega.Services.ProjectManagement.UiState;

    using AppSettings = JaldeMex.Omega.AppPreferences.AppSettings;

    /// <summary>
    /// Project management service
    /// </summary>
    public class ProjectManagerService
    {
        #region Constants

        /// <summary>
        /// Key of the blob inside each project database that holds the serialized Project;
        /// SaveProjectBlob writes it and LoadDatabaseProjectBlob reads it, so both must use the
        /// same key.
        /// </summary>
        private const string DatabaseProjectBlobName = "omega-project";

        /// <summary>
        /// Relative path of the empty database copied when a project file does not exist yet;
        /// OpenCoreDatabase tries it against the working directory first and then the assembly
        /// folder.
        /// </summary>
        private const string DatabaseTemplateFile = "Database" + @"\template.odb";
        /// <summary>
        /// The thumbnail sits beside the project file under this extension, so deleting a project
        /// finds it by swapping the project file's extension.
        /// </summary>
        private const string ProjectThumbnailExtension = ".jpg";
        /// <summary>
        /// Appended to the source name of a duplicated project, followed by a timestamp down to the
        /// millisecond.
        /// </summary>
        private const string CopySuffix = "_copy";

        #endregion

        #region Logging

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Variables

        /// <summary>
        /// OmegaProject object which encapsulates the currently opened project.
        /// Use this object too share the Project object, the Installation object and the Project Metadata object between views.
        /// </summary>
        public static OmegaProject CurrentProject;

        #endregion

        #region Public methods

        /// <summary>
        /// Create a brand new project.
        /// The project metadata is written to disk and the project database is opened.
        /// </summary>
        public static OmegaProject CreateProject(Project project)
        {
            // Dialogs belong to the project being left, and the current database must be closed
            // before OpenCoreDatabase opens another, because DatabaseFactory keeps one current
            // database.
            CloseAllWindows();
            DatabaseFactory.CloseCurrentDatabase();
            var configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;

            // The metadata records that an integrator build or an admin user created the project;
            // OpenProject recomputes this flag on every open.
            var isCreatedByExpert = configSettings.IsIntegratorVersion ||
                                    AppSettings.KonamiCode.Instance.IsAdmin;

            // Characters not allowed in file names are stripped rather than replaced, so a project
            // named "A/B: test" gets the file name "AB test"; the project name itself keeps the
            // original text.
            var fileName = project.ProjectName;
            foreach (var invalidFileNameChar in Path.GetInvalidFileNameChars())
            {
                fileName = fileName.Replace(invalidFileNameChar.ToString(), string.Empty);
            }

            var path = Path.Combine(
                configSettings.OmegaProjectFolderPath, 
                fileName + configSettings.MetadataFileExtensionOpf);
            // An existing project file is never reused: suffixes _1, _2 and so on are tried in
            // turn, so with Home and Home_1 taken the new file becomes Home_2. Only the project
            // file is checked, not the metadata file.
            var suffix = 1;
            while (File.Exists(path))
            {
                path = Path.Combine(
                    configSettings.OmegaProjectFolderPath, 
                    fileName + "_" + (suffix++) + configSettings.MetadataFileExtensionOpf);
            }

            // Metadata is written before the database exists, flagged new and not corrupted;
            // OpenCoreDatabase then finds no file at this path and copies the template there.
            var projectMetadata = SaveMetadata(project, path, false, true, isCreatedByExpert);

            OpenCoreDatabase(projectMetadata);
            // Catalogs are loaded for the region named by the project's catalog preference, not
            // the application default.
            InitializeCatalogs(AppSettings.Region.GetRegionByCode(project.ProjectPreferences.Catalog).AsRegionCode);
            // The blob is not written here: these fields and the Project live only in memory until
            // the next SaveProject call writes them to the database.
            project.LastSaveProjectName = project.ProjectName;
            project.ProjectApplicationVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // The installation comes from the database just opened, and the result also becomes
            // CurrentProject.
            return CurrentProject = new OmegaProject(projectMetadata, project, InstallationDesigner.GetInstallation(), path);
        }

        /// <summary>
        /// Deletes the project file of the specified project, with its metadata and thumbnail files
        /// </summary>
        /// <param name="projectMetadata">The metadata of the project to delete.</param>
        public static void DeleteProject(ProjectMetadata projectMetadata)
        {
            // The open project's database holds its file, so it is closed before deleting.
            if (null != CurrentProject && CurrentProject.ProjectMetadata.Id == projectMetadata.Id)
            {
                DatabaseFactory.CloseCurrentDatabase();
            }

            // Delete the project file
            if (File.Exists(projectMetadata.Path))
            {
                // File.Delete throws while another handle still holds the file, so up to 10
                // attempts are made, one second apart; setting nbTry to 0 after a success ends the
                // loop. If all attempts fail the last error is rethrown, and the metadata and
                // thumbnail below are kept.
                var nbTry = 10;
                do
                {
                    try
                    {
                        File.Delete(projectMetadata.Path);
                        System.Threading.Thread.Sleep(500);

                        nbTry = 0;
                    }
                    catch (Exception)
                    {
                        // retry
                        nbTry--;
                        if (nbTry == 0)
                        {
                            throw;
                        }

                        System.Threading.Thread.Sleep(1000);
                    }
                }
                while (nbTry > 0);
            }

            // Delete metadata file
            var configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;

            // The metadata and thumbnail files are found by swapping the project file's extension,
            // so they must share its base name.
            if (File.Exists(Path.ChangeExtension(projectMetadata.Path, configSettings.MetadataFileExtensionOmd)))
            {
                File.Delete(Path.ChangeExtension(projectMetadata.Path, configSettings.MetadataFileExtensionOmd));
            }

            // Delete thumbnail file
            if (File.Exists(Path.ChangeExtension(projectMetadata.Path, ProjectThumbnailExtension)))
            {
                File.Delete(Path.ChangeExtension(projectMetadata.Path, ProjectThumbnailExtension));
            }

            // If the deleted project is the open one, CurrentProject is cleared; its database
            // was closed above.
            if (null != CurrentProject)
            {
                if (CurrentProject.ProjectMetadata.Id == projectMetadata.Id)
                {
                    CurrentProject = null;
                }
            }
        }

        /// <summary>
        /// Closes the currently opened project.
        /// Future operations won't be possible until a project is reopened.
        /// </summary>
        public static void CloseProject()
        {
            // CurrentProject is left unchanged, which lets DuplicateProject and the third-party
            // scans reopen its database afterwards with OpenCoreDatabase.
            CloseAllWindows();
            DatabaseFactory.CloseCurrentDatabase();
        }

        /// <summary>
        /// Cleans and saves project blob to disk.
        /// </summary>
        /// <param name="omegaProject">Project and installation of the project to save (omegaProject)</param>
        public static void CleanAndSaveProjectBlob(OmegaProject omegaProject)
        {
            // A null project is ignored, so callers may pass CurrentProject before any project is
            // open.
            if (null == omegaProject)
            {
                return;
            }

            // Stale UI-state blobs are deleted from the installation before the project blob is
            // rewritten, so one save leaves only blobs for existing actuators and floors.
            CleanBlobs(omegaProject.Installation);
            SaveProjectBlob(omegaProject.Project, omegaProject.Installation);
        }

        /// <summary>
        /// Save project metadata to disk.
        /// </summary>
        public static void SaveProjectMetadata(OmegaProject omegaProject)
        {
            if (null == omegaProject)
            {
                return;
            }

            // Two timestamps are kept: a display string in local time with the current culture's
            // short date and time pattern, and below it the seconds since the Unix epoch in UTC
            // written with invariant culture, so 90.5 seconds after the epoch is stored as "90.5"
            // on any machine.
            omegaProject.Project.ProjectLastSaveTimeStamp = DateTime.Now.ToString("g");

            // Set datetime in unixtimestamp
            omegaProject.Project.ProjectLastSaveUnixTimeStamp = (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds.ToString(
                System.Globalization.CultureInfo.InvariantCulture);

            // Metadata is rebuilt from the project and the flags of the existing metadata rather
            // than edited in place, then written to disk; IsNewProject is carried over unchanged.
            var metadata = SaveMetadata(
                omegaProject.Project, 
                omegaProject.ProjectPath, 
                omegaProject.ProjectMetadata.IsProjectCorrupted,
                omegaProject.ProjectMetadata.IsNewProject,
                omegaProject.ProjectMetadata.IsCreatedByExpert,
                omegaProject.ProjectMetadata.IsTestOnlyProject);

            omegaProject.ProjectMetadata = metadata;
            // Saving metadata also makes this project the current one, whichever project was
            // current before.
            CurrentProject = omegaProject;
        }

        /// <summary>
        /// save project blob and metadata to disk.
        /// </summary>
        public static void SaveProject(OmegaProject omegaProject, bool cleanProjectBlob)
        {
            // A null project is ignored, as in the two save methods called below.
            if (null == omegaProject)
            {
                return;
            }

            // Save project
            if (cleanProjectBlob)
            {
                // The blob is written before the metadata; SaveProjectBlob reports database write
                // failures with a dialog instead of throwing, so the metadata timestamps are
                // updated even then.
                CleanAndSaveProjectBlob(omegaProject);
            }
            else
            {
                SaveProjectBlob(omegaProject.Project, omegaProject.Installation);
            }

            // Save metadata
            SaveProjectMetadata(omegaProject);
        }

        /// <summary>
        /// GetAllProjects sorts newest first and leaves out test-only projects, so this opens the
        /// most recently written regular project with catalogs loaded, or returns null when there
        /// is none or the open fails.
        /// </summary>
        public static OmegaProject OpenLastProject()
        {
            var projects = GetAllProjects();
            if (projects.Any())
            {
                var project = projects.First();
                return (OpenProjectAndInitCatalog(project));
            }

            return (null);
        }

        /// <summary>
        /// Open project and its metadata and init Catalog missing parts such as language, address scheme, third party, party models
        /// </summary>
        /// <param name="metadata"></param>
        /// <returns></returns>
        public static OmegaProject OpenProjectAndInitCatalog(ProjectMetadata metadata)
        {
            // Same as OpenProject, but also loads the catalogs for the project's catalog region
            // before the installation is synced.
            return OpenProject(metadata, true);
        }

        /// <summary>
        /// Open a project and its metadata (no catalog refresh)
        /// </summary>
        /// <param name="metadata"></param>
        /// <returns></returns>
        public static OmegaProject OpenProject(ProjectMetadata metadata, bool initCatalog = false)
        {
            // Close dialogs and the current database, open or create this project's database, then
            // read the Project blob. Exceptions thrown by OpenCoreDatabase and
            // LoadDatabaseProjectBlob are not caught in this method and reach the caller.
            CloseAllWindows();
            DatabaseFactory.CloseCurrentDatabase();
            OpenCoreDatabase(metadata);
            Installation installation = InstallationDesigner.GetInstallation();
            Project project = LoadDatabaseProjectBlob(metadata, installation);
            // The project is null only if the blob deserializes to null; then nothing is opened
            // and null is returned without a dialog.
            if (null != project)
            {
                // The name stored in the blob is replaced by the metadata name, and the save at
                // the end writes that name back into the blob.
                if (project.ProjectName != metadata.Name)
                {
                    project.ProjectName = metadata.Name;
                }
                
                // 6101329: always set CreatedByExpert to (version expert) or (super user) 
                try
                {
                    var configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;
                    // The flag reflects who opens the project now, overwriting the value stored
                    // when the project was created.
                    metadata.IsCreatedByExpert = configSettings.IsIntegratorVersion ||
                                                AppSettings.KonamiCode.Instance.IsAdmin;
                
                    
                    OmegaProject omegaProject = new OmegaProject(metadata, project, installation, metadata.Path);

                    // 604005 : Force to set country to none when the loaded project contains an unavailable country for a newly set catalog
                    AppSettings.Country customerCountry = AppSettings.Country.GetCountryByEnum(omegaProject.Project.CustomerCountry);
                    // A customer country that is no longer among the selectable customer countries
                    // is reset to None instead of failing the open.
                    if (!AppSettings.Country.GetCustomerCountries().Exists(c => c == customerCountry))
                    {
                        omegaProject.Project.CustomerCountry = AppSettings.CountryEnum.None;
                    }

                    string catalogLang = omegaProject.Project.ProjectPreferences.Catalog;
                    // Default region, replaced below when the catalog code is recognized.
                    AppSettings.Region catalogRegion = AppSettings.Region.Default;

                    // An unrecognized catalog code and a recognized region outside the catalog
                    // regions both show an error and return null; unlike the outer catch, these
                    // two paths do not tag the project as corrupted.
                    try
                    {
                        catalogRegion = AppSettings.Region.GetRegionByCode(catalogLang);
                    }
                    catch (ArgumentException)
                    {
                        // Unexpected catalog Language => The two first letters of project preference are not a valid language for catalog
                        var dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
                        string message = string.Format(Services.Resources.Resources_Preferences.msgErrorOpenProject, string.Format(Services.Resources.Resources_Preferences.msgErrorOpenProjectCatalogLanguage, catalogLang));
                        dialogService.ShowDialog(message, true,
                                Services.Resources.Resources_Preferences.projectErrorModalTitle,
                                DialogServiceButtons.Ok_OnlyButton,
                                DialogServiceIcon.Error_Icon);
                        return null;
                    }

                    var catalogRegions = AppSettings.Region.GetCatalogRegions().Exists(r => r == catalogRegion);
                    if (!catalogRegions)
                    {
                        // Unavailable project preference catalog
                        var dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
                        var message = string.Format(Services.Resources.Resources_Preferences.msgErrorOpenProject, string.Format(Services.Resources.Resources_Preferences.msgErrorOpenProjectCatalogLanguage, catalogRegion));
                        dialogService.ShowDialog(
                                message, true,
                                Services.Resources.Resources_Preferences.projectErrorModalTitle,
                                DialogServiceButtons.Ok_OnlyButton,
                                DialogServiceIcon.Error_Icon);
                        return null;
                    }

                    // Can't load catalog when GroupAddressScheme is not initialize
                    if (project.ProjectPreferences.GroupAddressScheme == AppSettings.GroupAddressSchemeEnum.Undefined)
                    {
                        // An undefined scheme is migrated from the stored scheme name when one is
                        // present, otherwise set to None, so the preference is defined before the
                        // catalogs are loaded below.
                        if (!string.IsNullOrEmpty(project.ProjectPreferences.SelectedGrpAddressScheme))
                        {
                            AppSettings.GroupAddressScheme gAddScheme =
                                AppSettings.GroupAddressScheme.GetGroupAddressSchemeFromEnum(project.ProjectPreferences.SelectedGrpAddressScheme);
                            project.ProjectPreferences.GroupAddressScheme = gAddScheme.ToEnum();
                        }
                        else
                        {
                            project.ProjectPreferences.GroupAddressScheme = AppSettings.GroupAddressSchemeEnum.None;
                        }
                    }

                    // Only the initCatalog path loads catalogs here; plain OpenProject keeps
                    // whatever catalogs are already loaded.
                    if (initCatalog)
                    {
                        // Init catalog with this Installation and the project catalog
                        InitializeCatalogs(
                            AppSettings.Region.GetRegionByCode(omegaProject.Project.ProjectPreferences.Catalog).AsRegionCode);
                    }

                    // The installation is synced with the library after the catalogs are in place,
                    // then saved with blob cleaning, so every successful open rewrites the blob
                    // and metadata and sets CurrentProject.
                    InstallationDesigner.SyncWithLibrary(installation);

                    SaveProject(omegaProject, true);
                    return omegaProject;
                }
                catch (Exception e)
                {
                    // Any other failure during the open shows its message in the error dialog and
                    // marks the project corrupted in its metadata file before returning null.
                    IDialogService dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
                    var message = string.Format(Services.Resources.Resources_Preferences.msgErrorOpenProject, e.Message);
                    dialogService.ShowDialog(
                                message, true,
                                Services.Resources.Resources_Preferences.projectErrorModalTitle,
                                DialogServiceButtons.Ok_OnlyButton,
                                DialogServiceIcon.Error_Icon);
                    
                    // project cannot be opened
                    TagProjectAsCorrupted(metadata);

                    return null;
                }
            }

            // project cannot be opened
            return null;
        }

        /// <summary>
        /// Duplicate a project : create a project just like the one referenced by the project id you gave in parameter, named with "NAME_OF_THE_PROJECT_TO_BE_DUPLICATED + DATE".
        /// </summary>
        public static void DuplicateProject(ProjectMetadata projectMetadata)
        {
            // Kept outside the try so the catch can delete a copied project file if a later step
            // fails.
            string projectPath = string.Empty;
            try
            {
                // The source blob can only be read from the open database: it is opened when
                // nothing is open, or after closing a different current project; when the source
                // is already current, its open database is reused.
                if (null == CurrentProject)
                {
                    OpenCoreDatabase(projectMetadata);
                }
                else
                {
                    if (CurrentProject.ProjectMetadata.Id != projectMetadata.Id)
                    {
                        CloseProject();
                        OpenCoreDatabase(projectMetadata);
                    }    
                }

                Installation installation = InstallationDesigner.GetInstallation();

                // The millisecond timestamp makes copy names distinct, so copying Home gives
                // Home_copy followed by 17 digits.
                string now = DateTime.Now.ToString("yyyyMMddHHmmssfff");

                string name = projectMetadata.Name + CopySuffix + now;
                
                // A new Project is built from the loaded one and given the copy name, used both as
                // project name and last saved name.
                Project toDuplicateProject = new Project(LoadDatabaseProjectBlob(projectMetadata, installation))
                {
                    ProjectName = name,
                    LastSaveProjectName = name
                };

                var configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;
                projectPath = Path.Combine(configSettings.OmegaProjectFolderPath, name + configSettings.MetadataFileExtensionOpf);

                // Try to copy the project file
                try
                {
                    // The whole database file is copied, overwriting any file at the target, so
                    // the copy carries the full installation; its Project blob still holds the old
                    // name until rewritten below.
                    System.IO.File.Copy(projectMetadata.Path, projectPath, true);
                }
                catch (Exception e)
                {
                    logger.Error("Impossible to duplicate the project file : " + projectMetadata.Path + ", catching the exception :");
                    logger.Error(e.ToString());
                    throw;
                }

                // Try to copy the project file image
                var projectImagePath = Path.Combine(configSettings.OmegaProjectFolderPath, projectMetadata.Name + ProjectThumbnailExtension);
                // The thumbnail is looked up by the source project's name in the project folder
                // and copied under the new name; a failed copy aborts the duplicate through the
                // outer catch.
                if (File.Exists(projectImagePath))
                {
                    string newImagePath = Path.Combine(configSettings.OmegaProjectFolderPath, name + ProjectThumbnailExtension);
                    try
                    {
                        System.IO.File.Copy(projectMetadata.ProjectImageSource, newImagePath, true);
                    }
                    catch (Exception e)
                    {
                        logger.Error("Impossible to duplicate the project file : " + projectMetadata.Path + ", catching the exception :");
                        logger.Error(e.ToString());
                        throw;
                    }
                }

                // The copy's metadata is flagged new and not corrupted, and keeps the source
                // project's expert flag.
                ProjectMetadata newProjectMetadata = SaveMetadata(toDuplicateProject, projectPath, false, true, projectMetadata.IsCreatedByExpert);

                // The copy's database is opened so the renamed Project can be written into it in
                // place of the source's blob.
                CloseProject();
                OpenCoreDatabase(newProjectMetadata);

                installation = InstallationDesigner.GetInstallation();
                SaveProjectBlob(toDuplicateProject, installation);
            }
            catch (Exception e)
            {
                // On any failure the copied project file is removed, the error is logged and a
                // dialog is shown; the exception does not reach the caller.
                if (File.Exists(projectPath))
                {
                    File.Delete(projectPath);
                }

                logger.Error(e, $"Error while duplicating project {e}");
                IDialogService dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
                var message = Services.Resources.Resources_ProjectManagement.msgErrorDuplicateProject;
                dialogService.ShowDialog(
                message, true,
                Services.Resources.Resources_ProjectManagement.errorModalTitle,
                DialogServiceButtons.Ok_OnlyButton,
                DialogServiceIcon.Error_Icon);
            }
            finally
            {
                // In every case the database opened for duplication is closed and the current
                // project's database, if any, is reopened; CurrentProject itself is never changed
                // by duplication.
                CloseProject();
                if (null != CurrentProject)
                {
                    OpenCoreDatabase(CurrentProject.ProjectMetadata);
                }
            }
        }

        /// <summary>
        /// Gets the list of all Omega projects
        /// </summary>
        /// <returns>A list of project metadata</returns>
        public static ICollection<ProjectMetadata> GetAllProjects(bool withTestProjects = false)
        {
            var projects = new List<ProjectMetadata>();

            IConfigSettings settings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;

            // Get all project metadata
            if (Directory.Exists(settings.OmegaProjectFolderPath))
            {
                // Projects are found by the project file extension; each one's metadata comes from
                // the sibling file with the metadata extension when that file exists.
                foreach (var projectFile in Directory.GetFiles(settings.OmegaProjectFolderPath, "*" + settings.MetadataFileExtensionOpf))
                {
                    var projectFileOmd = Path.ChangeExtension(projectFile, settings.MetadataFileExtensionOmd);
                    if (File.Exists(projectFileOmd))
                    {
                        ProjectMetadata savedMetadata = JsonConvert.DeserializeObject<ProjectMetadata>(File.ReadAllText(projectFileOmd));
                        // Test-only projects are skipped unless requested; a project without a
                        // metadata file is always listed, with metadata built from its path alone.
                        if (withTestProjects || !savedMetadata.IsTestOnlyProject)
                        {
                            projects.Add(new ProjectMetadata(savedMetadata, projectFile));
                        }
                    }
                    else
                    {
                        projects.Add(new ProjectMetadata(projectFile));
                    }
                }
            }

            // Sort projects by date desc
            projects.Sort((project1, project2) => DateTime.Compare(project2.LastWriteDate, project1.LastWriteDate));

            return projects;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Builds metadata from the project and writes it as JSON next to the project file,
        /// creating the folder when needed, and returns the same object so callers can keep it on
        /// the OmegaProject.
        /// </summary>
        private static ProjectMetadata SaveMetadata(
            Project project, 
            string projectPath, 
            bool isCorrupted, 
            bool isNew, 
            bool isCreatedByExpert, 
            bool isTestOnly=false)
        {
            // Create mandatory project metadata
            ProjectMetadata projectMetadata = new ProjectMetadata(project, projectPath, isNew)
            {
                IsProjectCorrupted = isCorrupted,
                IsTestOnlyProject = isTestOnly, 
                IsCreatedByExpert = isCreatedByExpert
            };

            var configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;

            // Save project metadata
            var projectMetadataFile = Path.ChangeExtension(projectPath, configSettings.MetadataFileExtensionOmd);

            // Create directory if necessary
            var dirName = Path.GetDirectoryName(projectPath);
            if (!Directory.Exists(dirName))
            {
                Directory.CreateDirectory(dirName);
            }

            // File.CreateText truncates an existing metadata file, so each save replaces the whole
            // file.
            using (StreamWriter file = File.CreateText(projectMetadataFile))
            {
                JsonSerializer serializer = new JsonSerializer();
                serializer.Serialize(file, projectMetadata, typeof(ProjectMetadata));
            }

            return (projectMetadata);
        }

        /// <summary>
        /// Sets the corrupted flag on the given object and rewrites its metadata file the same way
        /// SaveMetadata does, keeping every other field of that object as it is.
        /// </summary>
        public static void TagProjectAsCorrupted(ProjectMetadata projectMetadata)
        {
            var configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;

            projectMetadata.IsProjectCorrupted = true;

            // Save project metadata
            var projectMetadataFile = Path.ChangeExtension(projectMetadata.Path, configSettings.MetadataFileExtensionOmd);

            // Create directory if necessary
            var dirName = Path.GetDirectoryName(projectMetadata.Path);
            if (!Directory.Exists(dirName))
            {
                Directory.CreateDirectory(dirName);
            }

            using (StreamWriter file = File.CreateText(projectMetadataFile))
            {
                JsonSerializer serializer = new JsonSerializer();
                serializer.Serialize(file, projectMetadata, typeof(ProjectMetadata));
            }
        }

        /// <summary>
        /// A missing database file is created from the template, so a new project path yields an
        /// empty database; every failure, including a missing template or a failed open, is logged
        /// and rethrown as InvalidProjectException carrying the metadata.
        /// </summary>
        public static void OpenCoreDatabase(ProjectMetadata project)
        {
            try
            {
                if (!File.Exists(project.Path))
                {
                    var configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;

                    if (!Directory.Exists(configSettings.OmegaProjectFolderPath))
                    {
                        Directory.CreateDirectory(configSettings.OmegaProjectFolderPath);
                    }

                    // The relative template path is kept when it exists relative to the working
                    // directory, otherwise it is combined with the assembly folder; the later
                    // Combine with the base directory returns an absolute path unchanged.
                    string databaseTemplateFile = DatabaseTemplateFile;
                    if (!File.Exists(DatabaseTemplateFile))
                    {
                        var executingAssemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                        if (executingAssemblyPath != null)
                        {
                            databaseTemplateFile = Path.Combine(executingAssemblyPath, DatabaseTemplateFile);
                        }
                    }
                    // File.Copy does not overwrite, which fits because this branch runs only when
                    // the project file is absent.
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, databaseTemplateFile), project.Path);
                    logger.Info("Database file does not exist yet, creating it at : "+ project.Path);
                }

                DatabaseFactory.OpenCurrentDatabase(project.Path);
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
                throw new InvalidProjectException("Impossible to open project database", ex, project);
            }
        }

        /// <summary>
        /// (re)write blob data for the main project
        /// </summary>
        /// <param name="project">The project to save</param>
        /// <param name="installation">The installation.</param>
        public static void SaveProjectBlob(Project project, Installation installation)
        {
            // The project is serialized to a JSON string, and that string is serialized again as a
            // JSON string literal, so the blob holds one quoted, escaped string;
            // LoadDatabaseProjectBlob undoes the two steps in reverse order.
            MemoryStream mStrm = new MemoryStream();
            using (StreamWriter swtr = new StreamWriter(mStrm))
            {
                var jwtr = new JsonTextWriter(swtr);
                var ser = new JsonSerializer();
                ser.Serialize(jwtr, JsonConvert.SerializeObject(project));
                // Flushing pushes the buffered text through the StreamWriter into the
                // MemoryStream, which must happen before its buffer is read.
                jwtr.Flush();
                try
                {
                    // A failed database write is logged and shown as a warning but not rethrown,
                    // so SaveProject goes on to write the metadata.
                    installation.SaveBlob(DatabaseProjectBlobName, mStrm.ToArray());
                }
                catch (Exception e)
                {
                    logger.Error("Impossible to save blob, catching the exception :");
                    logger.Error(e.ToString());

                    IDialogService dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
                    dialogService.ShowDialog(
                        Services.Resources.Resources_ProjectManagement.errorSavingProject, true,
                        Services.Resources.Resources_ProjectManagement.errorModalTitle, DialogServiceButtons.Ok_OnlyButton, DialogServiceIcon.Warning_Icon);
                }
            }
        }

        private static Project LoadDatabaseProjectBlob(ProjectMetadata metadata, Installation installation)
        {
            // A missing blob means the database holds no project and raises EmptyProjectException;
            // any read or parse error becomes InvalidProjectException, both carrying the metadata.
            var projectBytes = installation.GetBlob(DatabaseProjectBlobName);
            if (null == projectBytes)
            {
                throw new EmptyProjectException("The database project blob is empty", null, metadata);
            }

            try
            {
                Project prj;
                using (StreamReader sr = new StreamReader(new MemoryStream(projectBytes)))
                {
                    JsonTextReader reader = new JsonTextReader(sr);
                    // First the outer JSON string literal is read, then its content is parsed as
                    // the Project.
                    string projectJson = new JsonSerializer().Deserialize<string>(reader);
                    prj = JsonConvert.DeserializeObject<Project>(projectJson);
                }

                return (prj);
            }
            catch (Exception e)
            {
                logger.Error(e, "Error while reading database project blob {0}.\n{1}", metadata.Path, e);
                throw new InvalidProjectException("Impossible to read database project blob", e, metadata);
            }
        }

        /// <summary>
        /// Un-named library function that serialize any information set into a JSON and store it in database
        /// </summary>
        /// <param name="installation"></param>
        /// <param name="blobId"></param>
        /// <param name="blobData"></param>
        public static void SaveBlob(Installation installation, string blobId, object blobData)
        {
            // Same two-layer encoding as the project blob, for any object and blob id; read it
            // back with GetBlob. Failures are only logged, so callers are not told when the write
            // fails.
            MemoryStream memoryStream = new MemoryStream();
            using (StreamWriter streamWriter = new StreamWriter(memoryStream))
            {
                var jsonWriter = new JsonTextWriter(streamWriter);
                var serializer = new JsonSerializer();
                serializer.Serialize(jsonWriter, JsonConvert.SerializeObject(blobData));
                jsonWriter.Flush();
                try
                {
                    installation.SaveBlob(blobId, memoryStream.ToArray());
                }
                catch (Exception e)
                {
                    logger.Error(e, "Error while saving blob {0}.\n{1}", blobId, e);
                }
            }
        }

        /// <summary>
        /// Single encoding: the UTF-8 bytes of the JSON text itself, so blobs written here must be
        /// read with GetBlobJson, not GetBlob.
        /// </summary>
        public static void SaveBlobJson(Installation installation, string blobId, object blobData)
        {
            try
            {
                installation.SaveBlob(blobId, System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(blobData)));
            }
            catch (Exception e)
            {
                logger.Error(e, "Error while saving blob {0}.\n{1}", blobId, e);
            }
        }

        /// <summary>
        /// Un-named library function that retrieve a library stored in database and DeSerialize it from a JSON.
        /// Type template defines that the retrieved value should be of the required type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="installation"></param>
        /// <param name="blobId"></param>
        /// <returns></returns>
        public static object GetBlob<T>(Installation installation, string blobId)
        {
            // A missing blob returns null, the same result as a blob that fails to convert to T.
            var blobBytes = installation.GetBlob(blobId);
            if (null == blobBytes)
            {
                return null;
            }

            try
            {
                object prj;
                using (StreamReader sr = new StreamReader(new MemoryStream(blobBytes)))
                {
                    JsonTextReader reader = new JsonTextReader(sr);
                    // Reading as object takes the outer layer: a blob from SaveBlob yields a
                    // string whose content is then parsed as T through the dynamic call, while a
                    // blob holding a plain JSON array yields a JArray converted directly to T.
                    var blobContent = new JsonSerializer().Deserialize<object>(reader);
                    if (blobContent is JArray)
                    {
                        prj = ((JArray)blobContent).ToObject(typeof(T));
                    }
                    else
                    {
                        prj = JsonConvert.DeserializeObject<T>((dynamic)blobContent);
                    }
                }

                return (prj);
            }
            catch (JsonSerializationException e)
            {
                logger.Warn(e, "Error while reading blob {0}.\n{1}", blobId, e);
                return null;
            }
        }

        public static object GetBlobJson<T>(Installation installation, string blobId)
        {
            // Counterpart of SaveBlobJson: the bytes are decoded as UTF-8 and parsed in one step
            // as T.
            var blobBytes = installation.GetBlob(blobId);
            if (null == blobBytes)
            {
                return null;
            }

            try
            {
                return JsonConvert.DeserializeObject<T>(System.Text.Encoding.UTF8.GetString(blobBytes));
            }
            catch (JsonSerializationException e)
            {
                logger.Warn(e, "Error while reading blob {0}.\n{1}", blobId, e);
                return null;
            }
        }
        #endregion

        #region Clean blob

        /// <summary>
        /// Clean the project blob
        /// </summary>
        /// <param name="installation">The installation.</param>
        private static void CleanBlobs(Installation installation)
        {
            // Remove the blobs of actuators that no longer exist
            foreach (var panel in installation.GetPanels())
            {
                // For each panel, every id from 0 to the highest IPX bus device id that no device
                // uses has its UI-state blob deleted, so devices 0, 2 and 5 delete the blobs of
                // ids 1, 3 and 4; with no devices only the blob of id 0 is deleted. Ids above the
                // highest existing one are never visited.
                IReadOnlyCollection<BusDevice> actuators = panel.GetBusDevices(BusType.Ipx);
                var maxId = actuators.Any() ? actuators.Max(d => d.Id) : 0;

                // Check the actuators
                for (int actuatorId = 0; actuatorId <= maxId; actuatorId++)
                {
                    if (actuators.All(d => d.Id != actuatorId))
                    {
                        installation.DeleteBlob(BlobIdentifiers.GetActuatorsUiStateBlobId(actuatorId));
                    }
                }
            }

            // Remove the blobs of floors that no longer exist
            if (installation.GetAllDomains().Any(d => d.DomainType.Equals(DomainType.Floor)))
            {
                // Floors use the same rule: ids from 0 to the highest floor id that belong to no
                // floor lose their blob; the whole step is skipped when there is no floor, because
                // Max on an empty sequence throws.
                var maxFloorId = installation.GetAllDomains().Where(d => d.DomainType.Equals(DomainType.Floor)).Max(d => d.Id);

                for (int floorId = 0; floorId <= maxFloorId; floorId++)
                {
                    if (!installation.GetAllDomains().Any(d => d.Id == floorId && d.DomainType == DomainType.Floor))
                    {
                        installation.DeleteBlob(BlobIdentifiers.GetFloorsUiStateBlobId(floorId));
                    }
                }
            }

            // Delete temporary states
            installation.DeleteBlob(BlobIdentifiers.GetValidationIdentifyDevBlobId());
            // Because OpenProject saves with blob cleaning, these transient blobs are also removed
            // each time a project is opened.
            installation.DeleteBlob(BlobIdentifiers.GetValidationScanLineBlobId());
            installation.DeleteBlob(BlobIdentifiers.GetValidationScanBusBlobId());
            installation.DeleteBlob(BlobIdentifiers.GetValidationSelectedToolBlobId());
            installation.DeleteBlob(BlobIdentifiers.GetLinkFilterBlobId());
        }
        #endregion

        #region Third Party
        /// <summary>
        /// Return the List of all of Actuator_3rd_Party of the open project
        /// </summary>
        /// <param name="projectMd">Metadata of the project to open.
        /// If Null, the currently opend project will be used.</param>
        public static List<String> GetProjectThirdPartyDevices(ProjectMetadata projectMd = null)
        {
            // Open project and catch If unable to do so
            if (projectMd != null)
            {
                // With metadata given, that project's database is opened without closing the
                // current one first; a project that cannot be opened yields an empty list.
                try
                {
                    OpenCoreDatabase(projectMd);
                } catch (EmptyProjectException)
                {
                    return new List<String>();
                } catch (InvalidProjectException)
                {
                    return new List<String>();
                }
            }

            Installation installation = InstallationDesigner.GetInstallation();
            List<String> productIds = new List<String>();

            // One entry per third-party BACnet bus device, so an id used by several devices
            // appears several times; on error the list stays empty and the error is logged.
            try
            {
                // Get list of all 3rd party products ids
                productIds = installation.GetBusDevices(BusType.Bacnet)
                    .Where(busDevice => busDevice.Product.IsThirdParty)
                    .Select(busDevice => busDevice.Product.Id).ToList();
            }
            catch (Exception ex)
            {
                logger.Error("Error while getting devices from project " + projectMd?.Name + " : " + ex.ToString());
            }

            // close project
            if (projectMd != null)
            {
                // Only a database opened here is closed; with null metadata the current database
                // stays open.
                CloseProject();
            }

            return productIds;
        }

        /// <summary>
        /// Gets the ids of the Third Party devices referenced in all projects
        /// </summary>
        /// <returns>A list of all the String describing all the Third Party Devices</returns>
        public static List<String> GetProjectsThirdPartyDevices()
        {
            // Closes the current database and its dialog windows, scans every non-test project,
            // then reopens the current project's database; CurrentProject itself is not changed.
            // Ids can repeat within and across projects.
            ICollection<ProjectMetadata> projects = GetAllProjects();
            List<String> tpdInProject = new List<string>();

            // currentProject = project already open
            CloseProject();

            // test if a project contains our product
            foreach (var project in projects)
            {
                List<String> devices = GetProjectThirdPartyDevices(project);
                tpdInProject.AddRange(devices);
            }

            // reopen project
            if (CurrentProject != null)
            {
                OpenCoreDatabase(CurrentProject.ProjectMetadata);
            }
            
            return (tpdInProject);
        }

        /// <summary>
        /// Test if a Third Party device is referenced in any project
        /// </summary>
        /// <param name="productId">Id of the third party product</param>
        /// <returns>if the device is referenced</returns>
        public static bool IsThirdPartyDeviceInProjects(String productId)
        {
            // Stops at the first project that references the id, with the same close and reopen
            // around the scan as GetProjectsThirdPartyDevices.
            ICollection<ProjectMetadata> projects = GetAllProjects();
            bool isReferenced = false;

            // currentProject = project already open
            CloseProject();

            // test if a project contains our product
            foreach (var project in projects)
            {
                if (GetProjectThirdPartyDevices(project).Contains(productId))
                {
                    isReferenced = true;
                    break;
                }
            }

            // reopen project
            if (CurrentProject != null)
            {
                OpenCoreDatabase(CurrentProject.ProjectMetadata);
            }

            return (isReferenced);
        }
        #endregion

        #region Catalog

        //init the catalog language from the language selected in User Preferences or in the product by default
        private static void InitializeCatalogs(AppSettings.RegionCode catalogLocalization)
        {
            // Called by CreateProject and OpenProjectAndInitCatalog with the region code derived
            // from the project's catalog preference; the country catalog is loaded first, then the
            // third-party catalog.
            CountryCatalog.Initialize(catalogLocalization);
            ThirdPartyCatalog.Initialize();
        }

        #endregion

        /// <summary>
        /// Registry of open modal windows shared across the application; windows leave it through
        /// Modal_Closed when they close.
        /// </summary>
        public static List<ModalDialogWindow> _windows = new List<ModalDialogWindow>();      

        public static void AddWindow(ModalDialogWindow window, object tag)
        {
            // The tag groups windows so CloseWindowsWithTag can close a subset; the Closed handler
            // keeps the list in step with the windows still open.
            window.Tag = tag;
            window.Closed += Modal_Closed;
            _windows.Add(window);
        }

        public static void CloseAllWindows()
        {
            // Close any window opened
            foreach (var modal in _windows.ToList())
            {
                modal.Close();
            }
        }

        public static void CloseWindowsWithTag(object tag)
        {
            // Close any window opened with the specified tag
            foreach (var modal in _windows.Where(m => m.Tag == tag).ToList())
            {
                modal.Close();
            }
        }

        private static void Modal_Closed(object sender, EventArgs e)
        {
            var modal = sender as ModalDialogWindow;
            // The handler is removed so a closed window keeps no subscription before it is dropped
            // from the list.
            modal.Closed -= Modal_Closed;

            _windows.Remove(modal);
        }
    }
}
