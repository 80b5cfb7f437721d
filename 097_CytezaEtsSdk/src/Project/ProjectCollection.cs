/*
 * Exposes the projects under a Root as typed wrappers, reachable by position or by name. The base
 * collection asks IsValidDeagleObject which model projects belong, then builds wrappers through
 * CreateInstance. Name lookup scans the typed enumeration. Parent, CreateInstance and
 * IsValidDeagleObject all treat the owning object as a Root, so the collection must be created
 * with one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Project;


namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    /// Represents a collection of projects.
    /// </summary>
    public sealed class ProjectCollection : DomCollection, IEnumerable<Project>
    {
        internal ProjectCollection(ReadOnlyDomCollection deagleCollection, DomObject parentObject)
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
            // Uses an as cast, so a model object that is not a project reaches the Project
            // constructor as null. The wrapper's parent is the Root itself, not this collection,
            // unlike the history and trace wrappers.
            return new Project(deagleObject as ObjectModel.Project.Project, (Root)ParentInternal);
        }

        /// <summary>
        /// Overridden. Validates whether the specified deagleObject is a context project of the underlaying root.
        /// </summary>
        /// <param name="deagleObject">The project object to check.</param>
        /// <returns><c>true</c> in the case this object is a valid context project, <c>false</c> otherwise.</returns>
        internal override bool IsValidDeagleObject(ObjectModel.DomObject deagleObject)
        {
            // The Root alone decides membership. A model object that is not a project is passed on
            // as null.
            return Parent.IsValidContextProject(deagleObject as ObjectModel.Project.Project);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public new IEnumerator<Project> GetEnumerator()
        {
            // OfType returns only Project wrappers and skips nulls.
            return this.InnerList.Values.OfType<Project>().GetEnumerator();
        }

        /// <summary>
        /// Gets the parent root object of this collection.
        /// </summary>
        /// <value>The parent root object.</value>
        public Root Parent
        {
            get { return (Root)ParentInternal; }
        }

        /// <summary>
        /// Gets the <see cref="Cyteza.Ets.Sdk.Project"/> object at the specified index.
        /// </summary>
        /// <value>
        /// The project object.
        /// </value>
        public Project this[int index]
        {
            get { return (Project)base[index]; }
        }

        /// <summary>
        /// Gets the <see cref="Cyteza.Ets.Sdk.Project"/> with specified name.
        /// </summary>
        /// <value>
        /// The project object.
        /// </value>
        public Project this[string name]
        {
            get
            {
                // A linear scan using ordinal, case-sensitive string equality. The first match
                // wins when two projects share a name, and a null name matches only a project
                // whose Name is null.
                Project project = this.Where(p => p.Name == name).FirstOrDefault();

                if (project == null)
                {
                    // A name with no match throws instead of returning null, so callers always get
                    // a non-null project back.
                    throw new ArgumentOutOfRangeException("name");
                }

                return project;
            }
        }
    }
}
