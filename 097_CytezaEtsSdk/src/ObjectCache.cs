using System.Collections.Generic;

namespace Cyteza.Ets.Sdk
{
    /// <summary>
    /// Keeps the SDK wrappers of elements that left their collection (deleted, or moved and not yet
    /// seen in the new place), so that an element that comes back (undo, redo, move) keeps its wrapper.
    /// </summary>
    internal sealed class ObjectCache
    {
        private readonly Dictionary<ObjectModel.ID, DomObject> _objects = new Dictionary<ObjectModel.ID, DomObject>();
        private readonly Stack<List<ObjectModel.ID>> _scopes = new Stack<List<ObjectModel.ID>>();

        internal void Put(DomObject domObject)
        {
            _objects[domObject.DeagleObject.Id] = domObject;
            if (_scopes.Count > 0)
            {
                _scopes.Peek().Add(domObject.DeagleObject.Id);
            }
        }

        /// <summary>Starts a move: the wrappers that leave a collection until EndScope wait to be picked up again.</summary>
        internal void BeginScope()
        {
            _scopes.Push(new List<ObjectModel.ID>());
        }

        /// <summary>Ends a move: the wrappers of the scope that no collection picked up are dropped.</summary>
        internal void EndScope()
        {
            foreach (ObjectModel.ID id in _scopes.Pop())
            {
                _objects.Remove(id);
            }
        }

        internal bool TryGetFromCache(ObjectModel.ID id, out DomObject domObject)
        {
            if (_objects.TryGetValue(id, out domObject))
            {
                _objects.Remove(id);
                return true;
            }
            return false;
        }
    }
}

namespace Cyteza.Ets.Sdk
{
    /// <summary>
    /// The scope of a move (of lines, building parts, trades, group ranges or addresses): the SDK
    /// wrappers that the move takes out of one collection are reused by the collection they arrive
    /// in; those that arrive nowhere are dropped when the scope ends.
    /// </summary>
    internal sealed class ObjectCacheHandler : System.IDisposable
    {
        private readonly ObjectCache _cache;

        internal ObjectCacheHandler(DomObject domObject)
        {
            _cache = domObject.Root.Cache;
            _cache.BeginScope();
        }

        public void Dispose()
        {
            _cache.EndScope();
        }
    }
}
