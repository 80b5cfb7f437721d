/*
 * Wraps the object-model line collection of one area and exposes its lines to SDK callers as Line
 * wrappers. Every mutating method follows the same sequence: call Root.ValidateWriteAccess, build
 * an operation from the object-model namespace (optionally with an address strategy), call
 * Validate, and execute only on success. A failed validation becomes a ValidationResultException
 * that carries the result and a message key. Created object-model lines are mapped back to their
 * SDK wrappers through the base collection's indexer. Add may then run a second validated
 * operation per line to change its medium type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.Common;
using Cyteza.Ets.Common.Types.Exceptions;
using Cyteza.Ets.Common.Types.Strategies;
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Operations;
using Cyteza.Ets.ObjectModel.Operations.LineOperations;
using Cyteza.Ets.ObjectModel.Operations.Strategies;
using Cyteza.Ets.Sdk.MasterData;
using MediumType = Cyteza.Ets.Sdk.MasterData.MediumType;


namespace Cyteza.Ets.Sdk.Project
{
	/// <summary>
	/// Represents a collection of Neo lines.
	/// </summary>
	public sealed class LineCollection : DomCollection, IEnumerable<Line>
	{
		/// <summary>
		/// Hands the object-model collection and the SDK parent to the base constructor and does no
		/// work of its own.
		/// </summary>
		internal LineCollection(Cyteza.Ets.ObjectModel.Project.LineCollection deagleCollection, DomObject parentObject) : base(deagleCollection, parentObject)
		{
		}

		/// <summary>
		/// Override that wraps one object-model element in an SDK Line owned by this collection;
		/// the hard cast throws InvalidCastException for any element that is not an object-model
		/// Line.
		/// </summary>
		internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
		{
			return new Line((Cyteza.Ets.ObjectModel.Project.Line) deagleObject, this);
		}

		/// <summary>
		/// Gets a value indicating the maximum allowed number of lines in a given project.
		/// </summary>
		/// <remarks>Since lines are a sorted collection, the value may differ within the same project, depending on the sequence the lines are created, e.g. the highest line address allows for MaximumAllowedLines - 1.</remarks>
		public ushort MaximumAllowedLines
		{
			// Delegates to the wrapped object-model collection on every read, so the value follows
			// that collection's current state and is not cached here.
			get { return TypedDeagleObject.MaximumAllowedLines; }
		}

		/// <summary>
		/// Gets a value indicating the maximum number of lines in a project.
		/// </summary>
		public static ushort MaximumLines
		{
			// Static project-wide ceiling read from the object-model type; unlike
			// MaximumAllowedLines it needs no instance.
			get { return Cyteza.Ets.ObjectModel.Project.LineCollection.MaximumLines; }
		}

		internal Cyteza.Ets.ObjectModel.Project.LineCollection TypedDeagleObject
		{
			// Hard cast of the base DeagleObject, used wherever this class needs the typed
			// object-model collection.
			get { return (Cyteza.Ets.ObjectModel.Project.LineCollection)this.DeagleObject; }
		}

		/// <summary>
		/// Gets the area this collection belongs to.
		/// </summary>
		public Area Parent
		{
			// Add and Copy go through this area to reach the project's group address style and
			// master data.
			get { return (Area)ParentInternal; }
		}

		/// <summary>
		/// Gets the line with the given index.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">No line with the given index exists.</exception>
		public Line this[int index]
		{
			// Positional access is delegated to the base indexer, which supplies the exception for
			// an index out of range.
			get { return (Line) base[index]; }
		}

		/// <summary>
		/// Gets the line with the given name.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">No line with the given name exists.</exception>
		public Line this[string name]
		{
			get
			{
				// Scans through GetEnumerator and compares with string ==, which is ordinal and
				// case-sensitive; with duplicate names the first line in enumeration order wins,
				// and a null name matches only lines whose Name is null.
				var line = this.Where(li => li.Name == name).FirstOrDefault();
				if (line == null)
				{
					// A missing line throws instead of returning null, so a caller that only wants
					// to test existence should search the enumeration itself.
					throw new ArgumentOutOfRangeException("name");
				}
				return line;
			}
		}

		/// <summary>
		/// Gets the line with the given address.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">No line with the given address exists.</exception>
		public Line this[ushort address]
		{
			get
			{
				// Linear scan on Address; the ushort parameter type is all that separates this
				// overload from this[int], so a caller must pass a ushort, e.g. (ushort)3, to look
				// up by address rather than by position.
				var line = (this.OfType<Line>().Where(a => a.Address == address)).FirstOrDefault();
				if (line == null)
				{
					throw new ArgumentOutOfRangeException("address");
				}
				return line;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			// The non-generic enumerator forwards to the typed one, so foreach and LINQ see the
			// same sequence.
			return GetEnumerator();
		}

		public IEnumerator<Line> GetEnumerator()
		{
			// Yields the values held by the base InnerList, skipping any that are not Line, in the
			// order InnerList.Values returns them.
			return InnerList.Values.OfType<Line>().GetEnumerator();
		}

		#region Add

		/// <summary>
		/// Adds a new line to the collection.
		/// </summary>
		/// <param name="name">Name for the new line.</param>
		/// <param name="count">Numer of Lines to add.</param>
		/// <param name="mediumType">Medium type of the new line.</param>
		/// <param name="startAddressOrOffset">If the AddressAllocations is Manual, this is the start address. Otherwise it is the offset.</param>
		/// <returns>The new line.</returns>
		public IEnumerable<Line> Add(string name, ushort count, AddressAllocations addressAllocations,
			ushort startAddressOrOffset = 0, MediumType mediumType = null)
		{
			// Called before any strategy or operation is built, as in every mutating method here.
			Root.ValidateWriteAccess(this);

			// The strategy is built from the area's current lines before the operation exists, so
			// it sees the collection as it is before the new lines are added.
			var strategy = AddressStrategy.CreateStrategy(Parent.Lines, Parent.Parent.ParentProject.GroupAddressStyle, addressAllocations, startAddressOrOffset);

			// Targets the owning area's object-model object; for example, count 3 asks for three
			// lines, all created together if validation passes.
			var operation = new AddLinesOperation(Parent.TypedDeagleObject, count, name, strategy);
			var validation = operation.Validate();

			// Nothing is created unless validation passes; otherwise control falls through to the
			// throw at the end.
			if (validation.Succeeded)
			{
				// ExecuteReturnCreated performs the add and returns the created object-model
				// objects, which are then mapped to their SDK wrappers.
				var newLines = ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
                // With mediumType null this overload keeps whatever medium the operation assigned;
                // unlike the other Add overloads it applies no "TP" default.
                if (newLines != null && mediumType != null)
                {
                    foreach (Line newLine in newLines)
                    {
                        // Only lines whose medium differs get a change operation, so lines already
                        // on the requested medium are left as they are.
                        if (newLine.MediumType != mediumType)
                        {
                            // Each medium change is its own validated operation, run line by line
                            // in the order the lines were returned.
                            var op = new ChangeMediumTypeOfLineOperation((Cyteza.Ets.ObjectModel.Project.Line) newLine.DeagleObject, (Cyteza.Ets.ObjectModel.MasterData.MediumType) mediumType.DeagleObject);
                            validation = op.Validate();
                            if (validation.Succeeded)
                            {
                                op.Execute();
                            }
                            else
                            {
                                // A failed medium change throws with the same message key as a
                                // failed add, so the key alone does not tell a caller which step
                                // failed.
                                throw new ValidationResultException(typeof (LineCollection), "AddLineValidationFailed", validation); 
                            }
                        }
                    }
                }
                return newLines;

			}
			// Reached only when the add validation fails; the exception carries the validation
			// result for the caller to inspect.
			throw new ValidationResultException(typeof(LineCollection), "AddLineValidationFailed", validation);
		}

	    /// <summary>
		/// Adds a Lines to the collection.
		/// </summary>
		/// <param name="mediumType">Medium type of the new line.</param>
		/// <param name="count">Amount of Lines to add.</param>
		/// <param name="name">Name for the new line.</param>
		/// <returns>The created lines.</returns>
		public IEnumerable<Line> Add(string name, ushort count, MasterData.MediumType mediumType = null)
		{
			Root.ValidateWriteAccess(this);
		    // A null medium falls back to the master-data medium type keyed "TP", so in this
		    // overload the later null check on mediumType always holds.
		    if (mediumType == null)
		    {
		        mediumType = Parent.Root.CytezaMasterData.MediumTypes["TP"];
		    }

			// No address strategy is passed, so addressing is left to AddLinesOperation itself;
			// the target is the Parent of the wrapped object-model collection.
			var operation = new AddLinesOperation(((Cyteza.Ets.ObjectModel.Project.LineCollection) this.DeagleCollection).Parent, count, name);
			var validation = operation.Validate();

		    if (validation.Succeeded)
		    {
		        var newLines = ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
                if (newLines != null && mediumType != null)
                {
                    // Same per-line medium change as in the first overload, applied after all
                    // lines have been created.
                    foreach (Line newLine in newLines)
                    {
                        if (newLine.MediumType != mediumType)
                        {
                            var op = new ChangeMediumTypeOfLineOperation((Cyteza.Ets.ObjectModel.Project.Line)newLine.DeagleObject, (Cyteza.Ets.ObjectModel.MasterData.MediumType)mediumType.DeagleObject);
                            validation = op.Validate();
                            if (validation.Succeeded)
                            {
                                op.Execute();
                            }
                            else
                            {
                                throw new ValidationResultException(typeof(LineCollection), "AddLineValidationFailed", validation);
                            }
                        }
                    }
                }
                return newLines;
            }
			throw new ValidationResultException(typeof(LineCollection), "AddLineValidationFailed", validation);
		}

        /// <summary>
		/// Adds a Lines to the collection.
		/// </summary>
		/// <param name="mediumType">Medium type of the new line.</param>
		/// <param name="name">Name for the new line.</param>
		/// <returns>The created lines.</returns>
		public IEnumerable<Line> Add(string name, MasterData.MediumType mediumType = null)
        {
            Root.ValidateWriteAccess(this);
            if (mediumType == null)
            {
                mediumType = Parent.Root.CytezaMasterData.MediumTypes["TP"];
            }

            // Requests exactly one line with the given name and no address strategy.
            var operation = new AddLinesOperation(((Cyteza.Ets.ObjectModel.Project.LineCollection)this.DeagleCollection).Parent, 1, name);
            var validation = operation.Validate();

            if (validation.Succeeded)
            {
                var newLines = ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
                if (newLines != null && mediumType != null)
                {
                    foreach (Line newLine in newLines)
                    {
                        if (newLine.MediumType != mediumType)
                        {
                            var op = new ChangeMediumTypeOfLineOperation((Cyteza.Ets.ObjectModel.Project.Line)newLine.DeagleObject, (Cyteza.Ets.ObjectModel.MasterData.MediumType)mediumType.DeagleObject);
                            validation = op.Validate();
                            if (validation.Succeeded)
                            {
                                op.Execute();
                            }
                            else
                            {
                                throw new ValidationResultException(typeof(LineCollection), "AddLineValidationFailed", validation);
                            }
                        }
                    }
                }
                return newLines;
            }
            throw new ValidationResultException(typeof(LineCollection), "AddLineValidationFailed", validation);
        }

        /// <summary>
        /// Adds a Lines to the collection.
        /// </summary>
        /// <param name="mediumType">Medium type of the new line.</param>
        /// <returns>The created lines.</returns>
        public IEnumerable<Line> Add(MasterData.MediumType mediumType = null)
        {
            Root.ValidateWriteAccess(this);
            if (mediumType == null)
            {
                mediumType = Parent.Root.CytezaMasterData.MediumTypes["TP"];
            }

            // Requests one line with neither name, count nor strategy, leaving naming and
            // addressing to AddLinesOperation.
            var operation = new AddLinesOperation(((Cyteza.Ets.ObjectModel.Project.LineCollection)this.DeagleCollection).Parent, 1);
            var validation = operation.Validate();

            if (validation.Succeeded)
            {
                var newLines = ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
                if (newLines != null && mediumType != null)
                {
                    foreach (Line newLine in newLines)
                    {
                        // Also skips the change when the medium type has no underlying
                        // object-model object, which would otherwise be cast and passed as null
                        // into the change operation.
                        if (newLine.MediumType != mediumType && mediumType.DeagleObject != null)
                        {
                            var op = new ChangeMediumTypeOfLineOperation((Cyteza.Ets.ObjectModel.Project.Line)newLine.DeagleObject, (Cyteza.Ets.ObjectModel.MasterData.MediumType)mediumType.DeagleObject);
                            validation = op.Validate();
                            if (validation.Succeeded)
                            {
                                op.Execute();
                            }
                            else
                            {
                                throw new ValidationResultException(typeof(LineCollection), "AddLineValidationFailed", validation);
                            }
                        }
                    }
                }
                return newLines;
            }
            throw new ValidationResultException(typeof(LineCollection), "AddLineValidationFailed", validation);
        }
		#endregion

		#region Delete

		/// <summary>
		/// Deletes the specified Line.
		/// </summary>
		/// <param name="line">The Line.</param>
		public void Delete(Line line)
		{
			Root.ValidateWriteAccess(this);
			// Accessing DeagleObject on a null line throws NullReferenceException here, before any
			// validation runs.
			var operation = new DeleteLinesOperation((Cyteza.Ets.ObjectModel.Project.Line) line.DeagleObject);
			var validation = operation.Validate();
			if (validation.Succeeded)
			{
				operation.Execute();
			}
			else
			{
				// Uses a message key distinct from Add, so callers can tell a failed delete from a
				// failed add.
				throw new ValidationResultException(typeof(LineCollection), "DeleteLineValidationFailed", validation);
			}
		}

		/// <summary>
		/// Deletes the specified Lines.
		/// </summary>
		/// <param name="lines">The Lines.</param>
		public void Delete(IEnumerable<Line> lines)
		{
			Root.ValidateWriteAccess(this);
			// All lines go into one operation, so one failed validation stops the whole batch;
			// wrappers whose DeagleObject is not an object-model Line are dropped by OfType, and
			// empty input yields an empty list.
			var operation = new DeleteLinesOperation((from p in lines.Select(p => p.DeagleObject).OfType<Cyteza.Ets.ObjectModel.Project.Line>() select p).ToList());
			var validation = operation.Validate();
			if (validation.Succeeded)
			{
				operation.Execute();
			}
			else
			{
				throw new ValidationResultException(typeof(LineCollection), "DeleteLineValidationFailed", validation);
			}
		}

		#endregion

		#region Copy

		/// <summary>
		/// Copies Lines to a lower level.
		/// </summary>
		/// <param name="sourceLines">Lines to copy.</param>
		/// <param name="copyCount">How many copies should be created.</param>
		public IEnumerable<Line> Copy(IEnumerable<Line> sourceLines, ushort copyCount)
		{
			Root.ValidateWriteAccess(this);

			// Copies go into the area that owns the wrapped collection, found through its
			// ParentInternal; if that parent is not an Area, the as-cast passes null to the
			// operation.
			var operation = new CopyLinesOperation(ConvertSdkToDeagleList(sourceLines),
							   ((Cyteza.Ets.ObjectModel.DomObject)DeagleCollection).ParentInternal as Cyteza.Ets.ObjectModel.Project.Area, copyCount);

			var validation = operation.Validate();
			if (validation.Succeeded)
			{
				// Returns only the newly created copies as SDK wrappers, not the source lines.
				return ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
			}
			throw new ValidationResultException(typeof(LineCollection), "CopyLineValidationFailed", validation);
		}

		/// <summary>
		/// Copies Lines to a bigger level.
		/// </summary>
		/// <param name="sourceLines">Lines to copy.</param>
		/// <param name="copyCount">How many copies should be created.</param>
        /// <param name="startAddressOrOffset">If the AddressAllocations is Manual, this is the start address. Otherwise it is the offset.</param>
        public IEnumerable<Line> Copy(IEnumerable<Line> sourceLines, ushort copyCount, AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            Root.ValidateWriteAccess(this);

			// Built the same way as the strategy in Add, so copies get addresses from the chosen
			// allocation instead of the operation's own default used by the first Copy overload.
			IAddressStrategy areaStrategy = AddressStrategy.CreateStrategy(this.Parent.Lines, this.Parent.ParentProject.GroupAddressStyle,addressAllocations,startAddressOrOffset);


			var operation = new CopyLinesOperation(ConvertSdkToDeagleList(sourceLines),
							   ((Cyteza.Ets.ObjectModel.DomObject)DeagleCollection).ParentInternal as Cyteza.Ets.ObjectModel.Project.Area, copyCount, areaStrategy);

			var validation = operation.Validate();
			if (validation.Succeeded)
			{
				return ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
			}
			// Uses the same copy message key as the other Copy overloads, so the key does not show
			// which overload failed.
			throw new ValidationResultException(typeof(LineCollection), "CopyLineValidationFailed", validation);
		}

		/// <summary>
		/// Copies Lines to a bigger level.
		/// </summary>
		/// <param name="sourceLines">Lines to copy.</param>
		/// <param name="copyCount">How many copies should be created.</param>
		/// <param name="groupAddressStrategy">Decides how to manage group addresses in the new copies.</param>
        /// <param name="startAddressOrOffset">If the AddressAllocations is Manual, this is the start address. Otherwise it is the offset.</param>
        /// <returns>The new copies.</returns>
        public IEnumerable<Line> Copy(
			IEnumerable<Line> sourceLines,
			ushort copyCount,
			GroupAddressStrategy groupAddressStrategy,
            AddressAllocations addressAllocations, ushort startAddressOrOffset = 0)
        {
            Root.ValidateWriteAccess(this);

			IAddressStrategy areaStrategy = AddressStrategy.CreateStrategy(this.Parent.Lines, this.Parent.ParentProject.GroupAddressStyle,addressAllocations,startAddressOrOffset);

			// groupAddressStrategy is converted to its object-model counterpart before being
			// handed to the operation; the other arguments match the previous overload.
			var operation = new CopyLinesOperation(ConvertSdkToDeagleList(sourceLines),
							   ((Cyteza.Ets.ObjectModel.DomObject)DeagleCollection).ParentInternal as Cyteza.Ets.ObjectModel.Project.Area, copyCount, areaStrategy, groupAddressStrategy.Convert());

			var validation = operation.Validate();
			if (validation.Succeeded)
			{
				return ConvertDeagleToSdkObjectList(operation.ExecuteReturnCreated());
			}
			throw new ValidationResultException(typeof(LineCollection), "CopyLineValidationFailed", validation);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Unwraps each SDK line to its typed object-model line in input order; the sequence is
		/// enumerated once, and a null element throws NullReferenceException.
		/// </summary>
		private IList<Cyteza.Ets.ObjectModel.Project.Line> ConvertSdkToDeagleList(IEnumerable<Line> sdkObjectList)
		{
			var lineListToCopy = new List<Cyteza.Ets.ObjectModel.Project.Line>();
			foreach (var sdkObject in sdkObjectList)
			{
				lineListToCopy.Add(sdkObject.TypedDeagleObject);
			}
			return lineListToCopy;
		}

		/// <summary>
		/// Maps object-model objects back to the wrappers the base collection already holds, using
		/// the base indexer keyed by the object-model object; an entry that is not a Line becomes
		/// null through the as-cast, and empty input gives an empty list.
		/// </summary>
		private IList<Line> ConvertDeagleToSdkObjectList(IEnumerable<Cyteza.Ets.ObjectModel.DomObject> deagleObjectList)
		{
			var operationList = new List<Line>();

			foreach (var deagleObject in deagleObjectList)
			{
				operationList.Add(base[deagleObject] as Line);
			}
			return operationList;
		}

		#endregion
	}
}
