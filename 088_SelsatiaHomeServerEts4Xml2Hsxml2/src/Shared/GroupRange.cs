/*
 * Holds one group address range: Start and End as 16-bit addresses, a name, ids linking it to its
 * parent range, and text fields. All properties are internal plain getters and setters.
 */
namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared
{
    public class GroupRange
    {
        private ushort _start;
        private ushort _end;
        private string _name;
        private string _id;
        private string _parentRangeId;
        private bool _unfiltered;
        private string _comment;
        private string _description;

        /// <summary>
        /// Start and End are set independently; any ordering between them is kept by the code that
        /// fills them.
        /// </summary>
        internal ushort Start
        {
            get => _start;
            set => _start = value;
        }

        internal ushort End
        {
            get => _end;
            set => _end = value;
        }

        internal string Name
        {
            get => _name;
            set => _name = value;
        }

        internal string Id
        {
            get => _id;
            set => _id = value;
        }

        internal string ParentRangeId
        {
            get => _parentRangeId;
            set => _parentRangeId = value;
        }

        internal bool Unfiltered
        {
            get => _unfiltered;
            set => _unfiltered = value;
        }

        internal string Comment
        {
            get => _comment;
            set => _comment = value;
        }

        internal string Description
        {
            get => _description;
            set => _description = value;
        }
    }
}
