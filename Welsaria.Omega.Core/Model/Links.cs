using System.Collections.Generic;
using System.Linq;

namespace Welsaria.Omega.Core.Model
{
    public enum LinkType
    {
        NoLink,
        Direct,
        Group,
        Scene,
        StepByStep,
        ScenarioCyteza,
    }

    public class LinkMember
    {
        public IFunction Function { get; set; }
    }

    /// <summary>
    /// A link between functions of devices (a group address, a scene ...).
    /// </summary>
    public class Link
    {
        private static int _lastId;
        private readonly List<LinkMember> _members = new List<LinkMember>();

        public int Id { get; set; } = System.Threading.Interlocked.Increment(ref _lastId);
        public string Name { get; set; }
        public LinkType LinkType { get; set; }
        public Domain Domain { get; set; }

        public IReadOnlyCollection<LinkMember> GetMembers() => _members;

        public IReadOnlyCollection<LinkMember> GetMembers(FunctionType type) =>
            _members.Where(m => m.Function?.FunctionType == type).ToList();

        public IReadOnlyCollection<IFunction> GetFunctions(FunctionType type) =>
            GetMembers(type).Select(m => m.Function).ToList();

        public LinkMember AddMember(IFunction function)
        {
            var member = _members.FirstOrDefault(m => m.Function == function);
            if (member == null)
                _members.Add(member = new LinkMember { Function = function });
            return member;
        }

        public bool RemoveMember(IFunction function) => _members.RemoveAll(m => m.Function == function) > 0;

        /// <summary>
        /// A link is complete when it joins at least one input and one output function.
        /// </summary>
        public bool IsComplete =>
            _members.Any(m => m.Function?.FunctionType == FunctionType.InputFunction) &&
            _members.Any(m => m.Function?.FunctionType == FunctionType.OutputFunction);
    }

    public class GroupAddress
    {
        public int Address { get; set; }
        public int LinkId { get; set; }

        /// <summary>
        /// Set by the user instead of computed from the group address scheme.
        /// </summary>
        public bool IsForced { get; set; }
        public bool IsSupervision { get; set; }
    }
}
