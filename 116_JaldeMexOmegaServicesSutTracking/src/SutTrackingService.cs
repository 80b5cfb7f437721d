/*
 * Sends user and project usage data to a remote tracking service through one SutConnect instance,
 * writing every value under a single group selector built from a fixed product code, version and
 * group name. TrackUserAsync writes each user field as its own named value, while
 * TrackProjectAsync passes the project and its devices to SerializeProjectToParts and writes each
 * returned chunk under a numbered name. All calls run synchronously and return an already
 * completed task. IsAlive pings the service and logs the error text when the ping fails.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JaldeMex.Omega.Services.SutTracking.Dtos;
using JaldeMex.Omega.Services.SutTracking.Models;
using JaldeMex.SutBrick;
using JaldeMex.SutContracts;
using NLog;
using DeviceDto = JaldeMex.Omega.Services.SutTracking.Dtos.DeviceDto;
using ProjectDto = JaldeMex.Omega.Services.SutTracking.Dtos.ProjectDto;
using JaldeMex.Omega.Configuration;
using System;

namespace JaldeMex.Omega.Services.SutTracking
{
    public class SutTrackingService : IRemoteTrackingService, IDisposable
    {
        private readonly SutConnect sutConnect;
        private readonly GroupSelector projectGroupSelector;

        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Together with productVersion and projectGroupName, this fixes the group that every value
        /// is written to.
        /// </summary>
        private static readonly Guid productCode = new Guid("{F8A8DDE4-9993-4133-99DF-EB57D5BFF7B6}");

        // major.minor.servicepack
        private static readonly string productVersion = "1.0.0";
        private static readonly string projectGroupName = "jalneTix SUT";

        /// <summary>
        /// Largest number of characters in one stored chunk; the part count prefix is counted
        /// inside this limit.
        /// </summary>
        private const int BatchSize = 1980;

        public SutTrackingService()
        {
            this.sutConnect = new SutConnect();
            this.projectGroupSelector = new GroupSelector(productCode, productVersion, projectGroupName);
        }

        public void Dispose()
        {
            this.sutConnect?.Dispose();
        }

        public void Initialize(IConfigSettings configSettings, string serverType)
        {

        }

        public bool IsAlive()
        {
            bool returnValue = sutConnect.PingService(out string error);
            if (!returnValue)
            {
                _logger.Log(LogLevel.Error, $"SUT service is not available: {error}");
            }

            return returnValue;
        }

        public Task TrackUserAsync(UserModel user)
        {
            this.sutConnect.SetProductValue(this.projectGroupSelector, "country", user.UserCountry);
            this.sutConnect.SetProductValue(this.projectGroupSelector, "software", user.Software);
            this.sutConnect.SetProductValue(this.projectGroupSelector, "version", user.Version);

            // bool.ToString sends the consent flag as the text "True" or "False".
            this.sutConnect.SetProductValue(this.projectGroupSelector, "tracked", user.IsTracked.ToString());

            this.sutConnect.SetProductValue(this.projectGroupSelector, "id", user.UserGuid);

            return Task.CompletedTask;
        }

        public Task TrackProjectAsync(string userId, ProjectModel project, List<DeviceModel> devices)
        {
            // Chunks are stored as Project_{guid}_PART0, _PART1 and so on, so one project always
            // writes to the same names.
            string projectName = $"Project_{project.ProjectGuid}";

            List<string> jsonStringParts = SerializeProjectToParts(userId, project, devices);
            for (int i = 0; i < jsonStringParts.Count; ++i)
            {
                var jsonStringPart = jsonStringParts[i];
                // Set the project to SUT in multiple values
                string value = $"{projectName}_PART{i}";
                this.sutConnect.SetProductValue(this.projectGroupSelector, value, jsonStringPart);
            }

            return Task.CompletedTask;
        }

        public Task DeleteProjectAsync(string projectId)
        {
            // Don't manage the deletion of an existing SUT project

            return Task.CompletedTask;
        }

        internal List<string> SerializeProjectToParts(string userId, ProjectModel project, List<DeviceModel> devices)
        {
            // Select is lazy, so the devices are read only while JsonConvert serializes the DTO;
            // each status is stored as its enum name.
            IEnumerable<DeviceDto> deviceDtos = devices.Select(d => new DeviceDto
            {
                DeviceManufacturer = d.DeviceManufacturer,
                DeviceReference = d.DeviceReference,
                DeviceStatus = d.DeviceStatus.ToString()
            });

            var projectSUTDto = new ProjectDto
            {
                NumberFloors = project.NumberFloors,
                ProjectCountry = project.ProjectCountry,
                ProjectCountryCatalog = project.ProjectCountryCatalog,
                ProjectGuid = project.ProjectGuid,
                ProjectSurface = project.ProjectSurface,
                ProjectType = project.ProjectType,
                UserId = userId,
                Devices = deviceDtos
            };

            string projectJsonString = Newtonsoft.Json.JsonConvert.SerializeObject(projectSUTDto);

            // Starts from the chunks the bare JSON needs, then grows while the prefix of the count
            // and a space no longer fits. Example: 3960 characters gives 2, but 1+1+3960=3962
            // exceeds 3960, so parts becomes 3, and 3962 fits within 5940.
            int parts = (int)System.Math.Ceiling(projectJsonString.Length / (double)BatchSize);
            while (parts.ToString().Length + 1 + projectJsonString.Length > parts * BatchSize)
            {
                parts++;
            }
            // The leading count in PART0 tells how many chunks make up the record.
            projectJsonString = string.Format("{0} {1}", parts, projectJsonString);

            List<string> jsonStringParts = new List<string>();
            for (var i = 0; i < parts; i++)
            {
                // Min keeps the last chunk from reading past the end; in the 3962 example it holds
                // only 2 characters.
                string jsonStringPart = projectJsonString.Substring(
                    i * BatchSize,
                    System.Math.Min(BatchSize, projectJsonString.Length - (i * BatchSize))
                );
                jsonStringParts.Add(jsonStringPart);
            }

            return jsonStringParts;
        }
    }
}
