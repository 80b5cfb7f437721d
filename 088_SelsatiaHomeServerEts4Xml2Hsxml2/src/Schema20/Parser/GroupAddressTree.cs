/*
 * Holds two id dictionaries and lazily builds the union of their keys, each key mapped to itself
 * with duplicates removed.
 */
using System.Collections.Generic;
using System.Linq;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Parser
{
    internal class GroupAddressTree
    {
        private readonly System.Lazy<IDictionary<string, string>> allGroupAddressInstances;

        public GroupAddressTree()
        {
            // Runs once, on the first read of AllGroupAddressInstances, so both dictionaries must
            // be set before then, and later changes to them are not seen.
            allGroupAddressInstances = new System.Lazy<IDictionary<string, string>>(
                () => GroupObjectInstances.Keys.Concat(NodeGroupObjectInstances.Keys).Distinct().ToDictionary(goi => goi));
        }

        public IDictionary<string, string> GroupObjectInstances { get; set; }
        public IDictionary<string, string> NodeGroupObjectInstances { get; set; }
        public IDictionary<string, string> AllGroupAddressInstances
        {
            get { return allGroupAddressInstances.Value; }
        }
    }
}
