/*
 * Data contract for a trade: display name, trade type and the uids of its functions. Unlike the
 * GdsBase subclasses, it carries no uid. The list starts empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Selsatia.Common.GDS_RestApi
{
    [DataContract]
    public class GdsTrade
    {
        [DataMember(Name = "displayName")]
        public string DisplayName { get; set; }

        [DataMember(Name = "tradeType")]
        public string TradeType { get; set; }

        [DataMember(Name = "functions")]
        public List<string> FunctionIDs { get; set; }

        public GdsTrade()
        {
            FunctionIDs = new List<string>();
        }
    }
}
