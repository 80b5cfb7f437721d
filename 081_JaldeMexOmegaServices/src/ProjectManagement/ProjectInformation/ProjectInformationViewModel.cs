/*
 * Backs a dialog that creates a new project or edits the open one. The constructor fills the
 * editable fields from the open project, or from application preferences for a new one. WPF
 * validation then calls the IDataErrorInfo indexer for each bound field, which keeps the messages
 * dictionary current; that dictionary is empty exactly when the create and save commands can run.
 * Create copies the fields into a new project, saves it and raises CurrentProjectChanged. Save
 * writes the edited project, then closes it and renames its files when the name changed, before
 * closing the dialog through OnCloseEditingView.
 */
using NLog;
using JaldeMex.Omega.AppPreferences.AppSettings;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;

using JaldeMex.Omega.Services.Resources;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

using System.Windows.Input;

namespace JaldeMex.Omega.Services.ProjectManagement.ProjectInformation
{
    using AppSettings = JaldeMex.Omega.AppPreferences.AppSettings;

    public class ProjectInformationViewModel : NotifyPropertyChangedBase, IDataErrorInfo
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Maps each project type to its localized display text, for the view to bind to.
        /// </summary>
        private static readonly Dictionary<ProjectTypeEnum, string> projectTypeEnumDictionary = new Dictionary<ProjectTypeEnum, string>
        {
            { ProjectTypeEnum.Residential, Resources_ProjectManagement.projectTypeEnumResidential },
            { ProjectTypeEnum.Offices, Resources_ProjectManagement.projectTypeEnumOffices },
            { ProjectTypeEnum.Hotel, Resources_ProjectManagement.projectTypeEnumHotel },
            { ProjectTypeEnum.Education, Resources_ProjectManagement.projectTypeEnumEducation },
            { ProjectTypeEnum.HealthCare, Resources_ProjectManagement.projectTypeEnumHealthcare },
            { ProjectTypeEnum.Retail, Resources_ProjectManagement.projectTypeEnumRetail },
            { ProjectTypeEnum.Other, Resources_ProjectManagement.projectTypeEnumOther }
        };
        /// <summary>
        /// Metadata of every stored project, loaded once in the constructor and used for the
        /// duplicate-name checks.
        /// </summary>
        private readonly IEnumerable<ProjectMetadata> projects;
        private bool newProject;
        private readonly OmegaProject omegaProject;
        private Project project;
        /// <summary>
        /// Guid of the project being edited or created, used to leave the project itself out of the
        /// duplicate-name checks.
        /// </summary>
        private readonly Guid initialProjectParameterGuid;
        private string projectName;
        private string projectCustomerName;
        private string projectCustomerAddress;
        private string projectCustomerTown;
        private string projectSurface;
        private ICommand createProject;
        private ICommand cancelEdition;
        private ICommand saveProject;
        /// <summary>
        /// Current validation errors, keyed by property name, with at most one entry per field.
        /// </summary>
        private readonly Dictionary<string, string> messages;
        private Country selectedCustomerCountry;
        private Region selectedCatalog;
        private ICommand restoreParametersCommand;
        private readonly IConfigSettings configSettings;
        private readonly IDialogService dialogService;
        private int spares;
        private ICommand upSparesCommand;
        private ICommand downSparesCommand;
        private GroupAddressScheme selectedGrpAddressScheme;
        /// <summary>
        /// Set by the ProjectName setter on any change, including the first assignment in the
        /// constructor, where the field starts as null.
        /// </summary>
        private bool projectNameChanged;
        /// <summary>
        /// File name, without extension, that the project's files carry on disk; captured once in
        /// the constructor before any user edit.
        /// </summary>
        private readonly string oldEditedProjectName;
        /// <summary>
        /// Surface of the project as loaded, put back on the project when editing is cancelled.
        /// </summary>
        private readonly double initialSurface;
        /// <summary>
        /// True when the group-address scheme may be changed: always for a new project, otherwise
        /// only when the installation has no group address that is not forced.
        /// </summary>
        private bool grpAddressSchemeEnabled;
       
        public Project Project
        {
            get
            {
                return project;
            }
            set
            {
                project = value;
                OnPropertyChanged("Project");
            }
        }

        public bool NewProject
        {
            get
            {
                return newProject;
            }
            set
            {
                if (value != newProject)
                {
                    newProject = value;
                    OnPropertyChanged("NewProject");
                }
            }
        }

        public Dictionary<ProjectTypeEnum, string> ProjectTypeEnumDictionary => projectTypeEnumDictionary;

        public string ProjectName
        {
            get
            {
                return projectName;
            }
            set
            {
                if (projectName != value)
                {
                    projectNameChanged = true;
                    projectName = value;
                    OnPropertyChanged("ProjectName");
                }
            }
        }

        public string ProjectCustomerName
        {
            get
            {
                return projectCustomerName;
            }
            set
            {
                if (projectCustomerName != value)
                {
                    projectCustomerName = value;
                    OnPropertyChanged("ProjectCustomerName");
                }
            }
        }

        public string ProjectCustomerAddress
        {
            get
            {
                return projectCustomerAddress;
            }
            set
            {
                if (projectCustomerAddress != value)
                {
                    projectCustomerAddress = value;
                    OnPropertyChanged("ProjectCustomerAddress");
                }
            }
        }

        public string ProjectCustomerTown
        {
            get
            {
                return projectCustomerTown;
            }
            set
            {
                if (projectCustomerTown != value)
                {
                    projectCustomerTown = value;
                    OnPropertyChanged("ProjectCustomerTown");
                }
            }
        }

        public string ProjectSurface
        {
            get
            {
                return projectSurface;
            }
            // The text is stored even when it does not parse. Project.Surface is updated and the
            // change is raised only for a number in the current culture, so invalid text leaves
            // the previous surface on the project.
            set
            {
                if (projectSurface != value)
                {
                    projectSurface = value;
                    if (double.TryParse(ProjectSurface, out double surface))
                    {
                        Project.Surface = surface;
                        OnPropertyChanged("ProjectSurface");
                    }
                }
            }
        }
        public List<Country> CustomerCountries => Country.GetCustomerCountries();
        public Country SelectedCustomerCountry
        {
            get
            {
                return selectedCustomerCountry;
            }
            set
            {
                selectedCustomerCountry = value;
                OnPropertyChanged("SelectedCustomerCountry");
            }
        }
        /// <summary>
        /// Built once, so the SelectedCatalog lookups below return an item of this same list.
        /// </summary>
        private readonly List<Region> _catalogs = Region.GetCatalogRegions();
        public List<Region> Catalogs => _catalogs;

        public Region SelectedCatalog
        {
            get
            {
                return selectedCatalog;
            }
            set
            {
                if (selectedCatalog != value)
                {
                    selectedCatalog = value;
                    OnPropertyChanged("SelectedCatalog");
                }
            }
        }
        

        public ICommand CreateProject
        {
            get { return createProject ?? (createProject = new DelegateCommand(CreateProjectExecute, CreateProjectCanExecute)); }
        }

        /// <summary>
        /// Save and Create share one CanExecute test: both are blocked while any validation message
        /// exists.
        /// </summary>
        public ICommand SaveProject
        {
            get { return saveProject ?? (saveProject = new DelegateCommand(SaveProjectExecute, CreateProjectCanExecute)); }
        }

        public ICommand CancelEdition
        {
            get { return cancelEdition ?? (cancelEdition = new DelegateCommand(CancelEditionExecute)); }
        }
        public ICommand RestoreParametersCommand
        {
            get { return restoreParametersCommand ?? (restoreParametersCommand = new DelegateCommand(RestoreParametersExecute)); }
        }
        public int Spares
        {
            get
            {
                return spares;
            }
            set
            {
                spares = value;
                OnPropertyChanged(nameof(Spares));
            }
        }
        public ICommand UpSparesCommand
        {
            get
            {
                // Steps by 5 while below 95, so 90 goes to 95 and 95 stays at 95; a starting value
                // of 94 would reach 99.
                return upSparesCommand ?? (upSparesCommand = new DelegateCommand(
                   () =>
                   {
                       if (Spares < 95)
                       {
                           Spares += 5;
                       }
                   }));
            }
        }
        public ICommand DownSparesCommand
        {
            get
            {
                // Steps down by 5 while above 0, so 5 goes to 0 and 0 stays at 0.
                return downSparesCommand ?? (downSparesCommand = new DelegateCommand(
                   () =>
                   {
                       if (Spares > 0)
                       {
                           Spares -= 5;
                       }
                   }));
            }
        }
        public List<GroupAddressScheme> GroupAddressSchemes => GroupAddressScheme.GetGroupAddressSchemes();

        public GroupAddressScheme SelectedGrpAddressScheme
        {
            get
            {
                return selectedGrpAddressScheme;
            }
            set
            {
                selectedGrpAddressScheme = value;
                OnPropertyChanged("SelectedGrpAddressScheme");
            }
        }

        public bool IsGrpAddressSchemeEnabled
        {
            get
            {
                return grpAddressSchemeEnabled;
            }
            set
            {
                grpAddressSchemeEnabled = value;
                OnPropertyChanged("IsGrpAddressSchemeEnabled");
            }
        }

        public ICommand UnlockGroupAddressSchemeCommand { get; }

        /// <summary>
        /// The flag passed is true after a project is created and false after save or cancel.
        /// </summary>
        public delegate void CloseEditingView(bool closeApplicationMenu);

        public CloseEditingView OnCloseEditingView { get; set; }

        public event EventHandler<ProjectEventArgs> CurrentProjectChanged;

        public ProjectInformationViewModel(OmegaProject omegaProject)
        {
            
            this.omegaProject = omegaProject;

            // A null OmegaProject, or one without a Project, means a new project is being created.
            project = omegaProject?.Project;

            // The services are resolved once here, because the save and unlock paths use them.
            configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;
            dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;

            projects = ProjectManagerService.GetAllProjects(false);
            messages = new Dictionary<string, string>();

            if (project != null)
            {
                NewProject = false;
                Project = project;
                initialProjectParameterGuid = project.Guid;

                var selectedCatalog = Region.GetRegionByCode(project.ProjectPreferences.Catalog);
                // The region is matched by code, so the selected value is an item of Catalogs
                // rather than the separate instance returned by GetRegionByCode.
                SelectedCatalog = _catalogs.FirstOrDefault(c => c.AsRegionCode == selectedCatalog.AsRegionCode);
                
                Spares = project.ProjectPreferences.Spares;

                SelectedGrpAddressScheme = GroupAddressScheme.GetGroupAddressSchemeFromEnum(project.ProjectPreferences.GroupAddressScheme);

                // The scheme stays editable only when every group address the installation reports
                // is forced; any unforced address locks it until UnlockGroupAddressScheme clears
                // them.
                IsGrpAddressSchemeEnabled = !InstallationDesigner.GetInstallation().GetGroupAddresses(true)
                    .Any(a => !a.IsForced);
            }
            else
            {
                // Here the catalog, spares and scheme come from the application preferences rather
                // than from a project.
                NewProject = true;
                Project = new Project();
                initialProjectParameterGuid = Project.Guid;

                var selectedCatalog = Region.GetRegionByCode(AppSettings.Preferences.Instance.Infos.Catalog);
                SelectedCatalog = _catalogs.FirstOrDefault(c => c.AsRegionCode == selectedCatalog.AsRegionCode);
                Spares = AppSettings.Preferences.Instance.Infos.Spares;


                SelectedGrpAddressScheme = GroupAddressScheme.GetGroupAddressSchemeFromEnum(AppSettings.Preferences.Instance.Infos.GroupAddressScheme);

                IsGrpAddressSchemeEnabled = true;
            }

            // The unlock command can run only while the scheme is locked.
            UnlockGroupAddressSchemeCommand = new DelegateCommand(UnlockGroupAddressScheme, () => !IsGrpAddressSchemeEnabled);
            ProjectName = Project.ProjectName ?? string.Empty;
            ProjectCustomerName = Project.CustomerName ?? string.Empty;
            ProjectCustomerAddress = Project.CustomerAddress ?? string.Empty;
            ProjectCustomerTown = Project.CustomerTown ?? string.Empty;
            initialSurface = Project.Surface;
            ProjectSurface = Project.Surface.ToString(System.Globalization.CultureInfo.CurrentCulture);
            // A CountryEnum of 0 counts as unset, so the country is then looked up from the older
            // CustomerCountryIndex.
            SelectedCustomerCountry = Project.CustomerCountry != CountryEnum.Undefined ? Country.GetCountryByEnum(Project.CustomerCountry) : Country.GetCountryFromOldIndex(Project.CustomerCountryIndex);
            // Taken after ProjectName is assigned, so it holds the name as loaded, or an empty
            // string for a new project.
            oldEditedProjectName = ProjectName;

            // When the name is empty and another project already has an empty name, candidate
            // names "2", "3" and so on are tried until one is unused or 100 is reached. For
            // example, if other projects are named "" and "2", the result is "3".
            if(ProjectName == "" && projects != null)
            {
                var projectNameNotConform = projects.Any(p => p.Name == ProjectName && p.Id != initialProjectParameterGuid);
                var projectNumber = 1;
                while (projectNameNotConform && projectNumber < 100)
                {
                    projectNumber++;
                    ProjectName = projectNumber.ToString() ?? "";
                    projectNameNotConform = projects.Any(p => p.Name == ProjectName && p.Id != initialProjectParameterGuid);
                }

            }
        }

        private void CancelEditionExecute()
        {
            Project.Surface = initialSurface;
            CloseEditingProjectViewExecute(false);
        }

        /// <summary>
        /// Copies the trimmed fields and selections into Project, creates and saves the project,
        /// and announces it before closing the dialog. Any exception goes to ExceptionHandler and
        /// leaves the dialog open.
        /// </summary>
        private void CreateProjectExecute()
        {
            try
            {
                Project.ProjectName = ProjectName.Trim();
                Project.CustomerName = ProjectCustomerName.Trim();
                Project.CustomerAddress = ProjectCustomerAddress.Trim();
                Project.CustomerTown = ProjectCustomerTown.Trim();
                // The selected country and catalog are dereferenced here; the command can only run
                // once validation has left no messages.
                Project.CustomerCountry = SelectedCustomerCountry.AsCountryEnum;
                Project.ProjectPreferences.Spares = Spares;
                Project.ProjectPreferences.Catalog = SelectedCatalog.AsRegionCode.ToString();
                Project.ProjectPreferences.GroupAddressScheme = SelectedGrpAddressScheme.ToEnum();


                // The instance returned by CreateProject is the one saved and passed to
                // CurrentProjectChanged.
                var project = ProjectManagerService.CreateProject(Project);
                ProjectManagerService.SaveProject(project, false);

                CurrentProjectChanged?.Invoke(this, new ProjectEventArgs(project));

                CloseEditingProjectViewExecute(true);
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Before writing anything, checks that no file in the project folder is held open by
        /// another process; if one is, a dialog is shown and nothing is saved.
        /// </summary>
        private void SaveProjectExecute()
        {
            string projectFolder = configSettings.OmegaProjectFolderPath;
            foreach (string file in Directory.EnumerateFiles(projectFolder))
            {
                string filePath = Path.Combine(projectFolder, file);
                if (IsFileLocked(filePath))
                {
                    dialogService.ShowDialog(Resources_ProjectManagement.projectFilesUsedByAnotherProcess, true, Resources_ProjectManagement.msgUnhandledExceptionHeader);
                    return;
                }
            }
            try
            {
                string projectTrimName = ProjectName.Trim();
                Project.ProjectName = projectTrimName;
                Project.CustomerName = ProjectCustomerName.Trim();
                Project.CustomerAddress = ProjectCustomerAddress.Trim();
                Project.CustomerTown = ProjectCustomerTown.Trim();
                Project.CustomerCountry = SelectedCustomerCountry.AsCountryEnum;
                Project.ProjectPreferences.Spares = Spares;
                Project.ProjectPreferences.Catalog = SelectedCatalog.AsRegionCode.ToString();
                Project.ProjectPreferences.GroupAddressScheme = SelectedGrpAddressScheme.ToEnum();
                // Only the save path clears this preference; it is set to null after the scheme
                // enum has been stored.
                Project.ProjectPreferences.SelectedGrpAddressScheme = null;


                // The whole OmegaProject is saved, not just Project, and it is saved under the old
                // file names; the renaming follows.
                ProjectManagerService.SaveProject(omegaProject, false);
                if (projectNameChanged && projectTrimName != oldEditedProjectName)
                {
                    // The project is closed first so its files are released before File.Move
                    // renames them.
                    ProjectManagerService.CloseProject();
                    foreach (string file in Directory.EnumerateFiles(projectFolder))
                    {
                        string filePath = Path.Combine(projectFolder, file);
                        // The comparison is ordinal and case-sensitive: only files whose name
                        // without extension equals oldEditedProjectName exactly are renamed, and
                        // each keeps its extension.
                        if (Path.GetFileNameWithoutExtension(file).Equals(oldEditedProjectName))
                        {
                            try
                            {
                                FileInfo fileInfo = new FileInfo(filePath);
                                string newFilePath = Path.Combine(projectFolder, projectTrimName + fileInfo.Extension);
                                File.Move(filePath, newFilePath);
                            }
                            catch (Exception ex)
                            {
                                logger.Error("Exception raised during file renaming : " + ex);
                                // Rethrown after logging, so the outer handler reports it; the
                                // dialog stays open and files moved earlier in the loop keep their
                                // new names.
                                throw;
                            }
                        }
                    }
                }
                CloseEditingProjectViewExecute(false);
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Messages is filled only when the view queries the indexer, so this result follows what
        /// validation has run so far.
        /// </summary>
        private bool CreateProjectCanExecute()
        {
            return !Messages.Any();
        }

        /// <summary>
        /// Exceptions thrown by the view's close handler are reported here, not passed on to the
        /// caller.
        /// </summary>
        private void CloseEditingProjectViewExecute(bool closeApplicationMenuParam)
        {
            try
            {
                OnCloseEditingView?.Invoke(closeApplicationMenuParam);
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Resets only spares, group-address scheme and catalog to the application preferences; the
        /// name and customer fields are left as they are.
        /// </summary>
        private void RestoreParametersExecute()
        {
            Spares = AppSettings.Preferences.Instance.Infos.Spares;

            SelectedGrpAddressScheme = GroupAddressScheme.GetGroupAddressSchemeFromEnum(AppSettings.Preferences.Instance.Infos.GroupAddressScheme);

            var selectedCatalog = Region.GetRegionByCode(AppSettings.Preferences.Instance.Infos.Catalog);
            SelectedCatalog = _catalogs.FirstOrDefault(c => c.AsRegionCode == selectedCatalog.AsRegionCode);
        }

        /// <summary>
        /// After the user confirms with OK, deletes every group address in the installation and
        /// unlocks the scheme; Cancel changes nothing.
        /// </summary>
        private void UnlockGroupAddressScheme()
        {
            if (dialogService.ShowDialog(Resources_ProjectManagement.txtUnlockGroupAddressSchemeConfirmation, true, Resources_ProjectManagement.txtUnlockGroupAddressScheme, DialogServiceButtons.OKCancel, DialogServiceIcon.Warning) == UserInputResult.OK)
            {
                InstallationDesigner.DeleteAllGroupAddresses(InstallationDesigner.GetInstallation());
                IsGrpAddressSchemeEnabled = true;
            }
        }


        #region DataErrorInfo management

        #region Error Management

        /// <summary>
        /// Returns the value of the first entry the dictionary enumerates, or an empty string when
        /// there are no messages.
        /// </summary>
        public string Message
        {
            get
            {
                if (messages != null && messages.Any())
                {
                    return messages.FirstOrDefault().Value;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// There is no object-level error; only per-property errors are reported.
        /// </summary>
        public string Error => null;

        /// <summary>
        /// Each case clears the field's old message and then re-adds one only if the current value
        /// fails, so Messages always reflects the last check of each field. Property names not
        /// listed here return an empty string.
        /// </summary>
        public string this[string columnName]
        {

            get
            {
                string error = string.Empty;
                switch (columnName)
                {
                    #region Project creation modal - Project Name field

                    case "ProjectName":

                        RemoveErrorMessage("ProjectName");

                        // The checks run in order and only the first failure is recorded: first a
                        // name another project already uses (ignoring case, e.g. "Villa" against
                        // "villa"), then a blank name, then a character that is not allowed in a
                        // file name. The duplicate check uses the trimmed name.
                        if (projects != null && (projects.Any(p => p.Name.Equals(ProjectName?.Trim(), StringComparison.InvariantCultureIgnoreCase) && p.Id != initialProjectParameterGuid)))
                        {
                            error = Resources_ProjectManagement.projectInformationModalExistingProjectNameError;
                            AddErrorMessage("ProjectName", error);
                        }
                        else if (string.IsNullOrWhiteSpace(ProjectName))
                        {
                            error = Resources_ProjectManagement.projectInformationProjectNameEmptyError;
                            AddErrorMessage("ProjectName", error);
                        }
                        else if (ProjectName.Any(f => Path.GetInvalidFileNameChars().Contains(f)))
                        {
                            error = Resources_ProjectManagement.projectInformationProjectNameWrongCharacters;
                            AddErrorMessage("ProjectName", error);
                        }

                        break;

                    #endregion Project creation modal - Project Name field

                    #region Project creation modal - Project Customer Name field

                    case "ProjectCustomerName":

                        RemoveErrorMessage("ProjectCustomerName");

                        if (string.IsNullOrWhiteSpace(ProjectCustomerName))
                        {
                            error = Resources_ProjectManagement.projectInformationCustomerNameEmptyError;
                            AddErrorMessage("ProjectCustomerName", error);
                        }

                        break;

                    #endregion Project creation modal - Project Customer Name field

                    #region Project creation modal - Customer Town field

                    case "ProjectCustomerTown":
                        RemoveErrorMessage("ProjectCustomerTown");

                        // A null town passes; the town is checked against the same file-name
                        // characters and reports the project-name message.
                        if (ProjectCustomerTown?.Any(f => Path.GetInvalidFileNameChars().Contains(f)) ?? false)
                        {
                            error = Resources_ProjectManagement.projectInformationProjectNameWrongCharacters;
                            AddErrorMessage("ProjectCustomerTown", error);
                        }

                        break;
                    #endregion Project creation modal - Customer Town field

                    #region Project creation modal - Customer Country field

                    case "SelectedCustomerCountry":

                        RemoveErrorMessage("SelectedCustomerCountry");

                        // CountryEnum 0 is treated as "no country chosen".
                        if (SelectedCustomerCountry.AsCountryEnum == CountryEnum.Undefined)
                        {
                            error = Resources_ProjectManagement.projectInformationCustomerCountryEmptyError;
                            AddErrorMessage("SelectedCustomerCountry", error);
                        }

                        break;

                    #endregion Project creation modal - Customer Country field

                    #region Project creation modal - Project Surface field

                    case "ProjectSurface":

                        RemoveErrorMessage("ProjectSurface");

                        // Fails when the text does not parse in the current culture or is
                        // negative; for example "abc" and "-3" fail, while "0" passes.
                        if (!double.TryParse(ProjectSurface, out double surface) || surface < 0)
                        {
                            error = Resources_ProjectManagement.projectInformationSurfaceNotDoubleError;
                            AddErrorMessage("ProjectSurface", error);
                        }

                        break;

                    #endregion Project creation modal - Project Surface field

                    #region Project creation modal - Catalog field

                    case "SelectedCatalog":

                        RemoveErrorMessage("SelectedCatalog");

                        // A null catalog passes this check; only a region whose enum value is 0 is
                        // rejected.
                        if (SelectedCatalog != null && SelectedCatalog.AsRegionEnum == RegionEnum.All)
                        {
                            error = Resources_ProjectManagement.projectInformationCatalogEmptyError;
                            AddErrorMessage("SelectedCatalog", error);
                        }

                        break;

                        #endregion Project creation modal - Catalog field
                }

                return error;
            }
        }

        public Dictionary<string, string> Messages => messages;

        /// <summary>
        /// An existing message for the field is kept rather than replaced; callers remove it first.
        /// Messages and Message are raised even when nothing was added.
        /// </summary>
        private void AddErrorMessage(string field, string error)
        {
            if (!Messages.ContainsKey(field))
            {
                Messages.Add(field, error);
            }

            OnPropertyChanged("Messages");
            OnPropertyChanged("Message");
        }

        /// <summary>
        /// Messages and Message are raised even when the field had no message.
        /// </summary>
        private void RemoveErrorMessage(string field)
        {
            if (Messages.ContainsKey(field))
            {
                Messages.Remove(field);
            }

            OnPropertyChanged("Messages");
            OnPropertyChanged("Message");
        }

        /// <summary>
        /// Tries to open the file with FileShare.None, which fails when another handle is open. Any
        /// IOException, including a missing file, counts as locked.
        /// </summary>
        private bool IsFileLocked(string filePath)
        {
            try
            {
                using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    return false;
                }
            }
            catch (IOException)
            {
                return true;
            }
        }

        #endregion Error Management

        #endregion DataErrorInfo management
    }
}
