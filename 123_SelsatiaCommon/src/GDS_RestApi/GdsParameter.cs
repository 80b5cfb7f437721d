/*
 * Data contract for one parameter, made of a set name, a key and a value, all strings; it carries
 * no uid.
 */
using System.Runtime.Serialization;

namespace Selsatia.Common.GDS_RestApi
{
    [DataContract]
    public class GdsParameter
    {
        [DataMember(Name = "set")]
        public string Set { get; set; }

        [DataMember(Name = "key")]
        public string Key { get; set; }

        [DataMember(Name = "value")]
        public string Value { get; set; }
    }
}
