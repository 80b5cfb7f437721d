/*
 * Wraps an object-model group range for SDK callers, reading name, comment, description, bounds
 * and the unfiltered flag straight from the typed underlying object. Each setter first checks
 * write access through Root, then wraps the assignment in an undo helper that is committed only
 * after the assignment returns. Child collections of addresses and ranges are built lazily,
 * depending on which concrete kind the underlying object is: free range, three-level main or
 * middle group, or two-level main group. The Move overloads build an address strategy from the
 * project's address style and wrap the sources' underlying objects in a move operation. They
 * validate the operation, throw on failure, and otherwise execute it inside an ObjectCacheHandler
 * scope; single-item overloads wrap the item in a list and delegate.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Cyteza.Ets.Common;
using Cyteza.Ets.Common.Types.Exceptions;
using Cyteza.Ets.Common.Types.Strategies;
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Operations.GroupAddressOperations;
using Cyteza.Ets.ObjectModel.Operations.GroupRangeOperations;
using Cyteza.Ets.ObjectModel.Operations.Strategies;
using Cyteza.Ets.ObjectModel.Project;
using Cyteza.Ets.ObjectModel.Project.GroupRanges;

namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    /// Represents a GroupRange
    /// </summary>
    public sealed class GroupRange : ProjectRelatedObject
    {
        /// <summary>
        /// Cached wrapper for the address children, built on first access; it stays null for kinds
        /// that carry no address collection, so the kind check is repeated on every access.
        /// </summary>
        private GroupAddressCollection _groupAddresses;
        /// <summary>
        /// Cached wrapper for the child ranges; it is only ever non-null for free ranges and
        /// three-level main groups.
        /// </summary>
        private GroupRangeCollection _groupRanges;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="deagleObject"></param>
        /// <param name="parent"></param>
        /// <param name="parentCollection"></param>
        internal GroupRange(ObjectModel.DomObject deagleObject, DomObject parent, DomCollection parentCollection)
            : base(deagleObject, parent, parentCollection)
        {
        }

        /// <summary>
        /// The GroupAddresses in this Range
        /// </summary>
        public GroupAddressCollection GroupAddresses
        {
            get
            {
                // After this call the field may still be null, so callers of GroupAddresses must
                // handle a null result for three-level main groups and unrecognised kinds.
                OnDemandCreateGroupAddressCollection();

                return _groupAddresses;
            }
        }

        /// <summary>
        /// Creates <see cref="GroupAddresses"/> collection if it is not already created.
        /// </summary>
        private void OnDemandCreateGroupAddressCollection()
        {
            // Only a null field is rebuilt, so a collection created once is reused for the life of
            // this wrapper.
            if (_groupAddresses == null)
            {
                if (DeagleObject is FreeGroupRange)
                {
                    _groupAddresses = new GroupAddressCollection(((FreeGroupRange) DeagleObject).GroupAddresses, this);
                }
                else if (DeagleObject is ThreeLevelMainGroup)
                {
                    // A three-level main group exposes its children through GroupRanges, built
                    // from its MiddleGroups, so no address collection is created here.
                    _groupAddresses = null;
                }
                else if (DeagleObject is ThreeLevelMiddleGroup)
                {
                    _groupAddresses = new GroupAddressCollection(((ThreeLevelMiddleGroup) DeagleObject).GroupAddresses,
                                                                 this);
                }
                else if (DeagleObject is TwoLevelMainGroup)
                {
                    _groupAddresses = new GroupAddressCollection(((TwoLevelMainGroup) DeagleObject).GroupAddresses, this);
                }
                else
                {
                    // Any kind not matched above yields null rather than an exception.
                    _groupAddresses = null;
                }
            }
        }

        /// <summary>
        /// The GroupRanges in this GroupRange. Will only be set on FreeGroupRange and ThreeLevelMainGroup
        /// instances
        /// </summary>
        public GroupRangeCollection GroupRanges
        {
            get
            {
                // Returns null for three-level middle groups and two-level main groups, which only
                // have address children here.
                OnDemandCreateGroupRangeCollection();

                return _groupRanges;
            }
        }

        /// <summary>
        /// Creates <see cref="GroupRanges"/> collection if it is not already created.
        /// </summary>
        private void OnDemandCreateGroupRangeCollection()
        {
            // Free ranges are tested first and get a range collection built from their own
            // GroupRanges, once only.
            if (DeagleObject is FreeGroupRange
                &&
                _groupRanges == null)
            {
                _groupRanges = new GroupRangeCollection(((FreeGroupRange) DeagleObject).GroupRanges, this);
            }
            // This is a separate if rather than an else-if, so the kind checks below run even
            // after the free-range branch.
            if (DeagleObject is ThreeLevelMainGroup)
            {
                if (_groupRanges == null)
                {
                    _groupRanges = new GroupRangeCollection(((ThreeLevelMainGroup) DeagleObject).MiddleGroups, this);
                }
            }
            else if (DeagleObject is ThreeLevelMiddleGroup)
            {
                // Writing null again is harmless and keeps GroupRanges null for leaf kinds on
                // every call.
                _groupRanges = null;
            }
            else if (DeagleObject is TwoLevelMainGroup)
            {
                _groupRanges = null;
            }
        }

        /// <summary>
        /// The Name of this GroupRange
        /// </summary>
        public string Name
        {
            // Read through to the underlying object on every call, with no caching, so changes
            // made by an undo show up at once.
            get { return TypedDeagleObject.Name; }
            set
            {
                // The write-access check comes before the undo helper is created, so a rejected
                // write records no undo entry.
                Root.ValidateWriteAccess(this);
                // The current Name is read before assignment, so the helper receives both the old
                // and the new value.
                using (var changeUndoSupport = new PropertyChangeUndoSupport("Name", this, Name,
                                                                             value))
                {
                    TypedDeagleObject.Name = value;
                    // If the assignment throws, Commit is skipped and the using block still
                    // disposes the helper uncommitted.
                    changeUndoSupport.Commit();
                }
            }
        }

        /// <summary>
        /// The last Address in this GroupRange
        /// </summary>
        public ushort RangeEnd
        {
            // Read-only here; the bounds come only from the underlying object and cannot be
            // changed through this wrapper.
            get { return TypedDeagleObject.RangeEnd; }
        }

        /// <summary>
        /// The first Address in this GroupRange
        /// </summary>
        public ushort RangeStart
        {
            get { return TypedDeagleObject.RangeStart; }
        }

        /// <summary>
        /// Gets the the address of this <see cref="GroupRange"/> if this group range is an OldStyle Group Range. 
        /// Sets the address if it is a main or middle group.
        /// This property throws an exception if you try to set a value on an address that can not be changed.
        /// </summary>
        public ushort? Address
        {
            get
            {
                // A free range has no address of its own, so it reports null even though its
                // bounds are set.
                if (DeagleObject is FreeGroupRange)
                {
                    return null;
                }

                if (DeagleObject is ThreeLevelMainGroup)
                {
                    // The value is read through the OldStyleGroupRange view of the concrete group
                    // type.
                    return ((OldStyleGroupRange) ((ThreeLevelMainGroup) DeagleObject)).Address;
                }
                if (DeagleObject is ThreeLevelMiddleGroup)
                {
                    return ((OldStyleGroupRange) ((ThreeLevelMiddleGroup) DeagleObject)).Address;
                }
                if (DeagleObject is TwoLevelMainGroup)
                {
                    return ((OldStyleGroupRange) ((TwoLevelMainGroup) DeagleObject)).Address;
                }

                // Unrecognised kinds also report null.
                return null;
            }
            set
            {
                // The setter tests the OldStyleGroupRange base type, while the getter tests the
                // three concrete kinds.
                if (DeagleObject is OldStyleGroupRange)
                {
                    // Null is rejected before the write-access check, so setting null on a main
                    // group throws ArgumentNullException and changes nothing. On a free range, any
                    // value, null included, reaches the FeatureNotSupportedException branch
                    // instead.
                    if (value == null)
                    {
                        throw new ArgumentNullException("value", "The Address of a main or middle group may not be null");
                    }

                    Root.ValidateWriteAccess(this);
                    // The old value handed to the undo helper is the nullable result of the
                    // Address getter.
                    using (var changeUndoSupport = new PropertyChangeUndoSupport("Address", this, Address,
                                                                                 value))
                    {
                        // Each branch writes value.Value, which is non-null here because of the
                        // check above.
                        if (DeagleObject is ThreeLevelMainGroup)
                        {
                            ((OldStyleGroupRange) ((ThreeLevelMainGroup) DeagleObject)).Address = value.Value;
                        }
                        if (DeagleObject is ThreeLevelMiddleGroup)
                        {
                            ((OldStyleGroupRange) ((ThreeLevelMiddleGroup) DeagleObject)).Address = value.Value;
                        }
                        if (DeagleObject is TwoLevelMainGroup)
                        {
                            ((OldStyleGroupRange) ((TwoLevelMainGroup) DeagleObject)).Address = value.Value;
                        }

                        // Commit runs only after the matching branch has written the new address.
                        changeUndoSupport.Commit();
                    }
                }
                else
                {
                    // Reached for free ranges and any kind that is not old-style, whatever the
                    // value.
                    throw new FeatureNotSupportedException(typeof (GroupRange),
                                                           "FeatureNotSupportedExceptionText");
                }
            }
        }

        /// <summary>
        /// User-entered comment
        /// </summary>
        public string Comment
        {
            get { return TypedDeagleObject.Comment; }
            set
            {
                // Same pattern as Name: check write access, capture the old value, assign, then
                // commit.
                Root.ValidateWriteAccess(this);
                using (var changeUndoSupport = new PropertyChangeUndoSupport("Comment", this, Comment,
                                                                             value))
                {
                    TypedDeagleObject.Comment = value;
                    changeUndoSupport.Commit();
                }
            }
        }

        /// <summary>
        /// User-entered description
        /// </summary>
        public string Description
        {
            get { return TypedDeagleObject.Description; }
            set
            {
                Root.ValidateWriteAccess(this);
                // The old Description is captured through the getter before the assignment.
                using (var changeUndoSupport = new PropertyChangeUndoSupport("Description", this, Description,
                                                                             value))
                {
                    TypedDeagleObject.Description = value;
                    changeUndoSupport.Commit();
                }
            }
        }

        /// <summary>
        /// The maximum number of main groups possible in the address range.
        /// </summary>
        public static int MaxMainGroups
        {
            // Static passthrough to the object-model limit, so the SDK exposes the same value
            // without keeping its own copy.
            get { return ObjectModel.Project.GroupRange.MaxMainGroups; }
        }

        /// <summary>
        /// The maximum number of middle groups possible in main groups.
        /// </summary>
        public static int MaxMiddleGroupsInMainGroup
        {
            get { return ObjectModel.Project.GroupRange.MaxMiddleGroupsInMainGroup; }
        }

        /// <summary>
        /// Maximum length of a group range name
        /// </summary>
        public static uint MaxNameLength
        {
            // Callers can check a name's length against this before assigning Name.
            get { return ObjectModel.Project.GroupRange.MaxNameLength; }
        }

        /// <summary>
        /// The parent as described by the product structure
        /// </summary>
        public DomObject Parent
        {
            // Exposes the parent held by the base class, as given to the constructor.
            get { return ParentInternal; }
        }

        /// <summary>
        /// The parent collection as described by the the product structure
        /// </summary>
        public DomCollection ParentCollection
        {
            // The base value is cast to DomCollection, so holding any other type would throw
            // InvalidCastException here.
            get { return (DomCollection) ParentCollectionInternal; }
        }

        /// <summary>
        /// True if the communication to this group range should not be limited.
        /// </summary>
        /// <remarks>
        /// The device parameter: Ignore group address table from the ETS project.
        /// </remarks>
        public bool Unfiltered
        {
            get { return TypedDeagleObject.Unfiltered; }
            set
            {
                // Write access is checked before the flag is captured and changed under the undo
                // helper.
                Root.ValidateWriteAccess(this);
                using (var changeUndoSupport = new PropertyChangeUndoSupport("Unfiltered", this, Unfiltered,
                                                                             value))
                {
                    TypedDeagleObject.Unfiltered = value;
                    changeUndoSupport.Commit();
                }
            }
        }


        /// <summary>
        /// Moves GroupAddresses to a the range using the desired addressing strategy.
        /// </summary>
        /// <param name="addressAllocations">Floating or Fixed</param>
        /// <param name="startAddressOrOffset">
        /// Depends upon the allocation strategy.
        /// <para>If alloction strategy is <see cref="AddressAllocations.Fixed"/> then the start address has to be provided.</para>
        /// <para>If alloction strategy is <see cref="AddressAllocations.Floating"/> then the start address offset needs to be provided.</para>
        /// </param>
        /// <param name="sourceGroupAddresses"> The list of source group addresses to be moved to the group range</param>
        public void Move(IEnumerable<GroupAddress> sourceGroupAddresses, AddressAllocations addressAllocations,
                         ushort startAddressOrOffset = 0)
        {
            // The null check runs before any strategy is built, so a null list costs nothing.
            if (sourceGroupAddresses == null)
            {
                throw new ArgumentNullException("sourceGroupAddresses");
            }

            // The strategy is bound to this range and the project's address style. With Fixed the
            // last argument is an absolute start address; with Floating it is an offset. With the
            // default 0, Floating starts at offset 0.
            var strategy = AddressStrategy.CreateStrategy(this, ParentProject.GroupAddressStyle, addressAllocations,
                                                          startAddressOrOffset);
            // Select is lazy: each source's underlying object is projected only when the operation
            // enumerates it, and a null element throws NullReferenceException at that point.
            var moveOperation = new MoveGroupAddressOperation(
                sourceGroupAddresses.Select(groupAddress => groupAddress.TypedDeagleObject), TypedDeagleObject,
                strategy);

            // Validation runs before Execute, so on failure the move is never executed and the
            // result travels inside the thrown exception.
            var result = (GroupAddressOperationValidationResult) moveOperation.Validate();
            if (!result.Succeeded)
            {
                throw new ValidationResultException(GetType(), "MoveGroupAddressValidationFailed", result);
            }

            // Execute and the collection refresh both run inside the ObjectCacheHandler scope,
            // which is disposed even if Execute throws.
            using (new ObjectCacheHandler(this))
            {
                moveOperation.Execute();

                // This builds the address collection only if it is still null; an existing
                // collection is kept as it is.
                OnDemandCreateGroupAddressCollection();
            }
        }

        /// <summary>
        /// Moves GroupAddress to a the range using the desired addressing strategy.
        /// </summary>
        /// <param name="addressAllocations">Floating or Fixed</param>
        /// <param name="startAddressOrOffset">
        /// Depends upon the allocation strategy.
        /// <para>If alloction strategy is <see cref="AddressAllocations.Fixed"/> then the start address has to be provided.</para>
        /// <para>If alloction strategy is <see cref="AddressAllocations.Floating"/> then the start address offset needs to be provided.</para>
        /// </param>
        /// <param name="sourceGroupAddress"> The source group address to be moved to the group range</param>
        public void Move(GroupAddress sourceGroupAddress, AddressAllocations addressAllocations,
                         ushort startAddressOrOffset = 0)
        {
            if (sourceGroupAddress == null)
            {
                throw new ArgumentNullException("sourceGroupAddress");
            }

            // One-element list, so a single address goes through exactly the same strategy,
            // validation and execution path as a batch.
            Move(new List<GroupAddress> { sourceGroupAddress }, addressAllocations, startAddressOrOffset);
        }

        /// <summary>
        /// Moves GroupRanges to a the range using the desired addressing strategy.
        /// </summary>
        /// <param name="addressAllocations">Floating or Fixed</param>
        /// <param name="startAddressOrOffset">
        /// Depends upon the allocation strategy.
        /// <para>If alloction strategy is <see cref="AddressAllocations.Fixed"/> then the start address has to be provided.</para>
        /// <para>If alloction strategy is <see cref="AddressAllocations.Floating"/> then the start address offset needs to be provided.</para>
        /// </param>
        /// <param name="sourceGroupRanges"> The list of source group ranges to be moved to the group range</param>
        public void Move(IEnumerable<GroupRange> sourceGroupRanges, AddressAllocations addressAllocations,
                         ushort startAddressOrOffset = 0)
        {
            // The null check runs before GroupRanges is touched.
            if (sourceGroupRanges == null)
            {
                throw new ArgumentNullException("sourceGroupRanges");
            }

            if (GroupRanges == null)
            {
                throw new FeatureNotSupportedException(typeof (GroupRange),
                                                       "GroupRangesNotSupportedExceptionText");
            }

            // Unlike the address move, this strategy is created from this range's GroupRanges
            // collection, which is null for three-level middle groups and two-level main groups.
            var strategy = AddressStrategy.CreateStrategy(GroupRanges, ParentProject.GroupAddressStyle,
                                                          addressAllocations,
                                                          startAddressOrOffset);
            // The operation receives the strategy's TypedDeagleObject, not the strategy itself,
            // and targets the underlying collection of the child ranges.
            var moveOperation = new MoveGroupRangeOperation(GroupRanges.DeagleCollection,
                                                            sourceGroupRanges.Select(
                                                                groupRange => groupRange.TypedDeagleObject),
                                                            strategy.TypedDeagleObject);

            // The result is cast to the range-specific validation type; the exception reuses the
            // same message key as the address move.
            var result = (GroupRangeOperationValidationResult) moveOperation.Validate();
            if (!result.Succeeded)
            {
                throw new ValidationResultException(GetType(), "MoveGroupAddressValidationFailed", result);
            }

            using (new ObjectCacheHandler(this))
            {
                // As with addresses, execution happens only after validation has succeeded.
                moveOperation.Execute();

                // Only the address collection is rebuilt here if null; the range collection is
                // left as it was.
                OnDemandCreateGroupAddressCollection();
            }
        }


        /// <summary>
        /// Moves GroupRange to a the range using the desired addressing strategy.
        /// </summary>
        /// <param name="addressAllocations">Floating or Fixed</param>
        /// <param name="startAddressOrOffset">
        /// Depends upon the allocation strategy.
        /// <para>If alloction strategy is <see cref="AddressAllocations.Fixed"/> then the start address has to be provided.</para>
        /// <para>If alloction strategy is <see cref="AddressAllocations.Floating"/> then the start address offset needs to be provided.</para>
        /// </param>
        /// <param name="sourceGroupRange"> The source group range to be moved to the group range</param>
        public void Move(GroupRange sourceGroupRange, AddressAllocations addressAllocations,
                         ushort startAddressOrOffset = 0)
        {
            if (sourceGroupRange == null)
            {
                throw new ArgumentNullException("sourceGroupRange");
            }

            // Wraps the single range in a list so that it follows the batch path.
            Move(new List<GroupRange> { sourceGroupRange }, addressAllocations, startAddressOrOffset);
        }

        /// <summary>
        /// Typed view that every property above reads and writes through; the cast throws
        /// InvalidCastException if DeagleObject is not an object-model GroupRange.
        /// </summary>
        internal ObjectModel.Project.GroupRange TypedDeagleObject
        {
            // DebuggerStepThrough keeps the debugger from stepping into this frequently called
            // getter.
            [DebuggerStepThrough]
            get { return (ObjectModel.Project.GroupRange) DeagleObject; }
        }
    }
}
