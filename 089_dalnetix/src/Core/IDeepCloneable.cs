namespace dalnetix.Core
{
    /// <summary>
    /// An object that makes a deep copy of itself.
    /// </summary>
    public interface IDeepCloneable
    {
        object Copy();
    }

    public interface IDeepCloneable<T> : IDeepCloneable
    {
        new T Copy();
    }
}
