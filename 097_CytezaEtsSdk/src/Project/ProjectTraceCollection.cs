/*
 * Lists a project's trace entries as typed wrappers and lets callers append new ones with a
 * description and details. Appending first passes the Root's write-access check. This collection
 * offers no delete.
 */
using System.Collections.Generic;
using System.Linq;

using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Project;


namespace Cyteza.Ets.Sdk.Project
{
    public sealed class ProjectTraceCollection : DomCollection, IEnumerable<ProjectTrace>
    {
        internal ProjectTraceCollection(ReadOnlyDomCollection deagleCollection, DomObject parentObject)
            : base(deagleCollection, parentObject)
        {
        }

        public Project Parent
        {
            get
            {
                return (Project)this.ParentInternal;
            }
        }

        public ProjectTrace this[int index]
        {
            get
            {
                return (ProjectTrace)base[index];
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public new IEnumerator<ProjectTrace> GetEnumerator()
        {
            return this.InnerList.Values.OfType<ProjectTrace>().GetEnumerator();
        }

        internal override DomObject CreateInstance(ObjectModel.DomObject deagleObject)
        {
            // A direct cast, so any other model type throws InvalidCastException.
            return new ProjectTrace((ObjectModel.Project.ProjectTrace)deagleObject, this);
        }

        public ProjectTrace Add(string description, string details)
        {
            // If this check throws, nothing is written to the model collection.
            this.Root.ValidateWriteAccess(this);

            // The underlying collection is cast directly here, so a collection of another type
            // throws InvalidCastException. The new wrapper is built around the entry this call
            // creates.
            ObjectModel.Project.ProjectTrace trace =
                ((ObjectModel.Project.ProjectTraceCollection)DeagleCollection).Add(description, details);

            return new ProjectTrace(trace, this);
        }
    }
}
