using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.ObjectModel;
using DeagleProject = Cyteza.Ets.ObjectModel.Project;

namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    /// Represents a collection of one or more <see cref="Sdk.Project.ToDoItem"/> objects
    /// </summary>
    public sealed class ToDoItemCollection : DomCollection, IEnumerable<ToDoItem>
    {
        #region Construction

        internal ToDoItemCollection(Cyteza.Ets.ObjectModel.ReadOnlyDomCollection deagleCollection, DomObject parentObject) : base(deagleCollection, parentObject)
        {
        }

        #endregion // Construction

        #region Overrides

        internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            // Anything other than an underlying to-do record throws InvalidCastException at this
            // cast.
            return new ToDoItem((DeagleProject.ToDoItem)deagleObject, this.ParentInternal, this);
        }

        #endregion

        #region IEnumerable<ToDoItem> Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Gets the default enumerator
        /// </summary>
        /// <returns>Enumerator </returns>
        public new IEnumerator<ToDoItem> GetEnumerator()
        {
            return this.InnerList.Values.OfType<ToDoItem>().GetEnumerator();
        }

        /// <summary>
        /// Gets the parent of this collection object.
        /// </summary>
        public new Sdk.Project.Project Parent
        {
            get
            {
                return (Project) this.ParentInternal;
            }
        }

        /// <summary>
        /// Returns a To do item with a given zero based index
        /// </summary>
        public new ToDoItem this[int index]
        {
            get
            {
                return (ToDoItem)base[index];
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Adds a new ToDo item to the project
        /// </summary>
        /// <param name="description">Free text describing the new ToDo item</param>
        /// <param name="objectPath">Free text object path pointing to the exact object within the project where the ToDo item is residing</param>
        /// <param name="status">The status of this  ToDo item</param>
        public ToDoItem Add(string description, string objectPath, ToDoItemStatus status)
        {
            // The write access check comes first, so a denied write throws before any record is
            // created.
            this.Root.ValidateWriteAccess(this);

            // The underlying collection must be a to-do collection. Otherwise the as-cast yields
            // null and the call throws NullReferenceException.
            DeagleProject.ToDoItem item = (this.DeagleCollection as DeagleProject.ToDoItemCollection).Add(description, objectPath, status);
            // The wrapper is built here directly rather than through CreateInstance, with
            // this.Parent as its parent.
            return new ToDoItem(item, this.Parent, this);
        }

        /// <summary>
        /// Deletes a ToDo item within the collection.
        /// </summary>
        /// <param name="toDoItem">ToDo item to delete</param>
        public void Delete(ToDoItem toDoItem)
        {
            this.Root.ValidateWriteAccess(this);

            (this.DeagleCollection as DeagleProject.ToDoItemCollection).Delete(toDoItem.DeagleObject as DeagleProject.ToDoItem);
        }

        #endregion
    }
}
