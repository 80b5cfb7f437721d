/*
 * Holds project settings as properties that raise change notifications through the base class's
 * OnPropertyChanged, so every setter stores its field and then announces the property name to
 * bound views. There are two ways to construct a project. The default constructor seeds fresh
 * defaults. The copy constructor gives the copy its own Guid and save stamps, then pulls the
 * remaining settings from the source through CopyProjectInformation. Most setters notify on every
 * assignment, but Floors, the two warning flags, CurrentFloorId and CurrentOpenSidePanel notify
 * only when the value actually changes.
 */
using System;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.AppPreferences.AppSettings;
using JaldeMex.Omega.Services.CytezaTopology;
using JaldeMex.Omega.AppPreferences.AppSettings.PreferencesSettings;
using System.Globalization;

namespace JaldeMex.Omega.Services.ProjectManagement
{
    public class Project : NotifyPropertyChangedBase
    {
        public const string DefaultName = "";

        private string projectName;
        /// <summary>
        /// Kept apart from projectName; no code here links the two names, so each must be set on
        /// its own.
        /// </summary>
        private string lastSaveProjectName;
        private double surface;
        /// <summary>
        /// One int backs both ProjectType and ProjectTypeIndex, so the enum view and the index view
        /// of the type always agree.
        /// </summary>
        private int projectType;
        private string customerName;
        private string customerTown;
        private string customerAddress;
        private bool createZoneFirstWarning;
        private bool createDeviceInZoneWarning;
        private EnumCytezaTopologyType cytezaTopologyType;
        private PreferencesUser preferences;
        private ProjectStatusEnum projectStatus;
        private int floors;
        private int currentFloorId;
        private SidePanelEnum currentOpenSidePanel;
        /// <summary>
        /// Both save stamps are strings: one formatted with the current culture for display, the
        /// other a count of seconds since the Unix epoch written with invariant formatting.
        /// </summary>
        private string projectLastSaveTimeStamp;
        private string projectLastSaveUnixTimeStamp;

        public string ProjectName
        {
            get { return projectName; }
            set 
            {
                projectName = value;
                OnPropertyChanged("ProjectName");
            }
        }

        public string LastSaveProjectName
        {
            get { return lastSaveProjectName; }
            set
            {
                lastSaveProjectName = value;
                OnPropertyChanged("LastSaveProjectName");
            }
        }

        /// <summary>
        /// Casts the shared int to the enum with no range check. Setting either this or
        /// ProjectTypeIndex raises both property names, so bindings to either view refresh. For
        /// example, ProjectTypeIndex = 2 makes ProjectType read back as (ProjectTypeEnum)2.
        /// </summary>
        public ProjectTypeEnum ProjectType
        {
            get { return (ProjectTypeEnum)projectType; }
            set 
            {
                projectType = (int)value;
                OnPropertyChanged("ProjectType");
                OnPropertyChanged("ProjectTypeIndex");
            }
        }

        /// <summary>
        /// An index outside the enum's defined values is stored as given, and ProjectType then
        /// returns an unnamed enum value.
        /// </summary>
        public int ProjectTypeIndex
        {
            get { return projectType; }
            set
            {
                projectType = value;
                OnPropertyChanged("ProjectType");
                OnPropertyChanged("ProjectTypeIndex");
            }
        }

        /// <summary>
        /// Stored apart from CustomerCountryIndex and raises no notification. No setter here keeps
        /// the two in step, and CopyProjectInformation copies each one separately.
        /// </summary>
        public CountryEnum CustomerCountry { get; set; }

        private int customerCountryIndex;
        public int CustomerCountryIndex
        {
            get { return customerCountryIndex; }
            set
            {
                customerCountryIndex = value;
                OnPropertyChanged("CustomerCountryIndex");      
            }
        }

        public string CustomerName
        {
            get { return customerName; }
            set 
            {
                customerName = value;
                OnPropertyChanged("CustomerName");
            }
        }

        public string CustomerTown
        {
            get { return customerTown; }
            set 
            {
                customerTown = value;
                OnPropertyChanged("CustomerTown");
            }
        }

        public string CustomerAddress
        {
            get { return customerAddress; }
            set 
            {
                customerAddress = value;
                OnPropertyChanged("CustomerAddress");
            }
        }

        public double Surface
        {
            get { return surface; }
            set
            {
                surface = value;
                OnPropertyChanged("Surface");
            }
        }

        public int Floors
        {
            get { return floors; }
            set
            {
                // Assigning the current count again is ignored, so no notification fires for an
                // unchanged value.
                if (floors != value)
                {
                    floors = value;
                    OnPropertyChanged("Floors");
                }   
            }
        }

        /// <summary>
        /// The project's identity. The copy constructor always assigns a fresh one, so a copy never
        /// shares its source's Guid.
        /// </summary>
        public Guid Guid { get; set; }

        /// <summary>
        /// ProjectStatus
        /// </summary>
        public ProjectStatusEnum ProjectStatus
        {
            get { return projectStatus; }
            set
            {
                projectStatus = value;
                OnPropertyChanged("ProjectStatus");
            }
        }

        public EnumCytezaTopologyType CytezaTopologyType
        {
            get { return cytezaTopologyType; }
            set
            {
                cytezaTopologyType = value;
                OnPropertyChanged("CytezaTopologyType");
            }
        }

        public string ProjectLastSaveTimeStamp
        {
            get { return projectLastSaveTimeStamp; }
            set
            {
                projectLastSaveTimeStamp = value;
                OnPropertyChanged("ProjectLastSaveTimeStamp");
            }
        }

        public string ProjectLastSaveUnixTimeStamp
        {
            get { return projectLastSaveUnixTimeStamp; }
            set
            {
                projectLastSaveUnixTimeStamp = value;
                OnPropertyChanged("ProjectLastSaveUnixTimeStamp");
            }
        }

        /// <summary>
        /// Current Application Version
        /// </summary>
        public string ProjectApplicationVersion { get; set; }

        /// <summary>
        /// ProjectPreferences
        /// </summary>
        public PreferencesUser ProjectPreferences
        {
            get { return preferences; }
            set
            {
                preferences = value;
                OnPropertyChanged("ProjectPreferences");
            }
        }

        /// <summary>
        /// This variable use for indicate if the warning about ungrouping zone need to be displayed
        /// </summary>
        public bool CreateZoneFirstWarning
        {
            get { return createZoneFirstWarning; }
            set
            {
                // The guard means re-setting the same flag value stays silent, which keeps the
                // constructors from raising redundant notifications.
                if (createZoneFirstWarning != value)
                {
                    createZoneFirstWarning = value;
                    OnPropertyChanged("CreateZoneFirstWarning");
                }
            }
        }

        /// <summary>
        /// This variable use for indicate if the warning about locate the device need to be displayed
        /// </summary>
        public bool CreateDeviceInZoneWarning
        {
            get { return createDeviceInZoneWarning; }
            set
            {
                if (createDeviceInZoneWarning != value)
                {
                    createDeviceInZoneWarning = value;
                    OnPropertyChanged("CreateDeviceInZoneWarning");
                }
            }
        }

        public int CurrentFloorId
        {
            get { return currentFloorId; }
            set
            {
                if (currentFloorId != value)
                {
                    currentFloorId = value;
                    OnPropertyChanged("CurrentFloorId");
                }
            }
        }

        public SidePanelEnum CurrentOpenSidePanel
        {
            get { return currentOpenSidePanel; }
            set
            {
                if (currentOpenSidePanel != value)
                {
                    currentOpenSidePanel = value;
                    OnPropertyChanged("CurrentOpenSidePanel");
                }
            }
        }

        public Project()
        {
            // The "g" format is the current culture's short date plus short time, so the stored
            // text differs between machines with different regional settings.
            ProjectLastSaveTimeStamp = DateTime.Now.ToString("g");
            // The result is seconds elapsed since the Unix epoch as a fractional double. Invariant
            // culture keeps the decimal separator a dot, so 1.5 seconds gives "1.5" even under a
            // culture that writes "1,5".
            ProjectLastSaveUnixTimeStamp = (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds.ToString(CultureInfo.InvariantCulture);

            // A new project takes its preferences from Preferences.Instance.Infos, whereas a copy
            // reuses the source's ProjectPreferences.
            ProjectPreferences = new PreferencesUser(Preferences.Instance.Infos);

            this.ProjectName = DefaultName;
            this.LastSaveProjectName = DefaultName;
            Guid = Guid.NewGuid();
            // Both warning fields start false, so setting them to true passes the change guard.
            // Both warnings therefore begin enabled and raise a notification.
            this.CreateZoneFirstWarning = true;
            this.CreateDeviceInZoneWarning = true;
            // Only a new project gets this topology by default; a copy takes the source's value.
            this.CytezaTopologyType = EnumCytezaTopologyType.TpBackbone;
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="project">Project</param>
        public Project(Project project)
        {
            // The copy gets fresh save stamps and a new Guid before anything is copied, so these
            // three never come from the source. A null project throws inside
            // CopyProjectInformation after they have been set.
            ProjectLastSaveTimeStamp = DateTime.Now.ToString("g");
            ProjectLastSaveUnixTimeStamp = (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds.ToString(CultureInfo.InvariantCulture);
            Guid = Guid.NewGuid();
            CopyProjectInformation(project);
        }

        /// <summary>
        /// Copy the content from project to this project
        /// </summary>
        /// <param name="project">project to copy from</param>
        private void CopyProjectInformation(Project project)
        {
            // Copies everything except Guid, the two save stamps and ProjectStatus, which keeps
            // its default value in the copy. ProjectPreferences is assigned directly rather than
            // rebuilt through new PreferencesUser. Each assignment goes through the public setter,
            // so notifications fire. The guarded setters stay silent wherever the source value
            // equals the new instance's default.
            this.ProjectName = project.ProjectName;
            this.ProjectApplicationVersion = project.ProjectApplicationVersion;
            this.LastSaveProjectName = project.LastSaveProjectName;
            this.Surface = project.Surface;
            this.ProjectType = project.ProjectType;
            this.CytezaTopologyType = project.CytezaTopologyType;
            this.CustomerName = project.CustomerName;
            this.CustomerTown = project.CustomerTown;
            this.CustomerAddress = project.CustomerAddress;
            this.CustomerCountryIndex = project.CustomerCountryIndex;
            this.CustomerCountry = project.CustomerCountry;
            this.ProjectPreferences = project.ProjectPreferences;
            this.Floors = project.Floors;
            this.CurrentFloorId = project.CurrentFloorId;
            this.CurrentOpenSidePanel = project.CurrentOpenSidePanel;
            this.CreateZoneFirstWarning = project.CreateZoneFirstWarning;
            this.CreateDeviceInZoneWarning = project.CreateDeviceInZoneWarning;
        }

    }
}
