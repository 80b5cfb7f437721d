/*
 * Exposes an installation's areas as a typed collection of SDK Area wrappers, each built around an
 * object model area by CreateInstance. Reads go through the base indexer and InnerList. Every
 * change follows the same order: check write access on Root, optionally build an address strategy
 * from the installation's areas and the project's group address style, create an area operation,
 * and call Validate. If validation fails, a ValidationResultException is thrown and the operation
 * never executes. Otherwise the operation runs and the object model areas it created are mapped
 * back to their SDK wrappers through the base indexer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.Common.Types.Exceptions;
using Cyteza.Ets.Common.Types.Strategies;
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Operations;
using Cyteza.Ets.ObjectModel.Operations.AreaOperations;
using Cyteza.Ets.ObjectModel.Operations.Strategies;
using Cyteza.Ets.ObjectModel.Project;
using IProgressCallback=Cyteza.Ets.Common.IProgressCallback;

namespace Cyteza.Ets.Sdk.Project
{
    public sealed class AreaCollection : DomCollection, IEnumerable<Area>
    {
        internal AreaCollection(Cyteza.Ets.ObjectModel.Project.AreaCollection deagleCollection, Installation parentObject)
            : base(deagleCollection, parentObject) { }

        /// <summary>
        /// Called for each object model object the collection wraps. The object is cast with as, so
        /// anything that is not a project Area reaches the Area constructor as null. This
        /// collection becomes the wrapper's owner.
        /// </summary>
        internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            return new Area(deagleObject as Cyteza.Ets.ObjectModel.Project.Area, this);
        }

        /// <summary>
        /// Gets the element at the specified index.
        /// </summary>
        public new Area this[int index]
        {
            // Overload resolution matters here: areas[3] with an int literal picks this positional
            // indexer, not the address indexer, so an address lookup needs an explicit ushort such
            // as areas[(ushort)3].
            get { return base[index] as Area; }
        }

        /// <summary>
        /// Gets the element with the specified address.
        /// </summary>
        public Area this[ushort address]
        {
            get
            {
                // Scans every area in enumeration order and compares addresses, so the cost is
                // linear. If two areas share an address, FirstOrDefault returns the one enumerated
                // first.
                var areas = from a in this.OfType<Area>()
                            where a.Address == address
                            select a;

                Area area = areas.FirstOrDefault();
                // A missing address throws instead of returning null. For example, with areas at
                // addresses 1 and 2, looking up 3 finds nothing and throws
                // ArgumentOutOfRangeException naming "address".
                if (area == null)
                {
                    throw new ArgumentOutOfRangeException("address");
                }

                return area;
            }
        }

        /// <summary>
        /// Gets the maximum number of areas supported.
        /// </summary>
        public static ushort MaximumAreas
        {
            // Static pass-through to the object model collection's limit, so the SDK never keeps a
            // separate copy of this number.
            get { return Cyteza.Ets.ObjectModel.Project.AreaCollection.MaximumAreas; }
        }

        /// <summary>
        /// Gets the installation that owns this collection.
        /// </summary>
        public Installation Parent
        {
            // The as cast yields null when the owner is not an Installation. The strategy-based
            // Add and Copy overloads dereference Parent directly.
            get { return ParentInternal as Installation; }
        }

        internal Cyteza.Ets.ObjectModel.Project.AreaCollection TypedDeagleObject
        {
            // The same underlying object as DeagleObject, cast to the project area collection
            // type, or null when it is of another type.
            get { return DeagleObject as Cyteza.Ets.ObjectModel.Project.AreaCollection; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator delegates to the typed one, so both walk the same
            // sequence.
            return this.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        public IEnumerator<Area> GetEnumerator()
        {
            // Enumerates the wrappers held in InnerList.Values. OfType skips any entry that is not
            // an Area, so the count can be lower than the number of stored values.
            return InnerList.Values.OfType<Area>().GetEnumerator();
        }

        #region Creation methods

        /// <summary>
        /// Creates the specified areas and adds them to the installation.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="count">Count.</param>
        /// <param name="addressAllocations">AddressAllocation.</param>
        /// <param name="startAddressOrOffset">Start Address Or Offset.</param>
        /// <returns>The new areas.</returns>
        public IEnumerable<Area> Add(string name, ushort count, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            // Write access is checked before the strategy or operation is built, so a refused
            // write leaves no side effects from later steps.
            this.Root.ValidateWriteAccess(this);

            // The strategy reads the current areas through Parent.Areas, so addresses are
            // allocated against what already exists. startAddressOrOffset defaults to 0 when the
            // caller omits it.
            var strategy = AddressStrategy.CreateStrategy(Parent.Areas, Parent.ParentProject.GroupAddressStyle, addressAllocations, startAddressOrOffset);
            // The operation targets the Parent of the underlying object model collection, not the
            // SDK Parent property.
            var operation = new AddAreasOperation((DeagleCollection as Cyteza.Ets.ObjectModel.Project.AreaCollection).Parent, name, count, strategy);
            var result = operation.Validate() as AreaOperationValidationResult;

            // The Validate result is cast with as, so this check assumes the operation returns an
            // AreaOperationValidationResult.
            if (!result.Succeeded)
            {
                throw new ValidationResultException(typeof (AreaCollection), "AddAreaValidationFailed", result);
            }

            // Runs only after validation succeeded. The created object model areas are returned as
            // wrappers in the order the operation produced them.
            var areas = operation.ExecuteReturnCreated();
            return ConvertDeagleToSdkObjectList(areas);
        }

        /// <summary>
        /// Creates areas with the specific name and adds them to the installation.
        /// </summary>
        /// <param name="name">Name of new area.</param>
        /// <param name="count">Count.</param>
        /// <returns>The new areas.</returns>
        public IEnumerable<Area> Add(string name, ushort count)
        {
            this.Root.ValidateWriteAccess(this);
            // No strategy is passed here, so address allocation is left to whatever
            // AddAreasOperation does by default.
            var operation = new AddAreasOperation((DeagleCollection as Cyteza.Ets.ObjectModel.Project.AreaCollection).Parent, name, count);
            var result = operation.Validate() as AreaOperationValidationResult;

            if (!result.Succeeded)
            {
                // throw an exception to indicate that something failed
                throw new ValidationResultException(typeof (AreaCollection), "AddAreaValidationFailed", result);
            }

            var areas = operation.ExecuteReturnCreated();
            return ConvertDeagleToSdkObjectList(areas);
        }

        /// <summary>
        /// Creates an area with the specific name.
        /// </summary>
        /// <param name="name">Name of new area.</param>
        /// <returns>The new area.</returns>
        public IEnumerable<Area> Add(string name)
        {
            this.Root.ValidateWriteAccess(this);
            // Same as the named overload with count fixed to 1. The result is still a sequence,
            // holding one area when the add succeeds.
            var operation = new AddAreasOperation((DeagleCollection as Cyteza.Ets.ObjectModel.Project.AreaCollection).Parent, name, 1);
            var result = operation.Validate() as AreaOperationValidationResult;

            if (!result.Succeeded)
            {
                // throw an exception to indicate that something failed
                throw new ValidationResultException(typeof (AreaCollection), "AddAreaValidationFailed", result);
            }

            var areas = operation.ExecuteReturnCreated();
            return ConvertDeagleToSdkObjectList(areas);
        }

        /// <summary>
        /// Adds an empty area.
        /// </summary>
        public IEnumerable<Area> Add()
        {
            this.Root.ValidateWriteAccess(this);
            
            // No name is given, so the new area gets whatever name the operation assigns by
            // default.
            var operation = new AddAreasOperation((DeagleCollection as Cyteza.Ets.ObjectModel.Project.AreaCollection).Parent, 1);
            var result = operation.Validate() as AreaOperationValidationResult;

            if (!result.Succeeded)
            {
                // throw an exception to indicate that something failed
                throw new ValidationResultException(typeof(AreaCollection), "AddAreaValidationFailed", result);
            }

            var areas = operation.ExecuteReturnCreated();
            return ConvertDeagleToSdkObjectList(areas);
        }

        #endregion

        /// <summary>
        /// Deletes a specified area.
        /// </summary>
        public void Delete(Area area)
        {
            this.Root.ValidateWriteAccess(this);
            // Unwraps the SDK area to its object model area. The SDK object is not removed here
            // directly.
            var operation = new DeleteAreasOperation(area.DeagleObject as Cyteza.Ets.ObjectModel.Project.Area);

            var result = operation.Validate();

            if (result.Succeeded)
            {
                // The operation executes only after validation passed. A failed check throws with
                // the "DeleteAreaValidationFailed" key and leaves the areas untouched.
                operation.Execute();
            }
            else
            {
                // throw an exception to indicate that something failed
                throw new ValidationResultException(typeof (AreaCollection), "DeleteAreaValidationFailed", result);
            }
        }

        /// <summary>
        /// Deletes the specified list of areas.
        /// </summary>
        public void Delete(IEnumerable<Area> areas)
        {
            this.Root.ValidateWriteAccess(this);
            // OfType drops any item whose underlying object is not a project Area. ToList
            // enumerates the caller's sequence once, before validation runs. An empty sequence
            // still goes through Validate.
            var operation = new DeleteAreasOperation(areas.Select(p => p.DeagleObject).OfType<Cyteza.Ets.ObjectModel.Project.Area>().ToList());

            var result = operation.Validate();

            if (result.Succeeded)
            {
                operation.Execute();
            }
            else
            {
                // throw an exception to indicate that something failed
                throw new ValidationResultException(typeof(AreaCollection), "DeleteAreaValidationFailed", result);
            }
        }

        /// <summary>
        /// Copies the specified areas.
        /// </summary>
        /// <param name="sourceAreas">Source areas to copy.</param>
        /// <param name="copyCount">Copy Count.</param>
        /// <returns>Returns a list of areas new.</returns>
        public IEnumerable<Area> Copy(IEnumerable<Area> sourceAreas, ushort copyCount)
        {
            this.Root.ValidateWriteAccess(this);

            // The copy target is the installation that owns the underlying object model
            // collection. copyCount is passed through unchanged, and this overload supplies no
            // address strategy.
            var daopOperation = new CopyAreasOperation(ConvertSdkToDeagleList(sourceAreas),
                                 ((DeagleCollection as Cyteza.Ets.ObjectModel.DomObject).ParentInternal as Cyteza.Ets.ObjectModel.Project.Installation), copyCount);

            var result = daopOperation.Validate();

            if (result.Succeeded)
            {
                // The areas returned are only the newly created copies, never the sources.
                var newAreas = daopOperation.ExecuteReturnCreated();
                return ConvertDeagleToSdkObjectList(newAreas);
            }
            // throw an exception to indicate that something failed
            throw new ValidationResultException(typeof(AreaCollection), "CopyAreaValidationFailed", result);
        }

        /// <summary>
        /// Copies the specified areas.
        /// </summary>
        /// <param name="sourceAreas">Source areas to copy.</param>
        /// <param name="copyCount">Copy Count.</param>
        /// <param name="addressAllocations">Address Allocation.</param>
        /// <param name="startAddressOrOffset">Start Address Or Offset.</param>
        /// <returns>Returns a list of areas new.</returns>
        public IEnumerable<Area> Copy(IEnumerable<Area> sourceAreas, ushort copyCount, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            this.Root.ValidateWriteAccess(this);

            // The strategy is built the same way as in the strategy-based Add, from the
            // installation's current areas, so copies are allocated addresses beside the existing
            // ones.
            var strategy = AddressStrategy.CreateStrategy(Parent.Areas, Parent.ParentProject.GroupAddressStyle, addressAllocations, startAddressOrOffset);

            var daopOperation = new CopyAreasOperation(ConvertSdkToDeagleList(sourceAreas),
                                 ((DeagleCollection as Cyteza.Ets.ObjectModel.DomObject).ParentInternal as Cyteza.Ets.ObjectModel.Project.Installation), copyCount, strategy);

            var result = daopOperation.Validate();

            if (result.Succeeded)
            {
                var newAreas = daopOperation.ExecuteReturnCreated();
                return ConvertDeagleToSdkObjectList(newAreas);
            }
            // throw an exception to indicate that something failed
            throw new ValidationResultException(typeof(AreaCollection), "CopyAreaValidationFailed", result);
        }

        /// <summary>
        /// Copies the specified areas.
        /// </summary>
        /// <param name="sourceAreas">Source areas to copy.</param>
        /// <param name="copyCount">Copy Count.</param>
        /// <param name="groupAddressStrategy">Copy Strategy.</param>
        /// <param name="addressAllocations">Address Allocation.</param>
        /// <param name="startAddressOrOffset">Start Address Or Offset.</param>
        /// <returns>Returns a list of areas new.</returns>
        public IEnumerable<Area> Copy(IEnumerable<Area> sourceAreas, ushort copyCount, GroupAddressStrategy groupAddressStrategy, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            this.Root.ValidateWriteAccess(this);
            var strategy = AddressStrategy.CreateStrategy(Parent.Areas, Parent.ParentProject.GroupAddressStyle, addressAllocations, startAddressOrOffset);

            // The SDK GroupAddressStrategy value is converted to the object model's form before it
            // is handed to the operation, together with the area address strategy.
            var daopOperation = new CopyAreasOperation(ConvertSdkToDeagleList(sourceAreas),
                                 ((DeagleCollection as Cyteza.Ets.ObjectModel.DomObject).ParentInternal as Cyteza.Ets.ObjectModel.Project.Installation), copyCount, strategy, groupAddressStrategy.Convert());

            var result = daopOperation.Validate();

            if (result.Succeeded)
            {
                var newAreas = daopOperation.ExecuteReturnCreated();
                return ConvertDeagleToSdkObjectList(newAreas);    
            }

            // throw an exception to indicate that something failed
            throw new ValidationResultException(typeof(AreaCollection), "CopyAreaValidationFailed", result);
        }
        #region Helper methods

        /// <summary>
        /// Get Operation Area list for operation using SDK area list.
        /// </summary>
        /// <param name="sdkObjectList">Area list as SDK object.</param>
        /// <returns>Returns the area list for the operation.</returns>
        private IList<Cyteza.Ets.ObjectModel.Project.Area> ConvertSdkToDeagleList(IEnumerable<Area> sdkObjectList)
        {
            // Keeps the caller's order and enumerates the source sequence exactly once. Each entry
            // is the area's TypedDeagleObject, which is null when the wrapper holds something
            // other than a project Area.
            IList<Cyteza.Ets.ObjectModel.Project.Area> deagleObjectList = new List<Cyteza.Ets.ObjectModel.Project.Area>();
            foreach (Area areaObject in sdkObjectList)
            {
                deagleObjectList.Add(areaObject.TypedDeagleObject);
            }
            return deagleObjectList;
        }

        /// <summary>
        /// Get Area list as Sdk Area object from Deagle Area object.
        /// </summary>
        /// <param name="deagleObjectList">Operation Area list as Deagle Area object.</param>
        /// <returns>Returns SDK area as IList`Area` type.</returns>
        private IList<Area> ConvertDeagleToSdkObjectList(IEnumerable<Cyteza.Ets.ObjectModel.DomObject> deagleObjectList)
        {
            // Maps each object model object back to its SDK wrapper through the base indexer,
            // keeping the input order. Because it runs after ExecuteReturnCreated, the new areas
            // are looked up through that indexer, and any result that is not an Area is added as
            // null.
            IList<Area> sdkObjectList = new List<Area>();
            foreach (Cyteza.Ets.ObjectModel.DomObject areaObject in deagleObjectList)
            {
                sdkObjectList.Add(base[areaObject] as Area);
            }
            return sdkObjectList;
        }
        #endregion
    }
}
