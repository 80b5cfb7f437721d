/*
 * Data contract for a location tree. Each location holds a display name, a type, the uids of its
 * functions as plain strings, and child locations of the same type, nested to any depth.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Selsatia.Common.GDS_RestApi;

namespace Selsatia.Common.GDS_RestApi
{
    [DataContract]
    public class GdsLocation : GdsBase
    {
        [DataMember(Name = "displayName")]
        public string DisplayName { get; set; }

        [DataMember(Name = "locationType")]
        public string LocationType { get; set; }

        [DataMember(Name = "functions")]
        public List<string> FunctionIDs { get; set; }

        [DataMember(Name = "locations")]
        public List<GdsLocation> Locations { get; set; }

        /// <summary>
        /// Both lists start empty, so a new location can take functions and children without null
        /// checks.
        /// </summary>
        public GdsLocation()
        {
            FunctionIDs = new List<string>();
            Locations = new List<GdsLocation>();
        }
    }
}
