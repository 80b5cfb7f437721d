/*
 * STAND-IN (object model): the kinds of group range. With the free style a range holds ranges and
 * addresses; with the two-level style a main group holds addresses; with the three-level style a
 * main group holds middle groups, which hold addresses. A main group spans 2048 addresses, a middle
 * group 256.
 */
using System.Linq;

namespace Cyteza.Ets.ObjectModel.Project.GroupRanges
{
    /// <summary>
    /// A main or middle group of the two- and three-level styles. Its address is its number in the
    /// parent (main group 0..31, middle group 0..7); changing it moves the group with its contents.
    /// </summary>
    public abstract class OldStyleGroupRange : GroupRange
    {
        private int Shift => this is ThreeLevelMiddleGroup ? 8 : 11;

        private int Mask => this is ThreeLevelMiddleGroup ? 0x7 : 0x1F;

        public ushort Address
        {
            get => (ushort)((RangeStart >> Shift) & Mask);
            set
            {
                int offset = ((value & Mask) - Address) << Shift;
                Move(this, offset);
            }
        }

        private static void Move(GroupRange range, int offset)
        {
            range.RangeStart = (ushort)(range.RangeStart + offset);
            range.RangeEnd = (ushort)(range.RangeEnd + offset);
            foreach (GroupAddress address in range.ChildAddresses ?? Enumerable.Empty<GroupAddress>())
            {
                address.Address = (ushort)(address.Address + offset);
            }
            foreach (GroupRange child in range.ChildRanges ?? Enumerable.Empty<GroupRange>())
            {
                Move(child, offset);
            }
        }
    }

    public class FreeGroupRange : GroupRange
    {
        internal FreeGroupRange()
        {
            GroupRanges = new GroupRangeCollection(this);
            GroupAddresses = new GroupAddressCollection(this);
        }

        public GroupRangeCollection GroupRanges { get; }
        public GroupAddressCollection GroupAddresses { get; }

        internal override GroupRangeCollection ChildRanges => GroupRanges;
        internal override GroupAddressCollection ChildAddresses => GroupAddresses;
    }

    public class TwoLevelMainGroup : OldStyleGroupRange
    {
        internal TwoLevelMainGroup()
        {
            GroupAddresses = new GroupAddressCollection(this);
        }

        public GroupAddressCollection GroupAddresses { get; }

        internal override GroupRangeCollection ChildRanges => null;
        internal override GroupAddressCollection ChildAddresses => GroupAddresses;
    }

    public class ThreeLevelMainGroup : OldStyleGroupRange
    {
        internal ThreeLevelMainGroup()
        {
            MiddleGroups = new GroupRangeCollection(this);
        }

        public GroupRangeCollection MiddleGroups { get; }

        internal override GroupRangeCollection ChildRanges => MiddleGroups;
        internal override GroupAddressCollection ChildAddresses => null;
    }

    public class ThreeLevelMiddleGroup : OldStyleGroupRange
    {
        internal ThreeLevelMiddleGroup()
        {
            GroupAddresses = new GroupAddressCollection(this);
        }

        public GroupAddressCollection GroupAddresses { get; }

        internal override GroupRangeCollection ChildRanges => null;
        internal override GroupAddressCollection ChildAddresses => GroupAddresses;
    }
}
