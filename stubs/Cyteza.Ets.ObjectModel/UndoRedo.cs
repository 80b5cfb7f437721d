/*
 * STAND-IN (object model): undo and redo of a project. A change is recorded in the innermost open
 * marker. Committing a marker makes it one undo step of its parent marker (or of the project);
 * rolling it back reverts its changes. Undo reverts the last step and makes it redoable; a new step
 * drops what could be redone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.Common.Types.Interfaces;
using Cyteza.Ets.ObjectModel.UndoRedo;

namespace Cyteza.Ets.ObjectModel.UndoRedo
{
    /// <summary>A step of changes of a project, open until it is committed or rolled back.</summary>
    public sealed class Marker : IUndoMarker, IRedoMarker
    {
        private readonly Project.Project _project;
        private readonly List<object> _entries = new List<object>();
        private readonly List<Marker> _undoSteps = new List<Marker>();
        private readonly List<Marker> _redoSteps = new List<Marker>();

        internal Marker(Project.Project project, string description)
        {
            _project = project;
            Description = description;
        }

        public string Description { get; }

        /// <summary>True once the marker is committed.</summary>
        public bool Approved { get; internal set; }

        /// <summary>True once the marker is rolled back.</summary>
        public bool IsDisposed { get; internal set; }

        /// <summary>The committed steps inside this marker, the latest first.</summary>
        public IEnumerable<IUndoMarker> UndoMarkers => Enumerable.Reverse(_undoSteps).Cast<IUndoMarker>().ToList();

        /// <summary>The undone steps inside this marker, the latest first.</summary>
        public IEnumerable<IRedoMarker> RedoMarkers => Enumerable.Reverse(_redoSteps).Cast<IRedoMarker>().ToList();

        public void Undo() => UndoStep(_undoSteps, _redoSteps, _entries);

        public void Redo() => RedoStep(_undoSteps, _redoSteps, _entries);

        public void UndoTo(IUndoMarker marker) => UndoTo(_undoSteps, _redoSteps, _entries, marker);

        public void RedoTo(IRedoMarker marker) => RedoTo(_undoSteps, _redoSteps, _entries, marker);

        internal void Record(Action undo, Action redo)
        {
            _entries.Add(new Tuple<Action, Action>(undo, redo));
            _redoSteps.Clear();
        }

        internal void AddStep(Marker step)
        {
            _entries.Add(step);
            _undoSteps.Add(step);
            _redoSteps.Clear();
        }

        /// <summary>Reverts all changes of this marker, the latest first.</summary>
        internal void Revert()
        {
            _project.Replay(() =>
            {
                foreach (object entry in Enumerable.Reverse(_entries).ToList())
                {
                    (entry as Marker)?.Revert();
                    (entry as Tuple<Action, Action>)?.Item1();
                }
            });
        }

        /// <summary>Applies all changes of this marker again, in their order.</summary>
        internal void Reapply()
        {
            _project.Replay(() =>
            {
                foreach (object entry in _entries.ToList())
                {
                    (entry as Marker)?.Reapply();
                    (entry as Tuple<Action, Action>)?.Item2();
                }
            });
        }

        internal static void UndoStep(List<Marker> undoSteps, List<Marker> redoSteps, List<object> entries)
        {
            if (undoSteps.Count == 0)
            {
                return;
            }
            Marker step = undoSteps[undoSteps.Count - 1];
            step.Revert();
            undoSteps.Remove(step);
            entries?.Remove(step);
            redoSteps.Add(step);
        }

        internal static void RedoStep(List<Marker> undoSteps, List<Marker> redoSteps, List<object> entries)
        {
            if (redoSteps.Count == 0)
            {
                return;
            }
            Marker step = redoSteps[redoSteps.Count - 1];
            step.Reapply();
            redoSteps.Remove(step);
            entries?.Add(step);
            undoSteps.Add(step);
        }

        internal static void UndoTo(List<Marker> undoSteps, List<Marker> redoSteps, List<object> entries, IUndoMarker marker)
        {
            if (!undoSteps.Contains(marker))
            {
                throw new ArgumentException("The marker cannot be undone here.", "marker");
            }
            while (redoSteps.Count == 0 || redoSteps[redoSteps.Count - 1] != marker)
            {
                UndoStep(undoSteps, redoSteps, entries);
            }
        }

        internal static void RedoTo(List<Marker> undoSteps, List<Marker> redoSteps, List<object> entries, IRedoMarker marker)
        {
            if (!redoSteps.Contains(marker))
            {
                throw new ArgumentException("The marker cannot be redone here.", "marker");
            }
            while (undoSteps.Count == 0 || undoSteps[undoSteps.Count - 1] != marker)
            {
                RedoStep(undoSteps, redoSteps, entries);
            }
        }
    }
}

namespace Cyteza.Ets.ObjectModel.Project
{
    public partial class Project
    {
        private readonly Stack<Marker> _openMarkers = new Stack<Marker>();
        private readonly List<Marker> _undoSteps = new List<Marker>();
        private readonly List<Marker> _redoSteps = new List<Marker>();
        private bool _replaying;

        /// <summary>The innermost open marker, or null when none is open.</summary>
        public Marker CurrentUndoMarker => _openMarkers.Count > 0 ? _openMarkers.Peek() : null;

        /// <summary>The committed top-level steps, the latest first.</summary>
        public IEnumerable<IUndoMarker> UndoMarkers => Enumerable.Reverse(_undoSteps).Cast<IUndoMarker>().ToList();

        /// <summary>The undone top-level steps, the latest first.</summary>
        public IEnumerable<IRedoMarker> RedoMarkers => Enumerable.Reverse(_redoSteps).Cast<IRedoMarker>().ToList();

        public void OpenUndoMarker(string description)
        {
            _openMarkers.Push(new Marker(this, description));
        }

        public void CommitOpenUndoMarker()
        {
            Marker marker = _openMarkers.Pop();
            marker.Approved = true;
            if (_openMarkers.Count > 0)
            {
                _openMarkers.Peek().AddStep(marker);
            }
            else
            {
                _undoSteps.Add(marker);
                _redoSteps.Clear();
            }
        }

        public void RollbackOpenUndoMarker()
        {
            Marker marker = _openMarkers.Pop();
            marker.Revert();
            marker.IsDisposed = true;
        }

        public void Undo() => Marker.UndoStep(_undoSteps, _redoSteps, null);

        public void Redo() => Marker.RedoStep(_undoSteps, _redoSteps, null);

        public void UndoTo(IUndoMarker marker) => Marker.UndoTo(_undoSteps, _redoSteps, null, marker);

        public void RedoTo(IRedoMarker marker) => Marker.RedoTo(_undoSteps, _redoSteps, null, marker);

        /// <summary>Records a change in the open marker; without one, or while replaying, nothing is recorded.</summary>
        internal void RecordChange(Action undo, Action redo)
        {
            if (!_replaying && _openMarkers.Count > 0)
            {
                _openMarkers.Peek().Record(undo, redo);
            }
        }

        internal void Replay(Action action)
        {
            bool replaying = _replaying;
            _replaying = true;
            try
            {
                action();
            }
            finally
            {
                _replaying = replaying;
            }
        }

        /// <summary>Runs an editing operation as one undo step.</summary>
        internal T InUndoStep<T>(string description, Func<T> operation)
        {
            OpenUndoMarker(description);
            try
            {
                T result = operation();
                CommitOpenUndoMarker();
                return result;
            }
            catch
            {
                RollbackOpenUndoMarker();
                throw;
            }
        }
    }
}
