/*
 * Defines the JSON shape of a project record, mapping each property to a short key such as id,
 * nbFloors and devices. The serialized text is then prefixed with its part count and split into
 * chunks before it is sent.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace JaldeMex.Omega.Services.SutTracking.Dtos
{
    internal class ProjectDto
    {
        [JsonProperty("id")]
        public string ProjectGuid { get; set; }

        [JsonProperty("type")]
        public string ProjectType { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }

        [JsonProperty("country")]
        public string ProjectCountry { get; set; }

        [JsonProperty("countryCatalog")]
        public string ProjectCountryCatalog { get; set; }

        [JsonProperty("surface")]
        public double ProjectSurface { get; set; }

        [JsonProperty("nbFloors")]
        public int NumberFloors { get; set; }

        /// <summary>
        /// Holds the lazy sequence from SerializeProjectToParts and is written as a JSON array.
        /// </summary>
        [JsonProperty("devices")]
        public IEnumerable<DeviceDto> Devices { get; set; }
    }
}
