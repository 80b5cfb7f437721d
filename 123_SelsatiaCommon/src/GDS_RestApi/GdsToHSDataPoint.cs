/*
 * Data contract holding two strings, serialized under the keys "read" and "write".
 */
using System.Runtime.Serialization;

namespace Selsatia.Common.GDS_RestApi
{
    [DataContract]
    public class GdsToHSDataPoint
    {
        [DataMember(Name = "read")]
        public string Read { get; set; }

        [DataMember(Name = "write")]
        public string Write { get; set; }
    }
}
