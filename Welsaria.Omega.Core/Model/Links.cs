using System;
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

    /// <summary>
    /// A link between functions of devices (a group address, a scene ...).
    /// </summary>
    public class Link
    {
        private readonly List<IFunction> _members = new List<IFunction>();

        public Guid Id { get; set; } = Guid.NewGuid();
        public string Name { get; set; }
        public LinkType LinkType { get; set; }

        public IReadOnlyCollection<IFunction> GetMembers() => _members;

        public void AddMember(IFunction function)
        {
            if (!_members.Contains(function))
                _members.Add(function);
        }

        public bool RemoveMember(IFunction function) => _members.Remove(function);

        public IReadOnlyCollection<IFunction> GetFunctions(FunctionType type) =>
            _members.Where(m => m.FunctionType == type).ToList();
    }
}
