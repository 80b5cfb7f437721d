using System;

namespace lanleLor.Utils.Pool
{
    /// <summary>
    /// Shares resources (for example UDP clients) by key: the first user of a key creates the
    /// resource, later users get the same one, and it is released when the last user gives it back.
    /// </summary>
    public interface IResourcesPool<TKey, TResource>
    {
        PooledResource<TResource> GetResource(TKey key, Func<TKey, TResource> createResource);

        void ReleaseResource(TKey key);
    }

    /// <summary>A resource held by the pool together with the number of its current users.</summary>
    public class PooledResource<TResource>
    {
        public PooledResource(TResource resource)
        {
            Resource = resource;
        }

        public TResource Resource { get; }

        public int NumberOfUsers { get; internal set; }
    }
}
