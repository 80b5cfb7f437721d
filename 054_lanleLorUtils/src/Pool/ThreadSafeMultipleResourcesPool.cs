using System;
using System.Collections.Generic;

namespace lanleLor.Utils.Pool
{
    /// <summary>
    /// A pool that many threads may use at once. Each key holds one resource; it is disposed when
    /// its last user releases it, so the next request for the key creates a new one.
    /// </summary>
    public class ThreadSafeMultipleResourcesPool<TKey, TResource> : IResourcesPool<TKey, TResource>
    {
        private readonly object _lock = new object();
        private readonly Dictionary<TKey, PooledResource<TResource>> _resources = new Dictionary<TKey, PooledResource<TResource>>();

        public PooledResource<TResource> GetResource(TKey key, Func<TKey, TResource> createResource)
        {
            lock (_lock)
            {
                if (!_resources.TryGetValue(key, out var pooled))
                {
                    pooled = new PooledResource<TResource>(createResource(key));
                    _resources.Add(key, pooled);
                }
                pooled.NumberOfUsers++;
                return pooled;
            }
        }

        public void ReleaseResource(TKey key)
        {
            lock (_lock)
            {
                if (!_resources.TryGetValue(key, out var pooled) || --pooled.NumberOfUsers > 0)
                    return;
                _resources.Remove(key);
                (pooled.Resource as IDisposable)?.Dispose();
            }
        }
    }
}
