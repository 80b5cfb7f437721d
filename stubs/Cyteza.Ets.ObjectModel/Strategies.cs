/*
 * STAND-IN (object model): address strategies. A strategy hands out addresses in an address space
 * (areas 1..15, lines 1..15, devices 1..255 on a line, group addresses in a range, group ranges in
 * their parent) that do not collide with the addresses (or address spans) already in use: the
 * lowest free one (FirstFree), the ones above the highest in use (Append), the free ones from a
 * start address (StartAt), consecutive ones from a start address (Sequential), exactly one given
 * address (Fixed), or none (Floating). With Offset the operations move the source addresses by the
 * offset instead. Operations call Next() for each new object and mark the address as used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.Common.Types;
using Cyteza.Ets.Common.Types.Strategies;
using Cyteza.Ets.ObjectModel.Project;
using Cyteza.Ets.ObjectModel.Project.GroupRanges;

namespace Cyteza.Ets.ObjectModel.Operations.Strategies
{
    public interface IAddressStrategy
    {
        ushort Address { get; }
        AddressAllocations AddressAllocation { get; }
        int StartAddress { get; }
        ushort NumberOfAvailableAddresses { get; }
        ushort StepWidth { get; }

        bool Next();

        IAddressStrategy Clone();
    }

    public class AddressStrategy : IAddressStrategy, IAddressStrategyInternal
    {
        private readonly List<Tuple<int, int>> _taken;
        private readonly int _min;
        private readonly int _max;
        private readonly ushort _stepWidth;
        private readonly ushort _span;
        private int? _current;

        internal AddressStrategy(DomObject scope, int min, int max, ushort stepWidth, ushort span, IEnumerable<Tuple<int, int>> taken, AddressAllocations allocation, int startAddress)
        {
            Scope = scope;
            _min = min;
            _max = max;
            _stepWidth = stepWidth;
            _span = span;
            _taken = taken.ToList();
            AddressAllocation = allocation;
            // A start below the space or off its steps counts in steps from the space's start (a
            // middle group 2 or a group address 5 within its range, a main group 3).
            bool relative = allocation != AddressAllocations.Offset && allocation != AddressAllocations.AddressAllocationsWithOffset
                && startAddress > 0 && (startAddress < min || (stepWidth > 1 && (startAddress - min) % stepWidth != 0));
            StartAddress = relative ? min + startAddress * stepWidth : startAddress;
        }

        /// <summary>The element whose children get the addresses (an area's lines, a line's devices, a group range's addresses ...).</summary>
        internal DomObject Scope { get; }

        public AddressAllocations AddressAllocation { get; }

        /// <summary>The start address, or the offset with Offset.</summary>
        public int StartAddress { get; }

        public ushort StepWidth => _stepWidth;

        public ushort Address => (ushort)(_current ?? 0);

        public ushort NumberOfAvailableAddresses
        {
            get
            {
                int count = 0;
                for (int address = _min; address <= _max; address += _stepWidth)
                {
                    if (IsFree(address))
                    {
                        count++;
                    }
                }
                return (ushort)Math.Min(count, ushort.MaxValue);
            }
        }

        public bool Next()
        {
            int first;
            switch (AddressAllocation)
            {
                case AddressAllocations.Floating:
                    _current = 0;
                    return true;
                case AddressAllocations.Fixed:
                    if (_current.HasValue || !IsFree(StartAddress))
                    {
                        return false;
                    }
                    _current = StartAddress;
                    return true;
                case AddressAllocations.Sequential:
                    int next = _current.HasValue ? _current.Value + _stepWidth : Math.Max(StartAddress, _min);
                    if (!IsFree(next))
                    {
                        return false;
                    }
                    _current = next;
                    return true;
                case AddressAllocations.Append:
                    int highest = _taken.Where(t => t.Item2 >= _min && t.Item1 <= _max).Select(t => t.Item2 + 1).DefaultIfEmpty(_min).Max();
                    first = Align(Math.Max(highest, _current.HasValue ? _current.Value + _stepWidth : _min));
                    break;
                case AddressAllocations.StartAt:
                    first = _current.HasValue ? _current.Value + _stepWidth : Align(Math.Max(StartAddress, _min));
                    break;
                default:
                    first = StartAddress > _min ? Align(StartAddress) : _min;
                    break;
            }
            for (int address = first; address <= _max; address += _stepWidth)
            {
                if (IsFree(address))
                {
                    _current = address;
                    return true;
                }
            }
            return false;
        }

        public IAddressStrategy Clone()
        {
            return new AddressStrategy(Scope, _min, _max, _stepWidth, _span, _taken, AddressAllocation, StartAddress) { _current = _current };
        }

        public bool IsAddressFree(ushort address) => IsFree(address);

        public void SetAddressAsUsed(ushort address)
        {
            _taken.Add(Tuple.Create((int)address, address + _span - 1));
        }

        private bool IsFree(int address)
        {
            int end = address + _span - 1;
            return address >= _min && end <= _max && !_taken.Any(t => t.Item1 <= end && address <= t.Item2);
        }

        private int Align(int address)
        {
            int steps = (address - _min + _stepWidth - 1) / _stepWidth;
            return _min + Math.Max(steps, 0) * _stepWidth;
        }

        /// <summary>
        /// A strategy for the children of an element: an installation's or area's collection, a line's
        /// devices, the addresses of a group range, or the group ranges of a collection of ranges.
        /// </summary>
        public static IAddressStrategy CreateStrategy(DomObject scope, AddressAllocations allocation, int startAddressOrOffset)
        {
            switch (scope)
            {
                case AreaCollection areas:
                    return ForNumbers(areas, 1, 15, areas.Select(a => (int)a.Address), allocation, startAddressOrOffset);
                case LineCollection lines:
                    return ForNumbers(lines, 1, 15, lines.Select(l => (int)l.Address), allocation, startAddressOrOffset);
                case Line line:
                    return ForNumbers(line, 1, 255, line.Devices.Where(d => d.Address.HasValue).Select(d => (int)d.Address.Value), allocation, startAddressOrOffset);
                case GroupRange range when range.ChildAddresses != null:
                    return ForGroupAddresses(range, range.ChildAddresses, Math.Max((int)range.RangeStart, 1), range.RangeEnd, allocation, startAddressOrOffset);
                case GroupRange range:
                    return ForGroupRanges(range.ChildRanges, range.RangeStart, range.RangeEnd, (ushort)(range is ThreeLevelMainGroup ? 256 : 1), allocation, startAddressOrOffset);
                case GroupRangeCollection ranges:
                    var parent = ranges.ParentInternal as GroupRange;
                    return ForGroupRanges(ranges, parent?.RangeStart ?? 0, parent?.RangeEnd ?? ushort.MaxValue, (ushort)(parent is ThreeLevelMainGroup ? 256 : parent == null ? 2048 : 1), allocation, startAddressOrOffset);
                case GroupAddressCollection addresses:
                    var owner = (GroupRange)addresses.ParentInternal;
                    return ForGroupAddresses(owner, addresses, Math.Max((int)owner.RangeStart, 1), owner.RangeEnd, allocation, startAddressOrOffset);
                default:
                    throw new ArgumentException("No address strategy for " + scope, "scope");
            }
        }

        public static IAddressStrategy CreateFirstFree(DomObject groupRange) => CreateStrategy(groupRange, AddressAllocations.FirstFree, 0);

        public static IAddressStrategy CreateAppend(DomObject groupRange) => CreateStrategy(groupRange, AddressAllocations.Append, 0);

        public static IAddressStrategy CreateStartsWith(DomObject groupRange, int startAddress) => CreateStrategy(groupRange, AddressAllocations.StartAt, startAddress);

        private static AddressStrategy ForNumbers(DomObject scope, int min, int max, IEnumerable<int> taken, AddressAllocations allocation, int start)
        {
            return new AddressStrategy(scope, min, max, 1, 1, taken.Select(a => Tuple.Create(a, a)), allocation, start);
        }

        internal static AddressStrategy ForGroupAddresses(DomObject scope, IEnumerable<GroupAddress> taken, int min, int max, AddressAllocations allocation, int start)
        {
            return new AddressStrategy(scope, min, max, 1, 1, taken.Select(a => Tuple.Create((int)a.Address, (int)a.Address)), allocation, start);
        }

        /// <summary>Group ranges of one size (2048 for main groups, 256 for middle groups) or, with size 1, free ranges.</summary>
        internal static AddressStrategy ForGroupRanges(IEnumerable<GroupRange> taken, int min, int max, ushort size, AddressAllocations allocation, int start)
        {
            var ranges = (taken ?? Enumerable.Empty<GroupRange>()).Select(r => Tuple.Create((int)r.RangeStart, (int)r.RangeEnd));
            return new AddressStrategy(taken as DomObject, min, max, size, size, ranges, allocation, start);
        }
    }

    /// <summary>Strategies for the free group address style, where ranges may have any size.</summary>
    public static class FreeGroupRangeStrategy
    {
        public static IAddressStrategy CreateForGroupAddress(RefCollection<GroupAddress> addresses, AddressAllocations allocation, ushort startAddress)
        {
            var range = addresses.ParentInternal as GroupRange;
            return AddressStrategy.ForGroupAddresses(range ?? addresses.ParentInternal, addresses, Math.Max((int)(range?.RangeStart ?? 1), 1), range?.RangeEnd ?? ushort.MaxValue, allocation, startAddress);
        }

        public static IAddressStrategy CreateForGroupAddressOffsetWith(RefCollection<GroupAddress> addresses, int offset)
        {
            var range = addresses.ParentInternal as GroupRange;
            return AddressStrategy.ForGroupAddresses(range ?? addresses.ParentInternal, addresses, Math.Max((int)(range?.RangeStart ?? 1), 1), range?.RangeEnd ?? ushort.MaxValue, AddressAllocations.Offset, offset);
        }

        /// <summary>Places ranges as large as the largest source range in the free places of the collection's span.</summary>
        public static IAddressStrategy CreateForGroupRange(RefCollection<GroupRange> ranges, IEnumerable<FreeGroupRange> sourceRanges, AddressAllocations allocation, ushort startAddress)
        {
            int size = (sourceRanges ?? Enumerable.Empty<FreeGroupRange>()).Where(r => r != null).Select(r => r.RangeEnd - r.RangeStart + 1).DefaultIfEmpty(1).Max();
            return Create(ranges, size, allocation, startAddress);
        }

        public static IAddressStrategy CreateForGroupRange(RefCollection<GroupRange> ranges, IEnumerable<Range> sourceRanges, AddressAllocations allocation, ushort startAddress)
        {
            int size = (sourceRanges ?? Enumerable.Empty<Range>()).Select(r => r.End - r.Start + 1).DefaultIfEmpty(1).Max();
            return Create(ranges, size, allocation, startAddress);
        }

        private static IAddressStrategy Create(RefCollection<GroupRange> ranges, int size, AddressAllocations allocation, ushort startAddress)
        {
            var parent = ranges.ParentInternal as GroupRange;
            return AddressStrategy.ForGroupRanges(ranges, parent?.RangeStart ?? 0, parent?.RangeEnd ?? ushort.MaxValue, (ushort)size, allocation, startAddress);
        }
    }

    /// <summary>What a copy does with the group addresses linked to the copied devices.</summary>
    public sealed class GroupAddressStrategy
    {
        internal enum Behavior
        {
            Keep,
            DontCopy,
            CreateNew,
            CreateNewWithOffset
        }

        private GroupAddressStrategy(Behavior behavior, GroupRange targetRange, IAddressStrategy addressStrategy, int offset)
        {
            Kind = behavior;
            TargetRange = targetRange;
            AddressStrategy = addressStrategy;
            Offset = offset;
        }

        internal Behavior Kind { get; }
        internal GroupRange TargetRange { get; }
        internal IAddressStrategy AddressStrategy { get; }
        internal int Offset { get; }

        /// <summary>The copies are linked to the same group addresses.</summary>
        public static GroupAddressStrategy Keep() => new GroupAddressStrategy(Behavior.Keep, null, null, 0);

        /// <summary>The copies are linked to no group address.</summary>
        public static GroupAddressStrategy DontCopy() => new GroupAddressStrategy(Behavior.DontCopy, null, null, 0);

        /// <summary>The copies are linked to new group addresses in the target range, placed by the strategy.</summary>
        public static GroupAddressStrategy CreateNew(GroupRange targetRange, IAddressStrategy addressStrategy) => new GroupAddressStrategy(Behavior.CreateNew, targetRange, addressStrategy, 0);

        /// <summary>The copies are linked to new group addresses in the target range, at the old address plus the offset.</summary>
        public static GroupAddressStrategy CreateNewWithOffset(GroupRange targetRange, int offset) => new GroupAddressStrategy(Behavior.CreateNewWithOffset, targetRange, null, offset);
    }
}
