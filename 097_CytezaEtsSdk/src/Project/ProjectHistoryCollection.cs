/*
 * Lists a project's history entries as typed wrappers and lets callers add entries by text or
 * delete existing ones. Both changes first call the Root's write-access check with this collection
 * and only then act on the underlying model collection. Parent casts the owning object to Project.
 */
using System.Collections.Generic;
using System.Linq;

using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Project;


namespace Cyteza.Ets.Sdk.Project
{
    public sealed class ProjectHistoryCollection : DomCollection, IEnumerable<ProjectHistory>
    {
        internal ProjectHistoryCollection(ReadOnlyDomCollection deagleCollection, DomObject parentObject)
            : base(deagleCollection, parentObject)
        {
        }

        /// <summary>
        /// Overridden.
        /// </summary>
        /// <param name="deagleObject">Not <c>null</c>.</param>
        /// <returns>A non-<c>null</c> value.</returns>
        /// <remarks>Implementation requirement: this method must return a DOM object whose <see cref="DomObject.DeagleObject"/> equals <paramref name="deagleObject"/>.</remarks>
        internal override DomObject CreateInstance(ObjectModel.DomObject deagleObject)
        {
            // A direct cast, so a model object of another type throws InvalidCastException.
            return new ProjectHistory((ObjectModel.Project.ProjectHistory)deagleObject, this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public new IEnumerator<ProjectHistory> GetEnumerator()
        {
            return this.InnerList.Values.OfType<ProjectHistory>().GetEnumerator();
        }

        public ProjectHistory this[int index]
        {
            get
            {
                return (ProjectHistory)base[index];
            }
        }

        public Project Parent
        {
            get
            {
                return (Project)this.ParentInternal;
            }
        }

        /// <summary>
        /// If the write-access check throws, the model collection is never touched and nothing is
        /// added.
        /// </summary>
        public ProjectHistory Add(string text)
        {
            this.Root.ValidateWriteAccess(this);

            ObjectModel.Project.ProjectHistory dh =
                (this.DeagleCollection as ObjectModel.Project.ProjectHistoryCollection).Add(text);

            // Returns a new wrapper, owned by this collection, around the model entry that the
            // underlying Add created.
            return new ProjectHistory(dh, this);
        }

        /// <summary>
        /// The entry to remove is identified by the wrapper's model object. A null history throws
        /// NullReferenceException only after the access check has passed, when DeagleObject is
        /// read.
        /// </summary>
        public void Delete(ProjectHistory history)
        {
            this.Root.ValidateWriteAccess(this);

            (DeagleCollection as ObjectModel.Project.ProjectHistoryCollection).Delete(
                history.DeagleObject as ObjectModel.Project.ProjectHistory);
        }
    }
}
