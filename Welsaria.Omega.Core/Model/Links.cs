/*
 * Links join functions of devices: a link drawn on a plan (direct, group ...), a scene's link or a
 * functional domain. Each member stands for one function (a bus function, or a load). The group
 * addresses the designers allocate carry the link, the function and the datapoint they serve.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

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
        Bus,
        DeviceLink,
        External,
        Include,
        OneMemberToMany,
        Functional,
    }

    public interface ILinkMember
    {
        IFunction Function { get; }
        int FunctionId { get; }
        int LinkId { get; }
    }

    public abstract partial class AbstractLinkMember : ILinkMember
    {
        [JsonIgnore]
        public abstract IFunction Function { get; }
        public int FunctionId => Function?.Id ?? 0;
        public int LinkId { get; set; }

        internal static AbstractLinkMember For(IFunction function) =>
            function is PowerDevice load ? (AbstractLinkMember)new PowerLinkMember(load) : new BusLinkMember((BusFunction)function);
    }

    public class BusLinkMember : AbstractLinkMember
    {
        [JsonConstructor]
        private BusLinkMember()
        {
        }

        public BusLinkMember(BusFunction function)
        {
            BusFunction = function;
        }

        [JsonProperty]
        public BusFunction BusFunction { get; private set; }
        public override IFunction Function => BusFunction;
    }

    public class PowerLinkMember : AbstractLinkMember
    {
        [JsonConstructor]
        private PowerLinkMember()
        {
        }

        public PowerLinkMember(PowerDevice load)
        {
            Load = load;
        }

        [JsonProperty]
        public PowerDevice Load { get; private set; }
        public override IFunction Function => Load;
    }

    /// <summary>
    /// The place of a link's node on a floor plan.
    /// </summary>
    public class LinkMap
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    public partial class Link
    {
        [JsonProperty]
        private readonly List<AbstractLinkMember> _members = new List<AbstractLinkMember>();

        public int Id { get; set; } = Ids.Next();
        public string Name { get; set; }
        public string Description { get; set; }
        public string[] Categories { get; set; } = new string[0];
        public LinkType LinkType { get; set; }

        /// <summary>
        /// The domain (floor) the link is drawn in.
        /// </summary>
        public Domain Domain { get; set; }

        [JsonIgnore]
        public Installation Installation { get; set; }

        /// <summary>
        /// The scene whose link this is, or null.
        /// </summary>
        [JsonIgnore]
        public Scene Scene { get; set; }

        /// <summary>
        /// The place of the link's node on each floor it is drawn on, by domain id.
        /// </summary>
        public Dictionary<int, LinkMap> Maps { get; } = new Dictionary<int, LinkMap>();

        /// <summary>
        /// The place on the plan of the link's own domain.
        /// </summary>
        [JsonIgnore]
        public LinkMap Map => GetMap(Domain) ?? Maps.Values.FirstOrDefault() ?? new LinkMap();

        public LinkMap GetMap(Domain domain) => domain != null && Maps.TryGetValue(domain.Id, out var map) ? map : null;

        public IReadOnlyCollection<AbstractLinkMember> GetMembers() => _members;

        public IReadOnlyCollection<AbstractLinkMember> GetMembers(FunctionType type) =>
            _members.Where(m => m.Function.Matches(type)).ToList();

        public IReadOnlyCollection<IFunction> GetFunctions() => _members.Select(m => m.Function).ToList();

        public IReadOnlyCollection<IFunction> GetFunctions(FunctionType type) =>
            GetMembers(type).Select(m => m.Function).ToList();

        public AbstractLinkMember GetMember(IFunction function) => _members.FirstOrDefault(m => m.Function == function);

        public AbstractLinkMember AddMember(IFunction function) => AddMember(AbstractLinkMember.For(function));

        public AbstractLinkMember AddMember(AbstractLinkMember member)
        {
            var existing = GetMember(member.Function);
            if (existing != null)
                return existing;
            member.LinkId = Id;
            _members.Add(member);
            return member;
        }

        public bool RemoveMember(IFunction function) => _members.RemoveAll(m => m.Function == function) > 0;

        /// <summary>
        /// A link is complete when it joins at least one function that sends (input or two-way)
        /// with one that receives (output or two-way), two different functions.
        /// </summary>
        [JsonIgnore]
        public bool IsComplete =>
            _members.Count > 1 &&
            _members.Any(m => m.Function?.Direction != FunctionDirection.Output) &&
            _members.Any(m => m.Function?.Direction != FunctionDirection.Input);
    }

    public class GroupAddress
    {
        /// <summary>
        /// The three-level address: main * 2048 + middle * 256 + sub (1/0/1 is 2049).
        /// </summary>
        public int Address { get; set; }
        public int LinkId { get; set; }
        public int FunctionId { get; set; }
        public string DatapointId { get; set; }

        [JsonIgnore]
        public Link Link { get; set; }

        [JsonIgnore]
        public IFunction Function { get; set; }

        [JsonIgnore]
        public AbstractDevice Device => Function?.GetDevice();

        /// <summary>
        /// Set by the user instead of computed by the designers.
        /// </summary>
        public bool IsForced { get; set; }
        public bool IsSupervision { get; set; }

        /// <summary>
        /// Whether the device that holds it has been programmed since it was given.
        /// </summary>
        [JsonIgnore]
        public bool IsConfigured => (Device as BusDevice)?.BusState == BusDeviceBusState.Update;
    }
}
