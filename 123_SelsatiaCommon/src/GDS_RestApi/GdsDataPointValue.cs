/*
 * Data contract that pairs an inherited uid with a string serialized as "value".
 */
using System.Runtime.Serialization;

namespace Selsatia.Common.GDS_RestApi
{
    [DataContract]
    public class GdsDataPointValue: GdsBase
    {
        [DataMember(Name = "value")]
        public string Value { get; set; }
    }
}
