/*
 * Gives an add-in access to its own named data blocks in a project. Reads and adds first require
 * the root to carry an add-in data id. IsValidDeagleObject accepts only object-model entries whose
 * AddinId equals that id, so entries of other add-ins are rejected by that check. Add and Delete
 * check write access and record each change for undo against the parent project.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Project;

namespace Cyteza.Ets.Sdk.Project
{
    public sealed class AddinDataCollection : DomCollection, IEnumerable<AddinData>
    {
        #region Constructors

        internal AddinDataCollection(Cyteza.Ets.ObjectModel.ReadOnlyDomCollection deagleCollection, DomObject parentObject)
			: base(deagleCollection, parentObject)
        {
        }
        #endregion

        #region Public properties

        #region Indexers

        public AddinData this[int index]
        {
            get
            {
                // Requires an add-in data id before any positional read.
                ValidateAddinDataAccess();

                return (AddinData) base[index];
            }
        }

        public AddinData this[string name]
        {
            get
            {
                ValidateAddinDataAccess();

                // Exact, case-sensitive name match. With duplicate names, the first enumerated
                // block is returned. The error message below includes the root's current add-in
                // id.
                var addinDataFound = this.Where(data => data.Name == name).FirstOrDefault();

                if (addinDataFound != null)
                {
                    return addinDataFound;
                }

                throw new ArgumentOutOfRangeException("name",
                    string.Format("No add in data available with the given name '{0}' for Addin with ID '{1}'",
                        name, this.Root.AddinDataId));
            }
        }
        
        #endregion
        
        public Cyteza.Ets.Sdk.Project.Project Parent
        {
            get { return (Cyteza.Ets.Sdk.Project.Project)this.ParentInternal; }
        }

        public AddinData Add(string name, byte[] data)
        {
            // Write access is checked before the add-in id, so a write refusal comes first even
            // when the root has no add-in id.
            Root.ValidateWriteAccess(this);
            ValidateAddinDataAccess();

            // The undo record gets the add-in id, the name and the data, with the project as
            // owner.
            using (var undo = new CollectionChangeUndoSupport("AddinData", Parent,
                                 new object[] { Root.AddinDataId, name, data},
                                 CollectionChangeUndoSupport.CollectionOperation.Add))
            {
                var deagleObject = ((Cyteza.Ets.ObjectModel.Project.AddinDataCollection)DeagleCollection).Add(Root.AddinDataId, name, data);
                // Built with the same parent and owner that CreateInstance uses, so it matches the
                // wrappers made for existing entries.
                var addinData = new AddinData(deagleObject, ParentInternal, this);
                // Commit follows the object-model add and the wrapper's construction, so a failure
                // in either one leaves the record uncommitted.
                undo.Commit();
                return addinData;
            }
        }

        public void Delete(AddinData addinData)
        {
            Root.ValidateWriteAccess(this);

            // The wrapper itself is recorded for undo, and removal goes through its typed
            // object-model instance.
            using (var undo = new CollectionChangeUndoSupport("AddinData", Parent, addinData,
                CollectionChangeUndoSupport.CollectionOperation.Remove))
            {
                ((Cyteza.Ets.ObjectModel.Project.AddinDataCollection)DeagleCollection).Delete(addinData.TypedDeagleObject);
                undo.Commit();
            }
        }

        #endregion

        #region Internal methods

        internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            // Passes ParentInternal, the project, as the wrapper's parent, because AddinData's
            // constructor takes the parent separately from the collection.
            return new AddinData(deagleObject as Cyteza.Ets.ObjectModel.Project.AddinData, ParentInternal, this);
        }

        #endregion

        #region IEnumerable<AddinData> Members

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<AddinData> GetEnumerator()
        {
            return InnerList.Values.OfType<AddinData>().GetEnumerator();
        }

        #endregion

        #region Private methods
        
        private void ValidateAddinDataAccess()
        {
            // A null add-in id makes every guarded member throw UnauthorizedAccessException.
            if (Root.AddinDataId == null)
            {
                throw new UnauthorizedAccessException();
            }
        }

        internal override bool IsValidDeagleObject(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            // Rejects anything that is not add-in data, then compares AddinId with the root's id
            // using string equality. A null root id therefore matches only entries whose AddinId
            // is also null.
            return deagleObject is Cyteza.Ets.ObjectModel.Project.AddinData && ((Cyteza.Ets.ObjectModel.Project.AddinData)(deagleObject)).AddinId == Root.AddinDataId;
        }

        #endregion
    }
}
