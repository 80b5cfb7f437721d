/*
 * Presents the group addresses of one group range as SDK GroupAddress wrappers over an underlying
 * collection of model objects, and builds each wrapper through CreateInstance. Lookup by position
 * goes to the base indexer, while lookup by address value scans the enumeration. Every change
 * method follows the same order: check write access on the root, build an operation against the
 * model-level group range, validate it, and execute only when validation succeeded. When
 * validation fails, the method throws a ValidationResultException that carries the result. Model
 * objects that the operations create are mapped back to their wrappers through the base indexer,
 * so callers only ever get SDK objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.Common;
using Cyteza.Ets.Common.Types.Exceptions;
using Cyteza.Ets.Common.Types.Strategies;
using Cyteza.Ets.Hawk;
using Cyteza.Ets.Hawk.TypeDefinitions;
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Operations;
using Cyteza.Ets.ObjectModel.Operations.GroupAddressOperations;
using Cyteza.Ets.ObjectModel.Operations.Strategies;

namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    /// Collection of <see cref="GroupAddress"/> objects contained in a <see cref="GroupRange"/>.
    /// </summary>
    /// <ingroup sdk_project_common
    /// \htmlinclude "DomCollectionIsAPainForTestingAndStubbing.html"
    public sealed class GroupAddressCollection : DomCollection, IEnumerable<GroupAddress>
    {
        /// <summary>
        /// Hands the model-level collection and its owner to DomCollection, which keeps them as
        /// DeagleCollection and ParentInternal for the members below.
        /// </summary>
        internal GroupAddressCollection(Cyteza.Ets.ObjectModel.Project.GroupAddressCollection deagleCollection, Installation parentObject)
            : base(deagleCollection, parentObject)
        { }

        /// <summary>
        /// Same as the first constructor, but wraps a reference collection whose owner can be any
        /// DomObject.
        /// </summary>
        internal GroupAddressCollection(RefCollection<Cyteza.Ets.ObjectModel.Project.GroupAddress> deagleCollection, DomObject parentObject)
            : base(deagleCollection, parentObject)
        { }

        /// <summary>
        /// The base collection calls this to wrap each model object it holds; the cast assumes the
        /// underlying collection contains only group address objects, and the wrapper gets this
        /// collection as its owner.
        /// </summary>
        internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            return new GroupAddress((Cyteza.Ets.ObjectModel.Project.GroupAddress)deagleObject, this);
        }

        /// <summary>
        /// Gets group address with the specified index.
        /// </summary>
        /// <value>Group address with the specified index.</value>
        /// <param name="index">The specified index.</param>
        public GroupAddress this[int index]
        {
            // Positional lookup is done entirely by the base indexer, and this only casts the
            // wrapper it returns.
            get { return (GroupAddress)base[index]; }
        }

        /// <summary>
        /// Gets group address with the specified serial number.
        /// </summary>
        /// <value>Group address with the specified serial number.</value>
        /// \htmlinclude "DomCollectionCorrectness.html"
        /// \htmlinclude "InObjectOutOfRangeExceptionTooMuchMemory.html"
        /// <param name="address">The specified serial number.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">No group address with the specified serial number exists in the collection.</exception>
        public GroupAddress this[ushort address]
        {
            // An integer literal such as 5 binds to the int indexer above, so reaching this lookup
            // by value needs a ushort variable or an explicit cast.
            get
            {
                // This is a linear scan over GetEnumerator, so its cost grows with the size of the
                // range. If two entries share an address, the first one in enumeration order wins;
                // FirstOrDefault gives null when nothing matches.
                GroupAddress groupAddress = this.Where(ga => ga.Address == address).FirstOrDefault();

                if (groupAddress != null)
                {
                    return groupAddress;
                }

                // The null result is turned into an exception instead of being returned. For
                // example, asking for address 300 when only 1 to 10 exist throws here with the
                // message "No group address with address 300 exists".
                throw new ArgumentOutOfRangeException("address", String.Format("No group address with address {0} exists", address));
            }
        }

        /// <summary>
        /// Gets parent <see cref="GroupRange"/> of this collection.
        /// </summary>
        public GroupRange Parent
        {
            // The Add and Copy overloads that take an allocation mode read the project's
            // GroupAddressStyle through this property; if the owner is not a GroupRange, the cast
            // throws InvalidCastException.
            get { return (GroupRange)ParentInternal; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that can iterate all the group addresses in this collection.
        /// </summary>
        /// <returns>The enumerator.</returns>
        /// <htmlinclude path="snippets/%43ollections.html" part="Enumerating" />
        /// \htmlinclude "DomCollectionCorrectness.html"
        /// \htmlinclude "InObjectOutOfRangeExceptionTooMuchMemory.html"
        public IEnumerator<GroupAddress> GetEnumerator()
        {
            // OfType keeps only the values that are GroupAddress wrappers and skips null entries.
            // The order follows the order of InnerList.Values.
            return InnerList.Values.OfType<GroupAddress>().GetEnumerator();
        }

        /// <summary>
        /// Adds new group addresses.
        /// </summary>
        /// <param name="name">The name of the group addresses.</param>
        /// <param name="count">The number of group address that will be created.</param>
        /// <param name="addressAllocations">The addressing mode that will be used for new group addresses.</param>
        /// <param name="startAddressOrOffset">In the case of <c>AddressAllocations.Sequential</c>, it is a start address; in other cases it is the offset for the address scheme.</param>
        /// <returns>The addresses that were created.</returns>
        /// <exception cref="ValidationResultException">The new group addresses could not be added. See the exception properties to determine the cause and error in detail.</exception>
        /// <exception cref="InvalidNameException">Thrown when group address name contains one or more invalid characters.</exception>
        public IEnumerable<GroupAddress> Add(string name, ushort count, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            // The write access check comes first, so a refused write fails before any strategy or
            // operation object is built.
            this.Root.ValidateWriteAccess(this);

            // The strategy combines the range, the project-wide address style, the allocation mode
            // and startAddressOrOffset. With Sequential allocation the number is the first address
            // to use; with the other modes it is an offset into the scheme.
            var strategy = AddressStrategy.CreateStrategy(this.Parent, this.Parent.ParentProject.GroupAddressStyle, addressAllocations, startAddressOrOffset);

            // The operation targets the model-level range that owns the underlying collection, and
            // receives the strategy's model-level object, TypedDeagleObject.
            var addGroupAddressOperation = new AddGroupAddressesOperation(DeagleCollection.ParentInternal as ObjectModel.Project.GroupRange, count, name, strategy.TypedDeagleObject);
            // Validation runs before anything changes, so a refused add leaves the range
            // untouched.
            var validationResult = (GroupAddressOperationValidationResult)addGroupAddressOperation.Validate();

            if (validationResult.Succeeded)
            {
                // ExecuteReturnCreated yields model objects, which are turned into wrappers here;
                // the result is a filled List rather than a lazy query.
                return this.ConvertDeagleToSdkObjectList(addGroupAddressOperation.ExecuteReturnCreated());
            }

            // The exception carries this type, a message key and the full validation result, so
            // callers can inspect why the add was refused.
            throw new ValidationResultException(typeof(GroupAddressCollection), "AddGroupAddressValidationFailed", validationResult);
        }

        /// <summary>
        /// Adds new group addresses.
        /// </summary>
        /// <param name="name">The name of the group addresses.</param>
        /// <param name="count">The number of group address that will be created.</param>
        /// <returns>The addresses that were created.</returns>
        /// <exception cref="ValidationResultException">The new group addresses could not be added. See the exception properties to determine the cause and error in detail.</exception>
        /// <exception cref="InvalidNameException">Thrown when group address name contains one or more invalid characters.</exception>
        public IEnumerable<GroupAddress> Add(string name, ushort count)
        {
            this.Root.ValidateWriteAccess(this);

            // No strategy is passed, so the operation decides on its own how the new addresses are
            // allocated.
            var addGroupAddressOperation = new AddGroupAddressesOperation(DeagleCollection.ParentInternal as ObjectModel.Project.GroupRange, count, name);
            var validationResult = (GroupAddressOperationValidationResult)addGroupAddressOperation.Validate();

            if (validationResult.Succeeded)
            {
                return this.ConvertDeagleToSdkObjectList(addGroupAddressOperation.ExecuteReturnCreated());
            }

            throw new ValidationResultException(typeof(GroupAddressCollection), "AddGroupAddressValidationFailed", validationResult);
        }

        /// <summary>
        /// Adds new group addresses.
        /// </summary>
        /// <param name="count">The number of group address that will be created.</param>
        /// <returns>The addresses that were created.</returns>
        /// <exception cref="ValidationResultException">The new group addresses could not be added. See the exception properties to determine the cause and error in detail.</exception>
        public IEnumerable<GroupAddress> Add(ushort count)
        {
            this.Root.ValidateWriteAccess(this);

            // Neither a name nor a strategy is given, so naming and addressing are left entirely
            // to the operation.
            var addGroupAddressOperation = new AddGroupAddressesOperation(DeagleCollection.ParentInternal as ObjectModel.Project.GroupRange, count);
            var validationResult = (GroupAddressOperationValidationResult)addGroupAddressOperation.Validate();

            if (validationResult.Succeeded)
            {
                return this.ConvertDeagleToSdkObjectList(addGroupAddressOperation.ExecuteReturnCreated());
            }

            throw new ValidationResultException(typeof(GroupAddressCollection), "AddGroupAddressValidationFailed", validationResult);
        }

        /// <summary>
        /// Deletes group address.
        /// </summary>
        /// <param name="groupAddress">Group address to delete.</param>
        /// <exception cref="ValidationResultException">The group address could not be deleted. See the exception properties to determine the cause and error in detail.</exception>
        public void Delete(GroupAddress groupAddress)
        {
            this.Root.ValidateWriteAccess(this);

            // The wrapper's DeagleObject is the model object the operation removes.
            var deleteGroupAddressesOperation = new DeleteGroupAddressesOperation(groupAddress.DeagleObject as ObjectModel.Project.GroupAddress);
            var validationResult = (GroupAddressOperationValidationResult)deleteGroupAddressesOperation.Validate();

            if (validationResult.Succeeded)
            {
                // Execute is used because a delete has nothing to return.
                deleteGroupAddressesOperation.Execute();
                return;
            }

            throw new ValidationResultException(typeof(GroupAddressCollection), "DeleteGroupAddressValidationFailed", validationResult);
        }

        /// <summary>
        /// Deletes a set of group addresses.
        /// </summary>
        /// <param name="groupAddresses">Group addresses to delete.</param>
        /// <exception cref="ValidationResultException">Any of the group addresss could not be deleted. Each group address is deleted if possible, so all others may have been deleted properly. See the exception properties to determine the cause and error in detail.</exception>
        public void Delete(IEnumerable<GroupAddress> groupAddresses)
        {
            this.Root.ValidateWriteAccess(this);

            // The selection is materialized with ToList, so the caller's sequence is read only
            // once, before validation. OfType drops any entry whose model object is not a group
            // address, and such entries are never deleted.
            var deleteGroupAddressesOperation = new DeleteGroupAddressesOperation(groupAddresses.Select(p => p.DeagleObject).OfType<ObjectModel.Project.GroupAddress>().ToList());
            var validationResult = (GroupAddressOperationValidationResult)deleteGroupAddressesOperation.Validate();

            if (validationResult.Succeeded)
            {
                deleteGroupAddressesOperation.Execute();
                return;
            }

            // One validation result covers the whole batch, and the exception is raised only when
            // it reports failure.
            throw new ValidationResultException(typeof(GroupAddressCollection), "DeleteGroupAddressValidationFailed", validationResult);
        }

        /// <summary>
        /// Copies group addresses.
        /// </summary>
        /// <param name="sourceGroupAddresses">Source group addresses to copy.</param>
        /// <param name="copyCount">The number of copies.</param>
        /// <returns>The copied group addresses.</returns>
        /// <exception cref="ValidationResultException">The new group addresses could not be added. See the exception properties to determine the cause and error in detail.</exception>
        public IEnumerable<GroupAddress> Copy(IEnumerable<GroupAddress> sourceGroupAddresses, ushort copyCount)
        {
            this.Root.ValidateWriteAccess(this);

            // The sources are converted to model objects, and the copies go into the range that
            // owns this collection. No strategy is given, so the operation chooses the new
            // addresses itself.
            var copyGroupAddressesOperation = new CopyGroupAddressesOperation(this.ConvertSdkToDeagleList(sourceGroupAddresses), DeagleCollection.ParentInternal as ObjectModel.Project.GroupRange, copyCount);
            var validationResult = (GroupAddressOperationValidationResult)copyGroupAddressesOperation.Validate();

            if (validationResult.Succeeded)
            {
                return this.ConvertDeagleToSdkObjectList(copyGroupAddressesOperation.ExecuteReturnCreated());
            }

            throw new ValidationResultException(typeof(GroupAddressCollection), "CopyGroupAddressValidationFailed", validationResult);
        }

        /// <summary>
        /// Copies group addresses.
        /// </summary>
        /// <param name="sourceGroupAddresses">Source group addresses to copy.</param>
        /// <param name="copyCount">The number of copies.</param>
        /// <param name="addressAllocations">The addressing mode that will be used for copied group addresses.</param>
        /// <param name="startAddressOrOffset">In the case of <c>AddressAllocations.Sequential</c>, it is a start address; in other cases it is the offset for the address scheme.</param>
        /// <returns>The copied group addresses.</returns>
        /// <exception cref="ValidationResultException">The new group addresses could not be copied. See the exception properties to determine the cause and error in detail.</exception>
        public IEnumerable<GroupAddress> Copy(IEnumerable<GroupAddress> sourceGroupAddresses, ushort copyCount, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            this.Root.ValidateWriteAccess(this);

            // The strategy is built exactly as in the first Add overload.
            var strategy = AddressStrategy.CreateStrategy(this.Parent, this.Parent.ParentProject.GroupAddressStyle, addressAllocations, startAddressOrOffset);
            // As in Add, the copy operation receives the strategy's model-level object,
            // TypedDeagleObject, not the strategy wrapper itself.
            var copyGroupAddressesOperation = new CopyGroupAddressesOperation(this.ConvertSdkToDeagleList(sourceGroupAddresses), DeagleCollection.ParentInternal as ObjectModel.Project.GroupRange, copyCount, strategy.TypedDeagleObject);
            var validationResult = (GroupAddressOperationValidationResult)copyGroupAddressesOperation.Validate();

            if (validationResult.Succeeded)
            {
                var copiedGroupAddresses = this.ConvertDeagleToSdkObjectList(copyGroupAddressesOperation.ExecuteReturnCreated());
                // The copies come back as wrappers, in the order the operation returned them.
                return copiedGroupAddresses;
            }

            throw new ValidationResultException(typeof(GroupAddressCollection), "CopyGroupAddressValidationFailed", validationResult);
        }

        /// <summary>
        /// Maps created model objects to their wrappers through the base indexer keyed by model
        /// object, keeping the input order. An empty input gives an empty list, and a wrapper that
        /// is not a GroupAddress becomes a null entry because of the as cast.
        /// </summary>
        private IList<GroupAddress> ConvertDeagleToSdkObjectList(IEnumerable<Cyteza.Ets.ObjectModel.DomObject> deagleObjectList)
        {
            IList<GroupAddress> sdkObjectList = new List<GroupAddress>();

            foreach (var deagleObject in deagleObjectList)
            {
                sdkObjectList.Add(base[deagleObject] as GroupAddress);
            }

            return sdkObjectList;
        }

        /// <summary>
        /// Maps wrappers back to their typed model objects, keeping the input order. A null element
        /// in the input throws when its TypedDeagleObject is read.
        /// </summary>
        private IList<ObjectModel.Project.GroupAddress> ConvertSdkToDeagleList(IEnumerable<GroupAddress> sdkObjectList)
        {
            IList<ObjectModel.Project.GroupAddress> deagleObjectList = new List<ObjectModel.Project.GroupAddress>();

            foreach (var sdkObject in sdkObjectList)
            {
                deagleObjectList.Add(sdkObject.TypedDeagleObject);
            }

            return deagleObjectList;
        }
    }
}
