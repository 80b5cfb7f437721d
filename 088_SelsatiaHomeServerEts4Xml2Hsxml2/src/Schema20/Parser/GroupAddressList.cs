/*
 * Collects group ranges in the order they are added, and group addresses keyed by the last
 * underscore-separated part of their Id.
 */
namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Parser
{
    using System.Collections.Generic;
    using System.Linq;

    using Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared;

    internal class GroupAddressList
    {
        private readonly List<GroupRange> _groupRangeList = new List<GroupRange>();

        private readonly IDictionary<string, Shared.GroupAddress> _groupAddressList = new Dictionary<string, Shared.GroupAddress>();

        public IEnumerable<GroupRange> Ranges => this._groupRangeList;

        public IEnumerable<Shared.GroupAddress> Addresses => this._groupAddressList.Values;

        public IEnumerable<string> GroupAddressKeys => this._groupAddressList.Keys;

        public void AddRange(GroupRange groupRange)
        {
            this._groupRangeList.Add(groupRange);
        }

        public void AddGroupAddress(Shared.GroupAddress groupAddress)
        {
            // For example, Id "P_GA-5" is stored under "GA-5". Dictionary.Add throws if two
            // addresses end in the same part.
            string idWithoutPrefix = groupAddress.Id.Split('_').Last();
            this._groupAddressList.Add(idWithoutPrefix, groupAddress);
        }

        /// <summary>
        /// Expects the key without prefix, as stored above; returns null when it is absent.
        /// </summary>
        public Shared.GroupAddress GetByIdWithouPrefix(string id)
        {
            return this._groupAddressList.ContainsKey(id) ? this._groupAddressList[id] : null;
        }
    }
}
