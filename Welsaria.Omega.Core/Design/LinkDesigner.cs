/*
 * Links between functions and the group addresses they get. Two functions are linkable when one
 * sends on a datapoint type that the other receives. Each time a link changes, its group
 * addresses are computed again: every datapoint type that one member sends and another receives
 * gets one address, shared by the datapoints of that type of every member; an address the link
 * had already for that type is kept, a new one is the lowest free address from 1/0/1. A forced
 * address is one the user gives a function's datapoint; it is kept beside the computed one.
 */
using System.Collections.Generic;
using System.Linq;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Model;

namespace Welsaria.Omega.Core.Design
{
    public static partial class LinkDesigner
    {
        /// <summary>
        /// The first group address allocated: 1/0/1.
        /// </summary>
        public const int FirstGroupAddress = 1 * 2048 + 0 * 256 + 1;

        /// <summary>
        /// A new direct link drawn in the domain (a floor).
        /// </summary>
        public static Link CreateLink(Domain domain, string name)
        {
            var installation = domain.Installation;
            var link = new Link { Name = name, Domain = domain, Installation = installation, LinkType = LinkType.Direct };
            installation.Links.Add(link);
            installation.IsDirty = true;
            return link;
        }

        /// <summary>
        /// Adds the member to the link; with modify, the link's group addresses are computed again.
        /// </summary>
        public static void AddConnectionMember(Link link, AbstractLinkMember member, bool modify = false)
        {
            if (member?.Function == null)
                return;
            link.AddMember(member);
            if (modify)
                ModifyLink(link);
            else if (link.Installation != null)
                link.Installation.IsDirty = true;
        }

        /// <summary>
        /// Takes the member out of the link (and its scene values); with modify, the link's group
        /// addresses are computed again.
        /// </summary>
        public static void DeleteMember(Link link, ILinkMember member, bool modify = true)
        {
            if (member?.Function == null)
                return;
            link.RemoveMember(member.Function);
            link.Scene?.Values.RemoveAll(v => v.FunctionId == member.FunctionId);
            if (modify)
                ModifyLink(link);
            else if (link.Installation != null)
                link.Installation.IsDirty = true;
        }

        /// <summary>
        /// Records a change of the link: its group addresses are computed again and the devices
        /// of its members need to be programmed again.
        /// </summary>
        public static void ModifyLink(Link link)
        {
            var installation = link.Installation;
            if (installation == null)
                return;
            AllocateGroupAddresses(installation, link);
            foreach (var device in link.GetFunctions().Select(f => f.GetDevice()).OfType<BusDevice>().Distinct())
                device.BusState |= BusDeviceBusState.Dirty;
            installation.IsDirty = true;
        }

        /// <summary>
        /// Draws the link in another domain (floor).
        /// </summary>
        public static void MoveLink(Domain domain, Link link)
        {
            link.Domain = domain;
            if (link.Installation != null)
                link.Installation.IsDirty = true;
        }

        /// <summary>
        /// Places the link's node on the domain's plan.
        /// </summary>
        public static void SetMap(Link link, Domain domain, double x, double y, bool save = false, object unused = null)
        {
            link.Maps[(domain ?? link.Domain)?.Id ?? 0] = new LinkMap { X = x, Y = y };
            if (link.Installation != null)
                link.Installation.IsDirty = true;
        }

        /// <summary>
        /// Places the link's node on the plan of its own domain.
        /// </summary>
        public static void SetMap(Link link, double x, double y, bool save = false) => SetMap(link, link.Domain, x, y, save);

        /// <summary>
        /// Whether the two functions can be joined: different functions with a datapoint type that
        /// one sends and the other receives. withPresets changes nothing: a preset sets parameter
        /// values, not the datapoints.
        /// </summary>
        public static bool IsLinkable(IFunction function, IFunction other, bool withPresets = false)
        {
            if (function == null || other == null || function == other)
                return false;
            return SharedTypes(function, other).Any();
        }

        /// <summary>
        /// Whether the function can join the link: it is not a member yet and is linkable with a
        /// member (any function can start an empty link).
        /// </summary>
        public static bool IsLinkable(IFunction function, Link link, bool withPresets = false)
        {
            if (function == null || link == null)
                return false;
            var members = link.GetFunctions().Where(f => f != function).ToList();
            return members.Count == 0 || members.Any(m => IsLinkable(function, m, withPresets));
        }

        /// <summary>
        /// Whether the function's channel type offers several presets to choose from when it is
        /// linked.
        /// </summary>
        public static bool HasAutoPresets(IFunction function) =>
            (function?.Channel?.Type?.Presets.Count(p => !p.IsScene) ?? 0) > 1;

        /// <summary>
        /// The presets of the function's channel type (scene presets left out) under which it can
        /// join the target; none when it cannot.
        /// </summary>
        public static IEnumerable<ChannelTypePreset> FindCompatiblePresets(IFunction target, IFunction function) =>
            IsLinkable(function, target, true) ? Presets(function) : Enumerable.Empty<ChannelTypePreset>();

        public static IEnumerable<ChannelTypePreset> FindCompatiblePresets(Link target, IFunction function) =>
            IsLinkable(function, target, true) ? Presets(function) : Enumerable.Empty<ChannelTypePreset>();

        /// <summary>
        /// Gives the function's datapoint a forced address in the link, in place of a forced
        /// address it had there.
        /// </summary>
        public static GroupAddress CreateForcedGroupAddress(Link link, IFunction function, string datapointId, int address)
        {
            var installation = link.Installation;
            installation.GroupAddresses.RemoveAll(a => a.IsForced && a.LinkId == link.Id && a.FunctionId == function.Id && a.DatapointId == datapointId);
            var forced = new GroupAddress { Address = address, Link = link, LinkId = link.Id, Function = function, FunctionId = function.Id, DatapointId = datapointId, IsForced = true };
            installation.GroupAddresses.Add(forced);
            installation.IsDirty = true;
            return forced;
        }

        public static void DeleteForcedGroupAddress(Link link, IFunction function, string datapointId, int address)
        {
            var installation = link.Installation;
            installation.GroupAddresses.RemoveAll(a => a.IsForced && a.LinkId == link.Id && a.FunctionId == function?.Id && a.DatapointId == datapointId && a.Address == address);
            installation.IsDirty = true;
        }

        /// <summary>
        /// Marks the address as given by the user (kept as it is) or as computed.
        /// </summary>
        public static void ForceGroupAddress(GroupAddress address, bool isForced)
        {
            address.IsForced = isForced;
            if (address.Link?.Installation != null)
                address.Link.Installation.IsDirty = true;
        }

        /// <summary>
        /// The datapoint types (DPT) on which one function sends and the other receives.
        /// </summary>
        internal static IEnumerable<string> SharedTypes(IFunction sender, IFunction receiver)
        {
            var a = sender.GetDatapoints();
            var b = receiver.GetDatapoints();
            return a.Where(d => d.MainCC != null && b.Any(e => e.MainCC?.DPT == d.MainCC.DPT && e.IsOutput != d.IsOutput))
                .Select(d => d.MainCC.DPT).Distinct();
        }

        private static IEnumerable<ChannelTypePreset> Presets(IFunction function) =>
            function?.Channel?.Type?.Presets.Where(p => !p.IsScene) ?? Enumerable.Empty<ChannelTypePreset>();

        /// <summary>
        /// Computes the link's addresses again (see the top of the file).
        /// </summary>
        internal static void AllocateGroupAddresses(Installation installation, Link link)
        {
            var previous = installation.GroupAddresses.Where(a => a.LinkId == link.Id && !a.IsForced && !a.IsSupervision).ToList();
            installation.GroupAddresses.RemoveAll(a => a.LinkId == link.Id && !a.IsForced && !a.IsSupervision);
            var functions = link.GetFunctions().ToList();
            var types = functions.SelectMany(f => functions.Where(o => o != f).SelectMany(o => SharedTypes(f, o))).Distinct().OrderBy(t => t).ToList();
            foreach (var type in types)
            {
                var datapoints = functions.SelectMany(f => f.GetDatapoints(d => d.MainCC?.DPT == type).Select(d => new { Function = f, Datapoint = d })).ToList();
                int address = previous.Where(a => datapoints.Any(d => d.Datapoint.Id == a.DatapointId)).Select(a => a.Address).FirstOrDefault();
                if (address == 0)
                    address = FreeAddress(installation);
                foreach (var point in datapoints)
                {
                    installation.GroupAddresses.Add(new GroupAddress
                    {
                        Address = address,
                        Link = link,
                        LinkId = link.Id,
                        Function = point.Function,
                        FunctionId = point.Function.Id,
                        DatapointId = point.Datapoint.Id,
                    });
                }
            }
        }

        private static int FreeAddress(Installation installation)
        {
            var used = new HashSet<int>(installation.GroupAddresses.Select(a => a.Address));
            int address = FirstGroupAddress;
            while (used.Contains(address) || address % 256 == 0)
                address++;
            return address;
        }
    }
}
