/*
 * Wraps an object-model group range collection so SDK callers can enumerate it, look up ranges by
 * position or name, add new ranges, copy existing ones and delete them. Every changing method
 * follows the same order: check write access on the root, build an operation object, validate it,
 * run it only if validation succeeded, and otherwise throw a ValidationResultException that
 * carries the result. Where addresses are chosen by the caller, an address strategy is built from
 * the group address style of the project reached through the parent, which is either an
 * Installation or another GroupRange. Add and Copy return only the created objects whose parent
 * matches this collection's parent; ConvertDeagleToSdkObjectList filters them and gets their SDK
 * wrappers through the base indexer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.Common;
using Cyteza.Ets.Common.Types;
using Cyteza.Ets.Common.Types.Exceptions;
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Operations;
using Cyteza.Ets.ObjectModel.Operations.GroupRangeOperations;
using Cyteza.Ets.ObjectModel.Operations.Strategies;
using Cyteza.Ets.ObjectModel.Project;
using System.Collections;
using Cyteza.Ets.Common.Types.Strategies;

namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    /// Represents a collection of <see cref="GroupRange"/>s.
    /// </summary>
    public sealed class GroupRangeCollection : DomCollection, IEnumerable<GroupRange>
    {
        /// <summary>
        /// Internal constructor.
        /// </summary>
        /// <param name="deagleCollection">Underlying DEAGLE collection</param>
        /// <param name="parentObject">Parent object.</param>
        internal GroupRangeCollection(Cyteza.Ets.ObjectModel.Project.GroupRangeCollection deagleCollection, DomObject parentObject)
            : base(deagleCollection, parentObject)
        {
        }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        /// <param name="deagleCollection">Underlying DEAGLE collection</param>
        /// <param name="parentObject">Parent object.</param>
        internal GroupRangeCollection(RefCollection<Cyteza.Ets.ObjectModel.Project.GroupRange> deagleCollection, DomObject parentObject)
            : base(deagleCollection, parentObject)
        {
        }

        /// <summary>
        /// Creates an instance of a specific <see cref="DomObject"/> based on the passed deagleObject
        /// </summary>
        /// <param name="deagleObject">The <see cref="Cyteza.Ets.ObjectModel.DomObject"/> for which an instance of a specific <see cref="DomObject"/> is created.</param>
        /// <returns>The appropriate <see cref="DomObject"/></returns>
        internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            // Each underlying object is wrapped together with this collection's parent and the
            // collection itself, so the new GroupRange can reach both its owner and its containing
            // collection.
            return new GroupRange(deagleObject, this.ParentInternal, this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator delegates to the typed one, so both kinds of enumeration
            // yield the same sequence in the same order.
            return GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator for the collection.
        /// </summary>
        /// <returns>The enumerator</returns>
        public IEnumerator<GroupRange> GetEnumerator()
        {
            // Only values of InnerList that are SDK GroupRange objects are yielded, and any other
            // entries are skipped. The order is that of InnerList.Values, and the name indexer
            // scans in this order.
            return this.InnerList.Values.OfType<GroupRange>().GetEnumerator();
        }

        /// <summary>
        /// Gets the SDK object located at a specific index
        /// </summary>
        /// <param name="index">Index used for retrieval. Any valid integer is allowed.</param>
        /// <returns>The object.</returns>
        public new GroupRange this[int index]
        {
            // The base indexer's result is cast directly, so an entry of another type raises
            // InvalidCastException instead of returning null. The new modifier hides the base
            // indexer, so callers get a typed result.
            get { return (GroupRange)base[index]; }
        }

        /// <summary>
        /// Gets the parent of the collection or <c>null</c> if this has not been set yet.
        /// </summary>
        public DomObject Parent
        {
            get
            {
                return this.ParentInternal;
            }
        }

        /// <summary>
        /// Gets the object with a specific name
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if a SDK object with the specific name cannot be found.</exception>
        /// <param name="name">Name used for retrieval</param>
        /// <returns>The object.</returns>
        public new GroupRange this[string name]
        {
            get
            {
                // A linear scan over the enumerator using string equality, which is ordinal and
                // case-sensitive. If several ranges share a name, the first one in enumeration
                // order wins, and a null name matches a range whose Name is null.
                var requestedGroupRange = this.Where(gr => gr.Name == name).FirstOrDefault();
                if (requestedGroupRange == null)
                {
                    // Only the parameter name "name" is reported, not the value that was looked
                    // up.
                    throw new ArgumentOutOfRangeException("name");
                }

                return requestedGroupRange;
            }
        }

        /// <summary>
        /// Adds a number of groupRanges with automatic address allocation
        /// </summary>
        /// <param name="name">Base name of new groupRanges</param>
        /// <param name="count">The number of objects to create</param>
        /// <exception cref="ValidationResultException">If one of the preconditions of the operation isn't fullled.</exception>
        /// <exception cref="UnauthorizedAccessException">If attempting to modify memberships of an unopened or read-only project.</exception>
        /// <returns>The new groupRanges</returns>
        public IEnumerable<GroupRange> Add(string name, ushort count, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0, ushort rangeWidth = 500)
        {
            // Write access is checked before any strategy or operation is built, so a project that
            // cannot be written fails before validation is attempted.
            this.Root.ValidateWriteAccess(this);
            // The strategy receives a single allowed range from 1 to rangeWidth. With the default
            // rangeWidth of 500 this is Range(1, 500). The address style comes from ParentProject,
            // which depends on whether the parent is an Installation or a GroupRange.
            IAddressStrategy strategy = AddressStrategy.CreateStrategy(this, ParentProject.GroupAddressStyle, addressAllocations, startAddressOrOffset, new Range[] { new Range(1, rangeWidth) });
            // The collection is passed through an as cast to the RefCollection form the operation
            // expects, and the ushort count is widened to uint for the operation.
            AddGroupRangesOperation operation = new AddGroupRangesOperation((DeagleCollection as Cyteza.Ets.ObjectModel.RefCollection<Cyteza.Ets.ObjectModel.Project.GroupRange>), (uint)count, name, strategy);
            // The validation result decides whether the operation runs. On failure nothing is
            // executed and the same result object is attached to the thrown exception.
            GroupRangeOperationValidationResult validationResult = operation.Validate() as GroupRangeOperationValidationResult;
            if (validationResult.Succeeded)
            {
                // ExecuteReturnCreated performs the add. Its results are filtered down to the
                // direct children of this collection's parent before they are returned.
                return this.ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
            }

            // This is reached only when validation failed. The string key identifies the failed
            // add operation, and validationResult carries the details.
            throw new ValidationResultException(typeof(GroupRangeCollection), "AddGroupRangeValidationFailed", validationResult);
        }

        /// <summary>
        /// Gets the Project object derived from the parent object of this. If this is a child collection for an Installation object the parent Project is returned.
        /// </summary>
        private Project ParentProject
        {
            get
            {
                // An Installation parent is tested first, then a GroupRange parent. Any other
                // parent, including none, yields null.
                if (this.Parent is Installation)
                {
                    return (this.Parent as Installation).ParentProject;
                }
                else if (this.Parent is GroupRange)
                {
                    return (this.Parent as GroupRange).ParentProject;
                }

                return null;
            }
        }


        /// <summary>
        /// Adds a number of groupRanges with automatic address allocation
        /// </summary>
        /// <param name="name">Base name of new groupRanges</param>
        /// <param name="count">The number of objects to create</param>
        /// <exception cref="ValidationResultException">If one of the preconditions of the operation isn't fullled.</exception>
        /// <exception cref="UnauthorizedAccessException">If attempting to modify memberships of an unopened or read-only project.</exception>
        /// <returns>The new groupRanges</returns>
        public IEnumerable<GroupRange> Add(string name, ushort count, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            this.Root.ValidateWriteAccess(this);
            // Same sequence as the overload with rangeWidth, except that no range array is passed,
            // so the strategy is built without a width limit from this method.
            IAddressStrategy strategy = AddressStrategy.CreateStrategy(this, ParentProject.GroupAddressStyle, addressAllocations, startAddressOrOffset);
            AddGroupRangesOperation operation = new AddGroupRangesOperation((DeagleCollection as Cyteza.Ets.ObjectModel.RefCollection<Cyteza.Ets.ObjectModel.Project.GroupRange>), (uint)count, name, strategy);
            GroupRangeOperationValidationResult validationResult = operation.Validate() as GroupRangeOperationValidationResult;
            if (validationResult.Succeeded)
            {
                return this.ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
            }

            throw new ValidationResultException(typeof(GroupRangeCollection), "AddGroupRangeValidationFailed", validationResult);
        }


        /// <summary>
        /// Adds a number of groupRanges with automatic address allocation
        /// </summary>
        /// <param name="name">Base name of new groupRanges</param>
        /// <param name="count">The number of objects to create</param>
        /// <exception cref="ValidationResultException">If one of the preconditions of the operation isn't fullled.</exception>
        /// <exception cref="UnauthorizedAccessException">If attempting to modify memberships of an unopened or read-only project.</exception>
        /// <returns>The new groupRanges</returns>
        public IEnumerable<GroupRange> Add(string name, ushort count)
        {
            this.Root.ValidateWriteAccess(this);
            // No strategy is created, so ParentProject and its address style are never consulted.
            // Passing null leaves address allocation to the operation itself.
            AddGroupRangesOperation operation = new AddGroupRangesOperation((DeagleCollection as Cyteza.Ets.ObjectModel.RefCollection<Cyteza.Ets.ObjectModel.Project.GroupRange>), (uint)count, name, null);
            GroupRangeOperationValidationResult validationResult = operation.Validate() as GroupRangeOperationValidationResult;
            if (validationResult.Succeeded)
            {
                return this.ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
            }

            throw new ValidationResultException(typeof(GroupRangeCollection), "AddGroupRangeValidationFailed", validationResult);
        }

        /// <summary>
        /// Adds a number of GroupRanges with automatic address allocation
        /// </summary>
        /// <param name="count">The number of objects to create. Default name and address will be used for the new GroupRanges</param>
        /// <exception cref="ValidationResultException">If one of the preconditions of the operation isn't fullled.</exception>
        /// <exception cref="UnauthorizedAccessException">If attempting to modify memberships of an unopened or read-only project.</exception>
        /// <returns>The new GroupRanges</returns>
        public IEnumerable<GroupRange> Add(ushort count)
        {
            this.Root.ValidateWriteAccess(this);
            // Both name and strategy are null, so the operation decides the names as well as the
            // addresses of the new ranges.
            AddGroupRangesOperation operation = new AddGroupRangesOperation((DeagleCollection as Cyteza.Ets.ObjectModel.RefCollection<Cyteza.Ets.ObjectModel.Project.GroupRange>), (uint)count, null, null);
            GroupRangeOperationValidationResult validationResult = operation.Validate() as GroupRangeOperationValidationResult;
            if (validationResult.Succeeded)
            {
                return this.ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
            }

            throw new ValidationResultException(typeof(GroupRangeCollection), "AddGroupRangeValidationFailed", validationResult);
        }


        /// <summary>
        /// Deletes a <see cref="GroupRange"/>.
        /// </summary>
        /// <param name="groupRange">The GroupRange to be deleted.</param>
        /// <exception cref="ValidationResultException">If one of the preconditions of the operation isn't fullled.</exception>
        /// <exception cref="UnauthorizedAccessException">If attempting to modify the project and the project is not open in EditMode.</exception>
        public void Delete(GroupRange groupRange)
        {
            this.Root.ValidateWriteAccess(this);

            // The SDK object is converted through an as cast of its DeagleObject. Whether the
            // range actually belongs to this collection is not checked here; it is left to the
            // operation's validation.
            DeleteGroupRangesOperation operation = new DeleteGroupRangesOperation(groupRange.DeagleObject as Cyteza.Ets.ObjectModel.Project.GroupRange);
            GroupRangeOperationValidationResult validationResult = operation.Validate() as GroupRangeOperationValidationResult;
            if (validationResult.Succeeded)
            {
                // The delete runs only after validation succeeds, so a failed validation deletes
                // nothing.
                operation.Execute();
            }
            else
            {
                throw new ValidationResultException(typeof(GroupRangeCollection), "DeleteGroupRangeValidationFailed", validationResult);
            }
        }

        /// <summary>
        /// Deletes the specified groupRanges
        /// </summary>
        /// <param name="groupRanges">The groupRanges to delete. An exception is thrown if the collection is empty.</param>
        /// <exception cref="ValidationResultException">If one of the preconditions of the operation isn't fullled.</exception>
        /// <exception cref="UnauthorizedAccessException">If attempting to modify the project and the project is not open in EditMode.</exception>
        public void Delete(IEnumerable<GroupRange> groupRanges)
        {
            this.Root.ValidateWriteAccess(this);

            // Each SDK range is mapped to its underlying object, entries that are not object-model
            // GroupRanges are dropped by OfType, and ToList reads the input once into a list
            // before the operation is built.
            DeleteGroupRangesOperation operation = new DeleteGroupRangesOperation(groupRanges.Select(p => p.DeagleObject).OfType<Cyteza.Ets.ObjectModel.Project.GroupRange>().ToList());
            GroupRangeOperationValidationResult validationResult = operation.Validate() as GroupRangeOperationValidationResult;
            if (validationResult.Succeeded)
            {
                operation.Execute();
            }
            else
            {
                throw new ValidationResultException(typeof(GroupRangeCollection), "DeleteGroupRangeValidationFailed", validationResult);
            }
        }

        /// <summary>
        /// Copies the specified groupRange one or more times using automatic address allocation.
        /// The new objects are present in the collection after the copy operation.
        /// </summary>
        /// <param name="sourceGroupRanges">The groupRange to copy</param>
        /// <param name="copyCount">The number of copies to create</param>
        /// <exception cref="ValidationResultException">If one of the preconditions of the operation isn't fullled.</exception>
        /// <exception cref="UnauthorizedAccessException">If attempting to modify the project and the project is not open in EditMode.</exception>
        /// <returns>The new groupRange</returns>
        public IEnumerable<GroupRange> Copy(IEnumerable<GroupRange> sourceGroupRanges, ushort copyCount)
        {
            this.Root.ValidateWriteAccess(this);

            // Sources are converted through TypedDeagleObject and the destination is this
            // collection's own underlying collection. A null strategy leaves address allocation to
            // the copy operation.
            CopyGroupRangesOperation operation = new CopyGroupRangesOperation(this.ConvertSdkToDeagleList(sourceGroupRanges), this.DeagleCollection, (uint)copyCount, null);
            GroupRangeOperationValidationResult validationResult = operation.Validate() as GroupRangeOperationValidationResult;
            if (validationResult.Succeeded)
            {
                // As with Add, only the copies whose parent matches this collection's parent are
                // returned, even if the operation created other objects as well.
                return this.ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
            }

            throw new ValidationResultException(typeof(GroupRangeCollection), "CopyGroupRangesValidationFailed", validationResult);
        }

        /// <summary>
        /// Copies the specified groupRange one or more times using automatic address allocation.
        /// The new objects are present in the collection after the copy operation.
        /// </summary>
        /// <param name="sourceGroupRanges">The groupRange to copy</param>
        /// <param name="copyCount">The number of copies to create</param>
        /// <exception cref="ValidationResultException">If one of the preconditions of the operation isn't fullled.</exception>
        /// <exception cref="UnauthorizedAccessException">If attempting to modify the project and the project is not open in EditMode.</exception>
        /// <returns>The new groupRange</returns>
        public IEnumerable<GroupRange> Copy(IEnumerable<GroupRange> sourceGroupRanges, ushort copyCount, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            this.Root.ValidateWriteAccess(this);
            // The strategy is built as in the three-argument Add, from the parent project's
            // address style, the chosen allocation mode and the start address or offset.
            IAddressStrategy strategy = AddressStrategy.CreateStrategy(this, ParentProject.GroupAddressStyle, addressAllocations, startAddressOrOffset);
            CopyGroupRangesOperation operation = new CopyGroupRangesOperation(this.ConvertSdkToDeagleList(sourceGroupRanges), this.DeagleCollection, (uint)copyCount, strategy);
            GroupRangeOperationValidationResult validationResult = operation.Validate() as GroupRangeOperationValidationResult;
            if (validationResult.Succeeded)
            {
                return this.ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
            }

            throw new ValidationResultException(typeof(GroupRangeCollection), "CopyGroupRangesValidationFailed", validationResult);
        }

        /// <summary>
        /// Builds a new list in the order of the input, keeping duplicates. An empty input gives an
        /// empty list. Each entry is the SDK object's TypedDeagleObject.
        /// </summary>
        private IList<Cyteza.Ets.ObjectModel.Project.GroupRange> ConvertSdkToDeagleList(IEnumerable<GroupRange> sdkObjectList)
        {
            IList<Cyteza.Ets.ObjectModel.Project.GroupRange> copySource = new List<Cyteza.Ets.ObjectModel.Project.GroupRange>();
            foreach (var sdkObject in sdkObjectList)
            {
                copySource.Add(sdkObject.TypedDeagleObject);
            }
            return copySource;
        }

        /// <summary>
        /// Converts the objects returned by an add or copy into SDK wrappers, keeping only those
        /// that belong directly under this collection's parent.
        /// </summary>
        private IList<GroupRange> ConvertDeagleToSdkObjectList(IEnumerable<Cyteza.Ets.ObjectModel.DomObject> deagleObjectList)
        {
            IList<GroupRange> SdkObjectList = new List<GroupRange>();

            // the "CopyGroupRangesOperation" or "AddGroupRangesOperation" (not yet executed) has no knowledge of the destination-collection,
            // therefore the collection is not reflected in the CopyOrAddOperation.
            // As a result of such an operation the executeReturn-enumeration of the os-operation contains all created new objects. For the conversion into the corresponding
            // sdk-list, a filter is necessary, that rules which objects had been created due to this request.
            // Then whether the requesting collection is the parent of the newly created objects or not

            foreach (var deagleObject in deagleObjectList)
            {
                // An object is kept if its ParentGroupRange is this collection's parent object (a
                // nested collection), or if the parent is an Installation and the object has no
                // ParentGroupRange (a top-level collection). For example, in a collection under an
                // installation, a returned top-level range A is kept, while a range B nested under
                // A is dropped.
                if (((this.Parent.DeagleObject ==
                     (deagleObject as Cyteza.Ets.ObjectModel.Project.GroupRange).ParentGroupRange)
                    || ((this.Parent.DeagleObject is Cyteza.Ets.ObjectModel.Project.Installation)
                     && ((deagleObject as Cyteza.Ets.ObjectModel.Project.GroupRange).ParentGroupRange == null))))
                {
                    // The base indexer keyed by the underlying object supplies the SDK wrapper.
                    // The as cast yields null for any other type, and that value would be added as
                    // it is.
                    SdkObjectList.Add((this[deagleObject] as GroupRange));
                }
            }
            // The returned list follows the order in which the operation reported the created
            // objects.
            return SdkObjectList;
        }
    }
}
