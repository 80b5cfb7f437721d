/*
 * Wraps one to-do record of the underlying project model. Every read passes straight through to
 * that record. Each setter follows the same order: check write access on Root, open a
 * PropertyChangeUndoSupport block with the property name, the old value and the new value, write
 * the value through, then commit the block.
 */
using Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.ObjectModel;

namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    /// Represents a To do item connected with an error, warning, or a note residing inside the datamodel. <para/>
    /// Instance of this class can be retrieved from <see cref="Installation"/>.ToDoItems
    /// </summary>
    public sealed class ToDoItem : ProjectRelatedObject
    {
        #region Construction
        internal ToDoItem(Cyteza.Ets.ObjectModel.DomObject deagleObject, DomObject parent, DomCollection parentCollection)
            : base(deagleObject, parent, parentCollection)
        {
        }

        #endregion // Construction

        #region Public properties

        /// <summary>
        /// Gets or sets status of a to do item.
        /// </summary>
        public ToDoItemStatus CurrentStatus
        {
            get
            {
                return this.TypedDeagleObject.CurrentStatus;
            }

            set
            {
                // The write-access check runs before the undo block is opened. A denied write
                // therefore throws before anything is recorded.
                this.Root.ValidateWriteAccess(this);

                // The old value is read through the getter before the assignment, so the undo
                // record holds the value as it was before the change.
                using (PropertyChangeUndoSupport undoBlock = new PropertyChangeUndoSupport("CurrentStatus", this, this.CurrentStatus, value))
                {
                    this.TypedDeagleObject.CurrentStatus = value;
                    // Commit is reached only if the assignment did not throw. The using block
                    // disposes the undo block either way.
                    undoBlock.Commit();
                }
            }
        }

        /// <summary>
        /// Gets or sets a free text description of the ToDo item
        /// </summary>
        public string Description
        {
            get
            {
                return this.TypedDeagleObject.Description;
            }

            set
            {
                this.Root.ValidateWriteAccess(this);

                using (PropertyChangeUndoSupport undoBlock = new PropertyChangeUndoSupport("Description", this, this.Description, value))
                {
                    this.TypedDeagleObject.Description = value;
                    undoBlock.Commit();
                }
            }
        }

        /// <summary>
        /// Gets or sets a free text pointing to the exact object in the data model where the ToDo item is located
        /// </summary>
        public string ObjectPath
        {
            get
            {
                return this.TypedDeagleObject.ObjectPath;
            }

            set
            {
                this.Root.ValidateWriteAccess(this);

                using (PropertyChangeUndoSupport undoBlock = new PropertyChangeUndoSupport("ObjectPath", this, this.ObjectPath, value))
                {
                    this.TypedDeagleObject.ObjectPath = value;
                    undoBlock.Commit();
                }
            }
        }

        /// <summary>
        /// Gets the parent of the Todo item
        /// </summary>
        public new Project Parent
        {
            get
            {
                // The cast assumes the to-do item's parent is a Project and throws
                // InvalidCastException otherwise.
                return (Project)this.ParentInternal;
            }
        }

        /// <summary>
        /// Gets the parent collection of this todo item object
        /// </summary>
        public new ToDoItemCollection ParentCollection
        {
            get
            {
                return (ToDoItemCollection)this.ParentCollectionInternal;
            }
        }

        #endregion // Public properties

        #region Internal

        internal Cyteza.Ets.ObjectModel.Project.ToDoItem TypedDeagleObject
        {
            get
            {
                // The cast throws InvalidCastException if the wrapped object is not a to-do
                // record.
                return (Cyteza.Ets.ObjectModel.Project.ToDoItem)this.DeagleObject;
            }
        }

        #endregion // Internal
    }
}
