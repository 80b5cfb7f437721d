/*
 * Data contract that pairs an Id with a sequence of catalog item ids, both marked as DataMember.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Cyteza.Ets.OnlineCatalog.Download
{
    [DataContract]
    public class CustomExceptionData
    {
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public IEnumerable<string> CatalogItemIds { get; set; }
    }
}
