/*
 * Holds the project details given to the tracking service; only some are copied into the JSON
 * record, so ProjectStatus, ProjectName and FinalClientCity are never sent.
 */
namespace JaldeMex.Omega.Services.SutTracking.Models
{
    public class ProjectModel : ITrackingModel
    {
        public string ProjectGuid { get; set; }
        public string ProjectType { get; set; }
        public string ProjectCountry { get; set; }
        public string ProjectCountryCatalog { get; set; }
        public string ProjectStatus { get; set; }
        public string ProjectName { get; set; }
        public string FinalClientCity { get; set; }
        public double ProjectSurface { get; set; }
        public int NumberFloors { get; set; }
    }
}
