using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.Common.Types.Exceptions;
using Cyteza.Ets.Common.Types.Interfaces;
using Cyteza.Ets.ObjectModel.Project;
using Cyteza.Ets.ObjectModel.UndoRedo;

namespace Cyteza.Ets.Sdk.UndoRedo
{
    /// <summary>
    /// Interface to the CYTEZA.ETS undo mechanism. Allows to create markers
    /// that are put on the undo stack in order to undo a complete logical
    /// operation, even if this external operation is realized by multiple
    /// internal ones. Also allows to conditional undo of specific markers
    /// including markers done of other plug-ins etc.
    /// Undo markers are kept per project in memory and will be lost if the
    /// project is closed.
    /// </summary>
    public sealed class UndoManager : System.IDisposable
    {
        private bool _enabled;
        private readonly ObjectModel.Project.Project _project;
        private readonly ObjectModel.UndoRedo.Marker _entryPointMarker;

        internal UndoManager(Sdk.Project.Project project)
        {
            _enabled = false;

            _project = (ObjectModel.Project.Project)project.DeagleObject;
            _entryPointMarker = (ObjectModel.UndoRedo.Marker)_project.CurrentUndoMarker;
        }

        internal ObjectModel.Project.Project Project
        {
            get { return _project; }
        }

        /// <summary>
        /// Gets or sets the availability of the undo mechanism.
        /// If the undo feature is enabled the user can undo changes
        /// done no matter of the source (UI, automatic internal changes or
        /// plug-in changes)
        /// </summary>
        /// <value>Bool value, true if the undo function is enabled, false otherwise.</value>
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>
        /// Opens a new undo marker. Only one open marker is allowed at a time. Consecutive calls
        /// need to be balanced by an according <see cref="Marker.Commit()" />
        /// or <see cref="Marker.Discard()" />.
        /// </summary>
        /// <param name="description">The description text identifying the complete operation
        /// in the undo (and also redo) list presented to the user.</param>
        /// <returns>A <see cref="Marker"/> object, which is required to manage the marker, e.g. close it
        /// via <see cref="Marker.Commit()"/> or <see cref="Marker.Discard()"/>.
        /// </returns>
        public Marker OpenMarker(string description)
        {
            if (_project.CurrentUndoMarker != _entryPointMarker)
                throw new UndoRedoMarkerException(UndoRedoMarkerException.Reason.NotValid, typeof(Marker), "OpenDescendantMarkerForClosedMarker", _entryPointMarker != null ? _entryPointMarker.Description : new System.Resources.ResourceManager(typeof(Marker)).GetString("TopLevelMarkerName"));

            return new Marker(this, description);
        }

        /// <summary>
        /// Gets the list of all undo markers currently available, typically to show the user the list of possible
        /// undo operations. The first element in the list will denote the next, the second the one next command etc.
        /// Iterating over the list with for-next loop or element access in arbitrary direction or of arbitrary
        /// number of elements will not change the list, none of the objects will be undone.
        /// </summary>
        /// <remarks>The list reference will be valid until the object model is disposed (i.e. the connection
        /// to the current open project is lost. No update of the automatic update of the list, the caller has
        /// to retrieve the list at any point in time a current list is required.</remarks>
        /// <value>A read-only list of <see cref="UndoableCommand" /> objects with the last commands at the
        /// beginning of the list.</value>
        public IEnumerable<IUndoMarker> UndoMarkers
        {
            get { return _entryPointMarker == null ? _project.UndoMarkers : _entryPointMarker.UndoMarkers; }
        }

        /// <summary>
        /// Gets the list of all redo markers currently available, typically to show the user the list of possible
        /// redo operations. The first element in the list will denote the next, the second the one next command etc.
        /// Iterating over the list with for-next loop or element access in arbitrary direction or of arbitrary
        /// number of elements will not change the list, none of the objects will be undone.
        /// </summary>
        /// <remarks>The list reference will be valid until the object model is disposed (i.e. the connection
        /// to the current open project is lost. No update of the automatic update of the list, the caller has
        /// to retrieve the list at any point in time a current list is required.</remarks>
        /// <value>A read-only list of <see cref="UndoableCommand" /> objects with the last commands at the
        /// beginning of the list.</value>
        public IEnumerable<IRedoMarker> RedoMarkers
        {
            get { return _entryPointMarker == null ? _project.RedoMarkers : _entryPointMarker.RedoMarkers; }
        }

        /// <summary>
        /// It rolls back all markers pending in the stack. This is automatically called at the end of the using block.
        /// </summary>
        public void Dispose()
        {
            while (ReferenceEquals(_project.CurrentUndoMarker, _entryPointMarker) == false)
            {
                // discard markers until the entry point is reached
                _project.RollbackOpenUndoMarker();
            }
        }

        /// <summary>
        /// Redoes up to the given marker. Marker must be present in the redo stack (see <see cref="RedoMarkers" />.
        /// </summary>
        /// <param name="marker">Marker containing the commands to be redone.</param>
        public void RedoTo(IRedoMarker marker)
        {
            marker = marker is Marker ? (marker as Marker).DeagleMarker : marker;

            var redoMarkers = _entryPointMarker == null ? _project.RedoMarkers : _entryPointMarker.RedoMarkers;
            if(!redoMarkers.Contains(marker))
                throw new UndoRedoMarkerException(UndoRedoMarkerException.Reason.NotValidMarker, typeof(Marker), "NoValidRedoMarker", marker.Description);
            
            if (!ReferenceEquals(_project.CurrentUndoMarker, _entryPointMarker))
                throw new UndoRedoMarkerException(UndoRedoMarkerException.Reason.Nested, typeof(Marker), "PendingDescendantMarkerNoRedo", _project.CurrentUndoMarker.Description);

            _project.RedoTo(marker);
        }

        /// <summary>
        /// Redoes the last undone command in the redo stack.
        /// </summary>
        public void Redo()
        {
            // You mustn't redo while having an open marker
            if (!ReferenceEquals(_project.CurrentUndoMarker, _entryPointMarker))
                throw new UndoRedoMarkerException(UndoRedoMarkerException.Reason.Nested, typeof(Marker), "PendingDescendantMarkerNoRedo", _project.CurrentUndoMarker.Description);

            if (_entryPointMarker != null)
                _entryPointMarker.Redo();
            else
                _project.Redo();
        }

        /// <summary>
        /// Undoes the last command in the undo stack.
        /// </summary>
        public void Undo()
        {
            // You mustn't undo while having an open marker
            if (!ReferenceEquals(_project.CurrentUndoMarker, _entryPointMarker))
                throw new UndoRedoMarkerException(UndoRedoMarkerException.Reason.Nested, typeof(Marker), "PendingDescendantMarkerNoUndo", _project.CurrentUndoMarker.Description);

            if (_entryPointMarker != null)
                _entryPointMarker.Undo();
            else
                _project.Undo();
        }

        /// <summary>
        /// Undoes up to the given marker. Marker must be present in the undo stack (see <see cref="UndoMarkers" />.
        /// </summary>
        /// <param name="marker">Marker containing the commands to be undone.</param>
        public void UndoTo(IUndoMarker marker)
        {
            marker = marker is Marker ? (marker as Marker).DeagleMarker : marker;

            var undoMarkers = _entryPointMarker == null ? _project.UndoMarkers : _entryPointMarker.UndoMarkers;
            if (!undoMarkers.Contains(marker))
                throw new UndoRedoMarkerException(UndoRedoMarkerException.Reason.NotValidMarker, typeof(Marker), "NoValidUndoMarker", marker.Description);

            if (!ReferenceEquals(_project.CurrentUndoMarker, _entryPointMarker))
                throw new UndoRedoMarkerException(UndoRedoMarkerException.Reason.Nested, typeof(Marker), "PendingDescendantMarkerNoUndo", _project.CurrentUndoMarker.Description);

            _project.UndoTo(marker);
        }
    }
}
