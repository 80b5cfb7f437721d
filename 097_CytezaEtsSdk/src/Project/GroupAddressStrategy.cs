/*
 * Describes how group addresses are handled in an SDK operation and turns that description into
 * the object-model strategy of the same name. Static factories fill a behavior, an optional target
 * range, an allocation mode and one integer that is read as a start value or an offset depending
 * on the mode. Convert branches on the behavior, then on the group address style of the project
 * that owns the target range, then on the allocation mode, and the allocation mode picks which
 * object-model factory gets called.
 */
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Operations.Strategies;
using Cyteza.Ets.ObjectModel.Project;
using Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.Common.Types.Strategies;

namespace Cyteza.Ets.Sdk.Project
{
    public sealed class GroupAddressStrategy
    {
        /// <summary>
        /// For CreateNew, targetRange must not be null: Convert reads its parent installation,
        /// parent project and wrapped object without checking for null.
        /// </summary>
        internal GroupAddressStrategy(GroupAddressBehavior addressBehavior, GroupRange targetRange, AddressAllocations addressAllocations, int startOrOffset)
        {
            _addressBehavior = addressBehavior;
            _targetRange = targetRange;
            _addressAllocations = addressAllocations;
            _startOrOffset = startOrOffset;
        }

        /// <summary>
        /// Leaves the range null, allocations at their default and the start or offset at 0, since
        /// Keep and DontCopy are converted without a range.
        /// </summary>
        internal GroupAddressStrategy(GroupAddressBehavior addressBehavior)
        {
            _addressBehavior = addressBehavior;
            _targetRange = null;
        }

        private GroupAddressBehavior _addressBehavior;
        private readonly GroupRange _targetRange;
        private readonly AddressAllocations _addressAllocations;
        private readonly int _startOrOffset;

        /// <summary>
        /// Each call returns a new instance; these instances are not shared.
        /// </summary>
        public static GroupAddressStrategy Keep()
        {
            return new GroupAddressStrategy(GroupAddressBehavior.Keep);
        }

        public static GroupAddressStrategy DontCopy()
        {
            return new GroupAddressStrategy(GroupAddressBehavior.DontCopy);
        }

        /// <summary>
        /// Passes 0 as the start or offset, so an offset-based allocation shifts addresses by zero.
        /// </summary>
        public static GroupAddressStrategy CreateNewThisRange(
            GroupRange targetRange,
            AddressAllocations addressAllocations)
        {
            return new GroupAddressStrategy(GroupAddressBehavior.CreateNew, targetRange, addressAllocations, 0);
        }

        /// <summary>
        /// C# overload resolution sends an int literal such as 5 to the int overload below, so this
        /// overload is picked only for an argument typed as ushort. Both overloads store the value
        /// in the same field.
        /// </summary>
        public static GroupAddressStrategy CreateNewThisRange(
            GroupRange targetRange,
            AddressAllocations addressAllocations,
            ushort startValue)
        {
            return new GroupAddressStrategy(GroupAddressBehavior.CreateNew, targetRange, addressAllocations, startValue);
        }

        public static GroupAddressStrategy CreateNewThisRange(
            GroupRange targetRange,
            AddressAllocations addressAllocations,
            int offset)
        {
            return new GroupAddressStrategy(GroupAddressBehavior.CreateNew, targetRange, addressAllocations, offset);
        }

        /// <summary>
        /// Converts the sdk group address strategy to a deagle group address strategy
        /// Depends on the address style (old/three-level)
        /// </summary>
        internal Cyteza.Ets.ObjectModel.Operations.Strategies.GroupAddressStrategy Convert()
        {
            // Keep and DontCopy return before the target range is touched, so a null range is fine
            // for them.
            switch (_addressBehavior)
            {
                case GroupAddressBehavior.DontCopy:
                    return Cyteza.Ets.ObjectModel.Operations.Strategies.GroupAddressStrategy.DontCopy();
                case GroupAddressBehavior.Keep:
                    return Cyteza.Ets.ObjectModel.Operations.Strategies.GroupAddressStrategy.Keep();
                case GroupAddressBehavior.CreateNew:
                    {
                        // Three-level projects get range-aware allocation; every other style falls
                        // through to the simpler address strategies.
                        if (_targetRange.ParentInstallation.Parent.GroupAddressStyle == GroupAddressStyle.ThreeLevel)
                        {
                            return CreateNewStyleGroupAddressStrategy();
                        }

                        return CreateOldStyleGroupAddressStrategy();
                    }
            }

            // Reached only when the behavior is none of the three handled values.
            throw new System.ArgumentException("Cannot create GroupAddressStrategy!");
        }

        private Cyteza.Ets.ObjectModel.Operations.Strategies.GroupAddressStrategy CreateNewStyleGroupAddressStrategy()
        {
            Cyteza.Ets.ObjectModel.Operations.Strategies.IAddressStrategy addrStrategy = null;
            // For an allocation mode outside these four cases, addrStrategy stays null and is
            // still passed to CreateNew.
            switch (_addressAllocations)
            {
                case AddressAllocations.FirstFree:
                case AddressAllocations.Append:
                case AddressAllocations.StartAt:
                    {
                        // The addresses already in the target range are passed in so the
                        // free-range strategy can search around them.
                        RefCollection<Cyteza.Ets.ObjectModel.Project.GroupAddress> sortedDeagleCollection = _targetRange.TypedDeagleObject.AllGroupAddressesInRange;
                        // The cast keeps only the low 16 bits, so 65537 becomes 1. FirstFree and
                        // Append built by the two-argument factory pass 0.
                        addrStrategy = ObjectModel.Operations.Strategies.FreeGroupRangeStrategy.CreateForGroupAddress(sortedDeagleCollection, _addressAllocations, (ushort)_startOrOffset);
                    }
                    break;
                case AddressAllocations.Offset:
                    {
                        RefCollection<Cyteza.Ets.ObjectModel.Project.GroupAddress> sortedDeagleCollection = _targetRange.TypedDeagleObject.AllGroupAddressesInRange;
                        // The offset stays an int here, so a negative offset is passed through
                        // unchanged.
                        addrStrategy = ObjectModel.Operations.Strategies.FreeGroupRangeStrategy.CreateForGroupAddressOffsetWith(sortedDeagleCollection, _startOrOffset);
                    }
                    break;
            }

            return Cyteza.Ets.ObjectModel.Operations.Strategies.GroupAddressStrategy.CreateNew(_targetRange.TypedDeagleObject, addrStrategy);
        }

        private Cyteza.Ets.ObjectModel.Operations.Strategies.GroupAddressStrategy CreateOldStyleGroupAddressStrategy()
        {
            switch (_addressAllocations)
            {
                case AddressAllocations.FirstFree:
                    {
                        var addrStrategy = ObjectModel.Operations.Strategies.AddressStrategy.CreateFirstFree(_targetRange.DeagleObject);
                        // Because of the as cast, CreateNew receives null when the wrapped object
                        // is not an object-model GroupRange.
                        return Cyteza.Ets.ObjectModel.Operations.Strategies.GroupAddressStrategy.CreateNew(_targetRange.DeagleObject as Cyteza.Ets.ObjectModel.Project.GroupRange, addrStrategy);
                    }
                case AddressAllocations.Append:
                    {
                        var addrStrategy = ObjectModel.Operations.Strategies.AddressStrategy.CreateAppend(_targetRange.DeagleObject);
                        return Cyteza.Ets.ObjectModel.Operations.Strategies.GroupAddressStrategy.CreateNew(_targetRange.DeagleObject as Cyteza.Ets.ObjectModel.Project.GroupRange, addrStrategy);
                    }
                case AddressAllocations.StartAt:
                    {
                        var addrStrategy = ObjectModel.Operations.Strategies.AddressStrategy.CreateStartsWith(_targetRange.DeagleObject, _startOrOffset);
                        return Cyteza.Ets.ObjectModel.Operations.Strategies.GroupAddressStrategy.CreateNew(_targetRange.DeagleObject as Cyteza.Ets.ObjectModel.Project.GroupRange, addrStrategy);
                    }
                case AddressAllocations.Offset:
                    // Offset needs no separate address strategy; the offset goes straight into
                    // CreateNewWithOffset.
                    return Cyteza.Ets.ObjectModel.Operations.Strategies.GroupAddressStrategy.CreateNewWithOffset(_targetRange.DeagleObject as Cyteza.Ets.ObjectModel.Project.GroupRange, _startOrOffset);
            }
            // Reached when the allocation mode matches none of the four cases.
            throw new System.ArgumentException("No specified AddressAllocation");
        }
    }
}
