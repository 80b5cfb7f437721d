using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Cyteza.Ets.Common.Types.Exceptions;
using Cyteza.Ets.Common.Types.Interfaces;
using Cyteza.Ets.ObjectModel.UndoRedo;

namespace Cyteza.Ets.Sdk.UndoRedo
{
    /// <summary>
    /// The IDisposable aspect of the markers allows a using block to
    /// automatically handle the commit or rollback scenarios.
    /// <example>
    /// In the following case the marker would be rolled back when used
    /// within the using block after an exception has been thrown. For
    /// normal usage the marker will be committed.
    /// <code>
    ///   using(var marker = undoManager.OpenMarker("Marker Bracket"))
    ///   using(var marker2 = undoManager.OpenMarker("Set one thing")) {
    ///     aDevice.PeiBlock = 4;
    ///     aDevice.VisuEnabled = true;
    ///     marker2.Commit();
    ///   }
    ///   throw new Exception();
    /// </code>
    /// </example>
    /// </summary>
    public sealed class Marker : System.IDisposable, IUndoMarker, IRedoMarker
    {
        readonly UndoManager _undoManager;
        ObjectModel.UndoRedo.Marker _deagleMarker;

        internal Marker(UndoManager undoManager, string description)
        {
            _undoManager = undoManager;
            _undoManager.Project.OpenUndoMarker(description);
            _deagleMarker = (ObjectModel.UndoRedo.Marker)_undoManager.Project.CurrentUndoMarker;
        }

        internal ObjectModel.UndoRedo.Marker DeagleMarker
        {
            get { return _deagleMarker; }
        }

        /// <summary>
        /// Indicates if this marker wasn't yet closed by commit or discard call.
        /// </summary>
        /// <returns>The state of the marker: <c>true</c> if the marker is still pending.
        /// </returns>
        internal bool IsPending
        {
            get { return !_deagleMarker.Approved && !_deagleMarker.IsDisposed; }
        }

        /// <summary>
        /// Description of the <c>UndoableCommand</c> object
        /// </summary>
        public string Description
        {
            get { return _deagleMarker.Description; }
        }

        /// <summary>
        /// Opens a descendant marker to this marker. The descendant marker can be closed 
        /// with <see cref="Marker.Commit"/> or the changes its refers to discarded with
        /// <see cref="Marker.Discard"/>.
        /// </summary>
        /// <param name="description">Description of the next stept the open descendant marker</param>
        /// <returns>The newly created marker object.</returns>
        /// <exception cref="UndoRedoMarkerException">Thrown if this marker is already closed
        /// by commit or discard call.</exception>
        public Marker Open(string description)
        {
            if (!IsPending)
                throw new UndoRedoMarkerException(UndoRedoMarkerException.Reason.NotValid, GetType(), "OpenDescendantMarkerForClosedMarker", Description);
            return new Marker(_undoManager, description);
        }

        /// <summary>
        /// Closes this marker and set it to committed. This means he changes the marker
        /// refer to are kept.
        /// </summary>
        /// <exception cref="UndoRedoMarkerException">Thrown if this marker is already closed
        /// by commit or discard call.</exception>
        /// <exception cref="UndoRedoMarkerException">Thrown if one or more descendant markers 
        /// in the marker stack are still pending. (Open)</exception>
        public void Commit()
        {
            if (!IsPending)
                throw new UndoRedoMarkerException(UndoRedoMarkerException.Reason.NotValid, GetType(), "CommitClosedMarker", Description);

            if (!ReferenceEquals(_deagleMarker, _undoManager.Project.CurrentUndoMarker))
                throw new UndoRedoMarkerException(UndoRedoMarkerException.Reason.Nested, GetType(), "PendingDescendantMarkerNoCommit", CurrentMarkerDescription, Description);

            _undoManager.Project.CommitOpenUndoMarker();
        }

        private string CurrentMarkerDescription
        {
            get 
            { 
                if(_undoManager.Project.CurrentUndoMarker != null) {
                    return _undoManager.Project.CurrentUndoMarker.Description;
                }
                return new ResourceManager(GetType()).GetString("TopLevelMarkerName");
            }
        }

        /// <summary>
        /// Undoes all changes done to this and all descendant markers not yet undone.
        /// </summary>
        /// <exception cref="UndoRedoMarkerException">Thrown if this marker is already closed
        /// by commit or discard call.</exception>
        /// <exception cref="UndoRedoMarkerException">Thrown if one or more descendant markers 
        /// in the marker stack are still pending. (Open)</exception>
        public void Undo()
        {
			var undoMarkers = UndoMarkers;
            if (undoMarkers.Count() > 0)
            {
                if (!IsPending)
                    throw new UndoRedoMarkerException(UndoRedoMarkerException.Reason.NotValid, GetType(), "UndoClosedMarker", undoMarkers.ElementAt(0).Description, Description);

                if (!ReferenceEquals(_deagleMarker, _undoManager.Project.CurrentUndoMarker))
                    throw new UndoRedoMarkerException(UndoRedoMarkerException.Reason.Nested, GetType(), "PendingDescendantMarkerNoUndo", Description);
                _deagleMarker.Undo();
            }
        }

        /// <summary>
        /// Redoes all changes undone to this and all descendant markers not yet undone.
        /// </summary>
        /// <exception cref="UndoRedoMarkerException">Thrown if this marker is already closed
        /// by commit or discard call.</exception>
        /// <exception cref="UndoRedoMarkerException">Thrown if one or more descendant markers 
        /// in the marker stack are still pending. (Open)</exception>
        public void Redo()
        {
            var redoMarkers = RedoMarkers;
            if (redoMarkers.Count() > 0)
            {
                if (!IsPending)
                    throw new UndoRedoMarkerException(UndoRedoMarkerException.Reason.NotValid, GetType(), "RedoClosedMarker", redoMarkers.ElementAt(0).Description, Description);

                if (!ReferenceEquals(_deagleMarker, _undoManager.Project.CurrentUndoMarker))
                    throw new UndoRedoMarkerException(UndoRedoMarkerException.Reason.Nested, GetType(), "PendingDescendantMarkerNoRedo", Description);
                _deagleMarker.Redo();
            }
        }

        /// <summary>
        /// Redoes up to this Redo marker.
        /// </summary>
        /// <param name="marker">The undo marker to redo.</param>
        /// <exception cref="UndoRedoMarkerException">Thrown if this marker is already closed
        /// by commit or discard call.</exception>
        /// <exception cref="UndoRedoMarkerException">Thrown if one or more descendant markers 
        /// in the marker stack are still pending. (Open)</exception>
        public void RedoTo(IRedoMarker marker)
        {
            marker = marker is Marker ? (marker as Marker).DeagleMarker : marker;

            if (!RedoMarkers.Contains(marker))
                throw new UndoRedoMarkerException(UndoRedoMarkerException.Reason.NotValidMarker, GetType(), "NoValidRedoMarker", marker.Description);

            if (!IsPending)
                throw new UndoRedoMarkerException(UndoRedoMarkerException.Reason.NotValid, GetType(), "RedoClosedMarker", RedoMarkers.ElementAt(0).Description, Description);

            if (!ReferenceEquals(_undoManager.Project.CurrentUndoMarker, _deagleMarker))
                throw new UndoRedoMarkerException(UndoRedoMarkerException.Reason.Nested, GetType(), "PendingDescendantMarkerNoRedo", _undoManager.Project.CurrentUndoMarker.Description);

            _deagleMarker.RedoTo(marker);
        }

        /// <summary>
        /// Undoes up to this Undo marker.
        /// </summary>
        /// <param name="marker">The undo marker to undo to.</param>
        /// <exception cref="UndoRedoMarkerException">Thrown if this marker is already closed
        /// by commit or discard call.</exception>
        /// <exception cref="UndoRedoMarkerException">Thrown if one or more descendant markers 
        /// in the marker stack are still pending. (Open)</exception>
        public void UndoTo(IUndoMarker marker)
        {
            marker = marker is Marker ? (marker as Marker).DeagleMarker : marker;

            if (!UndoMarkers.Contains(marker))
                throw new UndoRedoMarkerException(UndoRedoMarkerException.Reason.NotValidMarker, GetType(), "NoValidUndoMarker", marker.Description);

            if (!IsPending)
                throw new UndoRedoMarkerException(UndoRedoMarkerException.Reason.NotValid, GetType(), "UndoClosedMarker", UndoMarkers.ElementAt(0).Description, Description);

            if (!ReferenceEquals(_undoManager.Project.CurrentUndoMarker, _deagleMarker))
                throw new UndoRedoMarkerException(UndoRedoMarkerException.Reason.Nested, GetType(), "PendingDescendantMarkerNoUndo", _undoManager.Project.CurrentUndoMarker.Description);

            _deagleMarker.UndoTo(marker);
        }

        /// <summary>
        /// Closes this marker and discards all changes the marker refer to.
        /// </summary>
        /// <exception cref="UndoRedoMarkerException">Thrown if this marker is already closed
        /// by commit or discard call.</exception>
        /// <exception cref="UndoRedoMarkerException">Thrown if one or more descendant markers 
        /// in the marker stack are still pending. (Open)</exception>
        public void Discard()
        {
            if (!IsPending)
                throw new UndoRedoMarkerException(UndoRedoMarkerException.Reason.NotValid, GetType(), "DiscardClosedMarker", Description);

            if (!ReferenceEquals(_deagleMarker, _undoManager.Project.CurrentUndoMarker))
                throw new UndoRedoMarkerException(UndoRedoMarkerException.Reason.Nested, GetType(), "PendingDescendantMarkerNoDiscard", CurrentMarkerDescription, Description);

            _undoManager.Project.RollbackOpenUndoMarker();
        }

        /// <summary>
        /// Provides a mechanism to releases the resources held by this object.
        /// </summary>
        public void Dispose()
        {
            if (IsPending)
                Discard();
        }

        internal IEnumerable<IUndoMarker> UndoMarkers
        {
            get { return _deagleMarker.UndoMarkers; }
        }

        internal IEnumerable<IRedoMarker> RedoMarkers
        {
            get { return _deagleMarker.RedoMarkers; }
        }
    }
}
