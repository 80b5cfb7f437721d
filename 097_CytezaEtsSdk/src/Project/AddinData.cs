/*
 * Wraps one named block of add-in binary data in a project. Both setters check write access on the
 * root first. They then wrap the object-model assignment in a property-change undo record, which
 * is committed only after the assignment returns.
 */
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Project;

namespace Cyteza.Ets.Sdk.Project 
{
    public sealed class AddinData : ProjectRelatedObject
    {
        #region Constructors

        internal AddinData(Cyteza.Ets.ObjectModel.DomObject deagleObject, DomObject parent, DomCollection parentCollection) : base(deagleObject, parent, parentCollection)
            {
            }
        #endregion

        #region Public properties

        public string AddinId
        {
            get { return TypedDeagleObject.AddinId; }
        }

        public string Name
        {
            get
            {
                return TypedDeagleObject.Name;
            }

            set
            {
                // Access is checked before the undo record is opened and before the object model
                // is touched.
                Root.ValidateWriteAccess(this);

                // The old value is captured through the getter before the assignment. If the
                // assignment throws, Commit is never reached before the using block disposes the
                // record.
                using (var undo = new PropertyChangeUndoSupport("Name", this, Name, value))
                {
                    TypedDeagleObject.Name = value;
                    undo.Commit();
                }
            }
        }

        public byte[] Data
        {
            get
            {
                return TypedDeagleObject.Data;
            }

            set
            {
                Root.ValidateWriteAccess(this);

                // Same order as Name: check access, open the undo record with the old and new
                // arrays, assign, then commit.
                using (var undo = new PropertyChangeUndoSupport("Data", this, Data, value))
                {
                    TypedDeagleObject.Data = value;
                    undo.Commit();
                }
            }
        }

        #endregion

        #region Internal properties

        internal Cyteza.Ets.ObjectModel.Project.AddinData TypedDeagleObject
        {
            get { return (Cyteza.Ets.ObjectModel.Project.AddinData)DeagleObject; }
        }

        #endregion
    }
}
