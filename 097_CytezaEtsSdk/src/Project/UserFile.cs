/*
 * Wraps a project's object-model user file and passes reads of the comment, data length and
 * filename straight through to it. The comment is the only writable value. Its setter checks write
 * access, records the old and new values for undo, assigns the new value, and commits the undo
 * record only when the assignment finished.
 */
using Cyteza.Ets.ObjectModel;

namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    /// Represents a user file attached to a project.
    /// </summary>
    public sealed class UserFile : ProjectRelatedObject
    {
        internal UserFile(Cyteza.Ets.ObjectModel.DomObject deagleObject, DomObject parent, DomCollection parentCollection) :
            base(deagleObject, parent, parentCollection)
        {
        }

        /// <summary>
        /// Gets or sets the file comment.
        /// </summary>
        /// <value>The comment.</value>
        public string Comment
        {
            get { return this.TypedDeagleObject.Comment; }
            set
            {
                this.Root.ValidateWriteAccess(this);

                // this.Comment is read before the assignment, so the undo record holds the
                // previous value. If the assignment throws, Commit is skipped and the using block
                // disposes the record uncommitted.
                using (PropertyChangeUndoSupport undoSupport = new PropertyChangeUndoSupport("Comment", this, this.Comment, value))
                {
                    this.TypedDeagleObject.Comment = value;

                    undoSupport.Commit();
                }
            }
        }

        /// <summary>
        /// Gets the user file data length.
        /// </summary>
        /// <value>The length of the data in bytes.</value>
        public ulong DataLength
        {
            get
            {
                return this.TypedDeagleObject.DataLength;
            }
        }

        /// <summary>
        /// Gets the filename (including the relative path) that has been attached to the current UserFile
        /// </summary>
        /// <value>The filename string.</value>
        public string Filename 
        {
            get
            {
                return this.TypedDeagleObject.Filename;
            }
        }

        /// <summary>
        /// Gets the <see cref="Project"/> this instance of <see cref="UserFile"/> is located in.
        /// </summary>
        /// <value>
        /// The <see cref="Project"/> this instance of <see cref="UserFile"/> is located in.
        /// </value>
        public new Project Parent
        {
            get
            {
                // The cast throws InvalidCastException if the parent passed at construction is not
                // a Project.
                return (Project)this.ParentInternal;
            }
        }

        /// <summary>
        /// Hides the base member with a typed view of the same wrapped object. The cast throws if
        /// that object is some other object-model type.
        /// </summary>
        internal new Cyteza.Ets.ObjectModel.Project.UserFile TypedDeagleObject
        {
            get
            {
                return (Cyteza.Ets.ObjectModel.Project.UserFile) this.DeagleObject;
            }
        }
    }
}
