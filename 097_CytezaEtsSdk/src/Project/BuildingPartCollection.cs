/*
 * Presents the building parts directly below an installation or another building part as typed SDK
 * objects. It wraps an object-model collection held by the DomCollection base, and CreateInstance
 * turns that collection's entries into SDK BuildingPart wrappers. Parts are looked up by index, by
 * a name search or by enumerating the base's inner list. Every change follows the same order:
 * check write access on the project root, build an object-model operation, validate it, and
 * execute it only on success. A failed validation throws a ValidationResultException carrying the
 * result, and nothing is executed. Add and Copy map the created object-model parts back to SDK
 * wrappers, keeping only those that are direct children of this collection's parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Operations;

namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    /// Collection of the BuildingParts below an installation or a BuildingPart.
    /// </summary>
    public sealed class BuildingPartCollection :
        DomCollection, IEnumerable<BuildingPart>
    {
        // Internal constructor for the wrapper
        internal BuildingPartCollection(
            Cyteza.Ets.ObjectModel.Project.BuildingPartCollection deagleCollection, DomObject parentObject)
            : base(deagleCollection, parentObject)
        {
            // empty!
        }

        // Internal constructor for the wrapper using a generic ref collection
        internal BuildingPartCollection(
          Cyteza.Ets.ObjectModel.RefCollection<Cyteza.Ets.ObjectModel.Project.BuildingPart> deagleCollection, DomObject parentObject)
          : base(deagleCollection, parentObject)
        {
            // empty!
        }

        /// <summary>
        /// Returns the parent that this BuildingPartCollection refers to.
        /// </summary>
        public DomObject Parent
        {
            // The parent may be an Installation or a BuildingPart wrapper, and
            // ConvertDeagleToSdkObjectList relies on its DeagleObject to decide which created
            // parts belong here.
            get { return this.ParentInternal; }
        }

        /// <summary>
        /// Gets the indexed Object from the collection.
        /// </summary>
        public new BuildingPart this[int index]
        {
            get
            {
                // The explicit cast throws InvalidCastException if the base returns anything other
                // than an SDK BuildingPart for that index.
                return (BuildingPart)base[index];
            }
        }

        /// <summary>
        /// Gets the indexed Object from the collection.
        /// </summary>
        /// <param name="name">The name of the BuildingPart</param>
        /// <returns>The BuildingPart of the specified name</returns>
        public BuildingPart this[string name]
        {
            get
            {
                // Scans the parts in enumeration order using C# string equality, which is ordinal
                // and case-sensitive. With duplicate names the first one found wins, and a null
                // name matches only parts whose Name is null.
                var item =
                    this.Where(p => p.Name == name).FirstOrDefault();

                if (item == null)
                {
                    // The indexer never returns null: a missing name always ends in this
                    // exception.
                    throw new ArgumentOutOfRangeException(
                        "name", string.Format("No BuildingPart with name='{0}' exists", name));
                }

                return item;
            }
        }

        #region IEnumerable Members

        /// <summary>
        /// Forwards to the typed enumerator so the generic and non-generic views yield the same
        /// sequence.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator over the BuildingParts of the collection.
        /// </summary>
        public IEnumerator<BuildingPart> GetEnumerator()
        {
            // OfType drops any inner-list value that is not an SDK BuildingPart, null included, so
            // the sequence can be shorter than the inner list; the order is that of
            // InnerList.Values.
            return this.InnerList.Values.OfType<BuildingPart>().GetEnumerator();
        }
        #endregion

        /// <summary>
        /// Create new instances of the SDK version of the object
        /// </summary>
        internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            // Wraps an object-model BuildingPart with this collection as its owner; the explicit
            // cast throws InvalidCastException for any other object type.
            return new BuildingPart((Cyteza.Ets.ObjectModel.Project.BuildingPart)deagleObject, this);
        }

        /// <summary>
        /// Add BuildingParts to a collection
        /// </summary>
        /// <param name="name">the building part name</param>
        /// <param name="count">the count of building parts to add</param>
        /// <param name="buildingPartType">the building part type to add</param>
        /// <returns>A list of added BuildingParts</returns>
        public IEnumerable<BuildingPart> Add(
            String name,
            UInt16 count,
            Cyteza.Ets.Common.Types.Enumerations.BuildingPartType buildingPartType)
        {
            // Runs before the operation is built, so anything it rejects never reaches validation
            // or execution.
            this.Root.ValidateWriteAccess(this);

            // count is a UInt16, so at most 65535 parts can be requested in one call; whether zero
            // is accepted is left to the operation's validation.
            var op = new Cyteza.Ets.ObjectModel.Operations.BuildingOperations.AddBuildingPartOperation(
                this.DeagleCollection as Cyteza.Ets.ObjectModel.RefCollection<Cyteza.Ets.ObjectModel.Project.BuildingPart>, buildingPartType, count, name);

            // Validation runs before any change: on failure the else branch throws and
            // ExecuteReturnCreated is never called.
            var valRes = op.Validate();
            if (valRes.Succeeded)
            {
                // ExecuteReturnCreated applies the change and returns the new object-model parts.
                // ConvertDeagleToSdkObjectList maps them to wrappers and keeps only the direct
                // children of this parent.
                return ConvertDeagleToSdkObjectList(op.ExecuteReturnCreated());
            }
            else
            {
                // The key names the step that failed, and the full validation result travels with
                // the exception so callers can inspect the individual failures.
                throw new Common.Types.Exceptions.ValidationResultException(
                    typeof(BuildingPartCollection),
                    "AddBuildingPartValidationFailed",
                    valRes);
            }
        }

        /// <summary>
        /// Add BuildingPart to a collection
        /// </summary>
        /// <param name="name">the building part name</param>
        /// <param name="buildingPartType">the building part type to add</param>
        /// <returns>A list of added BuildingParts</returns>
        public IEnumerable<BuildingPart> Add(
            String name,
            Cyteza.Ets.Common.Types.Enumerations.BuildingPartType buildingPartType)
        {
            this.Root.ValidateWriteAccess(this);

            // Same path as the counted overload, with the count fixed at 1; the result is still a
            // sequence.
            var op = new Cyteza.Ets.ObjectModel.Operations.BuildingOperations.AddBuildingPartOperation(
                this.DeagleCollection as Cyteza.Ets.ObjectModel.RefCollection<Cyteza.Ets.ObjectModel.Project.BuildingPart>, buildingPartType, 1, name);

            var valRes = op.Validate();
            if (valRes.Succeeded)
            {
                return ConvertDeagleToSdkObjectList(op.ExecuteReturnCreated());
            }
            else
            {
                throw new Common.Types.Exceptions.ValidationResultException(
                    typeof(BuildingPartCollection),
                    "AddBuildingPartValidationFailed",
                    valRes);
            }
        }

        /// <summary>
        /// Add BuildingPart to a collection
        /// </summary>
        /// <param name="buildingPartType">the building part type to add</param>
        /// <returns>A list of added BuildingParts</returns>
        public IEnumerable<BuildingPart> Add(
            Cyteza.Ets.Common.Types.Enumerations.BuildingPartType buildingPartType)
        {
            this.Root.ValidateWriteAccess(this);

            // No name is passed here, so naming the new part is left to AddBuildingPartOperation.
            var op = new Cyteza.Ets.ObjectModel.Operations.BuildingOperations.AddBuildingPartOperation(
                this.DeagleCollection as Cyteza.Ets.ObjectModel.RefCollection<Cyteza.Ets.ObjectModel.Project.BuildingPart>, buildingPartType, 1);

            var valRes = op.Validate();
            if (valRes.Succeeded)
            {
                return ConvertDeagleToSdkObjectList(op.ExecuteReturnCreated());
            }
            else
            {
                throw new Common.Types.Exceptions.ValidationResultException(
                    typeof(BuildingPartCollection),
                    "AddBuildingPartValidationFailed",
                    valRes);
            }
        }

        /// <summary>
        /// Delete the given BuildingPart from the DomCollection
        /// </summary>
        /// <param name="buildingPart">The BuildingPart to delete</param>
        public void Delete(BuildingPart buildingPart)
        {
            // Same order as Add: access check, then validation, then execution only on success.
            this.Root.ValidateWriteAccess(this);

            // The SDK wrapper is unwrapped to its object-model part, and the operation receives
            // only that part, not this collection.
            var op = new Cyteza.Ets.ObjectModel.Operations.BuildingOperations.DeleteBuildingPartOperation(buildingPart.DeagleObject as Cyteza.Ets.ObjectModel.Project.BuildingPart);

            var valRes = op.Validate();
            if (valRes.Succeeded)
            {
                op.Execute();
            }
            else
            {
                throw new Common.Types.Exceptions.ValidationResultException(
                    typeof(BuildingPartCollection),
                    "DeleteBuildingPartValidationFailed",
                    valRes);
            }
        }
        /// <summary>
        /// Delete the given List of BuildingPart from the DomCollection
        /// </summary>
        /// <param name="buildingParts">The List of BuildingPart to delete</param>
        public void Delete(IEnumerable<BuildingPart> buildingParts)
        {
            this.Root.ValidateWriteAccess(this);

            // ToList enumerates the caller's sequence once and gives the operation a fixed
            // snapshot. OfType drops entries whose object-model object is not a BuildingPart.
            var op =
                new Cyteza.Ets.ObjectModel.Operations.BuildingOperations.DeleteBuildingPartOperation(
                    buildingParts.Select(p => p.DeagleObject).OfType<Cyteza.Ets.ObjectModel.Project.BuildingPart>().ToList());

            // All parts are validated together, so one invalid part stops the whole list from
            // being deleted.
            var valRes = op.Validate();
            if (valRes.Succeeded)
            {
                op.Execute();
            }
            else
            {
                throw new Common.Types.Exceptions.ValidationResultException(
                    typeof(BuildingPartCollection),
                    "DeleteBuildingPartValidationFailed",
                    valRes);
            }
        }

        /// <summary>
        /// Copy a List of BuildingParts to the DomCollection
        /// </summary>
        /// <param name="sourceBuildingParts">List of BuildingParts which will be copied</param>
        /// <param name="copyCount">How often should the contents of the List be copied</param>
        /// <returns>List of all copied BuildingParts</returns>
        public IEnumerable<BuildingPart> Copy(IEnumerable<BuildingPart> sourceBuildingParts, UInt16 copyCount)
        {
            // copyCount is a UInt16 (0 to 65535); the parts created across all copies come back as
            // one flat list.
            this.Root.ValidateWriteAccess(this);

            Cyteza.Ets.ObjectModel.Operations.BuildingOperations.CopyBuildingPartsOperation op;

            // The copy operation has separate constructors for an Installation target and a
            // BuildingPart target, so the parent's object-model type picks the overload. Any
            // parent that is not an Installation is handed over through an as cast to
            // BuildingPart.
            if (this.DeagleCollection.ParentInternal is Cyteza.Ets.ObjectModel.Project.Installation)
            {
                // ConvertSdkToDeagleList enumerates the source eagerly, once, before the operation
                // is built.
                op = new Cyteza.Ets.ObjectModel.Operations.BuildingOperations.CopyBuildingPartsOperation(ConvertSdkToDeagleList(sourceBuildingParts),
                this.DeagleCollection.ParentInternal as Cyteza.Ets.ObjectModel.Project.Installation, copyCount);
            }
            else
            {
                op = new Cyteza.Ets.ObjectModel.Operations.BuildingOperations.CopyBuildingPartsOperation(ConvertSdkToDeagleList(sourceBuildingParts),
                  this.DeagleCollection.ParentInternal as Cyteza.Ets.ObjectModel.Project.BuildingPart, copyCount);
            }

            // Unlike Add, there is no else: the throw after this if is reached only when
            // validation fails.
            var valRes = op.Validate();
            if (valRes.Succeeded)
            {
                // For an Installation parent, only new parts whose ParentBuildingPart is null are
                // returned; for a BuildingPart parent, only those whose ParentBuildingPart is that
                // part.
                return ConvertDeagleToSdkObjectList(op.ExecuteReturnCreated());
            }

            throw new Common.Types.Exceptions.ValidationResultException(
                 typeof(BuildingPartCollection),
                 "CopyBuildingPartValidationFailed",
                 valRes);

        }

        /// <summary>
        /// Copy a List of BuildingParts to the DomCollection
        /// </summary>
        /// <param name="sourceBuildingParts">List of BuildingParts which will be copied</param>
        /// <param name="copyCount">How often should the contents of the List be copied</param>
        /// <param name="groupAddressStrategy">A groupAddress strategy which will be applied while copying</param>
        /// <returns>List of all copied BuildingParts</returns>
        public IEnumerable<BuildingPart> Copy(
            IEnumerable<BuildingPart> sourceBuildingParts, UInt16 copyCount, GroupAddressStrategy groupAddressStrategy)
        {
            // Identical to the other Copy overload except that a group address strategy is passed
            // to the operation.
            this.Root.ValidateWriteAccess(this);

            Cyteza.Ets.ObjectModel.Operations.BuildingOperations.CopyBuildingPartsOperation op;

            if (this.DeagleCollection.ParentInternal is Cyteza.Ets.ObjectModel.Project.Installation)
            {
                // groupAddressStrategy.Convert() runs while the operation is built, before
                // validation, turning the SDK strategy into its object-model form.
                op = new Cyteza.Ets.ObjectModel.Operations.BuildingOperations.CopyBuildingPartsOperation(ConvertSdkToDeagleList(sourceBuildingParts),
                this.DeagleCollection.ParentInternal as Cyteza.Ets.ObjectModel.Project.Installation, copyCount, groupAddressStrategy.Convert());
            }
            else
            {
                op = new Cyteza.Ets.ObjectModel.Operations.BuildingOperations.CopyBuildingPartsOperation(ConvertSdkToDeagleList(sourceBuildingParts),
                  this.DeagleCollection.ParentInternal as Cyteza.Ets.ObjectModel.Project.BuildingPart, copyCount, groupAddressStrategy.Convert());
            }

            var valRes = op.Validate();
            if (valRes.Succeeded)
            {
                return ConvertDeagleToSdkObjectList(op.ExecuteReturnCreated());
            }

            // The same failure key as the other Copy overload, so callers cannot tell the two
            // overloads apart by key.
            throw new Common.Types.Exceptions.ValidationResultException(
                 typeof(BuildingPartCollection),
                 "CopyBuildingPartValidationFailed",
                 valRes);
        }

        /// <summary>
        /// Converts a List of SDK BuildingParts to Deagle
        /// </summary>
        /// <param name="sdkObjectList">A List of SDK.BuildingParts which will be converted</param>
        /// <returns>A List of converted Deagle.BuildingParts</returns>
        private IList<Cyteza.Ets.ObjectModel.Project.BuildingPart> ConvertSdkToDeagleList(IEnumerable<BuildingPart> sdkObjectList)
        {
            // Builds a new list instead of a lazy projection, so the operation sees a fixed set
            // even if the caller's sequence changes later; the order follows the source.
            var deagleList = new List<Cyteza.Ets.ObjectModel.Project.BuildingPart>();
            foreach (var obj in sdkObjectList)
            {
                // TypedDeagleObject is the object-model BuildingPart behind the wrapper.
                deagleList.Add(obj.TypedDeagleObject);
            }

            return deagleList;
        }

        /// <summary>
        /// Converts a List of Deagle BuildingParts to SDK
        /// </summary>
        /// <param name="deagleObjectList">A List of Deagle.BuildingParts which will be converted</param>
        /// <returns>A List of converted SDK.BuildingParts</returns>
        private IList<BuildingPart> ConvertDeagleToSdkObjectList(IEnumerable<Cyteza.Ets.ObjectModel.DomObject> deagleObjectList)
        {
            // Result order follows the created list; entries failing both tests below are skipped,
            // so the result can be shorter than what was created.
            var sdkObjectList = new List<BuildingPart>();

            foreach (var obj in deagleObjectList)
            {
                // Keeps a created part whose ParentBuildingPart is the object-model object behind
                // this collection's parent, meaning it sits directly in this collection.
                if (this.Parent.DeagleObject == (obj as Cyteza.Ets.ObjectModel.Project.BuildingPart).ParentBuildingPart)
                {

                    // base[obj] supplies the SDK wrapper the base holds for that object-model
                    // object; the as cast yields null rather than throwing if it is not a
                    // BuildingPart.
                    sdkObjectList.Add(base[obj] as BuildingPart);

                }
                else if (this.Parent.DeagleObject is Cyteza.Ets.ObjectModel.Project.Installation 
                    && (obj as Cyteza.Ets.ObjectModel.Project.BuildingPart).ParentBuildingPart == null)
                {
                    // Parts directly under an installation have no ParentBuildingPart, so a null
                    // there marks a top-level part of this collection. For example, copying one
                    // floor twice to an installation returns the two new floors; any rooms in the
                    // created list have a floor as ParentBuildingPart and are dropped.
                    sdkObjectList.Add(base[obj] as BuildingPart);
                }
            }

            return sdkObjectList;
        }
    }
}
