/*
 * Holds a project's summary record, filled in one of three ways: from a bare project file on disk,
 * from a loaded Project plus its path, or by copying another record to a new path for a save-as.
 * Newtonsoft.Json reads and writes the marked properties, including through their private setters.
 * Path, the thumbnail and the open and new flags are left out of JSON and come from the file
 * location or the caller. Every constructor except the parameterless one ends by choosing a
 * thumbnail: a sibling .jpg of the project file, or a bundled fallback picture.
 */
using System;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using JaldeMex.Omega.AppPreferences.AppSettings;

namespace JaldeMex.Omega.Services.ProjectManagement
{
    public sealed class ProjectMetadata
    {
        [JsonIgnore]
        public string Path { get; private set; }

        /// <summary>
        /// [JsonProperty] lets the serializer fill this private setter when reading, and the same
        /// holds for the other marked properties below.
        /// </summary>
        [JsonProperty]
        public string Name { get; private set; }

        [JsonProperty]
        public Guid Id { get; private set; }

        [JsonProperty]
        public ProjectStatusEnum Status { get; private set; }

        [JsonProperty(PropertyName = "CatalogCountry")] // Migration old "CatalogCountry" => "CatalogRegion"
        public string CatalogRegion { get; private set; }

        [JsonProperty]
        public DateTime CreationDate { get; private set; }

        [JsonProperty]
        public DateTime LastWriteDate { get; private set; }

        /// <summary>
        /// Written to JSON as day/month/year text. With no setter it is not read back, and it is
        /// recomputed from CreationDate instead.
        /// </summary>
        [JsonProperty]
        public string DisplayCreationDate => CreationDate.ToString("dd/MM/yyyy");

        [JsonProperty]
        public string DisplayLastWriteDate => LastWriteDate.ToString("dd/MM/yyyy");

        [JsonProperty]
        public string Customer { get; private set; }

        [JsonProperty]
        public double Surface { get; private set; }

        [JsonProperty]
        public int NumberOfFloors { get; private set; }

        [JsonIgnore]
        public bool IsProjectOpened { get; set; }

        [JsonIgnore]
        public string ProjectImageSource { get; private set; }

        [JsonProperty]
        public bool IsProjectCorrupted { get; set; }

        [JsonProperty]
        public bool IsTestOnlyProject { get; set; }

        [JsonProperty]
        public bool IsCreatedByExpert { set; get; }
        
        [JsonProperty]
        public string ProjectApplicationVersion { get; private set; }
        
        /// <summary>
        /// Used by the serializer. Path, the thumbnail and the open and new flags keep their
        /// defaults on a record built this way.
        /// </summary>
        [JsonConstructor]
        public ProjectMetadata()
        {
        }

        [JsonIgnore]
        public bool IsNewProject { get; set; }

        /// <summary>
        /// This constructor is used for loading projects from omp
        /// </summary>
        public ProjectMetadata(string path)
        {
            Path = path;
            // For "C:\p\Hotel.omp" the name is "Hotel", while Id, status, region and sizes stay at
            // their defaults.
            Name = System.IO.Path.GetFileNameWithoutExtension(path);
            CreationDate = File.GetCreationTime(path);
            LastWriteDate = File.GetLastWriteTime(path);
            GetThumbnailForProject(path);
        }
        
        /// <summary>
        /// This constructor is used for loading a project from omg
        /// </summary>
        public ProjectMetadata(Project project, string path, bool isNew)
        {
            Path = path;
            Name = project.ProjectName;
            
            Id = project.Guid;
            
            Status = project.ProjectStatus;

            Region region = Region.GetRegionByCode(project.ProjectPreferences?.Catalog);
            CatalogRegion = region.AsRegionEnum.ToString();

            // The creation date comes from the sibling .omd record when one exists. The last write
            // date stays default while the project file is absent.
            CreationDate = GetCreationDate(path);
            LastWriteDate = File.Exists(path) ? File.GetLastWriteTime(path) : default(DateTime);
            IsNewProject = isNew;
            Customer = project.CustomerName;
            Surface = project.Surface;
            NumberOfFloors = project.Floors;
            ProjectApplicationVersion = project.ProjectApplicationVersion;
            GetThumbnailForProject(path);
        }
  
        /// <summary>
        /// For "C:\p\Hotel.omg" it reads "C:\p\Hotel.omd" and keeps only its CreationDate. With no
        /// such file the current time is used, so a project with no record starts now.
        /// </summary>
        private static DateTime GetCreationDate(string projectPath)
        {
            var creationDate = DateTime.Now;
            string omdPath = System.IO.Path.ChangeExtension(projectPath, "omd");
            if (!File.Exists(omdPath))
            {
                return creationDate;
            }

            return JsonConvert.DeserializeObject<ProjectMetadata>(File.ReadAllText(omdPath)).CreationDate;
        }

        private void GetThumbnailForProject(string path)
        {
            string picturePathImg = System.IO.Path.ChangeExtension(path, "jpg");
            if (File.Exists(picturePathImg))
            {
                ProjectImageSource = picturePathImg;
            }
            else
            {
                var folderPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // The leading backslash is needed because the path is joined to the assembly
                // folder by plain concatenation.
                const string imageFilePath = @"\Resources\unvailablePicture.jpg";
                ProjectImageSource = folderPath + imageFilePath;
            }
        }

        /// <summary>
        /// Clone ProjectMetadata to new path while also keeping LastWriteDate
        /// Use this constructor when someone wants to do "save as"
        /// </summary>
        public ProjectMetadata(ProjectMetadata projectMetadata, string path)
        {
            Path = path;
            Name = projectMetadata.Name;
            Id = projectMetadata.Id;
            Status = projectMetadata.Status;
            // A default date on the source falls back to the last write time of the file at the
            // new path. IsProjectOpened and IsNewProject are not copied and start false.
            CreationDate = projectMetadata.CreationDate == default(DateTime) ? File.GetLastWriteTime(path) : projectMetadata.CreationDate;
            LastWriteDate = projectMetadata.LastWriteDate == default(DateTime) ? File.GetLastWriteTime(path) : projectMetadata.LastWriteDate;
            CatalogRegion = projectMetadata.CatalogRegion;
            Customer = projectMetadata.Customer;
            Surface = projectMetadata.Surface;
            NumberOfFloors = projectMetadata.NumberOfFloors;
            IsProjectCorrupted = projectMetadata.IsProjectCorrupted;
            IsTestOnlyProject = projectMetadata.IsTestOnlyProject;
            IsCreatedByExpert = projectMetadata.IsCreatedByExpert;
            ProjectApplicationVersion = projectMetadata.ProjectApplicationVersion;
            GetThumbnailForProject(path);
        }
    }
}
