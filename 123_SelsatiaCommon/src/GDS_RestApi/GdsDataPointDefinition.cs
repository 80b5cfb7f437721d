/*
 * Data contract for a data point definition: a name plus read, write and event flags under
 * camelCase keys, with uid inherited from GdsBase.
 */
using System.Runtime.Serialization;

namespace Selsatia.Common.GDS_RestApi
{
    [DataContract]
    public class GdsDataPointDefinition : GdsBase
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "canRead")]
        public bool CanRead { get; set; }

        [DataMember(Name = "canWrite")]
        public bool CanWrite { get; set; }

        [DataMember(Name = "canEvent")]
        public bool CanEvent { get; set; }
    }
}
