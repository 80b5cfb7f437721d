/*
 * Holds one group address read from a project: its numeric address, names and texts, flags, the id
 * of the group range that contains it, and a list of linked addresses. Sending and Unused are the
 * only values the full constructor does not take as arguments.
 */
using System.Collections.Generic;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared
{
    public class GroupAddress
    {
        private string _id;
        private string _name;
        private ushort _address;
        private bool _unfiltered;
        private bool _central;
        private bool _global;
        private string _description;
        private string _comment;
        private bool _sending;
        private bool _unused;
        private string _parentGroupRangeId;

        /// <summary>
        /// Created once per object with room for 100 entries; the property hands out this same
        /// list, so callers add to it directly and it grows past 100 as needed.
        /// </summary>
        private readonly List<ushort> _linkedGroupAddresses = new List<ushort>(100);

        /// <summary>
        /// Only for purpose of overview. Groupaddresses are not to be used to decide on read/write flags.
        /// </summary>
        internal GroupAddress(string id, string name, ushort address, bool unfiltered, bool central, bool global,
            string description, string comment, string parentGroupRangeId)
        {
            _id = id;
            _name = name;
            _address = address;
            _unfiltered = unfiltered;
            _central = central;
            _global = global;
            _description = description;
            _comment = comment;
            // Every address built this way starts as not sending and unused.
            _sending = false;
            _unused = true;
            _parentGroupRangeId = parentGroupRangeId;
        }

        /// <summary>
        /// Leaves every field at its default, so Unused is false here, unlike with the full
        /// constructor, and the strings are null.
        /// </summary>
        internal GroupAddress()
        {
        }

        internal List<ushort> LinkedGroupAddresses => _linkedGroupAddresses;

        internal bool Unused
        {
            get => _unused;
            set => _unused = value;
        }

        internal bool Sending
        {
            get => _sending;
            set => _sending = value;
        }

        internal string Id
        {
            get => _id;
            set => _id = value;
        }

        internal string Name
        {
            get => _name;
            set => _name = value;
        }

        internal bool Unfiltered
        {
            get => _unfiltered;
            set => _unfiltered = value;
        }

        /// <summary>
        /// A 16-bit value, so addresses range from 0 to 65535.
        /// </summary>
        internal ushort Address
        {
            get => _address;
            set => _address = value;
        }

        internal bool Global
        {
            get => _global;
            set => _global = value;
        }

        internal bool Central
        {
            get => _central;
            set => _central = value;
        }

        internal string Description
        {
            get => _description;
            set => _description = value;
        }

        internal string Comment
        {
            get => _comment;
            set => _comment = value;
        }

        internal string ParentGroupRangeId
        {
            get => _parentGroupRangeId;
            set => _parentGroupRangeId = value;
        }

        /// <summary>
        /// The only public property, so it is the one value that code outside this assembly can
        /// set.
        /// </summary>
        public string DatapointType { get; set; }
    }
}
