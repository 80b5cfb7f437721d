/*
 * Wraps a project's object-model installation collection so SDK callers can enumerate
 * installations, look them up by position, installation id or name, and reach the owning Project.
 * The id and name lookups both scan the typed enumerator in order, return the first match and
 * throw ArgumentOutOfRangeException when nothing matches. The constructor accepts only a Project
 * as parent, and the Parent property's cast relies on that.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.Common;
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Project;

namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    /// Represents a collection of <see cref="Installation"/>s.
    /// </summary>
    public sealed class InstallationCollection : DomCollection, IEnumerable<Installation>
    {
        /// <summary>
        /// Internal constructor.
        /// </summary>
        /// <param name="deagleCollection">Underlying DEAGLE collection</param>
        /// <param name="parentObject">Parent object.</param>
        internal InstallationCollection(Cyteza.Ets.ObjectModel.Project.InstallationCollection deagleCollection, Project parentObject)
            : base(deagleCollection, parentObject)
        {
        }

        /// <summary>
        /// Creates an instance of a specific <see cref="DomObject"/> based on the passed deagleObject
        /// </summary>
        /// <param name="deagleObject">The <see cref="Cyteza.Ets.ObjectModel.DomObject"/> for which an instance of a specific <see cref="DomObject"/> is created.</param>
        /// <returns>The appropriate <see cref="DomObject"/></returns>
        internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            // The as cast passes null to the Installation constructor when the underlying object
            // is not an object-model Installation.
            return new Installation(deagleObject as Cyteza.Ets.ObjectModel.Project.Installation, this);
        }

        /// <summary>
        /// Gets the SDK object located at a specific index
        /// </summary>
        /// <param name="index">Index used for retrieval. Any valid integer is allowed.</param>
        /// <returns>The object.</returns>
        public new Installation this[int index]
        {
            // A direct cast, so an entry of another type throws instead of returning null.
            get { return (Installation)base[index]; }
        }

        /// <summary>
        /// Gets the object with a specific installation id
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if a SDK object with the specific installation id cannot be found.</exception>
        /// <param name="installationId">installationId used for retrieval</param>
        /// <returns>The object.</returns>
        public Installation this[ushort installationId]
        {
            get
            {
                // The id is a ushort and is compared for equality. If several installations share
                // an id, the first one in enumeration order is returned.
                var requestedInstallation = this.Where(inst => inst.InstallationId == installationId).FirstOrDefault();
                if (requestedInstallation == null)
                {
                    // The text includes the requested id and the parent project's name. For
                    // example, id 3 gives "Cannot find installation with InstallationId=3 of
                    // project '…'".
                    throw new ArgumentOutOfRangeException("installationId", String.Format("Cannot find installation with InstallationId={0} of project '{1}'", installationId, Parent.Name));
                }

                return requestedInstallation;
            }
        }

        /// <summary>
        /// Gets the object with a specific name
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if a SDK object with the specific name cannot be found.</exception>
        /// <param name="name">installation name used for retrieval</param>
        /// <returns>The object.</returns>
        public new Installation this[string name]
        {
            get
            {
                // The name comparison is ordinal and case-sensitive, and with duplicate names the
                // first match wins.
                var requestedInstallation = this.Where(inst => inst.Name == name).FirstOrDefault();
                if (requestedInstallation == null)
                {
                    throw new ArgumentOutOfRangeException("name");
                }

                return requestedInstallation;
            }
        }


        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator for the collection.
        /// </summary>
        /// <returns>The enumerator</returns>
        public IEnumerator<Installation> GetEnumerator()
        {
            // Only Installation values of InnerList are yielded, in the order of InnerList.Values.
            // The id and name lookups both scan in this order.
            return this.InnerList.Values.OfType<Installation>().GetEnumerator();
        }

        /// <summary>
        /// Gets the parent of the collection.
        /// </summary>
        public Project Parent
        {
            get
            {
                // The cast depends on the constructor having received a Project as parent.
                return (Project)this.ParentInternal;
            }
        }
    }
}
