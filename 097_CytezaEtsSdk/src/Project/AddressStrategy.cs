using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.Common.Types;
using Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.Common.Types.Exceptions;
using Cyteza.Ets.Common.Types.Strategies;
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Operations.Strategies;
using GroupRanges = Cyteza.Ets.ObjectModel.Project.GroupRanges;

namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    ///     Build in - Strategies to assign addresses automatically
    ///     Classes deriving from this base class can for example take gaps between address into account when assigning an address to an object.
    /// </summary>
    public sealed class AddressStrategy : IAddressStrategy, IAddressStrategyInternal
    {
        /// <summary>
        ///     This instance is only use within the SDK and should never be exposed to the public.
        /// </summary>
        internal IAddressStrategy TypedDeagleObject { get; private set; }

        /// <summary>
        ///     Factory method for creation of a new strategy.
        /// </summary>
        /// <param name="domObject"> The object where addresses should be assigned to. e.g. Devices or GroupAddresses </param>
        /// <param name="addressAllocations">Defines whether addresses are assigned procedurally, or from the top of the range.</param>
        /// <param name="startAddressOrOffset">Procedure: start address. Others: Offset of first address</param>
        /// <param name="sourceRanges">Ranges where addresses should be removed from the temporary range list.</param>
        public static AddressStrategy CreateStrategy(DomObject domObject, GroupAddressStyle style, AddressAllocations addressAllocations, int startAddressOrOffset, IEnumerable<Range> sourceRanges)
        {
            if (addressAllocations == AddressAllocations.AddressAllocationsWithOffset)
            {
                throw new FeatureNotSupportedException(typeof(AddressStrategy), "AddressAllocationsWithOffset");
            }

            if (style == GroupAddressStyle.Free)
            {
                if (domObject.DeagleObject is RefCollection<Cyteza.Ets.ObjectModel.Project.GroupAddress>)
                {
                    return new AddressStrategy(FreeGroupRangeStrategy.CreateForGroupAddress((RefCollection<Cyteza.Ets.ObjectModel.Project.GroupAddress>)domObject.DeagleObject, addressAllocations, (ushort)startAddressOrOffset));
                }

                if (domObject.DeagleObject is RefCollection<Cyteza.Ets.ObjectModel.Project.GroupRange>)
                {
                    return new AddressStrategy(FreeGroupRangeStrategy.CreateForGroupRange((RefCollection<Cyteza.Ets.ObjectModel.Project.GroupRange>)domObject.DeagleObject, sourceRanges, addressAllocations, (ushort)startAddressOrOffset));
                }
            }

            return new AddressStrategy(ObjectModel.Operations.Strategies.AddressStrategy.CreateStrategy(domObject.DeagleObject, addressAllocations, startAddressOrOffset));
        }

        /// <summary>
        ///     Convenience method for creation of an address strategy that operates on an enumerable of GroupRanges.
        ///     Useful as group address styles may be free, called "mixed" or assigned "2 level" style.
        /// </summary>
        /// <param name="domObject"> The object where addresses should be assigned to. e.g. Devices or GroupAddresses </param>
        /// <param name="sourceRanges"> Ranges where addresses should be removed from the temporary range list </param>
        /// <param name="addressAllocations">Defines whether addresses are assigned procedurally, or from the top of the range.</param>
        /// <param name="startAddressOrOffset">Procedure: start address. Others: Offset of first address</param>
        public static AddressStrategy CreateStrategy(DomObject domObject, GroupAddressStyle style, AddressAllocations addressAllocations, int startAddressOrOffset, IEnumerable<Sdk.Project.GroupRange> sourceRanges = null)
        {
            if (addressAllocations == AddressAllocations.AddressAllocationsWithOffset)
            {
                throw new FeatureNotSupportedException(typeof(AddressStrategy), "AddressAllocationsWithOffset");
            }

            if (style == GroupAddressStyle.Free)
            {
                if (domObject.DeagleObject is RefCollection<Cyteza.Ets.ObjectModel.Project.GroupAddress>)
                {
                    return new AddressStrategy(FreeGroupRangeStrategy.CreateForGroupAddress((RefCollection<Cyteza.Ets.ObjectModel.Project.GroupAddress>)domObject.DeagleObject, addressAllocations, (ushort)startAddressOrOffset));
                }

                if (domObject.DeagleObject is RefCollection<Cyteza.Ets.ObjectModel.Project.GroupRange>)
                {
                    return new AddressStrategy(FreeGroupRangeStrategy.CreateForGroupRange((RefCollection<Cyteza.Ets.ObjectModel.Project.GroupRange>)domObject.DeagleObject, (sourceRanges ?? Enumerable.Empty<Sdk.Project.GroupRange>()).Select(g => g.TypedDeagleObject as GroupRanges.FreeGroupRange).AsEnumerable(), addressAllocations, (ushort)startAddressOrOffset));
                }
            }

            return new AddressStrategy(ObjectModel.Operations.Strategies.AddressStrategy.CreateStrategy(domObject.DeagleObject, addressAllocations, startAddressOrOffset));
        }

        private AddressStrategy(IAddressStrategy addressStrategy)
        {
            TypedDeagleObject = addressStrategy;
        }

        /// <summary>
        ///     Switches to the "next" address and returns true if address is valid.
        /// </summary>
        /// <returns></returns>
        public bool Next()
        {
            return TypedDeagleObject.Next();
        }

        /// <summary>
        ///     Gets the current address.
        /// </summary>
        public ushort Address
        {
            get
            {
                return TypedDeagleObject.Address;
            }
        }

        /// <summary>
        ///     Defines whether addresses are assigned procedurally, or from the top of the range.
        /// </summary>
        public AddressAllocations AddressAllocation
        {
            get
            {
                return TypedDeagleObject.AddressAllocation;
            }
        }

        /// <summary>
        ///     In most situtions this is the index of an address in the total address range (start address + number of addresses)
        ///     But in different situations this can mean: StartAddressOrOffset
        /// </summary>
        public int StartAddress
        {
            get
            {
                return TypedDeagleObject.StartAddress;
            }
        }

        /// <summary>
        ///     Number of addresses that are still free and that can be addressed using one of the other strategies.
        /// </summary>
        public ushort NumberOfAvailableAddresses
        {
            get
            {
                return TypedDeagleObject.NumberOfAvailableAddresses;
            }
        }

        /// <summary>
        ///     Returns a copy of the underlying strategy, or null if there is none.
        /// </summary>
        public IAddressStrategy Clone()
        {
            return TypedDeagleObject == null ? null : TypedDeagleObject.Clone();
        }

        /// <summary>
        ///     Example:
        ///     With StartAddress 0, Procedural allocation and StepWidth 1 the second address which can be get with Next() and
        ///     Address is 1
        ///     But with StepWidth 5 it would be 5. But still it would access the first address as you can see in the description
        ///     of this property
        /// </summary>
        public ushort StepWidth
        {
            get
            {
                return TypedDeagleObject.StepWidth;
            }
        }

        /// <summary>
        ///     Tells whether an address is still free and returns accordingly.
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        [Obsolete("NotExistingInSDK")]
        public bool IsAddressFree(ushort address)
        {
            return (TypedDeagleObject as IAddressStrategyInternal).IsAddressFree(address);
        }

        /// <summary>
        ///     Marks this address as "used"
        /// </summary>
        /// <param name="address"></param>
        [Obsolete("NotExistingInSDK")]
        public void SetAddressAsUsed(ushort address)
        {
            (TypedDeagleObject as IAddressStrategyInternal).SetAddressAsUsed(address);
        }
    }
}
